// Stand-in for the Unity engine (not Unity): the built-in components that the game's scripts use. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    // A current state; Play enters a state, SetTrigger follows the transition that the host gave for the current state.
    public class Animator : Component
    {
        public float speed = 1f;
        [SerializeField]
        Dictionary<string, string> transitions = new Dictionary<string, string>();
        string state;

        public string currentState { get { return state ?? "Default"; } }

        public void AddTransition(string from, string trigger, string to)
        {
            transitions[from + "/" + trigger] = to;
        }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void SetTrigger(string name)
        {
            if (transitions.TryGetValue(currentState + "/" + name, out string next)) state = next;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(currentState);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;

        public AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        public bool IsName(string name)
        {
            return name == stateName;
        }
    }

    // Play only counts, so that the host can show what was played.
    public class AudioSource : Component
    {
        public int timesPlayed { get; private set; }

        public void Play()
        {
            timesPlayed++;
        }
    }

    public class Collider2D : Component
    {
    }

    // A box in x and y around its object's position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2f < size.x + other.size.x
                && System.Math.Abs(a.y - b.y) * 2f < size.y + other.size.y;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class RawImage : Component
    {
        public Color color;
    }
}
