/*
 * Plays a sound by looking up child objects: the sound type picks a group child under this object,
 * and the name picks an AudioSource child inside that group.
 */
using UnityEngine;

public class BattleSoundManager : MonoBehaviour
{
    private GameManager gameManager;
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //ゲーム内音の再生関数(音のタイプと音の名前を入れる引数)
    public void SoundPlay(SoundType soundType,string soundName)
    {
        //subObjの中から音のタイプにあったオブジェクトを抽出
        GameObject soundTypeObj;
        switch (soundType)
        {
            case SoundType.BGM:
                soundTypeObj = transform.Find("BGMs").gameObject;
                break;
            case SoundType.SE:
                soundTypeObj = transform.Find("SoundEffects").gameObject;
                break;
            // SoundType declares only BGM and SE, so the Others group is reached only by a value
            // outside those two.
            default:
                soundTypeObj = transform.Find("Others").gameObject;
                break;              
        }

        //タイプの中から音の名前にあったオブジェクトを抽出し、音を再生
        soundTypeObj.transform.Find(soundName).gameObject.GetComponent<AudioSource>().Play();

        
    }

    //音の列挙体
    public enum SoundType
    {
        BGM,
        SE,
    }
}
