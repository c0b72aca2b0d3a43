/*
 * Holds scene-wide references and the flags that gate play. Start looks up the battle objects by
 * name when the active scene is BattleScene. Each frame, Update shares the scene name with
 * SceneChanger and starts a pending talk event. It then derives eventOver and PlayerControlable
 * from whether an event is showing and whether the battle intro has been dismissed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    //シーンの状態
    public CurrentScene currentScene;


    //常設するのでシリアライズで繋げていく

    
    [SerializeField]
    public GameObject PlayerTileObj;
    [SerializeField]
    public GameObject EnemyTileObj;
    [SerializeField]
    public GameObject BallObj;
    [SerializeField]
    public GameObject PlayerObj;
    [SerializeField]
    public GameObject EnemyListObj;
    [SerializeField]
    public GameObject EnemyObj;
    [SerializeField]
    public GameObject PlayerShieldObj;
    [SerializeField]
    public GameObject EnemyShieldObj;
    [SerializeField]
    public GameObject BattleUIObj;
    [SerializeField]
    public GameObject BattleSoundObj;

    //イベント(会話ウィンドウ)中の時の判定
    public bool duringEvent;
    


    //イベント終了（全てのオブジェクトを動かす）
    public bool eventOver = true;


    //シーン変更
    public SceneChanger sceneChanger;
    //今のシーンを取得
    public Scene scene;

    //プレイヤー操作権
    public bool PlayerControlable;

    private void Awake()
    {
        scene = SceneManager.GetActiveScene();
    }


    void Start()
    {
        //バトルシーンに入っていたらプレイヤー、エネミー、ボールをはじめ、各オブジェクト、UIを取得
        if(scene.name == "BattleScene")
        {
            PlayerTileObj = GameObject.Find("PlayerTiles");
            EnemyTileObj = GameObject.Find("EnemyTiles");
            PlayerObj = GameObject.Find("Player");
            EnemyListObj = GameObject.Find("EnemyList");
            EnemyObj = GameObject.Find("Enemy");
            BallObj = GameObject.Find("Ball");
            BattleUIObj = GameObject.Find("BattleUI");
            BattleSoundObj = GameObject.Find("BattleSound");
        }

        
        

        duringEvent = false;
    }

    void Update()
    {
        //ゲームシーンの確認
        scene = SceneManager.GetActiveScene();

        //今のシーン名を受け渡して共有
        sceneChanger.currentSceneName = scene.name;

        //イベントオブジェクトが存在しない且つイベントフラグがtrueの場合
        if (!sceneChanger.EventObjectActiveInHierarchy() && sceneChanger.EventFlags())
        {

            // While the event object is shown, eventOver stays false; it becomes true on the first
            // frame with no active event object and no pending flags.
            sceneChanger.CallTalkEventObj(-1);
            eventOver = false;
        }
        //イベントオブジェクトが存在する且つイベントオーバー判定がtrueの場合
        else if(!eventOver && sceneChanger.EventObjectActiveInHierarchy())
        {
            eventOver = false;
        }
        else
        {
            eventOver = true;
        }


    
        //バトルシーンに入った時の処理
        if (scene.name == "BattleScene")
        {
            //一度も戦闘を開始させていない場合、プレイヤーの操作権を統制する
            if (!eventOver)
            {
                PlayerControlable = false;
            }
            else if (!BattleUIObj.GetComponent<BattleUIManager>().battleStartAnimEnd)
            {
                PlayerControlable = false;
            }
            else
            {
                PlayerControlable = true;
            }
        }
        //EndingSceneに入った時の処理
        else if(scene.name == "EndingScene" )
        {
            // In the ending scene, the return to the title waits until the ending's talk event has
            // closed.
            if(eventOver)
            {
                sceneChanger.ToTitleScene();
            }
            
        }

    }
}
