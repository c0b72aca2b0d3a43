/*
 * A ScriptableObject asset that keeps progress across scenes: six stage/enemy pairs, the current
 * stage index and the next talk-event index. OnAfterDeserialize resets the runtime fields from
 * serialized defaults. Each To*Scene method records the active scene in oldSceneName before
 * loading another scene. CallTalkEventObj chooses a talk-event number and instantiates the talk
 * prefab. EventFlags compares oldSceneName with currentSceneName to decide whether a talk event
 * should start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[CreateAssetMenu(fileName = "SceneScriptableObject", menuName = "SceneScriptableObject")]
public class SceneChanger : ScriptableObject, ISerializationCallbackReceiver
{
    public struct Stage
    {
        public string StageName;
        public string EnemyName;
    }
    [SerializeField]
    Stage[] stages = new Stage[6];
    [System.NonSerialized]
    public Stage currentStage;
    [SerializeField]
    int currentStageNum_def;
    [System.NonSerialized]
    public int currentStageNum;
    public GameObject TalkEventObj_prefab;
    TalkEventManager talkEventManager;
    [SerializeField]
    int currentTalkEventNum_def;
    [System.NonSerialized]
    public int currentTalkEventNum;

    Stage SetStage(string stageName, string enemyName)
    {
        Stage stage;
        stage.StageName = stageName;
        stage.EnemyName = enemyName;
        return stage;
    }
    private void Awake()
    {
        stages[0] = SetStage("Village", "Slime01");
        stages[1] = SetStage("Forest1", "FreakWood");
        stages[2] = SetStage("Town", "Slime02");
        stages[3] = SetStage("Cave", "Skelton");
        stages[4] = SetStage("Forest2", "FreakWood02");
        stages[5] = SetStage("Boss", "Boss");
        // This is the component on the prefab asset. Because talkEventNum is written there, each
        // instance made by Instantiate starts with that value.
        this.talkEventManager = TalkEventObj_prefab.GetComponent<TalkEventManager>();
    }

    public string oldSceneName;
    public string currentSceneName;
    public GameObject talkEventObj;

    /// <summary>
    /// Unity calls this after loading the asset's serialized data, so the non-serialized runtime
    /// fields restart from their _def values.
    /// </summary>
    public void OnAfterDeserialize()
    {
        oldSceneName = "Init";
        this.currentStage = stages[0];
        currentStageNum = currentStageNum_def;
        currentTalkEventNum = currentTalkEventNum_def;
    }
    public void OnBeforeSerialize() { }

    public void ToBattleScene()
    {
        this.oldSceneName = SceneManager.GetActiveScene().name;
        this.currentStage = stages[currentStageNum];
        SceneManager.LoadScene("BattleScene");
    }

    public void ToTitleScene()
    {
        this.oldSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("TitleScene");
        this.currentTalkEventNum = this.currentTalkEventNum_def;
        this.currentStageNum = this.currentStageNum_def;
        // LoadScene takes effect on the next frame, so resetting progress after the call still
        // happens before the title scene runs.
        this.currentStage = stages[0];
    }

    public void ToMapScene()
    {
        this.oldSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("MapScene");
        // Points at the next stage but leaves currentStageNum unchanged; for example, with
        // currentStageNum 2, currentStage becomes index 3, "Cave".
        this.currentStage = stages[currentStageNum+1];
    }

    public void ToEndingScene()
    {
        this.oldSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("EndingScene");
    }

    public void CallTalkEventObj(int num = -1)
    {
        // With the default -1, the title scene always plays event 0 and other scenes play
        // currentTalkEventNum; the counter advances in both cases. An explicit num leaves the
        // counter alone.
        if (num == -1)
        {
            if (SceneManager.GetActiveScene().name == "TitleScene")
            {
                this.talkEventManager.talkEventNum = 0;
            }
            else
            {
                this.talkEventManager.talkEventNum = this.currentTalkEventNum;
            }
            this.currentTalkEventNum++;
        }
        else
        {
            this.talkEventManager.talkEventNum = num;
        }
        talkEventObj = Instantiate(TalkEventObj_prefab);
        // Aligns the two names so EventFlags does not report the same scene entry again.
        oldSceneName = currentSceneName;
    }

    public bool EventFlags()
    {
        // Entering battle starts an event only if no event has played yet (counter 0).
        if (oldSceneName != "BattleScene" && currentSceneName == "BattleScene")
        {
            if (this.currentTalkEventNum == 0) return true;
        }
        if (oldSceneName != "EndingScene" && currentSceneName == "EndingScene")
        {
            // Setting 10 makes the next default CallTalkEventObj play TalkEvent's ending case 10.
            this.currentTalkEventNum = 10;
            return true;
        }
        return false;
    }

    public bool EventObjectActiveInHierarchy()
    {
        // Null until CallTalkEventObj has instantiated an event.
        if (this.talkEventObj == null)
        {
            return false;
        }
        return this.talkEventObj.activeInHierarchy;
    }
}
