/*
 * Builds and extends a scrolling track for the game mode set in GamePlay. GameInit or
 * GameInitOnline first destroy the spawned children of the three parent transforms. They then
 * place a ground piece and a start line at x 0, reset the spawn counters and set ingame, so Update
 * calls GameCheckUpdate or GameCheckUpdateOnline every frame. Those checks compare the leading
 * man's x plus the screen width with the counters and instantiate ground, backdrop, line, coin and
 * obstacle prefabs ahead of him. GameExit and GameRestart destroy the children and clear both
 * DiffCamera show and hide lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameScene : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null until this component has started.
    /// </summary>
    public static GameScene Instance;
    public GameObject gameSceneBg;
    public GameObject gameBkgSingle;
    public GameObject gameBkgDouble;
    public GameObject gameBkgOnline;
    public GameObject gameBkgChange;
    public GameObject gameLineStart;
    public GameObject gameLine1;
    public GameObject gameLine2;
    public List<GameObject> gameSrns;
    public GameObject gameObs1;
    public GameObject gameObs2;
    public GameObject gameObs3;
    public GameObject gameGround;
    public GameObject gameCoin;
    public Transform gameLinesParent;
    public Transform gameObsParent;
    public Transform gameSrnsParent;
    private const float BkgDefaultWidth = 960f;
    private bool ingame = false;
    /// <summary>
    /// Its sign flips after every placed line, and a negative value picks gameLine2, so the track
    /// alternates gameLine1, gameLine2, gameLine1 and so on.
    /// </summary>
    private int gameLineNum = 1;
    private int gameGroundIndex = 0;
    private int gameLineIndex = 0;
    private int gameSpecialIndex = 0;
    private int gameScreenIndex = 0;
    private int gameScreenNum = 0;
    private const int gameSpecialDis = 6;
    private int onlineId = 0;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        // The backgrounds are stretched horizontally to the screen, for example a 1920-wide screen
        // gives an x scale of 1920 / 960 = 2.
        float scale = Constance.getScreenWidth() / BkgDefaultWidth;
        this.gameBkgSingle.transform.localScale = new Vector3(scale, 1, 1);
        this.gameBkgDouble.transform.localScale = new Vector3(scale, 1, 1);
        this.gameBkgOnline.transform.localScale = new Vector3(scale, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is spawned until a GameInit call sets ingame, and spawning stops when GameExit
        // clears it.
        if (this.ingame) {
            GamePlay.GameMode gamemode = GamePlay.Instance.gameMode;
            if (gamemode.Equals(GamePlay.GameMode.Online)) {
                GameCheckUpdateOnline();
            }
            else {
                GameCheckUpdate();
            }
        }
    }

    public void GameInit() {
        this.ingame = true;
        GamePlay.GameMode gamemode = GamePlay.Instance.gameMode;
        this.gameSceneBg.SetActive(true);
        this.gameBkgSingle.SetActive(gamemode.Equals(GamePlay.GameMode.Single));
        this.gameBkgDouble.SetActive(gamemode.Equals(GamePlay.GameMode.Double));
        this.gameBkgOnline.SetActive(gamemode.Equals(GamePlay.GameMode.Online));
        this.setGameMap();
    }

    public void setGameMap() {
        // Destroy takes effect at the end of the frame, so walking a parent while destroying its
        // children works, and the old children still exist alongside the new pieces for this
        // frame.
        foreach(Transform tran in gameLinesParent) {
            Destroy(tran.gameObject);
        }
        foreach(Transform tran in gameObsParent) {
            Destroy(tran.gameObject);
        }
        foreach(Transform tran in gameSrnsParent) {
            Destroy(tran.gameObject);
        }
        GameObject ground = Instantiate(this.gameGround, gameLinesParent);
        ground.SetActive(true);
        uiTools.setLocalPositionX(ground.transform, 0);
        gameGroundIndex = 0;
        GameObject gameline = Instantiate(this.gameLineStart, gameLinesParent);
        gameline.SetActive(true);
        uiTools.setLocalPositionX(gameline.transform, 0);
        gameLineIndex = 0;
        // Restarting gameLineNum at 1 makes the first filled line a gameLine1 again.
        gameLineNum = 1;
        gameSpecialIndex = 0;
        gameScreenIndex = 0;
        gameScreenNum = 0;
        // Filling at once puts the track ahead of the man before the first Update runs.
        this.GameCheckUpdate();
    }

    // 若gameline长度不够，自动补充
    public void GameCheckUpdate() {
        // A new ground piece is laid when the man passes 80% of the last one, for example at index
        // 0 he must pass x 1600, which places piece 1 at x 2000.
        if (GamePlay.Instance.GetManBefore().getTransform().localPosition.x > (gameGroundIndex + 0.8f) * 2000) {
            gameGroundIndex++;
            GameObject ground = Instantiate(this.gameGround, gameLinesParent);
            ground.SetActive(true);
            uiTools.setLocalPositionX(ground.transform, gameGroundIndex * 2000);
        }
        // Because this is an if rather than a loop, at most one backdrop is added per call, and a
        // lag catches up over later frames; gameSrns is cycled in order and must not be empty.
        if (GamePlay.Instance.GetManBefore().getTransform().localPosition.x + Constance.getScreenWidth() > gameScreenIndex * 400) {
            gameScreenIndex++;
            GameObject obj = this.gameSrns[gameScreenNum];
            GameObject screen = Instantiate(obj, gameSrnsParent);
            screen.SetActive(true);
            uiTools.setLocalPositionX(screen.transform, gameScreenIndex * 400);
            gameScreenNum++;
            if (gameScreenNum >= this.gameSrns.Count) gameScreenNum = 0;
        }
        while (GamePlay.Instance.GetManBefore().getTransform().localPosition.x + Constance.getScreenWidth() > gameLineIndex * 150) {
            gameLineIndex++;
            GameObject obj = this.gameLine1;
            if (gameLineNum < 0) obj = this.gameLine2;
            GameObject gameline = Instantiate(obj, gameLinesParent);
            gameline.SetActive(true);
            uiTools.setLocalPositionX(gameline.transform, gameLineIndex * 150);
            gameLineNum = -gameLineNum;
            if (gameLineIndex - gameSpecialIndex >= gameSpecialDis) {
                gameSpecialIndex = gameLineIndex;
                float ran0 = Random.Range(0.0f, 1.0f);
                // Coins appear only in Single mode, on about 60% of rolls.
                if (ran0 <= 0.6f && GamePlay.Instance.gameMode.Equals(GamePlay.GameMode.Single)) {
                    GameObject coin = Instantiate(gameCoin, gameLinesParent);
                    coin.SetActive(true);
                    uiTools.setLocalPositionX(coin.transform, gameLineIndex * 150 + (Random.Range(0, 2) * 2 - 1) * 150 * Random.Range(1, 3) + Random.Range(-100.0f, 100.0f));
                }
                float ran = Random.Range(0.0f, 10.0f);
                // In Double mode difficulty follows the higher of the two cached player scores; d
                // is capped at 2, reached at a score of 50.
                float d = UserData.getCurrentScore() / 25.0f;
                if (GamePlay.Instance.gameMode == GamePlay.GameMode.Double)
                    d = Mathf.Max((int)DataCache.Get("DoublePlayerScore1"), (int)DataCache.Get("DoublePlayerScore2")) / 25.0f;
                d = Mathf.Min(d, 2);
                // ran is in [0, 10), and d widens the gameObs1 band, for example score 25 gives d
                // 1, so ran up to 5 spawns gameObs1, about half of the rolls.
                if (ran <= 4 + d) {
                    GameObject obs1 = Instantiate(gameObs1, gameObsParent);
                    obs1.SetActive(true);
                    uiTools.setLocalPositionX(obs1.transform, (gameLineIndex + 2 + (Random.Range(0, 2) * 2 - 1)) * 150 + 1);
                }
                else if (ran <= 6 + d && UserData.getUserBestScore() > 10) {
                    if (GamePlay.Instance.gameMode == GamePlay.GameMode.Single) {
                        GameObject obs2 = Instantiate(gameObs2, gameObsParent);
                        obs2.SetActive(true);
                        uiTools.setLocalPositionX(obs2.transform, (gameLineIndex + 2 + (Random.Range(0, 2) * 2 - 1)) * 150 + Random.Range(-100.0f, 100.0f));
                    }
                }
                else if (ran <= 8 + d && UserData.getUserBestScore() > 10 && GamePlay.Instance.gameMode == GamePlay.GameMode.Single) {
                    GameObject obs3 = Instantiate(gameObs3, gameObsParent);
                    obs3.SetActive(true);
                    uiTools.setLocalPositionX(obs3.transform, (gameLineIndex + 2 + (Random.Range(0, 2) * 2 - 1)) * 150 + Random.Range(-100.0f, 100.0f));
                }
            }
        }
    }

    public void GameExit() {
        this.ingame = false;
        this.gameSceneBg.SetActive(false);
        this.gameBkgSingle.SetActive(false);
        this.gameBkgDouble.SetActive(false);
        this.gameBkgOnline.SetActive(false);
        // Both cameras' show and hide lists are emptied so they keep no entries from the ended
        // run.
        GamePlay.Instance.doubleCamera1.GetComponent<DiffCamera>().obHide.Clear();
        GamePlay.Instance.doubleCamera1.GetComponent<DiffCamera>().obShow.Clear();
        GamePlay.Instance.doubleCamera2.GetComponent<DiffCamera>().obHide.Clear();
        GamePlay.Instance.doubleCamera2.GetComponent<DiffCamera>().obShow.Clear();
        foreach(Transform tran in gameLinesParent) {
            Destroy(tran.gameObject);
        }
        foreach(Transform tran in gameObsParent) {
            Destroy(tran.gameObject);
        }
        foreach(Transform tran in gameSrnsParent) {
            Destroy(tran.gameObject);
        }
    }

    /// <summary>
    /// Unlike GameExit, backgrounds and ingame are left as they are, so Update goes on spawning
    /// after the rebuild.
    /// </summary>
    public void GameRestart() {
        GamePlay.Instance.doubleCamera1.GetComponent<DiffCamera>().obHide.Clear();
        GamePlay.Instance.doubleCamera1.GetComponent<DiffCamera>().obShow.Clear();
        GamePlay.Instance.doubleCamera2.GetComponent<DiffCamera>().obHide.Clear();
        GamePlay.Instance.doubleCamera2.GetComponent<DiffCamera>().obShow.Clear();
        foreach(Transform tran in gameLinesParent) {
            Destroy(tran.gameObject);
        }
        foreach(Transform tran in gameObsParent) {
            Destroy(tran.gameObject);
        }
        foreach(Transform tran in gameSrnsParent) {
            Destroy(tran.gameObject);
        }
        this.setGameMap();
    }

    public void ShowSetCharacters() {
        this.gameSceneBg.SetActive(true);
        this.gameBkgChange.SetActive(true);
        GameObject gameline = Instantiate(this.gameLineStart, gameLinesParent);
        gameline.SetActive(true);
        // With ObjectDisappear off, the start line is not removed as the man's position changes.
        gameline.GetComponent<ObjectDisappear>().enabled = false;
        uiTools.setLocalPositionX(gameline.transform, 0);
        // Only line counters are reset; no ground is placed and gameGroundIndex is left unchanged.
        gameLineIndex = 0;
        gameLineNum = 1;
        gameSpecialIndex = 0;
        gameScreenIndex = 0;
        gameScreenNum = 0;
        this.ShowSetCharactersMap();
    }

    public void ShowSetCharactersMap() {
        // Lines fill one screen width from x 0, whatever the man's position, for example 960 gives
        // lines up to x 1050.
        while (Constance.getScreenWidth() > gameLineIndex * 150) {
            gameLineIndex++;
            GameObject obj = this.gameLine1;
            if (gameLineNum < 0) obj = this.gameLine2;
            GameObject gameline = Instantiate(obj, gameLinesParent);
            gameline.SetActive(true);
            uiTools.setLocalPositionX(gameline.transform, gameLineIndex * 150);
            gameline.GetComponent<ObjectDisappear>().enabled = false;
            gameLineNum = -gameLineNum;
        }
    }

    public void ExitSetCharacters() {
        this.gameSceneBg.SetActive(false);
        this.gameBkgChange.SetActive(false);
        // Only lines are destroyed here because ShowSetCharacters places nothing under the other
        // parents.
        foreach(Transform tran in gameLinesParent) {
            Destroy(tran.gameObject);
        }
    }

    public void GameInitOnline(int onlineId) {
        this.ingame = true;
        GamePlay.GameMode gamemode = GamePlay.Instance.gameMode;
        this.gameSceneBg.SetActive(true);
        this.gameBkgSingle.SetActive(gamemode.Equals(GamePlay.GameMode.Single));
        this.gameBkgDouble.SetActive(gamemode.Equals(GamePlay.GameMode.Double));
        this.gameBkgOnline.SetActive(gamemode.Equals(GamePlay.GameMode.Online));
        this.setGameMapOnline(onlineId);
    }

    public void setGameMapOnline(int onlineid) {
        foreach(Transform tran in gameLinesParent) {
            Destroy(tran.gameObject);
        }
        foreach(Transform tran in gameObsParent) {
            Destroy(tran.gameObject);
        }
        foreach(Transform tran in gameSrnsParent) {
            Destroy(tran.gameObject);
        }
        GameObject ground = Instantiate(this.gameGround, gameLinesParent);
        ground.SetActive(true);
        uiTools.setLocalPositionX(ground.transform, 0);
        gameGroundIndex = 0;
        GameObject gameline = Instantiate(this.gameLineStart, gameLinesParent);
        gameline.SetActive(true);
        uiTools.setLocalPositionX(gameline.transform, 0);
        gameLineIndex = 0;
        gameLineNum = 1;
        gameSpecialIndex = 0;
        gameScreenIndex = 0;
        gameScreenNum = 0;
        // The id is kept in a field; the spawn logic below does not read it.
        this.onlineId = onlineid;
        this.GameCheckUpdateOnline();
    }

    public void GameCheckUpdateOnline() {
        if (GamePlay.Instance.GetManBefore().getTransform().localPosition.x > (gameGroundIndex + 0.8f) * 2000) {
            gameGroundIndex++;
            GameObject ground = Instantiate(this.gameGround, gameLinesParent);
            ground.SetActive(true);
            uiTools.setLocalPositionX(ground.transform, gameGroundIndex * 2000);
        }
        if (GamePlay.Instance.GetManBefore().getTransform().localPosition.x + Constance.getScreenWidth() > gameScreenIndex * 400) {
            gameScreenIndex++;
            GameObject obj = this.gameSrns[gameScreenNum];
            GameObject screen = Instantiate(obj, gameSrnsParent);
            screen.SetActive(true);
            uiTools.setLocalPositionX(screen.transform, gameScreenIndex * 400);
            gameScreenNum++;
            if (gameScreenNum >= this.gameSrns.Count) gameScreenNum = 0;
        }
        while (GamePlay.Instance.GetManBefore().getTransform().localPosition.x + Constance.getScreenWidth() > gameLineIndex * 150) {
            gameLineIndex++;
            GameObject obj = this.gameLine1;
            if (gameLineNum < 0) obj = this.gameLine2;
            GameObject gameline = Instantiate(obj, gameLinesParent);
            gameline.SetActive(true);
            uiTools.setLocalPositionX(gameline.transform, gameLineIndex * 150);
            gameLineNum = -gameLineNum;
            if (gameLineIndex - gameSpecialIndex >= gameSpecialDis) {
                gameSpecialIndex = gameLineIndex;
                // The integer Random.Range excludes its upper bound, so ran is 0 to 9.
                int ran = Random.Range(0, 10);
                if (ran <= -1) {
                    if (GamePlay.Instance.gameMode.Equals(GamePlay.GameMode.Single)) {
                        GameObject coin = Instantiate(gameCoin, gameLinesParent);
                        coin.SetActive(true);
                        uiTools.setLocalPositionX(coin.transform, gameLineIndex * 150);
                    }
                }
                else if (ran <= 9) {
                    GameObject obs1 = Instantiate(gameObs1, gameObsParent);
                    obs1.SetActive(true);
                    uiTools.setLocalPositionX(obs1.transform, gameLineIndex * 150 + 300 + 1);
                }
            }
        }
    }
}
