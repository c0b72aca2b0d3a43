/*
 * Builds a 3x3 grid from the first nine children of its GameObject. Each entry keeps the child,
 * its world position as the tile center, Player or Enemy territory depending on which of the
 * GameManager's tile objects this is, and Default state. Player reads tileCenter to place itself.
 */
using UnityEngine;

public enum TileTerritory
{
    Player,//自分のタイル.
    Enemy//ゴールのタイル.
}

public enum TileState
{
    Default,//未処理.
    Broken,//破壊.（跳ね返った球が破壊）
    Placed//設置済み.
}

public struct ChiledTiles
{
    public GameObject tileObj;
    public Vector3 tileCenter;
    public TileTerritory tileTerritory;
    public TileState tileState;
}

public class Tile : MonoBehaviour
{
    public ChiledTiles[,] tiles = new ChiledTiles[3, 3];
    public GameManager GameManager;

    // Start is called before the first frame update
    void Start()
    {
        this.GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        int i = 0;
        for(int q = 0; q < 3; q++)
        {
            for (int r = 0; r < 3; r++)
            {
                // Children are taken in order, so child i becomes tiles[i / 3, i % 3]; child 5 is
                // [1,2]. The object needs at least nine children.
                tiles[q,r].tileObj = this.transform.GetChild(i).gameObject;
                tiles[q, r].tileCenter = tiles[q,r].tileObj.transform.position;
                // If this object is neither tile object, territory keeps its default value,
                // Player.
                if (this.gameObject == this.GameManager.PlayerTileObj)
                {
                    tiles[q, r].tileTerritory = TileTerritory.Player;
                }
                else if (this.gameObject == this.GameManager.EnemyTileObj)
                {
                    tiles[q, r].tileTerritory = TileTerritory.Enemy;
                }
                tiles[q, r].tileState = TileState.Default;
                i++;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
