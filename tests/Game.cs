// Plays the game through the example's scenes and the stand-in engine's frames. The engine's state is static: one test at a time.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    /// <summary>
    /// Looked up on each use because every scene load replaces the objects.
    /// </summary>
    public static GameManager Manager { get { return GameObject.Find("GameManager").GetComponent<GameManager>(); } }
    public static Player Player { get { return Manager.PlayerObj.GetComponent<Player>(); } }
    public static Character PlayerCharacter { get { return Manager.PlayerObj.GetComponent<Character>(); } }
    public static Enemy Enemy { get { return Manager.EnemyObj.GetComponent<Enemy>(); } }
    public static Ball Ball { get { return Manager.BallObj.GetComponent<Ball>(); } }
    public static BattleUIManager BattleUI { get { return Manager.BattleUIObj.GetComponent<BattleUIManager>(); } }
    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    public static string State(GameObject gameObject, string path)
    {
        Transform transform = gameObject.transform;
        foreach (string name in path.Split('/')) transform = transform.Find(name);
        return transform.GetComponent<Animator>().currentState;
    }

    // Frames with no key until the condition holds; the number of frames that took.
    public static int Until(Func<bool> condition, int most = 500)
    {
        for (int frames = 0; frames < most; frames++)
        {
            if (condition()) return frames;
            Engine.Frame();
        }
        // Checked once more after the last frame, so a miss fails with the message.
        Assert.True(condition(), $"not within {most} frames");
        return most;
    }

    // A new game, through the tutorial, to the battle's start; a change to the battle scene is made before it starts.
    public static SceneChanger ToBattle(Action change = null)
    {
        SceneChanger sceneChanger = Scenes.Start();
        Scenes.ClickStart();
        change?.Invoke();
        Engine.Frame();
        Engine.Frame();
        // Ten presses, one for each tutorial line.
        for (int i = 0; i < 10; i++) Engine.Frame("space");
        Engine.Frame();
        // x ends the battle-start pause.
        Engine.Frame("x");
        Assert.False(BattleUI.battleOver);
        return sceneChanger;
    }

    // Frames until the map's move ends, on this stage point.
    public static void MapMoveEndsAt(int point)
    {
        Transform player = GameObject.Find("PlayerOnMap").transform;
        Vector3 next = GameObject.Find("StagePos").transform.GetChild(point).position;
        // 120 frames are 2.4 s at 0.02 s per frame.
        Until(() => GameObject.Find("DebugUI").GetComponent<Text>().text.Contains("State: MoveEnd"), 120);
        // The move ends near the point, so 0.1 of slack is allowed.
        Assert.InRange(player.position.x, next.x - 0.1f, next.x + 0.1f);
        Assert.InRange(player.position.y, next.y - 0.1f, next.y + 0.1f);
    }

    // Throws the ball and waits until it comes back into the player's reach.
    public static void ThrowAndWaitForReturn()
    {
        Engine.Frame("space");
        Until(() => PlayerCharacter.acceptState == Character.CatchAcceptState.Accepting);
    }
}
