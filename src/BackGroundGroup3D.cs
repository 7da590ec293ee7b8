/*
 * Moves a child background camera sideways by the main battle camera's x movement each frame,
 * scaled by CameraSpeedScale. Awake registers that child camera with the battle field manager. The
 * main camera transform is looked up lazily and its position cached at that moment, so the first
 * frame gives zero offset.
 */
using UnityEngine;

public class BackGroundGroup3D : MonoBehaviour
{
    public float CameraSpeedScale;
    private BackGroundControl3D[] BGControlArray;
    private Transform MainCameraTransform;
    private Transform CameraTransform;

    private Vector3 MainCameraPos_Old;

	void Awake () 
    {
        BGControlArray = GetComponentsInChildren<BackGroundControl3D>();
        CameraTransform = GetComponentInChildren<Camera>().transform;
        CInstance<BattleFieldManager>.GetInstance().MainCamera.BackGroundCamera = GetComponentInChildren<Camera>();
    }

    private Transform _GetMainCamera()
    {
        if (MainCameraTransform == null)
        {
            MainCameraTransform = CInstance<BattleFieldManager>.GetInstance().MainCamera.transform;
            MainCameraPos_Old = MainCameraTransform.position;
        }
        return MainCameraTransform;
    }
    // Update is called once per frame
	void Update () 
    {
        _RollBgUpdate();
	}

    private void _RollBgUpdate()
    {
        var mainCamera = _GetMainCamera();
        if (mainCamera != null)
        {
            // The offset is measured from the previous frame's position. For example, a main
            // camera move of 2 with a scale of 0.5 moves the background camera by 1.
            Vector3 offset = mainCamera.position - MainCameraPos_Old;
            MainCameraPos_Old = mainCamera.position;
            CameraTransform.Translate(offset.x * CameraSpeedScale, 0f, 0f);
        }
    }

}
