/*
 * Scrolls three child background pieces named BG1, BG2 and BG3 to the left by a scaled distance.
 * Any piece that passes x = -25 is wrapped forward by three piece widths, so the strip repeats.
 * Awake builds the list and then calls Init, which subclasses can replace.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackGroundControl : MonoBehaviour 
{
    public float SpeedScale;//移动速度系数
    protected List<Transform> SpriteList;
    private float SpriteWidth;

    void Awake()
    {        
        SpriteList = new List<Transform>();    
        Init();
    }

    protected virtual void Init()
    {
        for (int i = 0; i < 3; i++)
        {
            SpriteList.Add(transform.FindChild("BG" + (i + 1)));
        }        
        // The spacing between BG1 and BG2 serves as every piece's width. For example, a spacing of
        // 10 makes the wrap add 30, moving a piece at -26 to 4.
        SpriteWidth = SpriteList[1].transform.GetPositionX() - SpriteList[0].transform.GetPositionX(); 
    }
	//背景精灵循环
    private void _CirculateSpr(Transform t)
    {
        if (t.GetPositionX() < -25f)
        {
            var TempPosX = t.GetPositionX() + SpriteWidth * 3;
            t.transform.position = new Vector3(TempPosX, t.transform.position.y, t.transform.position.z);
        }
    }
	//修改背景精灵位移
    public virtual void Translate(float ChangeDistance)
    {
        foreach (var t in SpriteList)
        {
            t.transform.Translate(-ChangeDistance * SpeedScale, 0f, 0f);
            _CirculateSpr(t.transform);
        }
    }
}
