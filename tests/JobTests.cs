/*
 * Plays the game end to end through the example's scenes, one engine frame at a time, and checks
 * the tutorial, tile moves, throws and catches, the enemy's steps, skills, defeat, victory, the
 * map and the ending. Most tests begin with Game.ToBattle, which leaves a battle running; the
 * others start from Scenes.Start and give the clicks and keys themselves. Expected values are read
 * from the game's own objects, such as a fresh TalkEvent's lines, the enemy's threat map or a
 * character's status, rather than written out here. Each test resets the static engine through
 * Scenes.Start, so the tests run one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    [Fact]
    public void NewGameOpensTheBattleThroughTheTutorial()
    {
        SceneChanger sceneChanger = Scenes.Start();
        Assert.Equal("TitleScene", Game.Scene);
        Scenes.ClickStart();
        Assert.Equal("BattleScene", Game.Scene);
        // Scene loads happen at the end of a frame, so the battle's first Start and Update calls
        // run in this frame, not in the click's.
        Engine.Frame();
        GameObject window = sceneChanger.talkEventObj;
        Text text = window.transform.Find("Canvas").Find("TalkText").GetComponent<Text>();
        // A separate TalkEvent gives the ten expected tutorial lines, so the check does not depend
        // on the window's own copy of them.
        TalkEvent tutorial = new TalkEvent();
        tutorial.SetTalkStrs(0);
        string[] frames = { "TalkFrameL", "TalkFrame", "TalkFrame", "TalkFrameL", "TalkFrame", "TalkFrame", "TalkFrame", "TalkFrame", "TalkFrame", "TalkFrame" };
        for (int i = 0; i < 10; i++)
        {
            Engine.Frame();
            Assert.Equal(tutorial.talkStr[i], text.text);
            Assert.Equal(frames[i], Game.State(window, "TalkFrame"));
            Assert.Equal("Default", Game.State(Game.Manager.BattleUIObj, "Canvas/BattleStart"));
            // Each space press moves to the next line; after the tenth the window is closed.
            Engine.Frame("space");
        }
        Assert.False(window.activeSelf);
        Engine.Frame();
        Assert.Equal("BattleStart2", Game.State(Game.Manager.BattleUIObj, "Canvas/BattleStart"));
        // The battle stays over after the tutorial until a key is pressed, which fires
        // BattleStart's "EnyKey" transition.
        Assert.True(Game.BattleUI.battleOver);
        Engine.Frame("x");
        Assert.False(Game.BattleUI.battleOver);
    }

    [Fact]
    public void WasdMovesThePlayerBetweenTilesUpToTheEdge()
    {
        Game.ToBattle();
        Transform tiles = GameObject.Find("PlayerTiles").transform;
        (string key, int q, int r)[] moves = { ("w", 1, 2), ("w", 1, 2), ("d", 2, 2), ("d", 2, 2), ("s", 2, 1), ("a", 1, 1), ("a", 0, 1), ("a", 0, 1), ("s", 0, 0), ("s", 0, 0) };
        foreach ((string key, int q, int r) in moves)
        {
            Engine.Frame(key);
            Assert.Equal(new[] { q, r }, Game.Player.playerCurrentTileNum);
            // Child q*3+r of PlayerTiles is the tile at row q, lane r; for (2,1) that is child 7.
            Assert.Equal(tiles.GetChild(q * 3 + r).position, Game.Player.transform.position);
        }
    }

    [Fact]
    public void AThrowThatReachesTheEnemyCostsItsHpAndComesBack()
    {
        Game.ToBattle();
        AudioSource hitSound = GameObject.Find("HitSound").GetComponent<AudioSource>();
        Engine.Frame("space");
        Assert.Equal(Ball.BallState.ThrowedPlayer, Game.Ball.ballState);
        Assert.True(Game.Ball.ballSpeed > 0f);
        Game.Until(() => Game.Enemy.currentHP < 2f);
        // The enemy is expected to start with 2 HP, so one hit leaves 2 minus the player's Attack.
        Assert.Equal(2f - Game.PlayerCharacter.status.Attack, Game.Enemy.currentHP);
        Assert.Equal(1, hitSound.timesPlayed);
        // The sign of ballSpeed flips from positive on the throw to negative once the enemy is
        // hit.
        Assert.True(Game.Ball.ballSpeed < 0f);
        Game.Until(() => Game.PlayerCharacter.acceptState == Character.CatchAcceptState.Accepting);
    }

    [Fact]
    public void AThrowFromAFieldAboveZeroStaysInItsLane()
    {
        // The change runs after the battle scene is built and before its first frame, so both
        // fields already sit at y 5 when the scripts start.
        Game.ToBattle(() => GameObject.Find("PlayerTiles").transform.position = GameObject.Find("EnemyTiles").transform.position = new Vector3(0f, 5f, 0f));
        Engine.Frame("space");
        Game.Until(() => Game.Enemy.currentHP < 2f, 20);
        Assert.Equal(5f, Game.Ball.transform.position.y);
    }

    [Fact]
    public void AReturningBallIsCaughtInTimeOrCostsHp()
    {
        Game.ToBattle();
        // Enough HP that the first hit does not end the battle before the catches are checked.
        Game.Enemy.currentHP = 10f;
        Game.ThrowAndWaitForReturn();
        // Space pressed while the player is Accepting is a catch: no HP is lost and the ball is
        // held.
        Engine.Frame("space");
        Assert.Equal(Ball.BallState.HoldingPlayer, Game.Ball.ballState);
        Assert.Equal("CatchEffect", Game.State(Game.Manager.PlayerObj, "Effects/CatchEffect"));
        Assert.Equal(5f, Game.Player.currentHP);

        Game.ThrowAndWaitForReturn();
        // The second return gets no key, so within 20 frames the ball hits and costs the enemy's
        // Attack.
        Game.Until(() => Game.Player.currentHP < 5f, 20);
        Assert.Equal(5f - Game.Enemy.enemyCharacter.status.Attack, Game.Player.currentHP);
        Assert.Equal("HitEffect", Game.State(Game.Manager.PlayerObj, "Effects/HitEffect"));
    }

    [Fact]
    public void TheEnemyStepsEveryOneAndAHalfSecondsToTheLeastThreat()
    {
        Game.ToBattle();
        Enemy enemy = Game.Enemy;
        int frames = Game.Until(() => enemy.enemyCurrentTileNum[0] != 1 || enemy.enemyCurrentTileNum[1] != 1);
        // 1.5 s at the engine's 0.02 s step is 75 frames; one frame either way is allowed for
        // where ToBattle leaves the timer.
        Assert.InRange(frames, 74, 76);
        int[][] threat = enemy.threatLevelMap;
        // The least threat among the four tiles next to the centre, (1,0), (1,2), (0,1) and (2,1);
        // the enemy has to step onto one of them.
        int least = System.Math.Min(System.Math.Min(threat[1][0], threat[1][2]), System.Math.Min(threat[0][1], threat[2][1]));
        int q = enemy.enemyCurrentTileNum[0], r = enemy.enemyCurrentTileNum[1];
        Assert.Equal(1, System.Math.Abs(q - 1) + System.Math.Abs(r - 1));
        Assert.Equal(least, threat[q][r]);
        Assert.True(threat[q][r] <= threat[1][1]);
        Assert.Equal(GameObject.Find("EnemyTiles").transform.GetChild(q * 3 + r).position, enemy.enemyObj.transform.position);
    }

    [Fact]
    public void AnArrowKeyUsesItsSkillOncePerRecast()
    {
        Game.ToBattle();
        // Time counts from 0 at Scenes.Start, so this waits about 100 frames in all, including the
        // ones ToBattle ran.
        Game.Until(() => Time.time >= 2f);
        Engine.Frame("up");
        Animator icon = Game.BattleUI.skillIconsObj[0].GetComponent<Animator>();
        Assert.Equal("Used", icon.currentState);
        Assert.Equal(0.5f, icon.speed);
        // Setting the icon back by hand shows whether the second press uses the skill again: a
        // second use would make it Used once more.
        icon.Play("Default");
        Engine.Frame("up");
        Assert.Equal("Default", icon.currentState);
        Assert.Equal("Default", Game.BattleUI.skillIconsObj[1].GetComponent<Animator>().currentState);
    }

    [Fact]
    public void AtZeroHpTheGameIsOverAndAKeyGoesBackToTheTitle()
    {
        SceneChanger sceneChanger = Game.ToBattle();
        // After the tutorial the talk counter is 1; losing sets it and the stage back to 0.
        Assert.Equal(1, sceneChanger.currentTalkEventNum);
        Game.Player.currentHP = 1f;
        Game.ThrowAndWaitForReturn();
        Game.Until(() => Game.BattleUI.battleOver, 20);
        Assert.Equal("GameOver", Game.State(Game.Manager.BattleUIObj, "Canvas/GameOver"));
        Engine.Frame("x");
        Assert.Equal("TitleScene", Game.Scene);
        Assert.Equal(0, sceneChanger.currentTalkEventNum);
        Assert.Equal(0, sceneChanger.currentStageNum);
    }

    [Fact]
    public void AVictoryLeadsOverTheMapToTheNextStage()
    {
        SceneChanger sceneChanger = Game.ToBattle();
        Game.Enemy.currentHP = 1f;
        Engine.Frame("space");
        Game.Until(() => Game.BattleUI.battleOver);
        Assert.Equal("Victory", Game.State(Game.Manager.BattleUIObj, "Canvas/GameOver"));
        Engine.Frame("x");
        Assert.Equal("MapScene", Game.Scene);
        Engine.Frame("x");
        // Stage point 1 is the second StagePos child, at (20, 10) in Scenes.Map.
        Game.MapMoveEndsAt(1);
        Engine.Frame("x");
        Assert.Equal("BattleScene", Game.Scene);
        Assert.Equal(1, sceneChanger.currentStageNum);
        Engine.Frame();
        // Stage 1 gives EnemyNames[1]; with no talk window open, the battle start runs at once.
        Assert.Equal("FreakWood01", Game.Enemy.enemyObjName);
        Assert.False(sceneChanger.EventObjectActiveInHierarchy());
        Assert.Equal("BattleStart2", Game.State(Game.Manager.BattleUIObj, "Canvas/BattleStart"));
    }

    [Fact]
    public void AMapOpenedPastItsLastPointSetsOutFromTheFirst()
    {
        // Stage 6 is one past the last of the six points, 0 to 5; the move is still expected to
        // end at point 1.
        Scenes.Start().currentStageNum = 6;
        Engine.OpenScene("MapScene");
        Engine.Frame();
        Engine.Frame("x");
        Game.MapMoveEndsAt(1);
    }

    [Fact]
    public void BeatingTheBossPlaysTheEndingAndReturnsToTheTitle()
    {
        SceneChanger sceneChanger = Scenes.Start();
        // With the tutorial counted as seen, a single key after the click starts the battle at
        // stage 5, the Boss.
        sceneChanger.currentTalkEventNum = 1;
        sceneChanger.currentStageNum = 5;
        Scenes.ClickStart();
        Engine.Frame("x");
        Assert.Equal("Boss", Game.Enemy.enemyObjName);
        Game.Enemy.currentHP = 1f;
        Engine.Frame("space");
        Game.Until(() => Game.BattleUI.battleOver);
        Engine.Frame("x");
        Assert.Equal("EndingScene", Game.Scene);
        Engine.Frame();
        Engine.Frame();
        Text text = sceneChanger.talkEventObj.transform.Find("Canvas").Find("TalkText").GetComponent<Text>();
        TalkEvent ending = new TalkEvent();
        // SetTalkStrs(10) is expected to return 9 and fill the ending's lines.
        Assert.Equal(9, ending.SetTalkStrs(10));
        Assert.Equal(ending.talkStr[0], text.text);
        for (int i = 0; i < 10; i++) Engine.Frame("space");
        Assert.Equal("EndingScene", Game.Scene);
        // The title is asked for in this frame and opened at its end.
        Engine.Frame();
        Assert.Equal("TitleScene", Game.Scene);
    }

    [Fact]
    public void ExpRaisesThePlayersLevelAndStatus()
    {
        Game.ToBattle();
        Character.Status before = Game.PlayerCharacter.status;
        // Setting the experience to 100 is enough for the next frame to raise the level once, from
        // 0 to 1.
        Game.PlayerCharacter.status.CurrentExp = 100f;
        Engine.Frame();
        Character.Status after = Game.PlayerCharacter.status;
        Assert.Equal(1, after.Level);
        Assert.Equal(1, Game.Player.playerCurrentLevel);
        Assert.Equal(before.HP + 1f, after.HP);
        Assert.Equal(before.Attack + 1f, after.Attack);
        Assert.Equal(before.BallSpeedGain + 0.2f, after.BallSpeedGain);
        // A second frame leaves the level at 1.
        Engine.Frame();
        Assert.Equal(1, Game.PlayerCharacter.status.Level);
    }
}
