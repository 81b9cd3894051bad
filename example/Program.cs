using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part (frames), the device's (taps) and the physics' (contacts).
/// </summary>
public static class Program
{
    private const float FrameTime = 1f / 60;

    public static void Main(string[] args)
    {
        ExampleScene.Build();
        Engine.RunFrame(FrameTime);
        string mode = args.Length > 0 ? args[0] : "single";
        if (mode == "select") {
            GameScene.Instance.ShowSetCharacters();
            Engine.RunFrame(FrameTime);
            Console.WriteLine("markers at " + string.Join(" ", Children(GameScene.Instance.gameLinesParent).Select(t => t.localPosition.x)));
            GameScene.Instance.ExitSetCharacters();
            Engine.RunFrame(FrameTime);
            Console.WriteLine("markers left " + Children(GameScene.Instance.gameLinesParent).Count);
            return;
        }
        GamePlay play = GamePlay.Instance;
        if (mode == "online") {
            play.GameInitOnline(1, File.ReadAllText(args[1]));
        }
        else {
            play.gameMode = mode == "double" ? GamePlay.GameMode.Double : GamePlay.GameMode.Single;
            play.GameInit();
        }
        for (int frame = 1; frame <= 600; frame++) {
            List<WalkMan> mans = new List<WalkMan> { play.man1, play.man2 }.Where(m => m != null).ToList();
            if (frame % 10 == 0) {
                mans.ForEach(m => m.OnClick());
            }
            foreach (Transform obstacle in Children(GameScene.Instance.gameObsParent)) {
                Collider2D collider = obstacle.GetComponent<Collider2D>();
                WalkMan man = mans.FirstOrDefault(m => m.getTransform().localPosition.x >= obstacle.localPosition.x);
                if (collider != null && collider.enabled && man != null) {
                    obstacle.gameObject.SendMessage("OnTriggerEnter2D", man.GetComponent<Collider2D>());
                }
            }
            Engine.RunFrame(FrameTime);
            if (frame % 60 == 0) {
                Console.WriteLine(Report(frame / 60, mans));
            }
        }
        play.GameExit();
        Engine.RunFrame(FrameTime);
        Console.WriteLine("left after exit: " + (Children(GameScene.Instance.gameLinesParent).Count
            + Children(GameScene.Instance.gameObsParent).Count + Children(GameScene.Instance.gameSrnsParent).Count));
    }

    private static string Report(int second, List<WalkMan> mans)
    {
        GamePlay play = GamePlay.Instance;
        List<Transform> lines = Children(GameScene.Instance.gameLinesParent);
        string line = second + "s " + string.Join(", ", mans.Select(Describe));
        line += play.gameMode == GamePlay.GameMode.Double
            ? " | scores " + DataCache.Get("DoublePlayerScore1") + ":" + DataCache.Get("DoublePlayerScore2")
            : " | score " + UserData.getCurrentScore();
        line += " best " + UserData.getUserBestScore();
        line += " | markers " + lines.Count(t => t.name.StartsWith("line")) + " ground " + lines.Count(t => t.name == "ground")
            + " scenery " + Children(GameScene.Instance.gameSrnsParent).Count + " obstacles " + Children(GameScene.Instance.gameObsParent).Count
            + " coins " + lines.Count(t => t.name == "coin");
        if (play.gameMode == GamePlay.GameMode.Online) {
            line += " | bots " + play.onlineMans.Count + " leader " + Describe(play.onlineMans.OrderByDescending(m => m.getTransform().localPosition.x).First());
        }
        return line;
    }

    private static string Describe(WalkMan man)
    {
        return man.name + " (character " + man.characterId + ") x " + man.getTransform().localPosition.x;
    }

    private static List<Transform> Children(Transform parent)
    {
        return parent.Cast<Transform>().ToList();
    }
}
