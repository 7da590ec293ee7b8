/*
 * Keeps three background pieces, children BG1 to BG3, looping as the camera moves along X. Awake
 * collects them and measures their spacing, and each frame any piece more than DistanceOfDestroy
 * behind the camera jumps ahead by three spacings.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 背景控制
/// </summary>
public class BackGroundControl3D : MonoBehaviour
{
    public float DistanceOfDestroy;//背景生成距离
    protected Transform BackGroundCamera;

    protected List<Transform> SpriteList;
    private float SpriteWidth;
    private void Awake()
    {
        SpriteList = new List<Transform>();
        BackGroundCamera = transform.parent.GetComponentInChildren<Camera>().transform;
        Init();
    }

    protected virtual void Update()
    {
        _CirculateSpr();
    }

    /// <summary>
    /// 键式移动背景
    /// </summary>
    protected virtual  void _CirculateSpr()
    {

        for(int i = 0; i < SpriteList.Count; i++)
        {

            if (BackGroundCamera.GetPositionX() - SpriteList[i].GetPositionX() > DistanceOfDestroy)
            {
                // Example: with spacing 20 and pieces at 0, 20 and 40, the piece at 0 moves to 60,
                // just past the last one, so the row stays unbroken.
                float updatePosX = SpriteList[i].GetPositionX() + (SpriteWidth * 3);
                SpriteList[i].transform.position = new Vector3(updatePosX, SpriteList[i].transform.position.y, SpriteList[i].transform.position.z);
            }
        }
        
       
    }

    protected virtual  void Init()
    {


        for(int i = 0; i < 3; i++)
        {
            SpriteList.Add(transform.FindChild("BG"+(i+1)));
        }
        SpriteWidth = SpriteList[1].transform.GetPositionX() - SpriteList[0].transform.GetPositionX();

    }

}
