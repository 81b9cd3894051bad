using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Joins the game's parts: the mode, the local runners and the split-screen cameras.
/// </summary>
public class GamePlay : MonoBehaviour
{
    public enum GameMode
    {
        Single,
        Double,
        Online,
    }

    public static GamePlay Instance;
    public GameMode gameMode = GameMode.Single;
    public WalkMan man1;
    public WalkMan man2;
    public GameObject doubleCamera1;
    public GameObject doubleCamera2;
    public List<WalkMan> onlineMans = new List<WalkMan>();

    void Start()
    {
        Instance = this;
    }

    // Keeps the scores that GameScene reads: the lane markers each runner has passed.
    void Update()
    {
        if (man1 == null)
            return;
        int score1 = (int)(man1.getTransform().localPosition.x / WalkMan.stepWidth);
        if (gameMode == GameMode.Double) {
            DataCache.Set("DoublePlayerScore1", score1);
            DataCache.Set("DoublePlayerScore2", (int)(man2.getTransform().localPosition.x / WalkMan.stepWidth));
        }
        else {
            UserData.setCurrentScore(score1);
        }
    }

    public void GameInit()
    {
        InitMans();
        GameScene.Instance.GameInit();
    }

    public void GameInitOnline(int onlineId, string onlineDatas)
    {
        gameMode = GameMode.Online;
        InitMans();
        onlineMans = GameMan.Instance.GameInitOnline(onlineId, onlineDatas);
        GameScene.Instance.GameInitOnline(onlineId);
    }

    public void GameRestart()
    {
        GameMan.Instance.GameExit();
        InitMans();
        GameScene.Instance.GameRestart();
    }

    public void GameExit()
    {
        GameScene.Instance.GameExit();
        GameMan.Instance.GameExit();
    }

    // Spawns the local runners for the mode and sets the scores to 0.
    private void InitMans()
    {
        man1 = GameMan.Instance.GameInit1();
        man2 = gameMode == GameMode.Double ? GameMan.Instance.GameInit2() : null;
        UserData.setCurrentScore(0);
        DataCache.Set("DoublePlayerScore1", 0);
        DataCache.Set("DoublePlayerScore2", 0);
    }

    // The leading local runner.
    public WalkMan GetManBefore()
    {
        if (gameMode == GameMode.Double && man2.getTransform().localPosition.x > man1.getTransform().localPosition.x)
            return man2;
        return man1;
    }

    // The trailing local runner.
    public WalkMan GetManAfter()
    {
        if (gameMode == GameMode.Double && man2.getTransform().localPosition.x < man1.getTransform().localPosition.x)
            return man2;
        return man1;
    }
}
