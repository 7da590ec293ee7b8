/*
 * Runs the main menu screen: Start looks up the scene nodes, wires the buttons to handlers, shows
 * the player's money and gold, and picks an opening state for the GameManager from the player's
 * guidance and daily-reward fields. The selected car is drawn from its CarData or, for a car not
 * owned, from the car table's defaults: SetMaterial sets the body sprite and hue, ChangeWeapon
 * places the weapon sprites, and showCarValue tweens four stat sliders and sets a grade label. A
 * missing player name hides the car and opens a naming dialog whose buttons are wired in
 * AddStateComplete; receiveName checks the name, saves it and brings the car back with a pedestal
 * tween. Mode buttons slide the door up, then push a level state and hide this menu, while
 * setAddGold and setAddMoney change, show and save the balances.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using LitJson;
using System;

/// <summary>
/// Every node is found by a fixed child path under this transform or under the GameManager's uiMain
/// and uiSecond, so renaming a node in the prefab breaks the matching Find call.
/// </summary>
public class UIMainMenu : UIBase
{
	/// <summary>
	/// Reassigned in Start to a node under uiMain, so any value set in the inspector is replaced.
	/// </summary>
	public GameObject Pedestal; //底座界面节点

	GameObject Car;  //角色节点   UI界面上

	/// <summary>
	/// Filled in Start from Resources, so GetSpriteByName finds nothing before Start has run.
	/// </summary>
	public Sprite[] CarSprArray; //角色素材
	UI2DSprite BodySprite; //角色

	/// <summary>
	/// Written by SetMaterial and pushed into the body material's "_Hue" on every render through
	/// SetBodyMaterialValue.
	/// </summary>
	public float bodyHue; //色相变量

	public UI2DSprite WeaponSprite; //武器

	/// <summary>
	/// Holds the current car; SetMaterial overwrites it and may leave it null for a car the player
	/// does not own.
	/// </summary>
	private CarData cardata;

	private UILabel palyerName; //玩家名字

	private UILabel randomName;  //随机名字

	/// <summary>
	/// Duration in seconds of the four slider tweens in showCarValue.
	/// </summary>
	private float showCarValueEffectTime=0.5f;

	private UILabel nameTip; //名字提示

	private UIButton level_Btn;//level后面的立体按钮

	GameObject DoorGo;//大门节点

	private bool isFriend;//是否是好友界面
	private bool isTalk;//剧情对话是否结束

	GameObject ChatGo; //聊天界面
	GameObject BotFrameGo;
	GameObject modeGameObject;//模式选择界面
	static Dictionary<string, int> cw;
	// Use this for initialization
	void Start()
	{
		// Routes named button events to OnButtonClick.
		ButtonEvent += OnButtonClick;

        CInstance<GameManager>.GetInstance().PlayBGM("Prefabs/Audio/BackgroundMusic/MenuBackground");
		ChatGo=transform.Find("MainUI/Chat").gameObject;
		BotFrameGo = transform.Find("MainUI/Friend").gameObject;
		modeGameObject = transform.Find("UI-mode").gameObject;
		UIButton deletebtn = transform.Find("MainUI/Player/Control - Colored Button").GetComponent<UIButton>();
		UIEventListener.Get(deletebtn.gameObject).onClick = ExitButton;
		CarSprArray = Resources.LoadAll<Sprite>("Atlases/Main/CarSprite2D");
		// Found under the GameManager's uiMain, not under this transform, so that object must
		// exist before this Start runs.
		Pedestal = CInstance<GameManager>.GetInstance().uiMain.transform.Find("OtherUI/Scroll View/UIWrap Content/FarLayer/2").gameObject;
		Car =Pedestal.transform.Find("1/Item_Car").gameObject;
		UIButton mode_challenge_btn = modeGameObject.transform.Find("Sprite/tz").GetComponent<UIButton>();
		UIEventListener.Get(mode_challenge_btn.gameObject).onClick = mode_challenge;

		// The guidance value picks the opening state: 8 pushes the talk state; 17 or -1 pushes the
		// daily state only if today's reward is unclaimed and the reward count still fits the
		// day-reward table.
		if (CInstance<DataManager>.GetInstance().playerData.guidance == 8)
		{//进入首次动画之前
			CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameTalk);
		}
		else if (CInstance<DataManager>.GetInstance().playerData.guidance == 17 || CInstance<DataManager>.GetInstance().playerData.guidance == -1)
		{  //领奖
			if (CInstance<DataManager>.GetInstance().playerData.DailyIsReward == 0 &&
				CInstance<DataManager>.GetInstance ().playerData.dailyRewardCount <= CInstance<DataManager>.GetInstance ().read.dayRewardDict.Count) {
				CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameDaily);
			}
		} 

		// Starts the pedestal off its rest pose (child "1" at y -400, pedestal at y -45) so that
		// CompleteMove can animate it in.
		Pedestal.transform.Find("1").localPosition = new Vector3(14,-400,0);
		Pedestal.transform.localPosition = new Vector3(0, -45, 0);
		CompleteMove();
		// SeleteCar must be set before ChangeWeapon and SetMaterial run, because ChangeWeapon
		// reads its weapon positions from SeleteCar.
		cardata = CInstance<DataManager>.GetInstance().GetCarIdByState();//获取当前车辆
		CInstance<DataManager>.GetInstance().SeleteCar = cardata;
		BodySprite = Car.transform.Find("3").GetComponent<UI2DSprite>();//获取操作车的节点


		UILabel moneyLabel = transform.Find("MainUI/Player/Pic_DollarFrame/Lab_Dollar").GetComponent<UILabel>();
		moneyLabel.text = CInstance<DataManager>.GetInstance().playerData.money.ToString();


		UILabel goldLabel = transform.Find("MainUI/Player/Pic_GoldBarFrame/Lab_GoldBar").GetComponent<UILabel>();
		goldLabel.text = CInstance<DataManager>.GetInstance().playerData.gold.ToString();

		palyerName = transform.Find("MainUI/Player/Pic_PlayerNameFrame/Lab_PlayerName").GetComponent<UILabel>();
		palyerName.text = CInstance<DataManager>.GetInstance().playerData.Name;
		// With no stored name, the car stays hidden until receiveName accepts one;
		// AddStateComplete then wires the naming dialog.
		if (string.IsNullOrEmpty(palyerName.text))
		{//还没有名字，先隐藏车辆打开起名界面
			Car.SetActive(false);
			CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameName, null, AddStateComplete);
		}

		// Subscribed before SetMaterial sets bodyHue, so the first render already uses the car's
		// hue.
		BodySprite.onRender+=SetBodyMaterialValue; //车身色相
	 
		// SetMaterial sets the weapon as well, so the following ChangeWeapon call shows the same
		// weapon again.
		SetMaterial(cardata.CarId);

		ChangeWeapon(cardata.Weapon.ID);

		level_Btn=transform.Find("OtherUI/Scroll View/UIWrap Content/FarLayer/Btn_Start").GetComponent<UIButton>();
		UIEventListener.Get(level_Btn.gameObject).onClick = Level_Button;
        DoorGo = transform.Find("OtherUI/Scroll View/UIWrap Content/FarLayer/Door").gameObject;
		UIButton MailBtn = transform.Find("OtherUI/Scroll View/UIWrap Content/FarLayer/Mail").GetComponent<UIButton>();
		UIEventListener.Get(MailBtn.gameObject).onClick = OpenMailUI;
		UIButton ShopBtn = transform.Find("OtherUI/Scroll View/UIWrap Content/FarLayer/Shop").GetComponent<UIButton>();
		UIEventListener.Get(ShopBtn.gameObject).onClick = OpenShopUI;
		UIButton AwardBtn1 = transform.Find("MainUI/Player/Pic_DollarFrame/money_Btn").GetComponent<UIButton>();
		UIEventListener.Get(AwardBtn1.gameObject).onClick =OpenShopUI;
		UIButton AwardBtn2 = transform.Find("MainUI/Player/Pic_GoldBarFrame/dollar_Btn").GetComponent<UIButton>();
		UIEventListener.Get(AwardBtn2.gameObject).onClick = OpenShopUI;
		UIButton DailyBtn = transform.Find("MainUI/Player/Pic_PlayerNameFrame/Darly").GetComponent<UIButton>();
		UIEventListener.Get(DailyBtn.gameObject).onClick =OpenDaily;
        UIButton mode_endless_btn = modeGameObject.transform.Find("Sprite/wz").GetComponent<UIButton>();
        UIEventListener.Get(mode_endless_btn.gameObject).onClick = mode_endless;
        UIButton gift = transform.Find("MainUI/Player/Pic_PlayerNameFrame/gift").GetComponent<UIButton>();
        UIEventListener.Get(gift.gameObject).onClick = OpenShopUI;
        UIButton modeclose_btn = modeGameObject.transform.Find("Sprite/button").GetComponent<UIButton>();
        UIEventListener.Get(modeclose_btn.gameObject).onClick = colse_modeChoose;
        UIButton gear_Btn = transform.Find("OtherUI/Scroll View/UIWrap Content/FarLayer/Gear").GetComponent<UIButton>();
        UIEventListener.Get(gear_Btn.gameObject).onClick = OpenGear;
		UIButton about_Btn = transform.Find("MainUI/Player/Pic_PlayerNameFrame/but_about").GetComponent<UIButton>();
		UIEventListener.Get(about_Btn.gameObject).onClick = OpenAbout;
		UIButton moreGame_Btn = transform.Find("MainUI/Player/Pic_PlayerNameFrame/Moregame").GetComponent<UIButton>();
		UIEventListener.Get(moreGame_Btn.gameObject).onClick = MoreGame;
	}

	void MoreGame(GameObject go) {
		MMPayAndroid.Instance.MoreGame ();
	}

	void OpenAbout(GameObject go){
		CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameAbout);
	}

    void OpenGear(GameObject go)
    {
        CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameSystemSet);
    }
    void OpenDaily(GameObject go)
	{
		CInstance<GameManager>.GetInstance ().AddGameState (GameState.EGameDaily);
	}

	/// <summary>
	/// Handles named events from ButtonEvent: "Btn_Start" does nothing, "Tool" opens the car
	/// strengthen state, and any other name is only logged.
	/// </summary>
	public void OnButtonClick(string name)
	{
		Debug.Log("mmc "+name);
		switch (name)
		{
			case "Btn_Start":
				
				break;
			case "Tool":
				CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateCarStrengthen);
				break;
		}
	}
	void colse_modeChoose(GameObject go){
		modeGameObject.SetActive (false);
	}
		/// <summary>
		/// The mode is stored at once, but the level state is pushed only when the door tween ends,
		/// half a second later; SetActiviteSelf then hides this menu.
		/// </summary>
		void mode_endless(GameObject go){
			modeGameObject.SetActive(false);
			DoorGo.transform.DOLocalMoveY(280 , 0.5f).OnComplete(() => {
				CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateLevel,null,SetActiviteSelf);
			});
			level_Btn.transform.DOLocalMoveY(280, 0.5f);
			CInstance<DataManager>.GetInstance ().mode = GameMode.ENDLESS_MODE;
			}

		/// <summary>
		/// Same sequence as mode_endless, but it pushes the other-mode state and stores
		/// CHALLENGE_MODE.
		/// </summary>
		void mode_challenge(GameObject go){
			modeGameObject.SetActive(false);
			DoorGo.transform.DOLocalMoveY(280 , 0.5f).OnComplete(() => {
				CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateotherMode,null,SetActiviteSelf);
			});
			level_Btn.transform.DOLocalMoveY(280, 0.5f);
			CInstance<DataManager>.GetInstance ().mode = GameMode.CHALLENGE_MODE;
		}
    /// <summary>
    /// Deletes the saved user file before quitting, so the next launch does not find
    /// "userData.json".
    /// </summary>
    void ExitButton(GameObject go)
	{
		FileUtils.getInstance().DeleteFile("userData.json");
		Application.Quit();
		
	}

	/// <summary>
	/// Snaps the door and the level button back to y 95, undoing the y 280 slide done by the mode
	/// buttons; the button takes the door's x, not its own.
	/// </summary>
	public void CloseDoor()
	{
		DoorGo.transform.localPosition = new Vector3(DoorGo.transform.localPosition.x,95,0);
		level_Btn.transform.localPosition = new Vector3(DoorGo.transform.localPosition.x,95,0);

	}
	void OpenMailUI(GameObject go){
		CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameMail);  

	}
	/// <summary>
	/// Tells the shop which tab to open: "gift", "money_Btn" and "dollar_Btn" pass their own name,
	/// and any other sender, such as the Shop button, gets "money_Btn".
	/// </summary>
	void OpenShopUI(GameObject go){
		JsonData data = new JsonData();
		if(go.name =="gift"){
			data["name"] = go.name;
		}else if(go.name =="money_Btn"){
			data["name"] = go.name;
		}else if(go.name =="dollar_Btn"){
			data["name"] = go.name;
		}else{
			data["name"] = "money_Btn";
		}
		CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameShop,data);  


	}	
    /// <summary>
    /// The pedestal rises to y 0 after a 0.5 s delay while child "1" drops to y -195 at once, both
    /// over 0.4 s.
    /// </summary>
    void CompleteMove()
    {
        Pedestal.transform.DOLocalMoveY(0, 0.4f).SetDelay(0.5f).SetEase(Ease.InQuad);
        Pedestal.transform.Find("1").DOLocalMoveY(-195, 0.4f).SetEase(Ease.InQuad);
    }

	/// <summary>
	/// Runs as the callback after the name state is pushed; it sets randomName and nameTip, which
	/// confirmName_Button and receiveName read, so those handlers depend on this having run.
	/// </summary>
	public void AddStateComplete(int data)
	{
		var uiSecond = CInstance<GameManager>.GetInstance ().uiSecond;
		var NameFrame = uiSecond.transform.Find("Pic_Shade/Pic_NameFrame");
		// Pops the name frame up to full scale with an overshoot ease after a 0.5 s delay.
		NameFrame.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).SetDelay(0.5f);
		UIButton confirmButton = uiSecond.transform.Find("Pic_Shade/Pic_NameFrame/Btn_Confirm").GetComponent<UIButton>();
		UIEventListener.Get(confirmButton.gameObject).onClick = confirmName_Button;
		randomName = uiSecond.transform.Find("Pic_Shade/Pic_NameFrame/NameInput/Lab_TextBox/Lab_Name").GetComponent<UILabel>();
		nameTip = uiSecond.transform.Find("Pic_Shade/Pic_NameFrame/NameInput/Lab_Tip").GetComponent<UILabel>();
		UIButton random_Btn = uiSecond.transform.Find("Pic_Shade/Pic_NameFrame/Btn_Random").GetComponent<UIButton>();
		UIEventListener.Get(random_Btn.gameObject).onClick = random_Button;
	}
	//给角色赋予名字
	void confirmName_Button(GameObject go)
	{
		//判定角色的名字//
		if (randomName.text == string.Empty)
		{
			nameTip.text = "昵称不能为空！";
		}
		else
		{
			receiveName(null);
		}
	}

	/// <summary>
	/// Checks run in order and each failure writes a tip and returns: a length from 4 to 25 chars,
	/// a per-char code check, then DataManager.NameIsOK; the data argument is not used.
	/// </summary>
	void receiveName(JsonData data)
	{
		char[] ch = randomName.text.ToLower().ToCharArray();
		if (ch.Length >25 )
		{
			nameTip.text="名字过长，请重新输入！";
			return;
		}else if (ch.Length<4)
		{
			nameTip.text="名字过短，请重新输入！";
			return;
		}
		for(int i = 0; i < randomName.text.Length;i++)
		{
			int tempTextAscII = randomName.text[i];
			// Since && binds tighter than ||, codes 1 to 47 and 123 to 127 are rejected: "ab c"
			// fails on the space (32), while letters, digits and codes above 127 pass this loop.
			if (tempTextAscII > 0 && tempTextAscII < 48 || tempTextAscII > 122 && tempTextAscII < 128)
			{
				nameTip.text="名字存在非法字符，请重新输入！";
				return;
			}
		}
        if (!CInstance<DataManager>.GetInstance().NameIsOK(randomName.text))
        {
            nameTip.text = "名字存在非法字符，请重新输入！";
            return;
        }
        palyerName.text = randomName.text;

		CInstance<DataManager>.GetInstance().playerData.Name = palyerName.text;

		// After the second UI closes, the pedestal tweens back to y -45 and child "1" to y -400,
		// then the car reappears and CompleteMove plays the entry animation again.
		CInstance<GameManager>.GetInstance().CloseSecondUI();

        
        Pedestal.transform.DOLocalMoveY(-45, 0.4f).SetEase(Ease.OutBack);
        Pedestal.transform.Find("1").DOLocalMoveY(-400, 0.4f).SetDelay(0.5f).OnComplete(() =>
        {
            Car.SetActive(true);
            CompleteMove();
        });
        CInstance<DataManager>.GetInstance().SaveUser("name", randomName.text);
    }

    void random_Button(GameObject go)
    {
        randomName.text = CInstance<DataManager>.GetInstance().read.GetName();
    }
    //换武器//
    public void ChangeWeapon(int weaponuid)
	{
		// The child nodes "<type>/1" and "<type>/2" are found by the weapon's numeric type, and
		// their positions come from the selected car's SeleteCar record, not from the weapon.
		Mountig weaponline=CInstance<DataManager>.GetInstance().read.GetMountingById(weaponuid);//更新UI显示
		CarSeverData tempdata=CInstance<DataManager>.GetInstance().read.GetCarSeverDataByID(CInstance<DataManager>.GetInstance().SeleteCar.CarId);//车辆固定坐标
		UISprite weaponLeft=Car.transform.Find(weaponline.type.ToString()+"/1").GetComponent<UISprite>();
		UISprite weaponRight=Car.transform.Find(weaponline.type.ToString()+"/2").GetComponent<UISprite>();
		// Hides the three weapon groups; only the group matching BT, ZD or DD is shown again, so
		// any other type leaves every group hidden.
		Car.transform.Find("71").gameObject.SetActive(false);
		Car.transform.Find("72").gameObject.SetActive(false);
		Car.transform.Find("73").gameObject.SetActive(false);
		if (weaponline.type==(int)WeaponType.BT)
		{
			Car.transform.Find(weaponline.type.ToString()).gameObject.SetActive(true);
			weaponLeft.transform.localPosition = tempdata.tataPosition1;
			weaponRight.transform.localPosition = tempdata.tataPosition2;
		}else if((int)WeaponType.ZD==weaponline.type){
			Car.transform.Find(weaponline.type.ToString()).gameObject.SetActive(true);
			weaponLeft.transform.localPosition = tempdata.bombPosition1;
            weaponRight.transform.localPosition = tempdata.bombPosition2;
		}else if((int)WeaponType.DD==weaponline.type){
			Car.transform.Find(weaponline.type.ToString()).gameObject.SetActive(true);
			weaponLeft.transform.localPosition = tempdata.missilePosition1;
            weaponRight.transform.localPosition = tempdata.missilePosition2;

		}
		weaponLeft.spriteName = weaponline.img;
		weaponLeft.MakePixelPerfect();



		// The right sprite name is the left one with "_1" replaced by "_2", e.g. "gun_1" gives
		// "gun_2".
		weaponRight.spriteName = weaponline.img.Replace ("_1","_2");
		weaponRight.MakePixelPerfect ();
        
    }
    //车比赛//
    void Level_Button(GameObject go)
    {
        // Closes the car port inside the second UI first, if one is open, so it is not left over
        // the mode panel.
        if (CInstance<GameManager>.GetInstance().uiSecond)
        {
			CarPort carPort = CInstance<GameManager>.GetInstance().uiSecond.GetComponentInChildren<CarPort>();//判断车辆界面是否存在
			carPort.CloseUI();
		}

        receiveLevelData(null);
	}
    void receiveLevelData(JsonData data)
    {
		modeGameObject.SetActive(true);//打开模式选择界面
		// At guidance step 14 the talk state is pushed on top of the mode panel.
		if (CInstance<DataManager>.GetInstance().playerData.guidance == 14) //引导从这一步开始第一步进入ui动画后播出的剧情
		{
			CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameTalk);
		}
	}
									  
	/// <summary>
	/// Used as the state-added callback by both mode buttons, so this menu hides once the level UI
	/// is pushed.
	/// </summary>
	void SetActiviteSelf(int x){
		gameObject.SetActive(false);
	}
	/// <summary>
	/// 增加，减少金砖
	/// </summary>
	/// <param name="gold"></param>
	public bool setAddGold(int gold){
		if(gold >0){
			CInstance<DataManager>.GetInstance().playerData.gold += gold;
			UILabel goldLabel = transform.Find("MainUI/Player/Pic_GoldBarFrame/Lab_GoldBar").GetComponent<UILabel>();
			goldLabel.text = CInstance<DataManager>.GetInstance().playerData.gold.ToString();
			CInstance<DataManager>.GetInstance().SaveUser("gold",CInstance<DataManager>.GetInstance().playerData.gold);
			return false;
		}
		
		int temp = Mathf.Abs(gold);
		if(CInstance<DataManager>.GetInstance().playerData.gold >= temp){
			CInstance<DataManager>.GetInstance().playerData.gold += gold;
			UILabel goldLabel = transform.Find("MainUI/Player/Pic_GoldBarFrame/Lab_GoldBar").GetComponent<UILabel>();
			goldLabel.text = CInstance<DataManager>.GetInstance().playerData.gold.ToString();
			CInstance<DataManager>.GetInstance().SaveUser("gold",CInstance<DataManager>.GetInstance().playerData.gold);
			return false;
		}
		JsonData data = new JsonData();
		data["Data"] = "金砖不足！";
		CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateDiaglg,data); 

		return true;

	}
	/// <summary>
	/// 增加，减少美金
	/// </summary>
	/// <param name="money"></param>
	public bool setAddMoney(int money){
		if(money >0){
			CInstance<DataManager>.GetInstance().playerData.money += money;
			UILabel moneyLabel = transform.Find("MainUI/Player/Pic_DollarFrame/Lab_Dollar").GetComponent<UILabel>();
			moneyLabel.text = CInstance<DataManager>.GetInstance().playerData.money.ToString();
			CInstance<DataManager>.GetInstance().SaveUser("money",CInstance<DataManager>.GetInstance().playerData.money);
			return false;
		}

		int temp = Mathf.Abs(money);
		if(CInstance<DataManager>.GetInstance().playerData.money >= temp){
			CInstance<DataManager>.GetInstance().playerData.money += money;
			UILabel moneyLabel = transform.Find("MainUI/Player/Pic_DollarFrame/Lab_Dollar").GetComponent<UILabel>();
			moneyLabel.text = CInstance<DataManager>.GetInstance().playerData.money.ToString();
			CInstance<DataManager>.GetInstance().SaveUser("money",CInstance<DataManager>.GetInstance().playerData.money);
			return false;
		}
		JsonData data = new JsonData();
		data["Data"] = "美金不足！";
		CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateDiaglg,data); 

		return true;

	}
		

    /// <summary>
    /// 设置车辆材质
    /// </summary>
    /// <param name="id">车辆id</param>
    public void SetMaterial(int id)
	{
		cardata = CInstance<DataManager>.GetInstance().GetCarByID(id);
		if (cardata == null) //没有改车辆//
        {
            int weaponuid=CInstance<DataManager>.GetInstance().read.GetCarSeverDataByID(id).initMounting[5];
            ChangeWeapon(weaponuid);            //换武器
			LocalCarData(id);                   //设置本地数据//CarSprite2D里
            showCarValue(null,id);
			return;
		}
		showCarValue(cardata, 0);
		CarSeverData carSeverData = CInstance<DataManager>.GetInstance().read.GetCarSeverDataByID(id);//拥有该车辆，首先拿到该车辆的信息

		SetBodySprite(carSeverData.imgName);
		 
		ChangeWeapon(cardata.Weapon.ID);//该车中的武器
		bodyHue = cardata.CarColor;                                                               //车身色相
    
    }


	/// <summary>
	/// 显示车辆数值
	/// </summary>
	/// <param name="carData">Car data.</param>
	public void showCarValue(CarData carData ,int id =0){
		GameObject Blackboard = transform.Find("OtherUI/Scroll View/UIWrap Content/FarLayer/Blackboard").gameObject;
		UISlider speedSlider = Blackboard.transform.Find("Slid_TopSpeed").GetComponent<UISlider>();
		speedSlider.value = 0;
		UISlider accelerationSlider = Blackboard.transform.Find("Slid_Acceleration").GetComponent< UISlider>();
		accelerationSlider.value = 0;
		UISlider handingSlider = Blackboard.transform.Find("Slid_Handling").GetComponent<UISlider>();
		handingSlider.value = 0;
		UISlider brakingSlider = Blackboard.transform.Find("Slid_Breaking").GetComponent<UISlider>();
		brakingSlider.value = 0;
		UILabel  driveLabel = Blackboard.transform.Find("Pic_Qudong/Lab_Qudong").GetComponent<UILabel>();
		UILabel grade_Label = Blackboard.transform.Find("Pic_Pingfen/Lab_Pingfen").GetComponent<UILabel>();
		float speedValue = 0,accelerationValue = 0,handlingValue = 0,brakingValue = 0,weaponValue = 0;

		if(carData !=null){
			CarSeverData carSeverData = CInstance<DataManager>.GetInstance().read.GetCarSeverDataByID(carData.CarId);

			for(int i = 0;i< carData.moutingList.Count;i++){
				//拿到安装列表id
				MoutigUpCost carmountingData = CInstance<DataManager>.GetInstance().read.GetMoutigCoseByID(carData.moutingList[i].ID);
				if(i==0){
					speedValue = carmountingData.CoseValue[carData.moutingList[i].lv].attValue;
				}else if (i==1){
					accelerationValue = carmountingData.CoseValue[carData.moutingList[i].lv].attValue;
				}else if (i==2){
					handlingValue = carmountingData.CoseValue[carData.moutingList[i].lv].attValue;
				}else if (i==3){
					brakingValue =carmountingData.CoseValue[carData.moutingList[i].lv].attValue;
				}else if (i==4){
					weaponValue = carmountingData.CoseValue[carData.moutingList[i].lv].attValue;
				}
			}
			driveLabel.text = carSeverData.driveTyep;

		}else{
			CarSeverData carSeverData = CInstance<DataManager>.GetInstance().read.GetCarSeverDataByID(id);

			for(int i = 0;i< carSeverData.initMounting.Count;i++){
				//拿到安装列表id
				MoutigUpCost carmountingData = CInstance<DataManager>.GetInstance().read.GetMoutigCoseByID(carSeverData.initMounting[i]);
				if(i==0){
					speedValue = carmountingData.CoseValue[0].attValue;
				}else if (i==1){
					accelerationValue = carmountingData.CoseValue[0].attValue;
				}else if (i==2){
					handlingValue = carmountingData.CoseValue[0].attValue;
				}else if (i==3){
					brakingValue =carmountingData.CoseValue[0].attValue;
				}else if (i==4){
					weaponValue = carmountingData.CoseValue[0].attValue;
				}
				
			}
			driveLabel.text = carSeverData.driveTyep;
		}
		// Targets: top speed is speed/20; the acceleration slider shows weapon/6000; handling is
		// (braking/100 + (10 - handling)/10)/2; the braking slider shows acceleration/10000.
		DOTween.To(() => speedSlider.value, x => speedSlider.value = x, speedValue / 20, showCarValueEffectTime).OnUpdate(() => {
			updateSpeed1(speedSlider.value);
		});
		DOTween.To(() => accelerationSlider.value, x => accelerationSlider.value = x, weaponValue / 6000, showCarValueEffectTime).OnUpdate(() => {
			updateSpeed2(accelerationSlider.value);
		});
		DOTween.To(() => handingSlider.value, x => handingSlider.value = x, (brakingValue / 100 + (10 - handlingValue) / 10) / 2, showCarValueEffectTime).OnUpdate(() => {
			updateSpeed3(handingSlider.value);
		});
		DOTween.To(() => brakingSlider.value, x => brakingSlider.value = x, accelerationValue / 10000, showCarValueEffectTime).OnUpdate(() => {
			updateSpeed4(brakingSlider.value);
		});
		// The grade is the sum of the four targets times 2.5: speed 10, weapon 3000, braking 40,
		// handling 6 and acceleration 6000 give 0.5 + 0.5 + 0.4 + 0.6 = 2.0, so the label reads
		// "5.0".
		float gradeNum =(speedValue / 20 + weaponValue / 6000 + (brakingValue / 100 + (10 - handlingValue) / 10) / 2 + accelerationValue / 10000) *2.5f; 
		grade_Label.text = gradeNum.ToString("F1");

	}
	/// <summary>
	/// Each updateSpeed method finds its slider by path again and sets the value that the tween has
	/// just written.
	/// </summary>
	void updateSpeed1(float num){
		GameObject Blackboard = transform.Find("OtherUI/Scroll View/UIWrap Content/FarLayer/Blackboard").gameObject;
		UISlider speedSlider = Blackboard.transform.Find("Slid_TopSpeed").GetComponent<UISlider>();
		speedSlider.value = num;
	}
	void updateSpeed2(float num){
		GameObject Blackboard = transform.Find("OtherUI/Scroll View/UIWrap Content/FarLayer/Blackboard").gameObject;
		UISlider accelerationSlider = Blackboard.transform.Find("Slid_Acceleration").GetComponent< UISlider>();
		accelerationSlider.value = num;
	}
	void updateSpeed3(float num){
		GameObject Blackboard = transform.Find("OtherUI/Scroll View/UIWrap Content/FarLayer/Blackboard").gameObject;
		UISlider handingSlider = Blackboard.transform.Find("Slid_Handling").GetComponent<UISlider>();
		handingSlider.value = num;
	}
	void updateSpeed4(float num){
		GameObject Blackboard = transform.Find("OtherUI/Scroll View/UIWrap Content/FarLayer/Blackboard").gameObject;
		UISlider brakingSlider = Blackboard.transform.Find("Slid_Breaking").GetComponent<UISlider>();
		brakingSlider.value = num;
	}
    //获取本地数据里的车身图片
    public void LocalCarData(int id)
    {
        CarSeverData carSeverData = CInstance<DataManager>.GetInstance().read.GetCarSeverDataByID(id);
        SetBodySprite(carSeverData.imgName);
    }

    /// <summary>
    /// 设置车身图片
    /// </summary>
    /// <param name="sprname"></param>
    public void SetBodySprite(string sprname)
    {
        BodySprite.sprite2D = GetSpriteByName(sprname);
    }
	/// <summary>
	/// 更换武器
	/// </summary>
	/// <param name="sprname"></param>
	public void SetWeaponSprite(string sprname)
	{
		WeaponSprite.sprite2D = GetSpriteByName(sprname);
	}


	/// <summary>
	/// Linear search that returns the first sprite with an exactly matching name, or null if none
	/// matches.
	/// </summary>
	public Sprite GetSpriteByName(string name)
	{
		foreach (Sprite spr in CarSprArray)
		{
			if (spr.name == name)
			{
				return spr;
			}
		}
		return null;
	}

	/// <summary>
	/// 给车身渲染色相变量
	/// </summary>
	/// <param name="mat"></param>
	public void SetBodyMaterialValue(Material mat)
	{
		// A null material is skipped; otherwise the shader's "_Hue" property gets bodyHue.
		if (mat != null)
		{
			mat.SetFloat("_Hue", bodyHue);
		}
	}

}
