using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scene's part: builds the objects that the game's scripts are set up with in the editor.
/// </summary>
public static class ExampleScene
{
    public static void Build()
    {
        Engine.NewScene();
        Screen.width = 960;
        Screen.height = 640;

        GamePlay gamePlay = new GameObject("GamePlay").AddComponent<GamePlay>();
        gamePlay.doubleCamera1 = new GameObject("DoubleCamera1");
        gamePlay.doubleCamera1.AddComponent<DiffCamera>();
        gamePlay.doubleCamera2 = new GameObject("DoubleCamera2");
        gamePlay.doubleCamera2.AddComponent<DiffCamera>();

        GameObject sceneObject = new GameObject("GameScene");
        GameScene scene = sceneObject.AddComponent<GameScene>();
        scene.gameSceneBg = new GameObject("gameSceneBg");
        scene.gameBkgSingle = new GameObject("gameBkgSingle");
        scene.gameBkgDouble = new GameObject("gameBkgDouble");
        scene.gameBkgOnline = new GameObject("gameBkgOnline");
        scene.gameBkgChange = new GameObject("gameBkgChange");
        scene.gameLinesParent = Make("lines", sceneObject).transform;
        scene.gameObsParent = Make("obstacles", sceneObject).transform;
        scene.gameSrnsParent = Make("scenery", sceneObject).transform;

        scene.gameGround = Template("ground", sceneObject);
        scene.gameGround.GetComponent<ObjectDisappear>().afterWidth = 2000;
        Sprite sliced = new Sprite { texture = new Texture2D(256, 64), textureRect = new Rect(64, 0, 128, 64), border = new Vector4(16, 8, 16, 8) };
        scene.gameGround.AddComponent<SpriteRenderer>().sprite = sliced;
        scene.gameGround.AddComponent<SlicedShaderProvide>();
        scene.gameLineStart = Template("lineStart", sceneObject);
        scene.gameLine1 = Template("line1", sceneObject);
        scene.gameLine2 = Template("line2", sceneObject);
        scene.gameSrns = Enumerable.Range(1, 3).Select(i => Template("scenery" + i, sceneObject)).ToList();
        foreach (GameObject scenery in scene.gameSrns) {
            Mesh mesh = new Mesh { vertices = new Vector3[4], colors = new Color[4] };
            scenery.AddComponent<MeshFilter>().sharedMesh = mesh;
            scenery.AddComponent<ScreenColorChanger>();
        }
        scene.gameObs1 = Template("obs1", sceneObject);
        scene.gameObs2 = Obstacle<GameObs2>("obs2", sceneObject);
        scene.gameObs3 = Obstacle<GameObs3>("obs3", sceneObject);
        scene.gameCoin = Template("coin", sceneObject);

        GameObject manObject = new GameObject("GameMan");
        GameMan gameMan = manObject.AddComponent<GameMan>();
        GameObject prefabs = Make("prefabs", null);
        prefabs.SetActive(false);
        gameMan.gamemans = Enumerable.Range(1, 6).Select(i => {
            GameObject man = Make("Runner" + i, prefabs);
            man.tag = "Player";
            man.AddComponent<WalkMan>();
            man.AddComponent<Collider2D>();
            return man;
        }).ToList();
        gameMan.name_text = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "names.txt")));

        GameObject sound = new GameObject("soundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<soundManager>().clips = Enum.GetValues(typeof(GameSounds)).Cast<GameSounds>()
            .Select(s => new AudioClip { name = s.ToString() }).ToList();
    }

    private static GameObject Make(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        return go;
    }

    // Templates stay inactive; the game activates its copies.
    private static GameObject Template(string name, GameObject parent)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<ObjectDisappear>();
        go.SetActive(false);
        return go;
    }

    private static GameObject Obstacle<T>(string name, GameObject parent) where T : MonoBehaviour, new()
    {
        GameObject go = Template(name, parent);
        go.layer = LayerMask.NameToLayer("Obstacle");
        go.AddComponent<Collider2D>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<T>();
        return go;
    }
}
