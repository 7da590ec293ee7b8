/*
 * Reads skill settings from the Config/SkillEffect XML resource into SkillConfig objects keyed by
 * Id. Each Root/Configs/Skill element becomes one config. Only the attributes that are present get
 * copied, and absent ones keep the field's default of null or zero. If the resource can't be
 * loaded, the dictionary stays empty and GetSkillById returns null for every id.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SkillConfig
{
    /// <summary>
    /// Id
    /// </summary>
    public string Id;
    //名称
    public string Name;
    /// <summary>
    /// 图标
    /// </summary>
    public string Icon;
    /// <summary>
    /// 影响值
    /// </summary>
    public float InfluenceValue;
    /// <summary>
    /// 影响频率
    /// </summary>
    public float InfluenceFrequency;
    /// <summary>
    /// 影响次数
    /// </summary>
    public int InfluenceTimes;
    /// <summary>
    /// 影响持续时间
    /// </summary>
    public float InfluenceDuration;
}

public class SkillData
{
    private Dictionary<string, SkillConfig> SkillDic;

    public SkillData()
    {
        SkillDic = new Dictionary<string, SkillConfig>();
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, the parser does not fetch external resources such as DTDs or external
        // entities.
        xmlDoc.XmlResolver = null;
        TextAsset textAsset = (TextAsset)Resources.Load("Config/SkillEffect");
        if (null == textAsset)
        {
            return;
        }
        xmlDoc.LoadXml(textAsset.text);
        XmlNodeList list = xmlDoc.SelectNodes("Root/Configs/Skill");

        for (int idx = 0; idx < list.Count; idx++)
        {
            SkillConfig config = new SkillConfig();
            if (list[idx].Attributes["Id"] != null)
            {
                config.Id = list[idx].Attributes["Id"].Value;
            }
            if (list[idx].Attributes["Name"] != null)
            {
                config.Name = list[idx].Attributes["Name"].Value;
            }
            if (list[idx].Attributes["Icon"] != null)
            {
                config.Icon = list[idx].Attributes["Icon"].Value;
            }
            if (list[idx].Attributes["InfluenceValue"] != null)
            {
                // The numeric attributes are parsed with the current culture's number format, and
                // a non-numeric value throws.
                config.InfluenceValue = float.Parse(list[idx].Attributes["InfluenceValue"].Value.ToString());
            }
            if (list[idx].Attributes["InfluenceFrequency"] != null)
            {
                config.InfluenceFrequency = float.Parse(list[idx].Attributes["InfluenceFrequency"].Value.ToString());
            }
            if (list[idx].Attributes["InfluenceTimes"] != null)
            {
                config.InfluenceTimes = int.Parse(list[idx].Attributes["InfluenceTimes"].Value.ToString());
            }
            if (list[idx].Attributes["InfluenceDuration"] != null)
            {
                config.InfluenceDuration = float.Parse(list[idx].Attributes["InfluenceDuration"].Value.ToString());
            }
            // A skill without an Id attribute leaves Id null and makes Add throw, and a repeated
            // Id also throws.
            SkillDic.Add(config.Id, config);
        }
    }

    public SkillConfig GetSkillById(string id)
    {
        if (SkillDic.ContainsKey(id))
        {
            return SkillDic[id];
        }
        return null;
    }
}
