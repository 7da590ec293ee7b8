/*
 * Spawns random background pieces ahead of BackGroundCamera as it moves and returns pieces to the
 * PrefabRetrieveManager pool once they fall behind. Init collects the transforms of all child
 * SpriteRenderers as the starting pieces and records the camera's x. Each Update runs the base
 * update, then adds the camera's x change to a distance counter. When the counter reaches a random
 * threshold from RandomDistance, a random prefab is reused or instantiated, given LayerOrder as
 * its sorting order, and placed CreateDistance ahead of the camera.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackGroundRandomControl3D : BackGroundControl3D
{
    public Vector2 RandomDistance = new Vector2(20f,30);
    public float CreateDistance = 50f;
    public List<GameObject> SpriteResPool;

    public int LayerOrder;
    private float NextDistanceMax;
    private float CurrentDistance;
    private float CameraPosX_Old;
    protected override void Init()
    {
        NextDistanceMax = UnityEngine.Random.Range(RandomDistance.x, RandomDistance.y);
        CameraPosX_Old = BackGroundCamera.transform.GetPositionX();
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (var r in renderers)
        {
            SpriteList.Add(r.transform);
        }
        CurrentDistance = 0f;
    }

    protected override void Update()
    {
        base.Update();
        // If the camera moves left, the change is negative and lowers the counter.
        var ChangeDistance = BackGroundCamera.transform.GetPositionX() - CameraPosX_Old;
        CameraPosX_Old = BackGroundCamera.transform.GetPositionX();

        _DistanceUpdate(ChangeDistance);
    }

    private void _DistanceUpdate(float ChangeDistance)
    {
        CurrentDistance += ChangeDistance;

        if (CurrentDistance >= NextDistanceMax)
        {
            NextDistanceMax = UnityEngine.Random.Range(RandomDistance.x, RandomDistance.y);
            GameObject TempObj = SpriteResPool[UnityEngine.Random.Range(0, SpriteResPool.Count)];
            var instance = CInstance<PrefabRetrieveManager>.GetInstance().GetGameObject(TempObj.name);
            if (instance == null)
            {
                instance = GameObject.Instantiate(TempObj) as GameObject;
                instance.transform.parent = this.transform;
            }
            var TempSprs = instance.GetComponentsInChildren<SpriteRenderer>();
            for (var i = 0; i < TempSprs.Length; i++)
            {
                TempSprs[i].sortingOrder = this.LayerOrder;
            }
            // The local x is built from the camera's world x. The z keeps the prefab's own local
            // depth. For example, a camera at 100 with CreateDistance 50 gives local x = 150.
            instance.transform.localPosition = new Vector3(BackGroundCamera.transform.GetPositionX() + CreateDistance, 0f, TempObj.transform.localPosition.z);
            instance.SetActive(true);
            SpriteList.Add(instance.transform);
            CurrentDistance = 0f;
        }
    }    

    protected override void _CirculateSpr()
    {
        for (var i = 0; i < SpriteList.Count; i++)
        {
            // A piece more than 35 units behind the camera goes back to the pool, and at most one
            // piece is removed per call.
            if (BackGroundCamera.GetPositionX() - SpriteList[i].GetPositionX() > 35)
            {
                CInstance<PrefabRetrieveManager>.GetInstance().AddGameObject(SpriteList[i].gameObject);
                SpriteList.Remove(SpriteList[i]);
                break;
            }
        }
    }
}
