/*
 * Builds the player's per-level growth table: entry i needs i × 100 experience and adds 1 HP, 1
 * Attack and 0.2 ball speed gain, for levels 0 to playerMaxLevel.
 */
using UnityEngine;


public class LevelList : MonoBehaviour
{

    //取得したいキャラクターのゲームマネージャー
    private GameManager gameManager;

    //プレイヤーのレベル上限
    public int playerMaxLevel = 10;
    //プレイヤーの必要経験値　上げ幅 スキル アクティブかパッシブか
    public ValueParLevel[] playerList = new ValueParLevel[11];

    public struct ValueParLevel
    {       
        //プレイヤーのレベル上げた時の上げ幅を保持
        public int level;
        public float requireExp;
        public float dHP;
        public float dAttack;
        public float dBallSpeed;

        public Skill skill;

    }

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        //プレイヤー各レベルの上昇ステータスを保存

        for (int i = 0; i <= playerMaxLevel; i++)
        {

            playerList[i] = SetValueParLevel(i, i * 100, 1, 1, 0.2f);
            if (i == 1)
            {
                playerList[i].skill = new Skill();
            }
        }



    }

    // Update is called once per frame
    void Update()
    {

    }

    //引数は int:レベル, float:必要経験値, float:攻撃力,HP増加量, float:ボールスピードゲイン上昇量
    public ValueParLevel SetValueParLevel(int Lv, float reqExp, float hp, float atk, float ballSpd)
    {


        // Arguments map in order to level, requireExp, dHP, dAttack and dBallSpeed, and each entry
        // gets its own new Skill.
        ValueParLevel vprlevel = new ValueParLevel();
        vprlevel.level = Lv;
        vprlevel.requireExp = reqExp;
        vprlevel.dHP = hp;
        vprlevel.dAttack = atk;
        vprlevel.dBallSpeed = ballSpd;
        vprlevel.skill = new Skill();

        return vprlevel;
    }


}
