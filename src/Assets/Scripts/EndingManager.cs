using UnityEngine;

public class EndingManager : MonoBehaviour
{
    public SceneChanger sceneChanger;
    // Start is called before the first frame update
    void Start()
    {
        // Opens talk event 10 from Start, so it opens once per load of the ending scene.
        sceneChanger.CallTalkEventObj(10);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
