/*
 * Replaces the fixed three-piece loop with randomly spawned pieces. Each Translate call moves the
 * pieces left, hands the first one past x = -20 back to the PrefabRetrieveManager pool, and adds
 * the travelled distance to a counter. When the counter reaches a random threshold taken from
 * RandomDistance, a random prefab is reused from the pool or instantiated, placed at local x = 15,
 * and added to the list. Init does not call the base Init, so the list starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackGroundRandomControl : BackGroundControl
{
    public Vector2 RandomDistance = new Vector2(20f,30);
    public List<GameObject> SpriteResPool;
    private float NextDistanceMax;

    private float CurrentDistance;
    protected override void Init()
    {
        NextDistanceMax = UnityEngine.Random.Range(RandomDistance.x, RandomDistance.y);
        CurrentDistance = 0f;
    }

    public override void Translate(float ChangeDistance)
    {
        for (int i = 0; i < SpriteList.Count; i++)
        {
            SpriteList[i].transform.Translate(-ChangeDistance * SpeedScale, 0f, 0f);
            if (_CirculateSpr(SpriteList[i]))
            {
                // The loop stops right after a removal because the list has just shrunk, so pieces
                // after that one don't move on this call.
                break;
            }
        }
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
                instance.layer = this.gameObject.layer;
                instance.transform.parent = this.transform;
            }
            instance.transform.localPosition = new Vector3(15f, 0f, 0f);
            instance.SetActive(true);
            SpriteList.Add(instance.transform);
            // The counter restarts from zero rather than keeping the overshoot.
            CurrentDistance = 0f;
        }
    }    

    private bool _CirculateSpr(Transform t)
    {
        if (t.position.x < -20)
        {
            CInstance<PrefabRetrieveManager>.GetInstance().AddGameObject(t.gameObject);
            SpriteList.Remove(t);
            return true;
        }
        return false;
    }
}
