/*
 * Holds one combatant's stats and runs its catch window. The ball's trigger sets acceptState to
 * Accepting, after which Update counts catchTimer up. If status.CatchAcceptTime passes without a
 * catch, the character plays its hit effect and sound, raises damagedSignal for the owning script
 * to apply damage, and bounces the ball back at reduced speed. BattleCatchJudge is the catch
 * attempt: it succeeds only while Accepting and within the window, and it closes the window either
 * way.
 */
using UnityEngine;


public class Character : MonoBehaviour
{
    //キャラクターのステータス
    public Status status;
    //ボールのキャッチ受付状態
    public CatchAcceptState acceptState;
    //キャラクターがどちらの陣営か
    public CharacterTerritory territory;

    //キャッチタイムアタック受付始まり時間
    public float catchAcceptTimerStart;

    //ボール
    public Ball ball;
    public GameManager gameManager;

    //エフェクト用の子オブジェクトを取得
    public GameObject EffectsObj;
    /// <summary>
    /// status Section
    /// </summary>

    public struct Status
    {
        //キャラクターネーム
        public string CharacterName;

        public float HP;
        public float Attack;
        public float BallSpeedGain;
        public float CatchAcceptTime;
        public int Level;

        public float CurrentExp;
        public Skill[] SetSkill;

    }




    //キャッチ版
    public float catchTimer;
    private BattleSoundManager soundManager;

    //相手
    public GameObject opponentObj;
    public bool damagedSignal;

    /// <summary>
    /// Bounce factor applied to the ball after a missed catch: a ball at -20 returns at 16.
    /// </summary>
    float defaultBounceGain = 0.8f;
    public void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        ball = gameManager.BallObj.GetComponent<Ball>();
        soundManager = gameManager.BattleSoundObj.GetComponent<BattleSoundManager>();

        //ステータス
        status.CharacterName = "Name";
        status.Level = 0;
        status.HP = 5;
        status.Attack = 1;
        status.BallSpeedGain = 1f;
        status.CatchAcceptTime = 0.1f;
        status.CurrentExp = 0;

        acceptState = CatchAcceptState.Default;
        //スキルの配列を確保
        status.SetSkill = new Skill[4];
        for(int i= 0; i < 4; i ++)
        {
            status.SetSkill[i] = new Skill();
           

        }

        //　プレイヤーか敵か判定　　territoryに陣営設定
        if (gameObject.tag == "Player")
        {
            territory = CharacterTerritory.Player;
            // Objects with any other tag keep the default territory (Player) and have no opponent.
            opponentObj = gameManager.EnemyObj;
        }
        else if(gameObject.tag == "Enemy")
        {
            territory = CharacterTerritory.Enemy;
            opponentObj = gameManager.PlayerObj;
        }


        //キャッチアニメーション用
        
        catchTimer = 0f;


        //アニメーション取得
        EffectsObj = transform.Find("Effects").gameObject;

    }

    //毎フレーム呼ばれる
    public void Update()
    {
        //キャッチ受付中になったら キャッチタイマー開始
        if (acceptState == CatchAcceptState.Accepting)
        {
            catchTimer += Time.deltaTime;

            //ボールとのキャッチタイムアタックが外れた時点で
            if (catchTimer >= status.CatchAcceptTime)
            {
                //キャッチ受付状態を初期状態に戻して
                acceptState = CatchAcceptState.Default;
                //キャッチタイマーを初期化
                catchTimer = 0f;
                //ミス演出
                PlayEffectAnimation("HitEffect");

                soundManager.SoundPlay(BattleSoundManager.SoundType.SE, "HitSound");

                // Enemy reads this flag to subtract HP and add threat, then resets it to false.
                damagedSignal = true;
                //ボールを少しバウンドさせる
                ball.BallBounce(defaultBounceGain);
            }
        }
        else
        {
            // Resetting here means any return to Default, whether by a catch, a miss or a judge
            // call, starts the next window from zero.
            catchTimer = 0f;
        }
        
    }

    //ステータスのセット関数(現在使われていない)
    public void SetCharacter(string u_Name, float u_HP, float u_Attack, float u_BallSpeedGain, float u_CatchAcceptTime)
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        //ステータスの設定
        status.CharacterName = u_Name;
        status.HP = u_HP;
        status.Attack = u_Attack;
        status.BallSpeedGain = u_BallSpeedGain;

        status.CatchAcceptTime = u_CatchAcceptTime;

        //初期値0
        acceptState = CatchAcceptState.Default;

        ball = gameManager.BallObj.GetComponent<Ball>();
    }
    //キャラクターのステータスをセット(EnemyStageで使用している)
    public static Status SetCharacterStatus(string u_Name, float u_HP, float u_Attack, float u_BallSpeedGain, float u_CatchAcceptTime)
    {
        
        Status status;
        status.CharacterName = u_Name;
        status.HP = u_HP;
        status.Attack = u_Attack;
        status.BallSpeedGain = u_BallSpeedGain;

        status.CatchAcceptTime = u_CatchAcceptTime;

        status.Level = 0;
        status.CurrentExp = 0;

        status.SetSkill = new Skill[4];
        
        return status;
    }

    //キャッチを行おうとした時に呼ばれる関数(チャレンジタイムアタックの適性判定)
    public bool BattleCatchJudge(float currentTime)
    {
        //キャッチ受付中の場合
        if (acceptState == CatchAcceptState.Accepting)
        {
            //キャッチ受付している時間が　現在の適性時間内ならキャッチするとき
            if (currentTime <= status.CatchAcceptTime)
            {
                //ここまで到達した判定はプレイヤーの勝ち、敵陣営の負け通知
                ball.holdingCharacterObj = this.transform.gameObject;

                //キャッチ受付状態を初期化
                acceptState = CatchAcceptState.Default;

                //成功演出
                PlayEffectAnimation("CatchEffect");

                return true;

            }
            else
            {
                //キャッチ受付状態は０
                acceptState = CatchAcceptState.Default;

                return false;
            }
            
        }
        else
        {
            acceptState = CatchAcceptState.Default;
            return false;
        }
        
        
    }
    //レベルアップするかどうか
    public int LevelUp(LevelList.ValueParLevel valueParLevel)
    {
        // Applies one table entry's deltas once its requireExp is reached. Each passing call adds
        // them again, so callers must pass each level's entry only once. Example: 250 exp against
        // an entry needing 200 adds dHP, dAttack and dBallSpeed and sets Level to that entry's
        // level.
        if(status.CurrentExp >= valueParLevel.requireExp)
        {
            status.HP += valueParLevel.dHP;
            status.Attack += valueParLevel.dAttack;
            status.BallSpeedGain += valueParLevel.dBallSpeed;
            status.Level = valueParLevel.level;
        }

        return status.Level;
       
    }
    //エフェクトアニメーションを鳴らす
    private void PlayEffectAnimation(string animName)
    {
       // The effect child and its animator state share a name, e.g. Effects/CatchEffect plays the
       // state CatchEffect.
       EffectsObj.transform.Find(animName).gameObject.GetComponent<Animator>().Play(animName);
    }
    //キャッチ許容時間内かどうかを判定したい列挙体
    public enum CatchAcceptState
    {
        Default,
        Accepting,
        


    }
    //陣営を判定する列挙体
    public enum CharacterTerritory
    {
        Player,
        Enemy,
    }

}
