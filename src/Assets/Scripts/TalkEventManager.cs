/*
 * Plays one talk event on a UI prefab. Start asks TalkEvent to fill its arrays for talkEventNum,
 * which SceneChanger writes before instantiating. Each frame Update shows the line at talkIndex,
 * activates the speaker model under TalkerL or TalkerR by name, and plays the TalkFrame animation
 * that matches the line's position. Space advances one line; pressing it on the last index
 * deactivates the object and, in the battle scene, sets BattleUIManager.talkEventOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalkEventManager : MonoBehaviour
{
    [SerializeField]
    GameManager gameManager;

    [SerializeField]
    public GameObject[] characters;
    
    public struct TalkCharacter
    {
        string Name;
        GameObject Model;
    }
    [SerializeField]
    TalkCharacter[] talkCharacters = new TalkCharacter[2];
    TalkEvent talkEvent = new TalkEvent();
    BattleUIManager battleUI;

    /// <summary>
    /// Must be set before Start, because SetTalkStrs reads it only once there.
    /// </summary>
    public int talkEventNum;
    int talkStrLen;
    Text talkText;
    int talkIndex = 0;

    string talkerNameR = null;
    string talkerNameL = null;

    private void Awake()
    {
        this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Receives the index of the last line, which the Space handler compares against.
        this.talkStrLen = this.talkEvent.SetTalkStrs(this.talkEventNum);
        this.talkText = this.transform.Find("Canvas").Find("TalkText").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        this.talkText.text = this.talkEvent.talkStr[this.talkIndex];
        // A null name means this line does not change the left speaker, so the model already shown
        // stays active.
        if (this.talkEvent.talkerLName[this.talkIndex] != null)
        {
            // When the name differs, the previous model is hidden before the new one is shown. The
            // first time, while talkerNameL is null, the new model is simply activated.
            if (this.talkerNameL != null && this.talkEvent.talkerLName[this.talkIndex] != this.talkerNameL)
            {
                this.transform.Find("TalkerL").Find(this.talkerNameL).gameObject.SetActive(false);
                this.talkerNameL = this.talkEvent.talkerLName[this.talkIndex];
                this.transform.Find("TalkerL").Find(this.talkerNameL).gameObject.SetActive(true);
            }
            else
            {
                this.talkerNameL = this.talkEvent.talkerLName[this.talkIndex];
                this.transform.Find("TalkerL").Find(this.talkerNameL).gameObject.SetActive(true);
            }
        }
        if (this.talkEvent.talkerRName[this.talkIndex] != null)
        {
            if (this.talkerNameR != null && this.talkEvent.talkerRName[this.talkIndex] != this.talkerNameR)
            {
                this.transform.Find("TalkerR").Find(this.talkerNameR).gameObject.SetActive(false);
                this.talkerNameR = this.talkEvent.talkerRName[this.talkIndex];
                this.transform.Find("TalkerR").Find(this.talkerNameR).gameObject.SetActive(true);
            }
            else
            {
                this.talkerNameR = this.talkEvent.talkerRName[this.talkIndex];
                this.transform.Find("TalkerR").Find(this.talkerNameR).gameObject.SetActive(true);
            }
        }
        if (this.talkEvent.talkPos[this.talkIndex] == TalkEvent.TalkPosition.None)
        {
            this.transform.Find("TalkFrame").GetComponent<Animator>().Play("TalkFrame");
        }
        else if (this.talkEvent.talkPos[this.talkIndex] == TalkEvent.TalkPosition.Left)
        {
            this.transform.Find("TalkFrame").GetComponent<Animator>().Play("TalkFrameL");
        }
        else if (this.talkEvent.talkPos[this.talkIndex] == TalkEvent.TalkPosition.Right)
        {
            this.transform.Find("TalkFrame").GetComponent<Animator>().Play("TalkFrameR");
        }

        //スペースキー押下
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // With talkStrLen 9, presses at indices 0..8 advance and the press at 9 closes the
            // event; talkIndex still rises to 10, but the inactive object no longer updates.
            if (this.talkIndex >= this.talkStrLen)
            {
                if (this.gameManager.scene.name == "BattleScene")
                {
                    this.battleUI = this.gameManager.BattleUIObj.GetComponent<BattleUIManager>();
                    this.battleUI.talkEventOver = true;
                }
                // The object is deactivated, not destroyed;
                // SceneChanger.EventObjectActiveInHierarchy reads this state.
                this.gameObject.SetActive(false);
            }
            this.talkIndex++;
        }
    }
}
