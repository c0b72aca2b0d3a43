using UnityEngine;

//敵キャラクターのデータを管理するスクリプト
public class EnemyDataList : MonoBehaviour
{
    //各エネミーのステータスを保持しておく
    public Character.Status[] enemyStatus;

    
    // Start is called before the first frame update
    void Start()
    {
        //liist初期化
        enemyStatus = new Character.Status[6];

        //各エネミーのステータスを保持(HP,攻撃力 対応ゲージ増加量 キャッチ受付時間)  :通常1 
        enemyStatus[0] = Character.SetCharacterStatus("Slime01", 2f, 1f, 1f, 0.1f);
        // The index is the stage number, 0–5. Fields are name, HP, attack, speed gain and catch
        // window in seconds. Each name must match an EnemyList child.
        enemyStatus[1] = Character.SetCharacterStatus("FreakWood01", 3f, 1f, 1f, 0.2f);
        enemyStatus[2] = Character.SetCharacterStatus("Slime02", 3f, 1f, 1f, 0.2f);
        enemyStatus[3] = Character.SetCharacterStatus("Skelton", 3f, 1f, 1f, 0.2f);
        enemyStatus[4] = Character.SetCharacterStatus("FreakWood02", 3f, 1f, 1f, 0.2f);
        enemyStatus[5] = Character.SetCharacterStatus("Boss", 5f, 1f, 1f, 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
