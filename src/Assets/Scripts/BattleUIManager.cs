/*
 * Drives the battle screen from intro to result and then out of the scene. On its first Update it
 * fills the four skill slots with icons from the player's skills. It then waits for
 * GameManager.eventOver to play the start animation, and a key press during the BattleStart2 state
 * sets battleStartAnimEnd and clears battleOver, which Ball, Enemy and GameManager read to let the
 * battle run. When either side's HP reaches zero it plays the defeat or victory animation and sets
 * battleOver, and the next key press picks the scene to load from that animation's state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleUIManager : MonoBehaviour
{
    //スキルアイコンを入れるオブジェクト
    public GameObject[] skillIconsObj = new GameObject[4];
    public GameManager gameManager;

    public GameObject playerObj;
    public GameObject enemyObj;
    public GameObject MainCanvasObj;

    //アニメーションが完了しているかどうか
    public bool battleStartAnimEnd = false;
    public bool talkEventOver = false;
    //バトルが終わっているかどうか
    public bool battleOver = true;
    //戦闘シーン開始時
    private bool onceTime; 

    //デバッグ用
    public GameObject DebugUIObj;

    //バトル開始時のアニメーション
    private Animator battleStartAnim;
    private Animator battleEndAnim;

    public SceneChanger sceneChanger;
   
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        DebugUIObj = GameObject.Find("DebugUI");

        playerObj = gameManager.PlayerObj;
        enemyObj = gameManager.EnemyObj;

        MainCanvasObj = gameManager.BattleUIObj.transform.Find("Canvas").gameObject;

        onceTime = true;
    }

    // Update is called once per frame
    void Update()
    {
        ///バトルに入った時の処理

        //アニメーションセット
        battleStartAnim = MainCanvasObj.transform.Find("BattleStart").gameObject.GetComponent<Animator>();
        battleEndAnim = MainCanvasObj.transform.Find("GameOver").gameObject.GetComponent<Animator>();


        //最初だけ入る処理
        if (onceTime)
        {
            //スキルセットを反映させるか。
            for(int i = 0; i < 4; i ++)
            {
                // Each icon is instantiated under Canvas/Skills/Skill0 to Skill3 from the player's
                // SetSkill entry, so the player's Character must already have four skills with
                // IconObj set.
                skillIconsObj[i] = Instantiate(playerObj.GetComponent<Character>().status.SetSkill[i].IconObj, MainCanvasObj.transform.Find("Skills").Find($"Skill{i}"));
            }
            

            onceTime = false;
        }


        ///呼ばれる判定
        
        if (battleStartAnim.GetCurrentAnimatorStateInfo(0).IsName("Default") && gameManager.eventOver && !battleStartAnimEnd)
        {
            battleStartAnim.SetTrigger("BattleStart");
            
        }

        if(battleStartAnim.GetCurrentAnimatorStateInfo(0).IsName("BattleStart2") && Input.anyKeyDown)
        {
            battleStartAnim.SetTrigger("EnyKey");

            //入力を許可する
            battleStartAnimEnd = true;


            //戦闘を開始し、バトル系オブジェクトを動作許可する
            battleOver = false;
        }

        //ゲームオーバー判定

        if (gameManager.PlayerControlable && !battleOver && playerObj.GetComponent<Player>().currentHP <= 0)
        {
            battleEndAnim.Play("GameOver");
            battleOver = true;

        }
        // The player's defeat is checked first and sets battleOver, so if both HP values reach
        // zero in the same frame the victory branch is skipped.
        if(gameManager.PlayerControlable && !battleOver && enemyObj.GetComponent<Enemy>().currentHP <= 0)
        {
            battleEndAnim.Play("Victory");
            battleOver = true;
        }


        //キー入力を受けたらシーンを変える
        if(battleOver && Input.anyKeyDown)
        {
            if(battleEndAnim.GetCurrentAnimatorStateInfo(0).IsName("GameOver"))
            {
                sceneChanger.ToTitleScene();
            }
            else if(battleEndAnim.GetCurrentAnimatorStateInfo(0).IsName("Victory"))
            {
                // Stage numbers index a six-entry enemy list, so stage 5 is the last battle, and a
                // win there leads to the ending instead of the map.
                if(sceneChanger.currentStageNum >= 5)
                {
                    sceneChanger.ToEndingScene();
                }
                else
                {
                    sceneChanger.ToMapScene();
                }
                
            }
        }
    }

    //スキル使用後のアニメーション
    public void UsedSkillAnim(int skillNum, float recastTime )
    {
        Animator skillAnimator = skillIconsObj[skillNum].GetComponent<Animator>();

        //再使用待機時間に合わせたアニメーションに調整(元アニメーションの再生時間は 1f)
        skillAnimator.speed = 1f / recastTime;
        
        skillAnimator.Play("Used"); 
    }

    
    /// <summary>
    /// Writes live ball, level and HP values into the debug UI's text fields and tints the 3×3 tile
    /// images by the enemy's threat map.
    /// </summary>
    private void DebugView()
    {
        Text[] Texts = DebugUIObj.GetComponentsInChildren<Text>();
        Texts[0].text = $"test\n"
            + $"CurrentLv: {playerObj.GetComponent<Player>().playerCurrentLevel}\n"
            + $"TotalExp: {playerObj.GetComponent<Character>().status.CurrentExp}\n"
            + $"HoldingC: {gameManager.BallObj.GetComponent<Ball>().holdingCharacterObj.tag}\n"
            + $"BallState: {gameManager.BallObj.GetComponent<Ball>().ballState}\n"
            + $"EnemyObj; {gameManager.EnemyObj.GetComponent<Enemy>().enemyObjName}\n"
            + $"P_HP: {gameManager.PlayerObj.GetComponent<Player>().currentHP}  E_HP: {gameManager.EnemyObj.GetComponent<Enemy>().currentHP}\n";
        
        Texts[1].text = $"{playerObj.GetComponent<Character>().catchTimer} \n"
            + $"{playerObj.GetComponent<Character>().acceptState} \n"
            + $"CurrentBallCollid: {gameManager.BallObj.GetComponent<Ball>().currentCollider.gameObject.name}\n"
            + $"BallSpd: {gameManager.BallObj.GetComponent<Ball>().ballSpeed}\n";

        //TileのthreatLevel 色反映
        GameObject[][] tilesObj = new GameObject[3][];
        for (int i = 0; i < 3; i++)
        {
            tilesObj[i] = new GameObject[3];  
        }

        for(int x = 0; x < 3; x++)
        {
            for(int y = 0; y < 3; y++)
            {
                tilesObj[x][y] = DebugUIObj.transform.Find("Canvas").Find("Tiles").Find($"Tile{x}{y}").gameObject;
                // The red channel is threat × 0.3, so threat 0 gives no red and threat 2 gives
                // 0.6.
                tilesObj[x][y].GetComponent<RawImage>().color = new Color(enemyObj.GetComponent<Enemy>().threatLevelMap[x][y]*0.3f, 0.5f, 0.5f);


            }
        }
    }
    
    
}
