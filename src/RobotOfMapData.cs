/*
 * Loads the Data/MapNpc JSON table into per-map robot spawn settings. Each JSON entry yields one
 * RobotOfMapConfig with one interval, one range and at most one list of robot pairs, read from
 * keys robot1, robot2 and so on. RobotOfMapData then merges entries that share a map ID by
 * appending each later entry's interval, range and robot list to the first config for that ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Map与其对应的Robot
/// </summary>
public class RobotOfMapConfig
{
    public int Id;
    /// <summary>
    /// 出现时间间隔，单数组数据序号为[Range] * 生成一个Robot
    /// </summary>
    public List<float> Interval;
    /// <summary>
    /// 出现时间范围，数组序号意义：每个RobotList（可能出现的Robot组合）的范围。sample：当数据数为2时，[list]->[range*2]->[robots*n].
    /// </summary>
    public List<Vector2> Range;
    /// <summary>
    /// 可能出现的Robot组合。next Robot type by Interval.
    /// </summary>
    public List<List<Vector2>> RobotList;

    public RobotOfMapConfig(JsonData data)
    {
        Interval = new List<float>();
        Range = new List<Vector2>();
        RobotList = new List<List<Vector2>>();

        Id = int.Parse(data["mapID"].ToString());
        Interval.Add(float.Parse(data["interval"].ToString()));
        var rangeStr = data["range"].ToString();
        var rangeArray = rangeStr.Split(':');
        // The range is two floats joined by a colon, so "5:10" gives (5, 10). Missing or
        // unparsable parts throw here.
        Vector2 rangeVector = new Vector2(float.Parse(rangeArray[0]), float.Parse(rangeArray[1]));
        Range.Add(rangeVector);

        var robotIndex = 1;
        var hasNext = true;
        var robotVectorList = new List<Vector2>();
        // Any exception ends the loop, whether from a missing key or a value that doesn't split
        // and parse as x:y. Robots read before it are kept, so with robot1 and robot3 only robot1
        // is read.
        while (hasNext)
        {
            try
            {
                JsonData robotData = data["robot" + robotIndex.ToString()];
                var vectorStr = robotData.ToString();
                var vectorArray = vectorStr.Split(':');
                Vector2 robotVector = new Vector2(float.Parse(vectorArray[0]), float.Parse(vectorArray[1]));
                robotVectorList.Add(robotVector);
                robotIndex++;
            }
            catch (System.Exception)
            {
                // An entry with no robots adds nothing, which leaves RobotList empty.
                if (robotVectorList.Count > 0)
                {
                    RobotList.Add(robotVectorList);
                }
                hasNext = false;
            }
        }
    }
}
/// <summary>
/// Map与其对应的Robot,存储地图中Robot对照表
/// </summary>
public class RobotOfMapData
{
    public Dictionary<int, RobotOfMapConfig> MapDic;

    public RobotOfMapData()
    {
        MapDic = new Dictionary<int, RobotOfMapConfig>();
        var data = LsTools.GetJsonByPath("Data/MapNpc");
        var keys = ((IDictionary)data).Keys;
        foreach (string key in keys)
        {
            var mapNpcConfig = new RobotOfMapConfig(data[key]);
            if (MapDic.ContainsKey(mapNpcConfig.Id))
            {
                MapDic[mapNpcConfig.Id].Range.Add(mapNpcConfig.Range[0]);
                // A later entry without robots appends an empty list, so each merged entry still
                // adds one robot slot.
                MapDic[mapNpcConfig.Id].RobotList.Add(mapNpcConfig.RobotList.Count > 0 ? mapNpcConfig.RobotList[0] : new List<Vector2>());
                MapDic[mapNpcConfig.Id].Interval.Add(mapNpcConfig.Interval[0]);
            }
            else
            {
                MapDic.Add(mapNpcConfig.Id, mapNpcConfig);
            }
        }
    }
}
