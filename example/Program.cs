// The example host: opens TitleScene, then runs frames from commands on standard input, one a line, and prints what the
// screen would show. A key name (w, a, s, d, space, up, down, left, right, or any other word) is a frame with that key
// down; a whole number N is N frames with no key; `start` clicks the title's start button.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneChanger sceneChanger = Scenes.Start();
Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    string command = line.Trim();
    if (command == "") continue;
    if (command == "start") Scenes.ClickStart();
    else if (int.TryParse(command, out int frames)) for (int i = 0; i < frames; i++) Engine.Frame();
    else Engine.Frame(command);
    Show();
}

void Show()
{
    Console.WriteLine($"== {SceneManager.GetActiveScene().name}  t={Time.time:F2}s");
    if (sceneChanger.EventObjectActiveInHierarchy())
    {
        Transform window = sceneChanger.talkEventObj.transform;
        string talk = window.Find("Canvas").Find("TalkText").GetComponent<Text>().text;
        Console.WriteLine($"talk [{window.Find("TalkFrame").GetComponent<Animator>().currentState}]: {talk?.Replace("\n", " / ")}");
    }
    GameObject battleUI = GameObject.Find("BattleUI");
    if (battleUI != null)
    {
        Transform canvas = battleUI.transform.Find("Canvas");
        GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        Player player = gameManager.PlayerObj.GetComponent<Player>();
        Enemy enemy = gameManager.EnemyObj.GetComponent<Enemy>();
        Ball ball = gameManager.BallObj.GetComponent<Ball>();
        Console.WriteLine($"BattleStart: {canvas.Find("BattleStart").GetComponent<Animator>().currentState}"
            + $"  GameOver: {canvas.Find("GameOver").GetComponent<Animator>().currentState}"
            + (battleUI.GetComponent<BattleUIManager>().battleOver ? "" : "  (battle on)"));
        Console.WriteLine($"player tile ({player.playerCurrentTileNum[0]},{player.playerCurrentTileNum[1]}) HP {player.currentHP}"
            + $"  enemy {enemy.enemyObjName} tile ({enemy.enemyCurrentTileNum[0]},{enemy.enemyCurrentTileNum[1]}) HP {enemy.currentHP}");
        Console.WriteLine($"ball {ball.ballState} x={ball.transform.position.x:F1}");
        List<string> sounds = new List<string>();
        foreach (AudioSource source in gameManager.BattleSoundObj.GetComponentsInChildren<AudioSource>())
        {
            heard.TryGetValue(source, out int before);
            for (int i = before; i < source.timesPlayed; i++) sounds.Add(source.gameObject.name);
            heard[source] = source.timesPlayed;
        }
        if (sounds.Count > 0) Console.WriteLine($"sounds: {string.Join(", ", sounds)}");
    }
    GameObject debugUI = GameObject.Find("DebugUI");
    if (debugUI != null) Console.WriteLine($"map: {debugUI.GetComponent<Text>().text?.Replace("\n", " ")}");
}
