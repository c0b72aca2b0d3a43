// Plays the game through the example's scenes and the stand-in engine's frames. The engine's state is static: one test at a time.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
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
        Assert.True(condition(), $"not within {most} frames");
        return most;
    }

    // A new game, through the tutorial, to the battle's start.
    public static SceneChanger ToBattle()
    {
        SceneChanger sceneChanger = Scenes.Start();
        Scenes.ClickStart();
        Engine.Frame();
        Engine.Frame();
        for (int i = 0; i < 10; i++) Engine.Frame("space");
        Engine.Frame();
        Engine.Frame("x");
        Assert.False(BattleUI.battleOver);
        return sceneChanger;
    }

    // Throws the ball and waits until it comes back into the player's reach.
    public static void ThrowAndWaitForReturn()
    {
        Engine.Frame("space");
        Until(() => PlayerCharacter.acceptState == Character.CatchAcceptState.Accepting);
    }
}
