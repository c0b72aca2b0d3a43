/*
 * Controls the enemy side of a battle on a 3×3 tile grid. The first Update clones this stage's
 * enemy from the enemy list and loads its stats. Each battle frame then rebuilds a threat map from
 * the ball and player positions and adds threat to the tile where the enemy was just hit. Every
 * 1.5 s it moves the enemy to the neighbouring tile with the lowest threat, provided that tile is
 * no worse than the current one. Damage comes from the enemy Character's damagedSignal, which
 * becomes an HP loss equal to the player's Attack plus a Damaged animation.
 */
using System;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    //ゲームマネージャー(シーン遷移している時も所持し続けるのでインスタンスのメモリがの残り続ける)
    private GameManager gameManager;

    private GameObject battleUIObj;
    private Player player;
    public Character enemyCharacter;

    public GameObject enemyListObj;

    //ボールオブジェクト
    private Ball ball;

    //猶予がつくまでn秒毎に１回動く
    private float moveTimer = 0f;
    private float moveTimeDelay = 1.5f;

    //アニメーション用
    private Animator enemyAnimator;

    //タワーの領域のタイルを保持する
    private Tile enemyTiles;

    //マップのx,y座標 
    public int[] enemyCurrentTileNum = new int[2];
    //タイルの脅威度マップ(0で脅威度最低)
    public int[][] threatLevelMap = new int[3][];


    //エネミーのオブジェクト、データを保持
    public GameObject enemyObj;
    public string enemyObjName = "Slime01";

    //エネミーの現在のHPを保持(enemyCharacterのステータスが初期化限界被ダメージの実装のためにここに保持)
    public float currentHP;


    //Enemyのセットを初期化で一回だけ実行するために
    private bool setEnemyBool = true;

    //シーン変更
    public SceneChanger sceneChanger;
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        battleUIObj = gameManager.BattleUIObj;
        player = gameManager.PlayerObj.GetComponent<Player>();
        enemyListObj = gameManager.EnemyListObj;
        ball = gameManager.BallObj.GetComponent<Ball>();
        enemyTiles = gameManager.EnemyTileObj.GetComponent<Tile>();

        enemyCurrentTileNum = new int[] { 1, 1 };
        //タイルのセット数は決まっている3×3
        for(int i = 0; i < 3; i++)
        {
            threatLevelMap[i] = new int[3];
        }
    }

    void Update()
    {
        //一番最初だけ入る処理
        if (setEnemyBool)
        {
            // Doing this in Update rather than Start means every Start in the scene, including
            // EnemyDataList filling enemyStatus, has already run; SetEnemyData returns false, so
            // this block runs once.
            setEnemyBool = SetEnemyData(sceneChanger.currentStageNum);
            currentHP = enemyCharacter.status.HP;
        }


        //バトル中ではないとき無効
        if (gameManager.currentScene == CurrentScene.Battle && !battleUIObj.GetComponent<BattleUIManager>().battleOver)
        {
            
            ThreatLevelMapping();
            if (enemyCharacter.damagedSignal)
            {
                // Added once per hit, because damagedSignal is cleared later in this same block.
                // The +2 lasts until ThreatLevelMapping next rewrites the map, which it does only
                // while the player holds the ball.
                threatLevelMap[enemyCurrentTileNum[0]][enemyCurrentTileNum[1]] += 2;
            }

            //最初動くまで1.5秒
            moveTimer += Time.deltaTime;
            if (moveTimer >= moveTimeDelay)
            {
                EnemyMove();
                moveTimer = 0f;
            }

            if (enemyCharacter.damagedSignal)
            {
                currentHP -= gameManager.PlayerObj.GetComponent<Player>().playerCharacter.status.Attack;
                enemyAnimator.Play("Damaged");
                enemyCharacter.damagedSignal = false;
            }
        }
        
    }

    //段階に応じたステータスを与える
    public bool SetEnemyData(int stageNum)
    {
        //EnemyObj と EnemyAnimObj の名前一致させ、同じものを参照する
        enemyObjName = enemyListObj.GetComponent<EnemyDataList>().enemyStatus[stageNum].CharacterName;

        enemyObj = Instantiate(enemyListObj.transform.Find(enemyObjName).gameObject, this.gameObject.transform);

        enemyObj.SetActive(true);

        enemyCharacter = enemyObj.GetComponent<Character>();

       

        enemyCharacter.status = enemyListObj.GetComponent<EnemyDataList>().enemyStatus[stageNum];


        enemyAnimator = enemyObj.transform.Find("Model").Find(enemyObjName).GetComponent<Animator>();

        enemyCurrentTileNum = new int[] { 1, 1 };

        // Translate offsets from the current position by the middle tile's centre, whereas
        // EnemyMove later sets the position outright.
        transform.Translate(enemyTiles.tiles[enemyCurrentTileNum[0], enemyCurrentTileNum[1]].tileCenter);

        //一度データをセットした時点でfalse
        return false;


    }

    //ボールの状態によるタイルの脅威度マッピング
    private void ThreatLevelMapping()
    {
        // The map is rewritten only while the player holds the ball; in every other state the last
        // map, including hit penalties, is kept.
        if (ball.ballState == Ball.BallState.HoldingPlayer)
        {
            
            for (int x= 0; x < 3; x++)
            {
                //最後列は常に脅威度は１にしておく
                threatLevelMap[0][x] = 1;
                threatLevelMap[1][x] = 0;
                threatLevelMap[2][x] = 0;
                //プレイヤーと同じ列だった場合
                if (player.playerCurrentTileNum[1] == x)
                {
                    threatLevelMap[0][x]++;
                    //プレイヤーによるボール排出に警戒
                    threatLevelMap[1][x]++;
                }


            }


        }
    }
    //脅威度マップを0にする
    private void ResetThreatMap()
    {
        for(int x = 0; x < 3; x++)
        {
            for(int y =0; y < 3; y++)
            {
                threatLevelMap[x][y] = 0; 
            }
        }
    }
    //我の脅威度チェック
    private int[] CheckThreatLevel()
    {
        //仮のtilechecker
        int[] tmpChecker;
        // Neighbours off the grid keep the value 10, above anything ThreatLevelMapping writes, so
        // they lose to any real neighbour with a lower value.
        int[] checkThreatLevel = new int[] { 10,10,10,10 };
        

        // tmpChecker refers to the same array as enemyCurrentTileNum, so the step below also
        // updates the enemy's stored tile.
        tmpChecker = enemyCurrentTileNum;
        int tmpTileC = threatLevelMap[enemyCurrentTileNum[0]][enemyCurrentTileNum[1]];



        if (enemyCurrentTileNum[1] < 2)
        {
            // Candidate order: 0 is second index +1, 1 is first index +1, 2 is second index −1 and
            // 3 is first index −1; the switch below uses the same order.
            checkThreatLevel[0] = threatLevelMap[enemyCurrentTileNum[0]][enemyCurrentTileNum[1] + 1];
        }
        if (enemyCurrentTileNum[0] < 2)
        {
            checkThreatLevel[1] = threatLevelMap[enemyCurrentTileNum[0] + 1][enemyCurrentTileNum[1]];
        }
        if (enemyCurrentTileNum[1] > 0)
        {
            checkThreatLevel[2] = threatLevelMap[enemyCurrentTileNum[0]][enemyCurrentTileNum[1] - 1];
        }
        if (enemyCurrentTileNum[0] > 0)
        {
            checkThreatLevel[3] = threatLevelMap[enemyCurrentTileNum[0] - 1][enemyCurrentTileNum[1]];
        }
        
       
        int tmpModeNum = MinSerchArray(checkThreatLevel, 4);
          
 

       

        // A tie with the current tile still causes a move. Example at {1,1} with the map above:
        // current 0, candidates {1,0,0,1}, so index 1 or 2 is chosen and the enemy steps to {2,1}
        // or {1,0}.
        if (checkThreatLevel[tmpModeNum] <= tmpTileC)
        {
            switch (tmpModeNum)
            {
                //右に行く
                case 0:
                    if (tmpChecker[1] < 2)
                    {
                        tmpChecker[1]++;                       
                    }
                    break;

                //上に行く
                case 1:
                    if(tmpChecker[0] < 2)
                    {
                        tmpChecker[0]++;                        
                    }
                    break;

                //左に行く
                case 2:
                    if (tmpChecker[1] > 0)
                    {
                        tmpChecker[1]--;                        
                    }
                    break;

                //下に行く
                case 3:
                    if (tmpChecker[0] > 0)
                    {
                        tmpChecker[0]--;                        
                    }
                    break;

            }
        }


        return tmpChecker;
    }
    //エネミーが選択したタイルに行く
    private void EnemyMove()
    {
        int[] targetTileC = CheckThreatLevel();

        transform.position = enemyTiles.tiles[targetTileC[0], targetTileC[1]].tileCenter;
    }
    //エネミーのボールを投げる・キャッチする判定
    private void EnemyThrowAndCatch()
    {
        // Space throws when the enemy holds the ball and attempts a catch otherwise; a successful
        // catch grants 100 experience.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            //ボールをプレイヤー陣営に投げる判定
            if (ball.ballState == Ball.BallState.HoldingEnemy)
            {
                ball.BallThrow(enemyCharacter.status.BallSpeedGain);    
            }
            //エネミー陣営のボール獲得
            else if (ball.ballState != Ball.BallState.HoldingEnemy)
            {
                if (enemyCharacter.BattleCatchJudge(enemyCharacter.catchTimer))
                {
                    ball.BallCatch(enemyCharacter);
                    //経験値を獲得
                    enemyCharacter.status.CurrentExp += 100;
                }
                
            }
        }
    }
    //配列から最小の値を拾い、その添え字を返す
    private int MinSerchArray(int[] array, int num)
    {

        // minNum comes from MyArrayControl.Min_Int over the first num entries, and IndexOf gives
        // the first position that holds it.
        int minNum = MyArrayControl.Min_Int(array, num);

        //最小値の要素番号を拾う
        int MinNumPlace_FirstHit = Array.IndexOf(array, minNum);

        
        //同じ最小値が複数ある場合はランダムに選ぶ
        System.Random rand = new System.Random();
        int rand2 = 0;
        // Each other position equal to the minimum takes the choice on a coin flip, so later ties
        // are favoured: with {0,3,0,0}, index 3 wins half the time, and index 2 and index 0 each a
        // quarter.
        for (int c= 0; c < num; c++)
        {
            rand2 = rand.Next(0, 2);
            //最小値が配列内に複数ない場合飛ばす
            if (c != MinNumPlace_FirstHit && array[c] == minNum && rand2 == 0)
            {
                MinNumPlace_FirstHit = c;
            }
            
        }

         return MinNumPlace_FirstHit;
    }
}
