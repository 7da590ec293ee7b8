/*
 * Adds LayerOrder once, on Awake, to the sorting order of every SpriteRenderer under this object.
 */
using UnityEngine;

public class BackGroundOrderControl : MonoBehaviour
{
    public int LayerOrder;

	void Awake () 
    {
        var allRenderer = GetComponentsInChildren<SpriteRenderer>();

        foreach (var child in allRenderer)
	    {
		    child.sortingOrder += LayerOrder;
	    }
	}
}
