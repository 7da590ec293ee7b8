/*
 * Builds every config table once in the constructor from JSON objects under Resources/Data, each
 * keyed by an id string that int.Parse turns into the dictionary key. Getters go through Get, so
 * an unknown id gives null. Numbers pass through ToInt and ToFloat, which parse the value's text
 * and so accept whichever numeric kind LitJson produced. The tables load in a fixed order, and a
 * missing field or a non-numeric key throws and stops the rest.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using LitJson;

//配置表，读自Resources/Data
public class ReadData
{
    public Dictionary<int, ShopData> shopDict = new Dictionary<int, ShopData>();
    public Dictionary<int, Mountig> MountingDict = new Dictionary<int, Mountig>();
    public Dictionary<int, int> dayRewardDict = new Dictionary<int, int>();    //第几天 → 奖励美金
    private Dictionary<int, MapData> _mapDict = new Dictionary<int, MapData>();
    private Dictionary<int, CarSeverData> _carDict = new Dictionary<int, CarSeverData>();
    private Dictionary<int, ItemData> _itemDict = new Dictionary<int, ItemData>();
    private Dictionary<int, MoutigUpCost> _costDict = new Dictionary<int, MoutigUpCost>();
    /// <summary>
    /// A JSON array of names that GetName picks from.
    /// </summary>
    private JsonData _names;

    public ReadData()
    {
        JsonData data = LsTools.GetJsonByPath("Data/Map");
        foreach (string key in data.Keys)
        {
            JsonData d = data[key];
            // The id comes from the key, not from the entry. State and score stay 0 here;
            // DataManager sets them per player on its own copies.
            _mapDict.Add(int.Parse(key), new MapData { id = int.Parse(key), name = d["name"].ToString(), type = ToInt(d["type"]), unlock = ToInt(d["unlock"]) });
        }
        data = LsTools.GetJsonByPath("Data/Car");
        foreach (string key in data.Keys)
        {
            JsonData d = data[key];
            CarSeverData car = new CarSeverData
            {
                naem = d["naem"].ToString(),
                imgName = d["imgName"].ToString(),
                driveTyep = d["driveTyep"].ToString(),
                initMounting = new List<int>(),
                tataPosition1 = ToVector(d["tataPosition1"]),
                tataPosition2 = ToVector(d["tataPosition2"]),
                bombPosition1 = ToVector(d["bombPosition1"]),
                bombPosition2 = ToVector(d["bombPosition2"]),
                missilePosition1 = ToVector(d["missilePosition1"]),
                missilePosition2 = ToVector(d["missilePosition2"])
            };
            // initMounting must be an array; its ints are copied in order, so each index keeps the
            // meaning given in CarSeverData.
            for (int i = 0; i < d["initMounting"].Count; i++)
            {
                car.initMounting.Add(ToInt(d["initMounting"][i]));
            }
            _carDict.Add(int.Parse(key), car);
        }
        data = LsTools.GetJsonByPath("Data/Mounting");
        foreach (string key in data.Keys)
        {
            JsonData d = data[key];
            MountingDict.Add(int.Parse(key), new Mountig
            {
                type = ToInt(d["type"]),
                img = d["img"].ToString(),
                prefabPath = d["prefabPath"].ToString(),
                attackFrequency = ToInt(d["attackFrequency"]),
                ammunition = ToInt(d["ammunition"]),
                OnceCount = ToInt(d["OnceCount"])
            });
        }
        // 每个id一列属性值，下标为等级
        data = LsTools.GetJsonByPath("Data/MoutigUpCost");
        // For an entry "5": [10, 12.5], GetMoutigCoseByID(5).CoseValue[1].attValue is 12.5.
        foreach (string key in data.Keys)
        {
            MoutigUpCost cost = new MoutigUpCost { CoseValue = new List<MoutigUpLevel>() };
            for (int i = 0; i < data[key].Count; i++)
            {
                cost.CoseValue.Add(new MoutigUpLevel { attValue = ToFloat(data[key][i]) });
            }
            _costDict.Add(int.Parse(key), cost);
        }
        data = LsTools.GetJsonByPath("Data/Shop");
        foreach (string key in data.Keys)
        {
            JsonData d = data[key];
            ShopData shop = new ShopData
            {
                shopID = int.Parse(key),
                shopType = ToInt(d["shopType"]),
                name = d["name"].ToString(),
                img = d["img"].ToString(),
                showmsg = d["showmsg"].ToString(),
                costID = ToInt(d["costID"]),
                costCount = ToInt(d["costCount"]),
                recommend = ToInt(d["recommend"]),
                payCode = d["payCode"].ToString(),
                ShopItem = new List<ShopItem>()
            };
            for (int i = 0; i < d["ShopItem"].Count; i++)
            {
                // Only costCount is read from each ShopItem entry; any other field there is
                // ignored.
                shop.ShopItem.Add(new ShopItem { costCount = ToInt(d["ShopItem"][i]["costCount"]) });
            }
            shopDict.Add(shop.shopID, shop);
        }
        data = LsTools.GetJsonByPath("Data/Item");
        foreach (string key in data.Keys)
        {
            _itemDict.Add(int.Parse(key), new ItemData { img = data[key]["img"].ToString() });
        }
        data = LsTools.GetJsonByPath("Data/DayReward");
        foreach (string key in data.Keys)
        {
            // Each value is a bare number, so "3": 500 maps day 3 to 500.
            dayRewardDict.Add(int.Parse(key), ToInt(data[key]));
        }
        _names = LsTools.GetJsonByPath("Data/Name");
    }

    public MapData GetMapDataById(int id)
    {
        return Get(_mapDict, id);
    }

    public CarSeverData GetCarSeverDataByID(int id)
    {
        return Get(_carDict, id);
    }

    public ShopData GetShopByID(int id)
    {
        return Get(shopDict, id);
    }

    public ItemData GetItemById(int id)
    {
        return Get(_itemDict, id);
    }

    public Mountig GetMountingById(int id)
    {
        return Get(MountingDict, id);
    }

    public MoutigUpCost GetMoutigCoseByID(int id)
    {
        return Get(_costDict, id);
    }

    //随机名字
    public string GetName()
    {
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // Count-1.
        return _names[Random.Range(0, _names.Count)].ToString();
    }

    // 没有该id返回null
    private static T Get<T>(Dictionary<int, T> dict, int id) where T : class
    {
        T value;
        // On a miss TryGetValue leaves the default, which the class constraint makes null.
        dict.TryGetValue(id, out value);
        return value;
    }

    // LitJson的数字可能是int、long或double
    public static int ToInt(JsonData d)
    {
        // A value with a fractional part makes int.Parse throw a FormatException.
        return int.Parse(d.ToString());
    }

    public static float ToFloat(JsonData d)
    {
        // Parsed with the invariant culture, so '.' is the decimal separator.
        return float.Parse(d.ToString(), CultureInfo.InvariantCulture);
    }

    // [x, y]
    private static Vector3 ToVector(JsonData d)
    {
        // Only the first two elements are read; z is always 0.
        return new Vector3(ToFloat(d[0]), ToFloat(d[1]), 0);
    }
}
