/*
 * Spawns walker characters under this object from the gamemans prefab list, using a 1-based
 * character id. In single and double play the id comes from user settings, and each double-mode
 * seat's choice is cached in DataCache the first time it is used. In online play, a ";;"-separated
 * string of encoded JSON records becomes AI walkers that replay recorded click data.
 * GameInitOnline picks a random subset of records and spawns up to ten of them, and AddNewPlayer
 * spawns the rest one per call in the same order. AI names come from a pool loaded in Start, and
 * GameExit destroys every child.
 */
using System.Collections.Generic;
using UnityEngine;
using TalnelioBase.TalnelioMasterManager;
using Lean.Touch;
using UnityEngine.SceneManagement;
using System;

public class GameMan : MonoBehaviour
{
    //游戏者
    public static GameMan Instance;
    /// <summary>
    /// Prefabs are ordered by character id, so id k uses element k-1.
    /// </summary>
    public List<GameObject> gamemans;

    private string[] datas;
    public int onlineIndex;
    private List<int> dataIndexs;
    private List<string> names;
    public GameObject walkParticle;
    public GameObject deadParticle;
    private static List<string> playerNames = new List<string>();
    public TextAsset name_text;
    public static Dictionary<int, float> namePos = new Dictionary<int, float> {
         { 1, 140 },
       { 2, 130 },
       { 3, 150 },
       { 4, 200 },
       { 5, 130 },
       { 6, 130 },

    };

    /// <summary>
    /// Holds the walkers of the current online game; GameInitOnline replaces it and GameExit
    /// empties it.
    /// </summary>
    private List<WalkMan> manlist=new List<WalkMan>();
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;

        InitNames();
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    //开始游戏
    public WalkMan GameInit1(){
       int index= UserSets.getCharacter()-1;
        // In double mode, seat one's id is cached under "DoublePlayerSets1" so later calls reuse
        // it. For example, a stored 3 spawns gamemans[2] and sets characterId back to 3.
        if (GamePlay.Instance.gameMode.Equals(GamePlay.GameMode.Double))
        {
            if (!DataCache.Has("DoublePlayerSets1"))
            {
                DataCache.Set("DoublePlayerSets1", UserSets.getCharacter());
            }
            index = (int)DataCache.Get("DoublePlayerSets1") - 1;
        }
        GameObject wm = Instantiate(gamemans[index], this.transform);
        wm.GetComponent<WalkMan>().characterId = index + 1;
        return wm.GetComponent<WalkMan>();
    }


    public WalkMan GameInit2()
    {
        // Seat two always reads its own cache key, which is seeded from the current setting when
        // it is absent.
        if (!DataCache.Has("DoublePlayerSets2"))
        {
            DataCache.Set("DoublePlayerSets2", UserSets.getCharacter());
        }
        int index = (int)DataCache.Get("DoublePlayerSets2") - 1;
        GameObject wm = Instantiate(gamemans[index], this.transform);
        wm.GetComponent<WalkMan>().characterId = index + 1;
        return wm.GetComponent<WalkMan>();
    }

    public List<WalkMan> GameInitOnline(int onlineId,string onlineDatas)
    {
        manlist= new List<WalkMan>();
        datas = onlineDatas.Split(new[] { ";;" }, System.StringSplitOptions.RemoveEmptyEntries);
        //数据源抽取随机几位
        int n = UnityEngine.Random.Range(20, 26);

        n = Mathf.Min(n, datas.Length);

        dataIndexs = FuncTools.getRandomIndex(n, datas.Length);
        // Names are looked up by record index, not by spawn order, so one is drawn per record.
        names = GetNames(datas.Length);

        onlineIndex = 0;
        foreach (var index in dataIndexs)
        {
            var onlineData = datas[index];
            JSONObject jsonObject = new JSONObject(NativeUtil.decodeString(onlineData));
            int characterId = (int)jsonObject["characterid"].i;
            int arrayindex = characterId - 1;
            var man = Instantiate(gamemans[arrayindex], this.transform).GetComponent<WalkMan>();
            man.characterId = characterId;
            man.name = names[index];
            man.isAI=true;
            man.parseClickTime(StringTools.StringToStringList(jsonObject["clickData"].str));
            man.OnAIStart();

            manlist.Add(man);
            onlineIndex++;
            // Only the first ten chosen records spawn here. With n = 23, the other 13 wait for
            // AddNewPlayer, which resumes from onlineIndex.
            if (onlineIndex >= 10)
            {
                break;
            }

        }

        return manlist;
    }

    /// <summary>
    /// Needs GameInitOnline to have run first, because it reads the records, chosen indexes and
    /// names that call stored. It stops once every chosen record has spawned, and it starts the
    /// walker through OnClick rather than OnAIStart.
    /// </summary>
    public void AddNewPlayer()
    {
        if (onlineIndex>= dataIndexs.Count) {
            return;
        }
        var index = dataIndexs[onlineIndex];
        var onlineData = datas[index];
        JSONObject jsonObject = new JSONObject(NativeUtil.decodeString(onlineData));
        int characterId = (int)jsonObject["characterid"].i;
        int arrayindex = characterId - 1;
        var man = Instantiate(gamemans[arrayindex], this.transform).GetComponent<WalkMan>();
        man.characterId = characterId;
        man.name = names[index];
        man.isAI = true;
        man.parseClickTime(StringTools.StringToStringList(jsonObject["clickData"].str));
        man.OnClick();

        manlist.Add(man);
        onlineIndex++;
    }

    public void GameExit()
    {
        foreach (Transform tran in this.transform)
        {
            Destroy(tran.gameObject);
        }
        manlist.Clear();
    }

    /// <summary>
    /// Returns the prefab's WalkMan for a 1-based id, not a spawned walker; it returns null when
    /// the id exceeds the list or the slot is empty.
    /// </summary>
    public WalkMan GetMan(int id)
    {
        if (gamemans.Count < id)
            return null;
        if (gamemans[id-1]==null)
            return null;
        return gamemans[id-1].GetComponent<WalkMan>();   
    }

    public List<string> GetNames(int playerCount)
    {
        List<string> names = new List<string>();
        List<int> indexs = FuncTools.getRandomIndex(playerCount,playerNames.Count);
        foreach (var index in indexs) {
            names.Add(playerNames[index]);
        }
        return names;
    }

    public void InitNames()
    {
        playerNames = new List<string>();
        ByteReader reader = new ByteReader(name_text);
        string username = CodePlayerPrefs.GetString("UserName", string.Empty);
        foreach (string str in reader.ReadList())
        {
            var playerName=str.Trim();
            // Blank lines and the saved user name are skipped, so no AI walker shares the player's
            // name.
            if (string.IsNullOrEmpty(playerName)|| playerName.Equals(username))
                continue;
            playerNames.Add(playerName);
        }     
    }
}
