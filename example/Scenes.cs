// The engine's part for this game, with the stand-in engine: the SceneChanger asset, the talk window prefab and the four
// scenes, each holding the objects that the scripts find by name and setting the fields that a scene sets. No art.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] EnemyNames = { "Slime01", "FreakWood01", "Slime02", "Skelton", "FreakWood02", "Boss" };

    // Places and sizes: the ball flies at most 6 a frame (speed 30 x 10 x 0.02 s), and 60 in a catch window (0.2 s), so a
    // character's box is 8 wide and 4 high, lanes are 10 apart, and each shield, 20 wide, begins 80 beyond the outer rows.
    const float RowSpace = 10f, LaneSpace = 10f, ShieldX = 120f;

    public static SceneChanger SceneChanger { get; private set; }

    // Loads the asset and opens TitleScene, from a new engine.
    public static SceneChanger Start()
    {
        Engine.Reset();
        SceneChanger = new SceneChanger { TalkEventObj_prefab = TalkWindow() };
        Engine.LoadAsset(SceneChanger);
        Engine.AddScene("TitleScene", () => { Manager(CurrentScene.Title); Make("StartButton"); });
        Engine.AddScene("BattleScene", Battle);
        Engine.AddScene("MapScene", Map);
        Engine.AddScene("EndingScene", () => Manager(CurrentScene.Title));
        Engine.OpenScene("TitleScene");
        return SceneChanger;
    }

    // The title's start button, clicked in a frame of its own.
    public static void ClickStart()
    {
        if (GameObject.Find("StartButton") != null) SceneChanger.ToBattleScene();
        Engine.Frame();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null) gameObject.transform.parent = parent.transform;
        gameObject.transform.position = new Vector3(x, y, 0f);
        return gameObject;
    }

    static GameManager Manager(CurrentScene currentScene)
    {
        GameManager gameManager = Make("GameManager").AddComponent<GameManager>();
        gameManager.currentScene = currentScene;
        gameManager.sceneChanger = SceneChanger;
        return gameManager;
    }

    static BoxCollider2D Box(GameObject gameObject, float width, float height)
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static GameObject TalkWindow()
    {
        GameObject window = Make("TalkEventObj");
        window.AddComponent<TalkEventManager>();
        Make("TalkText", Make("Canvas", window)).AddComponent<Text>();
        GameObject left = Make("TalkerL", window), right = Make("TalkerR", window);
        Make("Player", left).SetActive(false);
        Make("Boss", right).SetActive(false);
        Make("Ball", right).SetActive(false);
        Make("TalkFrame", window).AddComponent<Animator>();
        return window;
    }

    // A character: its box, its effects and its model's animator.
    static GameObject Character(string name, string tag, string model, GameObject parent = null)
    {
        GameObject character = Make(name, parent);
        character.tag = tag;
        character.AddComponent<Character>();
        Box(character, 8f, 4f);
        GameObject effects = Make("Effects", character);
        Make("HitEffect", effects).AddComponent<Animator>();
        Make("CatchEffect", effects).AddComponent<Animator>();
        Make(model, Make("Model", character)).AddComponent<Animator>();
        return character;
    }

    // Nine tiles, child q*3+r at row q along the throw and lane r; the enemy's row 0 is its back row.
    static GameObject Tiles(string name, float frontX, float away)
    {
        GameObject field = Make(name);
        field.AddComponent<Tile>();
        for (int q = 0; q < 3; q++)
        {
            for (int r = 0; r < 3; r++) Make($"Tile{q}{r}", field, frontX + away * (2 - q) * RowSpace, (r - 1) * LaneSpace);
        }
        return field;
    }

    static void Battle()
    {
        GameManager gameManager = Manager(CurrentScene.Battle);
        gameManager.PlayerTileObj = Tiles("PlayerTiles", -RowSpace, -1f);
        gameManager.EnemyTileObj = Tiles("EnemyTiles", RowSpace, 1f);

        GameObject player = Character("Player", "Player", "DodgeBoy");
        player.AddComponent<LevelList>();
        player.AddComponent<Player>();
        gameManager.PlayerObj = player;

        gameManager.EnemyListObj = Make("EnemyList");
        gameManager.EnemyListObj.AddComponent<EnemyDataList>();
        foreach (string name in EnemyNames) Character(name, "Enemy", name, gameManager.EnemyListObj).SetActive(false);
        gameManager.EnemyObj = Make("Enemy");
        gameManager.EnemyObj.AddComponent<Enemy>().sceneChanger = SceneChanger;

        gameManager.BallObj = Make("Ball");
        gameManager.BallObj.AddComponent<Ball>();
        Box(gameManager.BallObj, 1f, 1f);
        gameManager.PlayerShieldObj = Make("PlayerShield", null, -ShieldX);
        Box(gameManager.PlayerShieldObj, 20f, 40f);
        gameManager.EnemyShieldObj = Make("EnemyShield", null, ShieldX);
        Box(gameManager.EnemyShieldObj, 20f, 40f);

        gameManager.BattleUIObj = Make("BattleUI");
        gameManager.BattleUIObj.AddComponent<BattleUIManager>().sceneChanger = SceneChanger;
        GameObject canvas = Make("Canvas", gameManager.BattleUIObj);
        Animator battleStart = Make("BattleStart", canvas).AddComponent<Animator>();
        battleStart.AddTransition("Default", "BattleStart", "BattleStart2");
        battleStart.AddTransition("BattleStart2", "EnyKey", "BattleStartEnd");
        Make("GameOver", canvas).AddComponent<Animator>();
        GameObject skills = Make("Skills", canvas);
        for (int i = 0; i < 4; i++) Make($"Skill{i}", skills);
        Make("NoneSkillIcon", Make("SkillIcons", gameManager.BattleUIObj)).AddComponent<Animator>();

        gameManager.BattleSoundObj = Make("BattleSound");
        gameManager.BattleSoundObj.AddComponent<BattleSoundManager>();
        Make("HitSound", Make("SoundEffects", gameManager.BattleSoundObj)).AddComponent<AudioSource>();
        Make("BGMs", gameManager.BattleSoundObj);
        Make("DummyObject");
    }

    static void Map()
    {
        Manager(CurrentScene.Title);
        GameObject map = Make("Map");
        MapMove mapMove = map.AddComponent<MapMove>();
        mapMove.sceneChanger = SceneChanger;
        GameObject stagePos = Make("StagePos", map);
        for (int i = 0; i < 6; i++) Make($"Stage{i}", stagePos, i * 20f, i % 2 * 10f);
        Make("PlayerOnMap");
        mapMove.DebugUIObj = Make("DebugUI");
        mapMove.DebugUIObj.AddComponent<Text>();
    }
}
