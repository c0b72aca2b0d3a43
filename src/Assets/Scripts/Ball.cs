/*
 * Moves the battle ball along its x axis between the two shields and tracks who holds it. In each
 * battle frame, Update clamps the speed, reverses it past either shield, pins a held ball to its
 * holder at zero speed, and then translates it by ballTarget times speed. Throws, bounces and
 * catches come from outside through BallThrow, BallBounce and BallCatch. OnTriggerEnter2D bounces
 * a thrown ball off the shields and opens a character's catch window. The sign of ballSpeed
 * carries direction: positive for player throws, negative for enemy throws.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    private GameManager gameManager;
    //ボールの持ち手判別のために
    private GameObject playerObj;
    private GameObject enemyObj;
    private GameObject playerShieldObj;
    private GameObject enemyShieldObj;
    /// <summary>
    /// Set by BallCatch from the catcher's territory and also written directly by
    /// Character.BattleCatchJudge; Update snaps the ball to this object while ballState is a
    /// holding state.
    /// </summary>
    public GameObject holdingCharacterObj;
    //プレイヤーの手の位置(ブレないように)
    private Vector3 playerHandPosition;
    //ボールを持っているキャラクターのステータスを保持
    public BallState ballState = BallState.HoldingPlayer;

    //ボールの当たり判定を一定時間保持する(ボールと盾にめり込まないように)
    public float ballSpeed = 0f;
    private Vector3 ballTarget;
    public float onTriggerTime = 0.0f;

    //ボールのスピードの基準値、最大値、最小値
    public float defaultBallSpeed = 15f;
    private float maxBallSpeed = 30f;
    private float minBallSpeed = 5f;
    public float ballSpeedGain = 1f;

    //サウンド処理
    private BattleSoundManager soundManager;
    private BattleUIManager battleUI;
    //当たり判定の重複
    public Collider2D currentCollider;
    void Start()
    {
        playerHandPosition.Set(0, 0, 0);
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        soundManager = gameManager.BattleSoundObj.GetComponent<BattleSoundManager>();
        battleUI = gameManager.BattleUIObj.GetComponent<BattleUIManager>();

        playerObj = gameManager.PlayerObj;
        enemyObj = gameManager.EnemyObj;
        ballState = BallState.HoldingPlayer;
        holdingCharacterObj = playerObj;

        transform.position = holdingCharacterObj.transform.position + playerHandPosition;

        ballTarget.Set(10f, 0f, 0f);
        ballSpeed = 0f;
        onTriggerTime = 0f;

        currentCollider = gameObject.GetComponent<BoxCollider2D>();
    }


    void Update()
    {
        //ボールの状態によるスピード、移動先の決定
        if(gameManager.currentScene == CurrentScene.Battle && !battleUI.battleOver)
        {
            // Clamping runs before the holding check, so a held ball's 0 becomes +5 here
            // (Mathf.Sign(0) is 1) and is then set back to 0 below, which keeps the ball still.
            BallSpeedLimitControll();

            BallOutArea();
            //プレイヤーの手にボールが乗って、手と共に移動
            if (ballState == BallState.HoldingPlayer || ballState == BallState.HoldingEnemy)
            {
                transform.position = holdingCharacterObj.transform.position + playerHandPosition;              
                ballSpeed = 0f;
            }
            
            //ボールの移動
            transform.Translate(ballTarget * Time.deltaTime * ballSpeed);
        }
        else
        {
            ballSpeed = 0f;
            return;
        }
       
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {           
        //当たり判定が重複している場合は以下の処理を行わない
        if (collision != currentCollider)
        {
            currentCollider = collision;

            // Only a ball in flight reacts; hits while it is held are recorded in currentCollider
            // but otherwise ignored.
            if (ballState == BallState.ThrowedEnemy || ballState == BallState.ThrowedPlayer)
            {
                
                if (collision.gameObject == gameManager.PlayerShieldObj || collision.gameObject == gameManager.EnemyShieldObj)
                {
                    soundManager.SoundPlay(BattleSoundManager.SoundType.SE,"HitSound");

                    //ボールのバウンド
                    BallBounce();
                }
                else if(collision.gameObject.tag == "Player" || collision.gameObject.tag == "Enemy")
                {
                    // キャラクターのキャッチ受付状態をキャッチ受付中にする
                    collision.gameObject.GetComponent<Character>().acceptState = Character.CatchAcceptState.Accepting;
                }

            }
                
        }
             
        
    }
    //ボールのスピードをセットする関数
    public float SetBallSpeed(float spd)
    {
        ballSpeed = spd;

        return ballSpeed;
    }
    //ボールを止めるが、スピードの値は保持する
    public float BallStop()
    {
        float tmpB = ballSpeed;
        ballSpeed = 0f;

        return tmpB;
    }

    //ボールを投げたら,キャラクターの状態をボールを投げた状態にする関数
    public void BallThrow(float spdGain)
    {
        if(ballState == BallState.HoldingPlayer)
        {
            ballState = BallState.ThrowedPlayer;
            //ボールのスピード
            if (defaultBallSpeed * spdGain <= maxBallSpeed)
            {
                // Example: defaultBallSpeed 15 and spdGain 1.5 give 22.5; spdGain 3 gives 45,
                // which is capped to 30.
                ballSpeed = defaultBallSpeed * spdGain;
            }
            else
            {
                ballSpeed = maxBallSpeed;
            }
            
        }
        else if(ballState == BallState.HoldingEnemy)
        {
            ballState = BallState.ThrowedEnemy;
            //ボールのスピード
            if (defaultBallSpeed * spdGain >= -maxBallSpeed)
            {
                // The enemy throw negates the speed so the ball travels toward the player side.
                ballSpeed = -defaultBallSpeed * spdGain;
            }
            else
            {
                ballSpeed = -maxBallSpeed;
            }               
        }
    }
    //ボールを跳ね返す(倍率でスピードを調整)
    public void BallBounce(float bounceGain = 1f)
    {
        // Reverses direction and scales the magnitude: 20 with a gain of 0.8 becomes -16, and the
        // default gain of 1 keeps the magnitude.
        ballSpeed = ballSpeed * -1f * bounceGain;
    }
    //ボールキャッチ成功時に当たったキャラクターの状態をボールを持った状態にする
    public void BallCatch(Character catchedCharacter)
    {     
        //プレイヤー陣営のキャラクターとの当たり判定がプレイヤーの場合
        if(catchedCharacter.territory == Character.CharacterTerritory.Player)
        {
            holdingCharacterObj = playerObj;
            ballState = BallState.HoldingPlayer;
        }
        //プレイヤー陣営のキャラクターとの当たり判定が敵(プレイヤー陣内内のエネミー)の場合
        else
        {
            holdingCharacterObj = enemyObj;
            ballState = BallState.HoldingEnemy;
        }
        //止める
        ballSpeed = 0f;
    }
    //ボールのスピードの最大の値、最小値で制御をかける
    private void BallSpeedLimitControll()
    {
        if(Mathf.Abs(ballSpeed) < minBallSpeed)
        {
            // Keeps any speed's magnitude within 5 to 30 while preserving its sign, e.g. -3
            // becomes -5 and 40 becomes 30.
            ballSpeed = Mathf.Sign(ballSpeed) * minBallSpeed;
        }
        else if(Mathf.Abs(ballSpeed) > maxBallSpeed)
        {
            ballSpeed = Mathf.Sign(ballSpeed) * maxBallSpeed;
        }        
    }
    //ボールが画面外に行かないように制御
    private void BallOutArea()
    {
        // Compares only x positions: at or beyond the enemy shield, or at or before the player
        // shield, the speed's sign flips through BallBounce.
        if (transform.position.x >= gameManager.EnemyShieldObj.transform.position.x)
        {
            BallBounce();

        }
        else if(transform.position.x <= gameManager.PlayerShieldObj.transform.position.x)
        {
            BallBounce();
        }
    }
    

    //ボールの状態(ステータス)の列挙体
    public enum BallState
    {
        HoldingPlayer = 0,
        HoldingEnemy = 1,
        ThrowedPlayer = 2,
        ThrowedEnemy = 3,

    }
}
