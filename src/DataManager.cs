/*
 * Loads the config tables and the player's save in Awake, creating the save from Resources
 * Data/UserData on first run. It then builds PlayerData, the owned cars, and a map list that
 * merges each config map with the player's state and score. The parsed save stays in levelData as
 * one JsonData tree, and SaveUser and SaveLevelDict write that whole tree back to disk. Lookups
 * give the first match, or null.
 */
using System.Collections.Generic;
using LitJson;

//数据管理：配置表和玩家存档userData.json
public class DataManager : CInstance<DataManager>
{
    /// <summary>
    /// Name relative to Application.persistentDataPath, resolved by FileUtils.
    /// </summary>
    private const string UserFile = "userData.json";

    public ReadData read;
    public PlayerData playerData;
    public JsonData levelData;      //整个存档，含levelDict
    public List<MapData> mapList;   //玩家的地图，按id排
    public CarData SeleteCar;       //当前选中车辆
    public int SceneID;             //进入的地图id
    public GameMode mode;
    private List<CarData> _carList = new List<CarData>();
    private JsonData _banWords;

    void Awake()
    {
        read = new ReadData();
        _banWords = LsTools.GetJsonByPath("Data/BanWord");
        string text = FileUtils.getInstance().ReadFile(UserFile);
        // Null means the file is absent; the defaults are written at once so the next launch reads
        // them back.
        if (text == null)
        {
            //新玩家用默认数据建档
            text = LsTools.GetJsonByPath("Data/UserData").ToJson();
            FileUtils.getInstance().WriteFile(UserFile, text);
        }
        levelData = JsonMapper.ToObject(text);
        playerData = new PlayerData
        {
            money = ReadData.ToInt(levelData["money"]),
            gold = ReadData.ToInt(levelData["gold"]),
            guidance = ReadData.ToInt(levelData["guidance"]),
            DailyIsReward = ReadData.ToInt(levelData["DailyIsReward"]),
            dailyRewardCount = ReadData.ToInt(levelData["dailyRewardCount"]),
            Name = levelData["name"].ToString()
        };
        // 配置表的地图加上玩家的状态和分数
        mapList = new List<MapData>();
        // Each entry needs id, state and score. Name, type and unlock are copied from the Map
        // table into a new MapData, so setting state or score here leaves the ReadData entry
        // untouched.
        JsonData levels = levelData["levelDict"];
        for (int i = 0; i < levels.Count; i++)
        {
            MapData map = read.GetMapDataById(ReadData.ToInt(levels[i]["id"]));
            mapList.Add(new MapData
            {
                id = map.id,
                name = map.name,
                type = map.type,
                unlock = map.unlock,
                state = ReadData.ToInt(levels[i]["state"]),
                score = ReadData.ToInt(levels[i]["score"])
            });
        }
        // Each car needs CarId, CarColor, state, Weapon and a moutingList array of objects holding
        // ID and lv.
        JsonData cars = levelData["cars"];
        for (int i = 0; i < cars.Count; i++)
        {
            JsonData c = cars[i];
            CarData car = new CarData
            {
                CarId = ReadData.ToInt(c["CarId"]),
                CarColor = ReadData.ToFloat(c["CarColor"]),
                state = ReadData.ToInt(c["state"]),
                Weapon = ToMounting(c["Weapon"]),
                moutingList = new List<CarMounting>()
            };
            for (int j = 0; j < c["moutingList"].Count; j++)
            {
                car.moutingList.Add(ToMounting(c["moutingList"][j]));
            }
            _carList.Add(car);
        }
    }

    private static CarMounting ToMounting(JsonData d)
    {
        return new CarMounting { ID = ReadData.ToInt(d["ID"]), lv = ReadData.ToInt(d["lv"]) };
    }

    //玩家拥有的车，没有返回null
    public CarData GetCarByID(int id)
    {
        // Find gives the first match, so a later car with the same CarId is never returned.
        return _carList.Find(car => car.CarId == id);
    }

    //使用中的车
    public CarData GetCarIdByState()
    {
        // With several cars in state 1, the first in save order wins; with none, the result is
        // null.
        return _carList.Find(car => car.state == 1);
    }

    public MapData GetMapDataByID(int id)
    {
        return mapList.Find(map => map.id == id);
    }

    /// <summary>
    /// Writes only levelData, so edits to mapList or playerData reach disk only once they are also
    /// put into levelData, for example into its levelDict entries.
    /// </summary>
    public void SaveLevelDict()
    {
        Save();
    }

    public void SaveUser(string key, int value)
    {
        // Sets or adds a top-level key. playerData is not updated here, so the caller keeps it in
        // step.
        levelData[key] = value;
        Save();
    }

    public void SaveUser(string key, string value)
    {
        levelData[key] = value;
        Save();
    }

    //写入整个存档；用JsonWriter，因为JsonData缓存的json不随子项（如levelDict）的修改而更新
    private void Save()
    {
        JsonWriter writer = new JsonWriter();
        JsonMapper.ToJson(levelData, writer);
        FileUtils.getInstance().WriteFile(UserFile, writer.ToString());
    }

    //名字含屏蔽词返回false
    public bool NameIsOK(string name)
    {
        // Only the name is lowercased, and each ban word is a plain substring test, so a ban word
        // "ab" rejects "xABy".
        string lower = name.ToLower();
        for (int i = 0; i < _banWords.Count; i++)
        {
            if (lower.Contains(_banWords[i].ToString()))
            {
                return false;
            }
        }
        return true;
    }
}
