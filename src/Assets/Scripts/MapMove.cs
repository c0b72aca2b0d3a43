/*
 * Animates the player marker on the world map from the current stage point to the next, then opens
 * the battle. Awake collects the StagePos children in order, and Start places the marker at the
 * saved stage. The first key press moves it at constant velocity, so the segment takes movingTime
 * seconds. Once the marker is within 0.1 units of the target, a second key press advances
 * currentStageNum and loads the battle scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MapMove : MonoBehaviour
{
    public SceneChanger sceneChanger;
    //Stateシーン管理
    private State state;

    //stagePos格納する配列
    private Transform[] stagePos;

    public GameObject playerObj;

    //デバッグ用ゲーム
    public GameObject DebugUIObj;


    //現在地取得
    private int stageNum;
    //スタートタイム、カウントタイム、
    private float startTime;
    private float countTime;
    //取得したオブジェクトの中の要素数を取得
    private int stageMaxNum;

    //移動
    private bool moveStart;
    //移動時間
    private float movingTime = 2f;


    //オブジェクトを近づける
    private float dimNextPos;
    private enum State
    {
        Init,
        Moving,
        MoveEnd
    }

    private void Awake()
    {

        stageMaxNum = transform.Find("StagePos").childCount;
        stagePos = new Transform[stageMaxNum];

        for (int i = 0; i < stageMaxNum; i++)
        {
            stagePos[i] = transform.Find("StagePos").GetChild(i);

        }

        state = State.Init;



        playerObj = GameObject.Find("PlayerOnMap");
    }

    // Start is called before the first frame update
    void Start()
    {
        //移動のスタート位置をセット
        stageNum = sceneChanger.currentStageNum;

        //playerObjをセットの前提でやってみる
        if (stageNum >= stageMaxNum)
        {
            //頭に戻す(超えた場合会話イベントが動かず、イベントフラグもたたないのでそれをいじる)
            playerObj.transform.Translate(stagePos[0].position);
            stageNum = 0;
        }
        else
        {
            playerObj.transform.Translate(stagePos[stageNum].position);
        }

    }

    // Update is called once per frame
    void Update()
    {
        //キー入力を受けた時

        if (Input.anyKeyDown)
        {
            //移動前だった時
            if (state == State.Init)
            {
                startTime = Time.time;

                //ムーヴ中に
                state = State.Moving;

                //moveスタート
                moveStart = true;

            }
            else if (state == State.MoveEnd)
            {
                //次のステージに進む
                sceneChanger.currentStageNum = sceneChanger.currentStageNum + 1;
                sceneChanger.ToBattleScene();
            }
        }

        if (moveStart)
        {

            MovePlayerObject();

            dimNextPos = DimToTargetFromPlayer();







        }



        if (state == State.Moving)
        {
            //目標地点との距離が収束した時
            if (dimNextPos < 0.1)
            {
                moveStart = false;
                state = State.MoveEnd;
            }


        }

        //デバッグView
        DebugView();
    }


    //タクシーのようにもmoveワールド座標に合わせて移動させる
    private void MovePlayerObject()
    {

        //時間毎、
        float moveX = (stagePos[stageNum + 1].position.x - stagePos[stageNum].position.x) / movingTime * Time.deltaTime;
        float moveY = (stagePos[stageNum + 1].position.y - stagePos[stageNum].position.y) / movingTime * Time.deltaTime;
        playerObj.transform.Translate(moveX, moveY, 0);
    }


    private void DebugView()
    {
        //現在のステージ番号、目標地点の座標がからの距離、wantleaveStage
        DebugUIObj.GetComponentsInChildren<Text>()[0].text = $"CurrentStageNum: {sceneChanger.currentStageNum}\n"
            + $"TargetPosition: \n{stagePos[stageNum + 1].position}\n"
            + $"State: {state}\n"
            + $"Dim: {dimNextPos}\n";

    }
    //自分から目標地点までの距離を取得
    private float DimToTargetFromPlayer()
    {
        float X = stagePos[stageNum + 1].position.x - playerObj.transform.position.x;
        float Y = stagePos[stageNum + 1].position.y - playerObj.transform.position.y;

        // Straight-line distance in x and y only; z is ignored.
        return Mathf.Sqrt(X * X + Y * Y);
    }
}
