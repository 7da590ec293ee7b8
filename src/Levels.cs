/*
 * Shows the levels as a horizontally scrolling map grid and lets the player unlock or enter the
 * selected level. Start wires the buttons and fills the map from DataManager.mapList via
 * setMapData. It then runs a first layout pass, where each grid item sinks and shrinks with its
 * distance from the screen centre. The scenelockID field is the shared selection: tapping a map
 * sets it, and so does scrolling a map to the centre, and the unlock and race handlers read it. An
 * unlock updates both mapList and the saved levelData, then redraws the map.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class Levels : UIBase
{

    /// <summary>
    /// Id of the currently selected map; SendLock and onMomentumMoveView write it, and
    /// receiveUnLock and SendLevelData read it.
    /// </summary>
    private int scenelockID;
    private GameObject lockFrame;
    private UIMainMenu menu;
    private UILabel money;
    private UILabel gold;

    /// <summary>
    /// True while the player drags the map; Update re-runs the layout each frame while it is set,
    /// and onMoveChildEnd clears it.
    /// </summary>
    private bool _isButtonOnClick;
    private UIScrollView mapView;
    private UIGrid mapGrid;
    private UICenterOnChild mapCenterOnChild;
    private GameObject clickBnt;

    void Start()
    {
        menu = CInstance<GameManager>.GetInstance().uiMain.GetComponentInChildren<UIMainMenu> ();

        UIButton raceButton = transform.Find("Btn_Race").GetComponent<UIButton>();
        UIEventListener.Get(raceButton.gameObject).onClick = SendLevelData;

        UIButton returnButton = transform.Find("TOP/Btn_Return").GetComponent<UIButton>();
        UIEventListener.Get(returnButton.gameObject).onClick = Return_Button;

        lockFrame = transform.Find("UnLockCopy").gameObject;
        UIButton cancelButton = lockFrame.transform.Find("Btn_Cancel").GetComponent<UIButton>();
        UIEventListener.Get(cancelButton.gameObject).onClick = closeLockFrame;
        UIButton confirmButton = lockFrame.transform.Find("Btn_Confirm").GetComponent<UIButton>();
        UIEventListener.Get(confirmButton.gameObject).onClick = openLockFrame;

        money = transform.Find("TOP/Pic_DollarFrame/Lab_Dollar").GetComponent<UILabel>();
        money.text = CInstance<DataManager>.GetInstance().playerData.money.ToString();
        gold = transform.Find("TOP/Pic_GoldBarFrame/Lab_GoldBar").GetComponent<UILabel>();
        gold.text = CInstance<DataManager>.GetInstance().playerData.gold.ToString();

        menu.CloseDoor();
        setMapData();

        mapView = transform.Find("World Map/Scroll View_Map").GetComponent<UIScrollView>();
        // Guidance values 2 to 5 start the talk state and disable the scroll view, so the map
        // cannot be dragged during it.
        if (CInstance<DataManager>.GetInstance().playerData.guidance >= 2 && CInstance<DataManager>.GetInstance().playerData.guidance <= 5)
        {
            CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameTalk);
            mapView.enabled = false;
        }

        mapGrid =  mapView.transform.Find("UI Grid").GetComponent<UIGrid>();
        mapCenterOnChild = mapGrid.GetComponent<UICenterOnChild>();
        mapCenterOnChild.onFinished = onMoveChildEnd;
        // Each grid child reports drags so the per-frame layout starts as soon as the finger
        // moves; the centring component's onFinished stops it.
        for (int i = 0; i < mapGrid.GetChildList().Count; i++)
        {
            GameObject tChild = mapGrid.GetChild(i).gameObject;
            UIEventListener.Get(tChild).onDrag = SetDragTrue;
        }

        // First layout pass, so heights, scales and the centred selection are set before any drag.
        onMomentumMoveView();
    }


    /// <summary>
    /// Syncs each map button with its MapData. Unlocked maps (state 1) get full colour, an enabled
    /// button and their best score; others are greyed, disabled and show the lock icon. Button
    /// paths come from id minus 100, so id 101 finds "Btn_Mini Map1". The id is stored as user
    /// data, which SendLock and onMomentumMoveView parse back.
    /// </summary>
    void setMapData()
    {
        List<MapData> nList = CInstance<DataManager>.GetInstance().mapList;
        for (int i = 0; i < nList.Count; i++)
        {
            // Ids above 200 have no button on this map and are skipped.
            if (nList[i].id > 200)
            {
                continue;
            }
            UIButton tMapButton = transform.Find("World Map/Scroll View_Map/UI Grid/Btn_Mini Map" + (nList[i].id - 100)).
            GetComponent<UIButton>();
            tMapButton.gameObject.SetUserData(nList[i].id);
            UIEventListener.Get(tMapButton.gameObject).onClick = SendLock;

            GameObject mapBest = transform.Find("World Map/Scroll View_Map/UI Grid/Btn_Mini Map" + (nList[i].id - 100) + "/BestFrame").gameObject;
            UISprite tPicMap = transform.Find("World Map/Scroll View_Map/UI Grid/Btn_Mini Map" + (nList[i].id - 100) + "/Pic_Map1").
            GetComponent<UISprite>();
            if (nList[i].state == 1)
            {
                tMapButton.defaultColor = new Color(1, 1, 1, 1);
                tMapButton.enabled = true;
                mapBest.SetActive(true);
                mapBest.transform.Find("Lab_Best").GetComponent<UILabel>().text = nList[i].score.ToString();
                transform.Find("World Map/Scroll View_Map/UI Grid/Btn_Mini Map" + (nList[i].id - 100) + "/Pic_Lock").gameObject.SetActive(false);
            }
            else
            {
                tMapButton.defaultColor = new Color(133f / 255f, 133f / 255f, 133f / 255f, 1);
                tMapButton.enabled = false;
                mapBest.SetActive(false);
                transform.Find("World Map/Scroll View_Map/UI Grid/Btn_Mini Map" + (nList[i].id - 100) + "/Pic_Lock").gameObject.SetActive(true);
            }


        }
    }

    /// <summary>
    /// Selects the tapped map. If its lock icon is visible, it fills the unlock frame with the name
    /// and the cost. Type 2 shows the dollar sprite and type 3 the gold sprite; type 5 hides the
    /// sprite and shows a required score, and type 6 shows the name of a required car. An unlocked
    /// map goes to reveiveRank instead.
    /// </summary>
    void SendLock(GameObject go)
    {
        scenelockID =int.Parse(go.GetUserData());
        MapData tMapData = CInstance<DataManager>.GetInstance().read.GetMapDataById(scenelockID);
       
        // The lock icon's active state, set by setMapData, serves as the locked flag here.
        if (go.transform.Find("Pic_Lock").gameObject.activeSelf)
        {
            lockFrame.SetActive(true);
            UILabel cost = lockFrame.transform.Find("Lab_UnLock/Lab_UnLockNeed").GetComponent<UILabel>();
            cost.text = tMapData.unlock.ToString();
            UILabel mapName = lockFrame.transform.Find("Lab_Remind/Lab_MapName").GetComponent<UILabel>();
            mapName.text = tMapData.name;
            UISprite goldsilver = lockFrame.transform.Find("Lab_UnLock/Pic_UnLockNeed").GetComponent<UISprite>();
            if (tMapData.type == 2)
            {
                goldsilver.gameObject.SetActive(true);
                goldsilver.spriteName = "dollar1";
            }
            else if (tMapData.type == 3)
            {
                goldsilver.gameObject.SetActive(true);
                goldsilver.spriteName = "gold";
            }
            else if (tMapData.type == 5)
            {
                goldsilver.gameObject.SetActive(false);
                cost.text = "炼狱火山达到" + tMapData.unlock + "分解锁";
            }
            else if (tMapData.type == 6)
            {
                goldsilver.gameObject.SetActive(false);
                cost.text = "拥有" + CInstance<DataManager>.GetInstance().read.GetCarSeverDataByID(tMapData.unlock).naem+ "解锁";
            }
        }
        else
        {
            reveiveRank(null);
        }
    }

    void reveiveRank(JsonData data)
    {
    }
    /// <summary>
    /// The confirm button runs the unlock straight away, passing null as the data.
    /// </summary>
    void openLockFrame(GameObject go)
    {
        receiveUnLock(null);
    }
    void closeLockFrame(GameObject go)
    {
        lockFrame.SetActive(false);
    }

    void Update()
    {
        if (_isButtonOnClick)
        {
            onMomentumMoveView();
        }
    }

    void SetDragTrue(GameObject go, Vector2 point)
    {
        _isButtonOnClick = true;
    }

    /// <summary>
    /// Called when UICenterOnChild finishes snapping: it stops the per-frame layout and runs one
    /// last pass, so the snapped item becomes the selection.
    /// </summary>
    void onMoveChildEnd()
    {
        _isButtonOnClick = false;
        onMomentumMoveView();
    }

    /// <summary>
    /// Places every grid item by tDis, its screen distance from the centre. Height is -(638 - tDis)
    /// * 0.05, so the centred item (tDis 0) sits at -31.9 and one 638 px away sits at 0. Scale
    /// drops by 0.15 over half the screen: on a 1280 px screen, half is 640, so tDis 320 gives 1 -
    /// 320 * 0.15 / 640 = 0.925.
    /// </summary>
    void onMomentumMoveView()
    {
        for (int i = 0; i < mapGrid.GetChildList().Count; i++)
        {
            GameObject tChild = mapGrid.GetChild(i).gameObject;
            float tDis = Mathf.Abs(Screen.width / 2 - CInstance<GameManager>.GetInstance()._uiCamera.WorldToScreenPoint(tChild.transform.position).x);
            float tY = -(638 - tDis) * 0.05f;
            tChild.transform.localPosition = new Vector3(tChild.transform.localPosition.x, tY, 0);

            // An item within 5 px of the centre becomes the selected map, so scrolling alone
            // chooses the level to race.
            if (tDis < 5f)
            {
                scenelockID = int.Parse(tChild.GetUserData());
            }

            // Screen.width / 2 is integer division, so an odd width loses half a pixel.
            float tPercent = 0.15f / (Screen.width / 2);
            float tScale = Mathf.Abs(1 - tDis * tPercent);
            // Because of the absolute value, the scale turns positive again once tDis * tPercent
            // passes 2; those far items get scale 0 instead of growing.
            if (tScale > 1)
            {
                tScale = 0;
            }
            tChild.transform.localScale = new Vector2(tScale, tScale);
        }
    }

    /// <summary>
    /// Checks and applies the unlock of the selected map. Types 2 and 3 pass the negated cost to
    /// the main menu and refresh the matching label. Type 5 needs the previous id's score to reach
    /// the unlock value, and type 6 needs the car whose id is the unlock value. A failed check
    /// returns without marking the map unlocked. On success the map gets state 1 in mapList and
    /// levelData, which is then saved, and the map is redrawn.
    /// </summary>
    void receiveUnLock(JsonData data)
    {

        lockFrame.SetActive(false);
        MapData nMapData = CInstance<DataManager>.GetInstance().read.GetMapDataById(scenelockID);
       
        if (nMapData.type == 2)
        {
            // A true result from setAddMoney ends here and leaves the map locked; setAddGold below
            // works the same way.
            if (menu.setAddMoney(-nMapData.unlock))
            {
                return;
            }
            money.text =CInstance<DataManager>.GetInstance().playerData.money.ToString();
            
        }
        else if (nMapData.type == 3)
        {
            if (menu.setAddGold(-nMapData.unlock))
            {
                return;
            }
            gold.text = CInstance<DataManager>.GetInstance().playerData.gold.ToString();
        }
        else if (nMapData.type == 5)
        {
            // Type 5 checks the map whose id is one lower; for example, unlocking 105 reads the
            // score of 104.
            MapData nMapData2 = CInstance<DataManager>.GetInstance().GetMapDataByID(scenelockID - 1);
            if (nMapData2.score<nMapData.unlock)
            {
                return;
            }
        }
        else if (nMapData.type == 6)
        {
            CarData nCarData = CInstance<DataManager>.GetInstance().GetCarByID(nMapData.unlock);
            if (nCarData == null)
            {
                return;
            }
        }

        List<MapData> nList = CInstance<DataManager>.GetInstance().mapList;
        for (int i = 0;i < nList.Count;i++)
        {
            if (nList[i].id == scenelockID)
            {
                nList[i].id = scenelockID;
                nList[i].state = 1;
            }
        }
        // levelDict is indexed from id 101, so map 101 is entry 0 and map 105 is entry 4.
        CInstance<DataManager>.GetInstance().levelData["levelDict"][scenelockID - 101]["state"]=1;
     
        CInstance<DataManager>.GetInstance().SaveLevelDict();
        setMapData();
      
    }

	/// <summary>
	/// Shows the main menu again and closes this panel.
	/// </summary>
	void Return_Button(GameObject go)
	{
		menu.gameObject.SetActive (true);
		Close ();
	}
    /// <summary>
    /// Race button: if the selected map has state 1 in mapList, it enters the level; otherwise it
    /// opens the same unlock frame as SendLock, built from the read data for the selected id.
    /// </summary>
    void SendLevelData(GameObject go)
    {
        MapData nMapData = CInstance<DataManager>.GetInstance().read.GetMapDataById(scenelockID);
        bool nLock = false;
        // An id missing from mapList leaves nLock false, so the unlock frame opens.
        for (int i = 0; i< CInstance<DataManager>.GetInstance().mapList.Count; i++)
        {
            if (CInstance<DataManager>.GetInstance().mapList[i].id == scenelockID)
            {
                if(CInstance<DataManager>.GetInstance().mapList[i].state==1)
                    nLock = true;
                break ;
            }
        }
        if (nLock)
        {
            EnterLevel(null);
        }
        else
        {
            lockFrame.SetActive(true);
            UILabel cost = lockFrame.transform.Find("Lab_UnLock/Lab_UnLockNeed").GetComponent<UILabel>();
            UISprite goldsilver = lockFrame.transform.Find("Lab_UnLock/Pic_UnLockNeed").GetComponent<UISprite>();
            UILabel mapName = lockFrame.transform.Find("Lab_Remind/Lab_MapName").GetComponent<UILabel>();
            cost.text = nMapData.unlock.ToString();

            if (nMapData.type == 2)
            {
                goldsilver.gameObject.SetActive(true);
                goldsilver.spriteName = "dollar1";
            }
            else if (nMapData.type == 3)
            {
                goldsilver.gameObject.SetActive(true);
                goldsilver.spriteName = "gold";
            }
            else if (nMapData.type == 5)
            {
                goldsilver.gameObject.SetActive(false);
                cost.text = "炼狱火山达到" + nMapData.unlock + "分解锁";
            }
            else if (nMapData.type == 6)
            {
                goldsilver.gameObject.SetActive(false);
                cost.text = "拥有" + CInstance<DataManager>.GetInstance().read.GetCarSeverDataByID(nMapData.unlock).naem+ "解锁";
            }
            mapName.text = nMapData.name;
        }
    }



    /// <summary>
    /// Sets the selected id as DataManager.SceneID, then adds the battle state with the given data,
    /// which SendLevelData passes as null.
    /// </summary>
    void EnterLevel(JsonData data)
    {
        CInstance<DataManager>.GetInstance().SceneID = scenelockID;

        CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateBattle, data);
    }
}

public class Syvenex_LoopItemData
{
}

[System.Serializable]
public class Syvenex_LoopItemObject
{
    public UIWidget widget;

    /// <summary>
    /// Starts at -1, which is outside any valid list index.
    /// </summary>
    public int dataIndex = -1;
}
