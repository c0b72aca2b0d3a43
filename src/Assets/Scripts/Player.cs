/*
 * Drives the player character during battle. Start gathers references from the GameManager and
 * from this object's components, and places the player on the middle tile of the 3x3 player grid.
 * Each frame it copies the character's HP into currentHP once and passes the next LevelList entry
 * to Character.LevelUp. While the battle scene is running and the battle is not over, it reads
 * keys to move between tiles, throw or catch the ball and trigger four skill slots. When the
 * Character raises damagedSignal, it subtracts the enemy's attack from currentHP and plays a hit
 * animation.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private GameManager gameManager;
    private GameObject battleUIObj;
    public Character playerCharacter;
    private LevelList levelList;
    public int playerCurrentLevel;
    /// <summary>
    /// Element 0 is the first index into Tile.tiles and changes with d/a; element 1 is the second
    /// index and changes with w/s. BattleOperate keeps each in 0..2.
    /// </summary>
    public int[] playerCurrentTileNum = new int[2];
    private GameObject playerTilesObj;
    private Tile playerTiles;
    private Ball ball;
    private string playerModelName;
    private Animator playerAnimator;
    public float currentHP;
    public float catchTimer;
    /// <summary>
    /// True until the first Update copies HP into currentHP; SetPlayerStatus then returns false, so
    /// the copy happens once.
    /// </summary>
    private bool setPlayerBool = true;

    // Start is called before the first frame update
    void Start()
    {
        this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        this.battleUIObj = this.gameManager.BattleUIObj;
        this.playerCharacter = this.gameObject.GetComponent<Character>();
        this.levelList = this.gameObject.GetComponent<LevelList>();
        this.playerCurrentLevel = 1;
        this.ball = this.gameManager.BallObj.GetComponent<Ball>();
        this.playerTilesObj = GameObject.Find("PlayerTiles");
        this.playerTiles = this.playerTilesObj.GetComponent<Tile>();
        this.playerCurrentTileNum = new int[2] { 1,1 };
        // Translate moves the player by the tile-center vector instead of setting its position, so
        // the player lands on the tile only if it started at the world origin; later moves assign
        // position directly.
        this.transform.Translate(this.playerTiles.tiles[this.playerCurrentTileNum[0], this.playerCurrentTileNum[1]].tileCenter, Space.World);
        this.playerModelName = "DodgeBoy";
        this.playerAnimator = this.transform.Find("Model").Find(this.playerModelName).GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        this.setPlayerBool = SetPlayerStatus(this.setPlayerBool);
        // Keeps playerCurrentLevel + 1 a valid index; for example, with playerMaxLevel 5 this runs
        // while the level is below 4, reading entries up to index 4.
        if (this.playerCurrentLevel < this.levelList.playerMaxLevel - 1)
        {
            this.playerCurrentLevel = this.playerCharacter.LevelUp(this.levelList.playerList[this.playerCurrentLevel + 1]);
        }
        if (this.gameManager.currentScene == CurrentScene.Battle && !this.battleUIObj.GetComponent<BattleUIManager>().battleOver)
        {
            BattleOperate();
            if (this.playerCharacter.damagedSignal)
            {
                // Each signal costs one enemy attack; clearing the flag afterwards stops the same
                // hit being applied again on the next frame.
                this.currentHP -= this.gameManager.EnemyObj.GetComponent<Enemy>().enemyCharacter.status.Attack;
                this.playerAnimator.Play("Damaged");
                this.playerCharacter.damagedSignal = false;
            }
        }
    }

    /// <summary>
    /// Each key press moves one tile and snaps the player to that tile's center. A press at the
    /// grid edge is ignored; for example, at [1,2] pressing w changes nothing.
    /// </summary>
    private void BattleOperate()
    {
        //現タイル番号の更新（X方向）
        if (Input.GetKeyDown("w") && this.playerCurrentTileNum[1] < 2)
        {
            this.playerCurrentTileNum[1]++;
            this.transform.position = this.playerTiles.tiles[this.playerCurrentTileNum[0], this.playerCurrentTileNum[1]].tileCenter;
        }
        if (Input.GetKeyDown("s") && this.playerCurrentTileNum[1] > 0)
        {
            this.playerCurrentTileNum[1]--;
            this.transform.position = this.playerTiles.tiles[this.playerCurrentTileNum[0], this.playerCurrentTileNum[1]].tileCenter;
        }
        //現タイル番号の更新（Z方向）
        if (Input.GetKeyDown("d") && this.playerCurrentTileNum[0] < 2)
        {
            this.playerCurrentTileNum[0]++;
            this.transform.position = this.playerTiles.tiles[this.playerCurrentTileNum[0], this.playerCurrentTileNum[1]].tileCenter;
        }
        if (Input.GetKeyDown("a") && this.playerCurrentTileNum[0] > 0)
        {
            this.playerCurrentTileNum[0]--;
            this.transform.position = this.playerTiles.tiles[this.playerCurrentTileNum[0], this.playerCurrentTileNum[1]].tileCenter;
        }
        //ボールを投げるorキャッチする
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space throws if the player holds the ball. In any other ball state, it catches only
            // when Character.BattleCatchJudge accepts the character's own catchTimer.
            if (this.ball.ballState == Ball.BallState.HoldingPlayer)
            {
                this.ball.BallThrow(this.playerCharacter.status.BallSpeedGain);
            }
            else if (this.ball.ballState != Ball.BallState.HoldingPlayer)
            {
                if (this.playerCharacter.BattleCatchJudge(this.playerCharacter.catchTimer))
                {
                    this.ball.BallCatch(this.playerCharacter);
                }
            }
        }
        //SetSkill i を選択
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // The slot number is passed so the UI can animate that icon; UseSkill ignores the
            // press until the recast time has passed.
            this.playerCharacter.status.SetSkill[0].UseSkill(this.playerCharacter, Time.time, 0);
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            this.playerCharacter.status.SetSkill[1].UseSkill(this.playerCharacter, Time.time, 1);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            this.playerCharacter.status.SetSkill[2].UseSkill(this.playerCharacter, Time.time, 2);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            this.playerCharacter.status.SetSkill[3].UseSkill(this.playerCharacter, Time.time, 3);
        }
    }

    //現在HPの値をセットするための関数
    private bool SetPlayerStatus(bool setBool)
    {
        if (setBool)
        {
            this.currentHP = this.playerCharacter.status.HP;
            return false;
        }
        else
        {
            return false;
        }
    }
}
