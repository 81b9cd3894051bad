/*
 * Drives the game scenes frame by frame and checks the results: how track, coins and obstacles are
 * laid and removed, player and online-bot movement, restart and exit cleanup, character select,
 * obstacle knock-back, object dropping, mesh tinting, sliced-sprite shader values and bot names.
 * Every test starts with NewScene, which clears saved preferences, builds the example scene and
 * caches the GamePlay and GameScene singletons. It then moves time forward only through Frames,
 * using a fixed step, so frame counts map straight to seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Static and reassigned by NewScene in every test; the assembly attribute turns off parallel
    /// tests so two tests never share these at once.
    /// </summary>
    private static GamePlay play;
    private static GameScene scene;

    private static void NewScene()
    {
        // Clears stored values such as "Character" and "UserName" so nothing set by an earlier
        // test carries into this one.
        PlayerPrefs.DeleteAll();
        ExampleScene.Build();
        // One frame runs before the singletons are read, and the tests then use them without
        // further setup.
        Frames(1);
        play = GamePlay.Instance;
        scene = GameScene.Instance;
    }

    private static void Frames(int count)
    {
        // Each frame advances by a fixed 1/60 s, so 60 frames is one second and 27 frames is 0.45
        // s.
        for (int i = 0; i < count; i++) Engine.RunFrame(1f / 60);
    }

    private static void Tap(WalkMan man, int count)
    {
        // Runs a frame after each click so every tap is processed before the next one.
        for (int i = 0; i < count; i++) { man.OnClick(); Frames(1); }
    }

    private static List<Transform> Children(Transform parent, string prefix = "")
    {
        // Enumerating a Transform gives only its direct children; the default empty prefix matches
        // every child.
        return parent.Cast<Transform>().Where(t => t.name.StartsWith(prefix)).ToList();
    }

    private static float X(Component c)
    {
        return c.transform.localPosition.x;
    }

    private static string Records(int count, Func<int, string> clicks)
    {
        // Builds count records joined by ";;", each the Base64 of UTF-8 JSON; characterid cycles 1
        // to 6, so k = 7 gives id 2, and clickData comes from clicks for that id.
        return string.Join(";;", Enumerable.Range(0, count).Select(k => Convert.ToBase64String(Encoding.UTF8.GetBytes(
            "{\"characterid\":" + (k % 6 + 1) + ",\"clickData\":\"" + clicks(k % 6 + 1) + "\"}"))));
    }

    [Fact]
    public void SingleGameLaysTrackAheadAndCleansBehind()
    {
        NewScene();
        PlayerPrefs.SetInt("Character", 4);
        play.GameInit();
        Assert.Equal(4, play.man1.characterId);
        // A fresh single game lays lines out to x = 1050.
        Assert.Equal(1050, Children(scene.gameLinesParent, "line").Max(X));
        Tap(play.man1, 60);
        // Sixty taps at 150 units each reach x = 9000.
        Assert.Equal(9000, X(play.man1));
        List<float> lines = Children(scene.gameLinesParent, "line").Select(X).ToList();
        // After moving, lines reach at least 960 ahead of the player and none are left more than
        // 960 behind.
        Assert.True(lines.Max() >= 9960 && lines.Min() >= 9000 - 960);
        Assert.Contains(Children(scene.gameLinesParent, "ground"), g => X(g) == 8000);
        Assert.True(Children(scene.gameSrnsParent).Select(X).Max() >= 9960);
        // Each obs1 sits in a 150-wide slot whose index mod 6 is 1 or 3; x = 301 gives (300 / 150)
        // % 6 = 2, so it would fail.
        Assert.All(Children(scene.gameObsParent, "obs1"), o => Assert.Contains((int)(X(o) - 1) / 150 % 6, new[] { 1, 3 }));
        // Folds x into a distance from the nearest multiple of 900: x = 950 gives |1400 % 900 -
        // 450| = 50, which is inside the allowed 50 to 400.
        Assert.All(Children(scene.gameLinesParent, "coin"), c => Assert.InRange(Math.Abs((X(c) + 450) % 900 - 450), 50, 400));
    }

    [Fact]
    public void DoubleGameFollowsLeaderCleansBehindTrailerAndKeepsSlots()
    {
        NewScene();
        UserData.setCurrentScore(50);
        PlayerPrefs.SetInt("Character", 3);
        play.gameMode = GamePlay.GameMode.Double;
        play.GameInit();
        PlayerPrefs.SetInt("Character", 5);
        // The restart runs after "Character" has been changed to 5, yet both players still show 3.
        play.GameRestart();
        Frames(1);
        Assert.Equal(new[] { 3, 3 }, new[] { play.man1.characterId, play.man2.characterId });
        Tap(play.man1, 80);
        // Line placement follows the leading player, 80 taps = 12000, plus 960 ahead.
        Assert.True(Children(scene.gameLinesParent, "line").Max(X) >= 12000 + 960);
        Assert.Contains(Children(scene.gameLinesParent, "lineStart"), l => X(l) == 0);
        Tap(play.man2, 40);
        // Once the trailing player reaches 6000, lines behind it are cleared with the same 960
        // margin.
        Assert.True(Children(scene.gameLinesParent, "line").Min(X) >= 6000 - 960);
        // A best score of 50 is set, yet double mode still places no coins and only obs1
        // obstacles.
        Assert.Empty(Children(scene.gameLinesParent, "coin"));
        Assert.All(Children(scene.gameObsParent), o => Assert.Equal("obs1", o.name));
    }

    [Fact]
    public void OnlineBotsReplayTheirRecordsAndHandOn()
    {
        NewScene();
        // Bot with id c gets c click times "0.1" up to "0.c", so it should tap exactly c times.
        play.GameInitOnline(1, Records(12, c => string.Join(",", Enumerable.Range(1, c).Select(j => "0." + j))));
        // Ten bots are present straight away; all twelve records are in play after 180 frames,
        // three seconds.
        Assert.Equal(10, play.onlineMans.Count);
        Frames(180);
        Assert.Equal(12, play.onlineMans.Count);
        List<string> names = GameMan.Instance.name_text.text.Split('\n').Select(n => n.Trim()).ToList();
        // Every bot name must be distinct and appear in the name list.
        Assert.Equal(12, play.onlineMans.Select(m => m.name).Distinct().Count(names.Contains));
        for (int i = 0; i < 12; i++) {
            WalkMan bot = play.onlineMans[i];
            // The first ten bots end at 150 per recorded click; the two added later are expected
            // one step further on.
            Assert.Equal(150 * (bot.characterId + (i < 10 ? 0 : 1)), X(bot));
        }
        Tap(play.man1, 30);
        Assert.NotEmpty(Children(scene.gameObsParent));
        // Online obstacles sit only at x = 301 plus a multiple of 900.
        Assert.All(Children(scene.gameObsParent), o => Assert.Equal(0, (X(o) - 301) % 900));
        Assert.Empty(Children(scene.gameLinesParent, "coin"));
    }

    [Fact]
    public void RecordedClickFiresAtItsTime()
    {
        NewScene();
        play.GameInitOnline(1, Records(1, c => "0.5"));
        WalkMan bot = play.onlineMans[0];
        // At 27 frames, 0.45 s, the 0.5 s click has not fired; by 33 frames, 0.55 s, the bot has
        // moved one step of 150.
        Frames(27);
        Assert.Equal(0, X(bot));
        Frames(6);
        Assert.Equal(150, X(bot));
    }

    [Fact]
    public void RestartLaysNewTrackAndExitEmptiesEverything()
    {
        NewScene();
        play.GameInit();
        Tap(play.man1, 30);
        WalkMan old = play.man1;
        play.GameRestart();
        Frames(1);
        Assert.NotSame(old, play.man1);
        // After restart, the new player is the only child of GameMan, so the old one has been
        // removed.
        Assert.Equal(new[] { play.man1.gameObject }, Children(GameMan.Instance.transform).Select(t => t.gameObject));
        Assert.Equal(0, X(play.man1));
        Assert.Equal(1050, Children(scene.gameLinesParent, "line").Max(X));
        // Camera show and hide lists are filled so that exit can be seen to empty them.
        play.doubleCamera1.GetComponent<DiffCamera>().obShow.Add(new SpriteRenderer());
        play.doubleCamera2.GetComponent<DiffCamera>().obHide.Add(new SpriteRenderer());
        play.GameExit();
        Frames(1);
        Assert.Empty(Children(scene.gameLinesParent).Concat(Children(scene.gameObsParent)).Concat(Children(scene.gameSrnsParent)));
        Assert.Empty(Children(GameMan.Instance.transform));
        DiffCamera[] cameras = { play.doubleCamera1.GetComponent<DiffCamera>(), play.doubleCamera2.GetComponent<DiffCamera>() };
        Assert.All(cameras, c => Assert.Empty(c.obShow.Concat(c.obHide)));
    }

    [Fact]
    public void CharacterSelectBackdropFillsOneScreen()
    {
        NewScene();
        scene.ShowSetCharacters();
        Frames(1);
        // Character select lays eight lines at 0 to 1050 in steps of 150, with ObjectDisappear
        // turned off so they stay in place.
        Assert.Equal(Enumerable.Range(0, 8).Select(i => i * 150f), Children(scene.gameLinesParent).Select(X));
        Assert.All(Children(scene.gameLinesParent), l => Assert.False(l.GetComponent<ObjectDisappear>().enabled));
        scene.ExitSetCharacters();
        Frames(1);
        Assert.Empty(Children(scene.gameLinesParent));
    }

    [Theory]
    [InlineData("obs2", -1)]
    [InlineData("obs3", 1)]
    public void ObstacleIsKnockedAwayByPlayerOnly(string obstacle, int direction)
    {
        NewScene();
        play.GameInit();
        Tap(play.man1, 4);
        GameObject obs = UnityEngine.Object.Instantiate(obstacle == "obs2" ? scene.gameObs2 : scene.gameObs3, scene.gameObsParent);
        obs.SetActive(true);
        uiTools.setLocalPositionX(obs.transform, 600);
        SpriteRenderer sprite = obs.GetComponent<SpriteRenderer>();
        play.doubleCamera1.GetComponent<DiffCamera>().obShow.Add(sprite);
        play.doubleCamera2.GetComponent<DiffCamera>().obHide.Add(sprite);
        // A collider that is not the player leaves the obstacle's trigger enabled.
        obs.SendMessage("OnTriggerEnter2D", new GameObject("rock").AddComponent<Collider2D>());
        Assert.True(obs.GetComponent<Collider2D>().enabled);
        obs.SendMessage("OnTriggerEnter2D", play.man1.GetComponent<Collider2D>());
        Assert.False(obs.GetComponent<Collider2D>().enabled);
        // Hitting obs2 pushes the player back 150 units and obs3 pushes it forward 150.
        Assert.Equal(600 + direction * 150, X(play.man1));
        Assert.Same(soundManager.Instance.clips[(int)GameSounds.Obs23], soundManager.Instance.GetComponent<AudioSource>().clip);
        Assert.DoesNotContain(sprite, play.doubleCamera1.GetComponent<DiffCamera>().obShow);
        Assert.DoesNotContain(sprite, play.doubleCamera2.GetComponent<DiffCamera>().obHide);
        Frames(62);
        // After 62 frames the obstacle has flown 960 in the push direction, risen to y = 300 and
        // spun 2700 degrees the same way, and it is gone from the obstacle parent.
        Assert.Equal(600 + direction * 960, obs.transform.localPosition.x);
        Assert.Equal(300, obs.transform.localPosition.y);
        Assert.Equal(direction * 2700, obs.transform.localEulerAngles.z);
        Assert.DoesNotContain(obs, Children(scene.gameObsParent).Select(t => t.gameObject));
    }

    [Fact]
    public void ObstaclesComeOnlyInSingleOnceBestScoreIsOverTen()
    {
        NewScene();
        play.GameInit();
        // Moves the player far ahead so GameCheckUpdate lays new track with the best score still
        // at ten or below.
        uiTools.setLocalPositionX(play.man1.transform, 100000);
        scene.GameCheckUpdate();
        Assert.All(Children(scene.gameObsParent), o => Assert.Equal("obs1", o.name));
        UserData.setCurrentScore(11);
        uiTools.setLocalPositionX(play.man1.transform, 200000);
        scene.GameCheckUpdate();
        Assert.Contains(Children(scene.gameObsParent), o => o.name == "obs2");
        Assert.Contains(Children(scene.gameObsParent), o => o.name == "obs3");
    }

    [Theory]
    [InlineData("Ground")]
    [InlineData("Obstacles")]
    [InlineData("Obstacle")]
    [InlineData("Obstacle2")]
    public void DroppedObjectLandsOnGroundAndObstacles(string layer)
    {
        NewScene();
        GameObject go = new GameObject("drop") { layer = 3 };
        int landed = 0;
        ObjectDropToGround.Add(go, () => landed++);
        // While falling, the object is switched to the "body" layer with a continuous-collision
        // Rigidbody2D.
        Assert.Equal(LayerMask.NameToLayer("body"), go.layer);
        Assert.Equal(CollisionDetectionMode2D.Continuous, go.GetComponent<Rigidbody2D>().collisionDetectionMode);
        // A Wall collision does not count as landing.
        go.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("wall") { layer = LayerMask.NameToLayer("Wall") }));
        Frames(1);
        Assert.Equal(0, landed);
        Assert.NotNull(go.GetComponent<Rigidbody2D>());
        go.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("under") { layer = LayerMask.NameToLayer(layer) }));
        Frames(1);
        Assert.Equal(1, landed);
        // On landing, the original layer 3 comes back and both the Rigidbody2D and the drop
        // component are removed.
        Assert.Equal(3, go.layer);
        Assert.Null(go.GetComponent<Rigidbody2D>());
        Assert.Null(go.GetComponent<ObjectDropToGround>());
    }

    [Fact]
    public void ScreenColorChangerTintsItsOwnMesh()
    {
        NewScene();
        GameObject go = new GameObject("scenery");
        Mesh shared = new Mesh { vertices = new Vector3[4], colors = new Color[4] };
        go.AddComponent<MeshFilter>().sharedMesh = shared;
        go.AddComponent<ScreenColorChanger>();
        Frames(1);
        // The component tints its own mesh copy with a single colour and leaves the shared mesh at
        // its default colours.
        Assert.NotSame(shared, go.GetComponent<MeshFilter>().mesh);
        Color[] colors = go.GetComponent<MeshFilter>().mesh.colors;
        Assert.Equal(4, colors.Length);
        Assert.All(colors, c => Assert.Equal(colors[0], c));
        Assert.All(shared.colors, c => Assert.Equal(default(Color), c));
    }

    [Fact]
    public void SlicedShaderGetsEdgesFromTheSprite()
    {
        NewScene();
        GameObject go = new GameObject("ground");
        go.transform.localScale = new Vector3(2, 3, 1);
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        go.AddComponent<SlicedShaderProvide>();
        Frames(1);
        Assert.Null(renderer.sharedMaterial);
        // Worked values with a 256x128 texture, rect (64,32,128,64) and border L16 B8 R32 T4: _ll
        // = 64/256, _rl = 192/256, _bl = 32/128, _tl = 96/128, _l = 80/256, _r = 160/256, _b =
        // 40/128 and _t = 92/128. _sx and _sy come from the scale of 2 and 3.
        renderer.sprite = new Sprite { texture = new Texture2D(256, 128), textureRect = new Rect(64, 32, 128, 64), border = new Vector4(16, 8, 32, 4) };
        Frames(1);
        Material material = renderer.sharedMaterial;
        string[] keys = { "_ll", "_rl", "_tl", "_bl", "_l", "_r", "_t", "_b", "_sx", "_sy" };
        float[] expected = { 0.25f, 0.75f, 0.75f, 0.25f, 0.3125f, 0.625f, 0.71875f, 0.3125f, 2, 3 };
        Assert.Equal(expected, keys.Select(material.GetFloat));
        // CreateSingleMaterial swaps in a new material that uses the sliced sprite shader.
        go.SendMessage("CreateSingleMaterial");
        Assert.NotSame(material, renderer.sharedMaterial);
        Assert.Equal("veldeTro/Sprites-Sliced", renderer.sharedMaterial.shader.name);
    }

    [Fact]
    public void BotNamesLeaveOutBlanksAndTheUserAndAreDistinct()
    {
        NewScene();
        PlayerPrefs.SetString("UserName", "Me");
        // The source has an empty line, padding with a CRLF and the user's own name; only the
        // three other trimmed names may be picked.
        GameMan.Instance.name_text = new TextAsset("Ann\n\n  Bo \r\nMe\nCy\n");
        GameMan.Instance.InitNames();
        Assert.Equal(new[] { "Ann", "Bo", "Cy" }, GameMan.Instance.GetNames(3).OrderBy(n => n));
    }
}
