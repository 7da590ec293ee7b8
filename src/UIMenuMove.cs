using UnityEngine;

public class UIMenuMove : UIBase {
	public UIScrollView farView;
	public GameObject nearLayer;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Parallax: the near layer follows the far scroll view at half its offset, e.g. far x -200
		// puts near x at -100.
		nearLayer.transform.localPosition = new Vector3(farView.transform.localPosition.x / 2 , farView.transform.localPosition.y / 2,0);
	}
}
