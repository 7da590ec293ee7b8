/*
 * Runs the game as a queue of named states and owns the layered NGUI interface and the background
 * music. Callers enqueue a GameState through AddGameState, with optional JSON data and a callback.
 * The coGameState coroutine, started in Start, handles one state per frame: it calls the public
 * method named like the state, hands the data to the newly shown UI's UIBase components, then
 * fires the callback. State methods load prefabs into the main, second, third, guidance, dialog
 * and loading panels, each holding one UI at a time. Loading states chain scene loads through
 * UILoading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

public class GameManager : CInstance<GameManager>
{
    /// <summary>
    /// Callback run once a state has been handled; coGameState calls it without arguments, so state
    /// is always the default 0.
    /// </summary>
    public delegate void StateCallBackFunc(int state = 0);

    /// <summary>
    /// Resources folder prefixes; state methods join IPathUiPrefab with a prefab name such as
    /// BattleFieldMainUI.
    /// </summary>
    public const string IPathPrefab = "Prefabs/";
    public const string IPathUiPrefab = "Prefabs/UI/";

    public int targetFrameRate = 60;

    /// <summary>
    /// Pending states, handled first in, first out, at most one per frame.
    /// </summary>
    Queue<GameStateObj> gameStateQueue = new Queue<GameStateObj>();

    /// <summary>
    /// Optional callbacks keyed by the queued GameStateObj; each entry is removed right after it
    /// runs.
    /// </summary>
    Dictionary<GameStateObj, StateCallBackFunc> stateFuncDict = new Dictionary<GameStateObj, StateCallBackFunc>();

    /// <summary>
    /// Panel roots; any left unset in the Inspector are found by name in Awake.
    /// </summary>
    public GameObject _uiRoot;
    public GameObject _panelBg;
    public GameObject _panelMain;
    public GameObject _panelSecond;
    public GameObject _panelThird;
    public GameObject _panelGuidance;
    public GameObject _panelDialog;
    public GameObject _panelLoading;
    public Camera _uiCamera;
    public UISprite _uiBg;
    /// <summary>
    /// The UI currently shown under each panel, set by the Show methods; NonSerialized keeps these
    /// out of the Inspector.
    /// </summary>
    [NonSerialized]
    public GameObject uiMain;
    [NonSerialized]
    public GameObject uiSecond;
    [NonSerialized]
    public GameObject uiThird;
    [NonSerialized]
    public GameObject uiGuidance;    
    [NonSerialized]
    public GameObject uiDialog;
    [NonSerialized]
    public GameObject uiLoading;
    /// <summary>
    /// The last UI shown through ResetShowLayer. coGameState clears it before each state method
    /// and, if it is set afterwards, injects the state's data into it.
    /// </summary>
    public GameObject newShowUI;
    /// <summary>
    /// Becomes each handled state in turn.
    /// </summary>
    public GameState _curGameState = GameState.EGameStateNull;

    /// <summary>
    /// Before each state is handled, the current one is pushed here, so the stack records the
    /// history of states.
    /// </summary>
    public Stack<GameState> oldStateStack = new Stack<GameState>();
    public AudioSource BGM;
    [SerializeField]
    private GameConfig _config;
    /// <summary>
    /// Battlefield scene load started with activation held back; the loading screen's finish
    /// callback releases it.
    /// </summary>
    private AsyncOperation _async;
    public bool isUseNetwork = true;

    public string secretUrl = "http://203.0.113.1/VersionControl.txt";


    /// <summary>
    /// Waits three seconds of real time, so Time.timeScale has no effect, then downloads the text
    /// at url and parses it as JSON.
    /// </summary>
    IEnumerator coLoadSecret(string url)
    {
        yield return new WaitForSecondsRealtime(3);
        WWW www = new WWW(url);
        yield return www;
        // Only when the request has no error and the state field reads "1" is the secret-URL
        // dialog queued, with the whole JSON as its data.
        if (string.IsNullOrEmpty(www.error))
        {
            JsonData json =  JsonMapper.ToObject(www.text);
            if (json["state"].ToString().Equals("1"))
            {
                AddGameState(GameState.EGameStateDiaglgSecretUrl, json);
            }
        }

    }

    /// <summary>
    /// Fills any unassigned reference by searching the scene and makes sure a looping AudioSource
    /// exists for BGM. It then keeps this object and the UI root alive across scene loads and hides
    /// all UI. _uiBg and _uiCamera are looked up under _panelBg and _uiRoot, so those two must be
    /// found first.
    /// </summary>
    void Awake()
    {
        Debug.Log("GM Awake ");
        Application.targetFrameRate = targetFrameRate;
        if (!_uiRoot)
        {

            _uiRoot = GameObject.Find("UI_Root");
        }
        if (!_panelBg)
        {

            _panelBg = GameObject.Find("Panel_Bg");
        }
        if (!_panelMain)
        {
            _panelMain = GameObject.Find("Panel_Main");
        }
        if (!_panelSecond)
        {
            _panelSecond = GameObject.Find("Panel_Second");
        }
        if (!_panelThird)
        {
            _panelThird = GameObject.Find("Panel_Third");
        }
        if (!_panelGuidance)
        {
            _panelGuidance = GameObject.Find("Panel_Guidance");
        }
        if (!_panelDialog)
        {
            _panelDialog = GameObject.Find("Panel_Dialog");
        }
        if (!_panelLoading)
        {
            _panelLoading = GameObject.Find("Panel_Loading");
        }
        if (!_uiBg)
        {
            _uiBg = _panelBg.GetComponentInChildByPath<UISprite>("bg");
        }
        if (!_uiCamera)
        {
            _uiCamera = _uiRoot.GetComponentInChildByPath<Camera>("UI_Camera");
        }

        if (!BGM)
        {
            BGM = gameObject.AddComponent<AudioSource>();
        }
        BGM.loop = true;


        // Both must outlive scene changes, because state methods load Main and BattleField while
        // the UI carries on.
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(_uiRoot);
        CloseAllUI();
        Debug.Log("screen: " + LsTools.RealScreenSize());
    }

    void Start()
    {
        
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "App Store");

        Umeng.GA.StartLevel("your level ID");
        Debug.Log("GM Start");
        Umeng.Analytics.Event("err_log", "一条错误信息");
        Umeng.Analytics.Event("warn_log", "一条警告信息");
        Umeng.Analytics.Event("normal_log", "一条普通信息");
        Loom.Initialize();


        DataManager.GetInstance();
        StartCoroutine(coGameState());
        StartCoroutine(coLoadSecret(secretUrl));
        // The coroutine's first pass already ran and found the queue empty, so this start state is
        // handled on the next frame.
        AddGameState(GameState.EGameStateStart);
    }

    public void StopBGM()
    {
        if (BGM)
        {
            BGM.Stop();
        }
    }
    /// <summary>
    /// Replaces the looping BGM clip and starts it.
    /// </summary>
    public void PlayBGM(AudioClip clip)
    {
        StopBGM();
        BGM.clip = clip;
        BGM.Play();
    }
    public void changeValueMusic(float value)
    {
        BGM.volume = value;
    }
    /// <summary>
    /// Resources.Load gives null for a missing path, and the as cast gives null for a non-audio
    /// asset; that null is then passed on as the clip.
    /// </summary>
    public void PlayBGM(string path)
    {
        AudioClip exampleAudioFile = Resources.Load(path, typeof(AudioClip)) as AudioClip;
        PlayBGM(exampleAudioFile);
    }
    public void PauseBGM()
    {
        BGM.Pause();
    }
    /// <summary>
    /// Calls Play only when BGM isn't already playing.
    /// </summary>
    public void ResumeBGM()
    {
        if (!BGM.isPlaying)
        {
            BGM.Play();
        }
    }
    public GameConfig GetConfig()
    {
        return _config;
    }
    // Update is called once per frame
    void Update()
    {

       
    }

    void OnGUI()
    {

    }

    
    void OnEnable()
    {
        Debug.Log("OnEnable");
    }

    /// <summary>
    /// Only logs; pausing changes no game state here.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Debug.Log("游戏暂停 一切停止");
        }
        else
        {
            Debug.Log("游戏开始  万物生机");
        }
    }

    void OnApplicationQuit()
    {
        StopAllCoroutines();
        Debug.Log("OnApplicationQuit");
    }

    

    /// <summary>
    /// Every overload ends in the three-argument one.
    /// </summary>
    public void AddGameState(GameState gameState)
    {
        AddGameState(gameState, null);
    }

    public void AddGameState(GameState gameState,JsonData mResponseData)
    {
        AddGameState(gameState, mResponseData, null);
    }
    /// <summary>
    /// The state is only queued, so its method runs on a later coroutine pass, never during this
    /// call. A callback is stored only when one is given; each call builds a new GameStateObj for
    /// the key.
    /// </summary>
    public void AddGameState(GameState gameState, JsonData mResponseData, StateCallBackFunc func)
    {
        Debug.Log("Add GameState:" + gameState);
        GameStateObj gameStateObj = new GameStateObj(gameState, mResponseData);
        gameStateQueue.Enqueue(gameStateObj);
        if(func!=null)
        {
            stateFuncDict.Add(gameStateObj,func);
        }

    }
    /// <summary>
    /// Loops forever and handles at most one state per frame. The enum name is resolved by
    /// reflection to a public method taking exactly one JsonData; a name with no such method is
    /// only logged. Example: GameState.EGameStateMenu leads to EGameStateMenu(data).
    /// </summary>
    protected IEnumerator coGameState()
    {
        while (true)
        {
            if (gameStateQueue.Count > 0)
            {
                // Pushed before the new state replaces it, so the stack keeps what was current
                // before this one.
                oldStateStack.Push(_curGameState);

                GameStateObj gameStateObj = gameStateQueue.Dequeue();

                //调用函数 
                newShowUI = null;

                // The method name must match the enum member's spelling exactly, including names
                // such as EGameStateDiaglg.
                string methodName = gameStateObj.state.ToString();
                Debug.Log("do state : " + methodName);
                System.Reflection.MethodInfo mi = this.GetType().GetMethod(methodName, new Type[] { typeof(JsonData) });
                if (mi == null)
                {
                    Debug.Log("gm method is null or not publish : ()" + methodName);
                }
                else
                {
                    mi.Invoke(this, new object[] { gameStateObj.data });
                }
                //注入数据
                if (newShowUI != null)
                {
                    // Data goes only into components whose _data is still null, so values set by
                    // the state method are kept. BeforAwake then runs on every UIBase found in the
                    // new UI.
                    UIBase[] uis = newShowUI.GetComponentsInChildren<UIBase>();
                    for (int i = 0; i < uis.Length; i++)
                    {
                        if (uis[i]._data ==null)
                        {
                            uis[i]._data = gameStateObj.data;
                        }
                        uis[i].BeforAwake();
                    }
                }

                //回调
                if(stateFuncDict.ContainsKey(gameStateObj))
                {
                    // Runs after the UI has received its data, then is dropped so it fires once.
                    stateFuncDict[gameStateObj]();
                    stateFuncDict.Remove(gameStateObj);
                }
                _curGameState = gameStateObj.state;

            }
            yield return 0;
        }
    }

    /// <summary>
    /// Shows the finish screen in the second panel and makes the shared background visible.
    /// </summary>
    public void EGameStateBattleClearing(JsonData data)
    {
        if (ShowSecondUI(IPathUiPrefab + "BattleFieldFinishUI"))
        {
            SetHideBg(false);
        }
    }



    /// <summary>
    ///  退出关卡到选关
    /// </summary>
    /// <param name="data"></param>
    public void EGameStateExitToChooseLevel(JsonData data)
    {
        // Sets up the loading screen with two actions, an empty one and a load of the Main scene.
        // Its start hook resets the time scale and closes the main UI stack, and its finish hook
        // queues the next states.
        if (ShowLoading(IPathUiPrefab + "UILoading"))
        {

            UILoading loading = uiLoading.GetComponent<UILoading>();

            loading.AddAction(delegate ()
            {
            });
            loading.AddAction(delegate ()
            {
                SceneManager.LoadSceneAsync("Main");
            });

            loading.OnStartFunc = delegate ()
            {

                // Restores normal time speed before leaving.
                Time.timeScale = 1;
                CloseMainUI();
            };

            loading.OnFinishCallBack = delegate ()
            {
                AddGameState(GameState.EGameStateMenu);

                // Requires data with a name field. ENDLESS_MODE also queues the level list after
                // the menu, and CHALLENGE_MODE the challenge map.
                if (data["name"].ToString() == "ENDLESS_MODE")
                {
                    CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateLevel);
                }
                else if (data["name"].ToString() == "CHALLENGE_MODE")
                {
                    CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateotherMode);
                }
            };
        }
    }
    /// <summary>
    ///  退出战斗 前往主界面
    /// </summary>
    /// <param name="data"></param>

    public void EGameStateExitFight(JsonData data)
    {
        // Same flow as the choose-level exit, but with a single action that loads Main. Here name
        // is optional: without it only the menu is queued.
        if (ShowLoading(IPathUiPrefab + "UILoading"))
        {

            UILoading loading = uiLoading.GetComponent<UILoading>();

            loading.AddAction(delegate ()
            {
                Debug.Log("loading action 3");
                SceneManager.LoadSceneAsync("Main");
            });

            loading.OnStartFunc = delegate ()
            {


                Time.timeScale = 1;
                CloseMainUI();
            };

            loading.OnFinishCallBack = delegate ()
            {
                AddGameState(GameState.EGameStateMenu);
                if (data.Contains("name")) {

                    if (data["name"].ToString() == "ENDLESS_MODE")
                    {
                        CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateLevel);
                    }
                    else if (data["name"].ToString() == "CHALLENGE_MODE")
                    {
                        CInstance<GameManager>.GetInstance().AddGameState(GameState.EGameStateotherMode);
                    }

                }
            };
        }
    }

    //每日活跃度
    public void EGameDaily(JsonData data)
    {
        if (ShowSecondUI(IPathUiPrefab + "UI-active"))
        {
        }
    }

    //关于界面
    public void EGameAbout(JsonData data)
    {
        if (ShowSecondUI(IPathUiPrefab + "UI-about"))
        {
        }
    }


    /// <summary>
    /// Loads Main without waiting and queues the login state with a small payload, which
    /// coGameState later hands to the login UI's UIBase components whose _data is null.
    /// </summary>
    public void EGameStateStart(JsonData data)
    {
        Debug.Log("ls EGameStateStart");
        SceneManager.LoadSceneAsync("Main");
        JsonData d = new JsonData();
        d["test"] = "Login";
        AddGameState(GameState.EGameStateLogin, d);
    }

    public void EGameStateLogin(JsonData data)
    {
        if (ShowMainUI(IPathUiPrefab + "UILogin"))
        {
           
        }
    }

    public void EGameStateMenu(JsonData data)
    {

        if (ShowMainUI(IPathUiPrefab + "UI-Main"))
        {
            
        }
    }

    /// <summary>
    /// The two loading actions only log; closing the main UI on start and queuing the menu on
    /// finish are the only effects.
    /// </summary>
    public void EGameLoadingMenu(JsonData data)
    {
        Debug.Log("ls EGameLoadingMenu");


        if (ShowLoading(IPathUiPrefab + "UILoading"))
        {

            UILoading loading = uiLoading.GetComponent<UILoading>();

            loading.AddAction(delegate ()
            {
                Debug.Log("loading action 1");
            });
            loading.AddAction(delegate ()
            {
                Debug.Log("loading action 2");
            });

            loading.OnStartFunc = delegate ()
            {


                CloseMainUI();
            };

            loading.OnFinishCallBack = delegate ()
            {
                AddGameState(GameState.EGameStateMenu);

            };
        }
    }

    /// <summary>
    /// Shows the shared dialog with data's Data field as its text, or Error when data is null. The
    /// close button just closes it.
    /// </summary>
    public void EGameStateDiaglg(JsonData data)
    {
        if (ShowDialog(IPathUiPrefab + "CommonDialog"))
        {

            UIDialog dialog = uiDialog.GetComponent<UIDialog>();
            if(data!=null)
            {
                dialog._label.text = data["Data"].ToString();
            }
            else
            {
                dialog._label.text = "Error";
            }
            
            dialog._btnLabel.text = "确 定";
            dialog.OnClickColseFunc = delegate ()
            {
                dialog.Close();

            };
            
        }

    }

    /// <summary>
    /// Uses the Dialog2 prefab and sets no button text here.
    /// </summary>
    public void EGameStateDiaglg2(JsonData data)
    {

        if (ShowDialog(IPathUiPrefab + "Dialog2"))

        {

            UIDialog dialog = uiDialog.GetComponent<UIDialog>();
            
            if (data != null)
            {
                // PayCode comes from data when present, otherwise "-1".
                if (data.Keys.Contains("PayCode"))
                {
                    dialog.PayCode = data["PayCode"].ToString();
                    
                }                
                else
                {
                    dialog.PayCode = "-1";
                }
                dialog._label.text = data["Data"].ToString();
            }
            else
            {
                dialog._label.text = "Error";
            }

            dialog.OnClickColseFunc = delegate ()
            {
                dialog.Close();

            };
           
        }

    }

    public void EGameSystemSet(JsonData data)
    {
        if (ShowSecondUI(IPathUiPrefab + "UI-Set"))
        {

        }
    }


    /// <summary>
    /// Shows the text field of the downloaded JSON.
    /// </summary>
    public void EGameStateDiaglgSecretUrl(JsonData data)
    {
        if (ShowDialog(IPathUiPrefab + "CommonDialog"))
        {

            UIDialog dialog = uiDialog.GetComponent<UIDialog>();
            if (data != null)
            {
                dialog._label.text = data["text"].ToString();
            }
            else
            {
                dialog.Close();
            }
            dialog._btnLabel.text = "确 定";
            // Confirming opens the url field with the system's URL handler, then closes the
            // dialog.
            dialog.OnClickOKFunc = delegate ()
            {
                Application.OpenURL(data["url"].ToString());
                dialog.Close();
            };
        }

    }

    /// <summary>
    /// Loads the challenge map into the second panel and attaches Challenge to it.
    /// </summary>
    public void EGameStateotherMode(JsonData data)
    {
        if (ShowSecondUI(IPathUiPrefab + "UI-map"))
        {
            uiSecond.AddComponent<Challenge>();            
        }
    }

    //再次挑战某一关
    public void AgainLevel(JsonData data)
    {
        // Reloads Main, then prepares the battlefield: battle prefabs and config are loaded, the
        // BattleField scene starts loading with activation held back, and the battle main UI is
        // shown.
        if (ShowLoading(IPathUiPrefab + "UILoading"))
        {
            UILoading loading = uiLoading.GetComponent<UILoading>();
            loading.AddAction(delegate ()
            {
                Debug.Log("loading action 3");
                SceneManager.LoadSceneAsync("Main");
            });

            loading.OnStartFunc = delegate ()
            {


                Time.timeScale = 1;
                CloseMainUI();
            };
            loading.AddAction(delegate ()
            {
                CInstance<BattleFieldManager>.GetInstance().LoadBattlePrefabsAndConfig();
            });
            loading.AddAction(delegate ()
            {
                _async = SceneManager.LoadSceneAsync("BattleField");
                // With allowSceneActivation false the scene loads but doesn't switch in. _async is
                // shared, so the finish callback relies on this action having already run.
                _async.allowSceneActivation = false;
            });
            loading.AddAction(delegate ()
            {

                ShowMainUI(IPathUiPrefab + "BattleFieldMainUI");
            });

            // Releasing activation lets BattleField replace the current scene.
            loading.OnFinishCallBack = delegate ()
            {
                _async.allowSceneActivation = true;

            };
        }


    }

    //战斗场景
    public void EGameStateBattle(JsonData data)
    {
        // Like AgainLevel without the Main reload; the first action stops BGM and closes the main
        // UI stack.
        if (ShowLoading(IPathUiPrefab + "UILoading"))
        {
            UILoading loading = uiLoading.GetComponent<UILoading>();
            loading.AddAction(delegate ()
            {
                CInstance<GameManager>.GetInstance().StopBGM();
                CloseMainUI();
            });
            loading.AddAction(delegate ()
            {
                CInstance<BattleFieldManager>.GetInstance().LoadBattlePrefabsAndConfig();
            });
            loading.AddAction(delegate ()
            {
                _async = SceneManager.LoadSceneAsync("BattleField");
                _async.allowSceneActivation = false;
            });
            loading.AddAction(delegate ()
            {

                ShowMainUI(IPathUiPrefab + "BattleFieldMainUI");
            });

            loading.OnFinishCallBack = delegate ()
            {
                _async.allowSceneActivation = true;

            };
        }
    }



    //玩家接触晚期后的状态
    public void EGameStateFinal(JsonData data)
    {
        // Shows the fail screen in the second panel.
        if (ShowSecondUI(IPathUiPrefab + "UI-Fail"))
        {

        }
    }

    /// <summary>
    /// Opens the car port in the second panel with CarPort on its root.
    /// </summary>
    public void EGameStateCarStrengthen(JsonData data)
    {
        if (ShowSecondUI(IPathUiPrefab + "UI-Carport"))
        {
            uiSecond.AddComponent<CarPort>();
            // CarScrawl, CarRefit and CarWeapon must exist as direct children of the prefab; Find
            // returns null otherwise, and reading gameObject would throw.
            uiSecond.transform.Find("CarScrawl").gameObject.AddComponent<CarScrawl>(0);
            uiSecond.transform.Find("CarRefit").gameObject.AddComponent<CarRefit>(0);
            uiSecond.transform.Find("CarWeapon").gameObject.AddComponent<CarWeapon>(0);
        }
    }

    /// <summary>
    /// Uses the guidance panel, which the main-UI cascade leaves untouched.
    /// </summary>
    public void EGameTalk(JsonData data)
    {
        if (ShowGuidanceUI(IPathUiPrefab + "UI-NewPlayer"))
        {
            uiGuidance.AddComponent<TalkMsg>();
        }
    }
    public void EGameName(JsonData data)
    {
        if (ShowSecondUI(IPathUiPrefab + "UI-Name"))
        {

        }
    }

    public void EGameShop(JsonData data)
    {
        if (ShowSecondUI(IPathUiPrefab + "UI-Shop"))
        {
            uiSecond.AddComponent<ShopUI>();
        }
    }

    public void EGameMail(JsonData data)
    {
        if (ShowSecondUI(IPathUiPrefab + "UI-Mail"))
        {
            uiSecond.AddComponent<MailUI>();
        }
    }

    public void EGameStateLevel(JsonData data)
    {
        if (ShowSecondUI(IPathUiPrefab + "UI-Copy"))
        {
            uiSecond.AddComponent<Levels>();
        }
    }



    /// <summary>
    /// Loads UI-Achievement into the third panel and attaches Achievement.
    /// </summary>
    public void EGameStateCarAttrbute(JsonData data)
    {
        if (ShowThirdUI(IPathUiPrefab + "UI-Achievement"))
        {
            uiThird.AddComponent<Achievement>();
        }
    }

    /// <summary>
    /// True hides the shared background sprite and false shows it; nothing happens when there is
    /// none.
    /// </summary>
    public void SetHideBg(bool isHide)
    {
        if (_uiBg)
        {

            NGUITools.SetActive(_uiBg.gameObject, !isHide);
        }
    }
    /// <summary>
    /// Loads the atlas from Resources/Atlases, sets the sprite and stretches it to the screen.
    /// </summary>
    public void ChangeBg(string atlasName, string spriteName)
    {
        if (_uiBg)
        {
            // Returning early on an exact match also skips SetHideBg below, so visibility stays as
            // it was.
            if(_uiBg.atlas!=null && atlasName == _uiBg.atlas.name && spriteName == _uiBg.spriteName)
            {
                return;
            }
            UIAtlas atlas = Resources.Load("Atlases/" + atlasName, typeof(UIAtlas)) as UIAtlas;

            _uiBg.atlas = atlas;
            _uiBg.spriteName = spriteName;
            _uiBg.BgFullToScreen();

        }
        SetHideBg(false);
    }

    /// <summary>
    /// Every Show method closes its panel's current UI, instantiates the prefab under the panel and
    /// fixes its depth. All of them return true, so the if checks in state methods always pass.
    /// </summary>
    public bool ShowMainUI(string path)
    {
        // Closing the main UI also closes the second, third and dialog layers, so a new main
        // screen starts alone.
        CloseMainUI();
        uiMain = LsTools.AddChild(_panelMain, path);
        ResetShowLayer(uiMain);
        return true;
    }

    public bool ShowGuidanceUI(string path)
    {
        CloseGuidance();
        uiGuidance = LsTools.AddChild(_panelGuidance, path);
        ResetShowLayer(uiGuidance);
        return true;
    }

    public bool ShowSecondUI(string path)
    {
        CloseSecondUI();
        uiSecond = LsTools.AddChild(_panelSecond, path);

        ResetShowLayer(uiSecond);
        return true;
    }

    public bool ShowThirdUI(string path)
    {
        CloseThirdUI();
        uiThird = LsTools.AddChild(_panelThird, path);

        ResetShowLayer(uiThird);
        return true;
    }

    /// <summary>
    /// Closing the old dialog also empties the dialog panel before the new one is added.
    /// </summary>
    public bool ShowDialog(string path)
    {
        CloseDialogUI();
        uiDialog = LsTools.AddChild(_panelDialog, path);

        ResetShowLayer(uiDialog);
        // A 2000 by 2000 collider gives the dialog a large area that receives clicks over what
        // lies behind it.
        BoxCollider bc = uiDialog.AddComponent<BoxCollider>();
        bc.size = new Vector3(2000, 2000, 1);
        return true;
    }

    public bool ShowLoading(string path)
    {
        CloseLoadingUI();
        uiLoading = LsTools.AddChild(_panelLoading, path);
        ResetShowLayer(uiLoading);
        return true;
    }



    /// <summary>
    /// Guidance is the only layer this leaves open.
    /// </summary>
    public void CloseAllUI()
    {
        SetHideBg(true);
        CloseMainUI();
        CloseSecondUI();
        CloseThirdUI();
        CloseDialogUI();
        CloseLoadingUI();
    }

    /// <summary>
    /// Same as CloseAllUI but keeps the loading screen, and guidance, open.
    /// </summary>
    public void CloseAllUIExceptLoading()
    {
        SetHideBg(true);
        CloseMainUI();
        CloseSecondUI();
        CloseThirdUI();
        CloseDialogUI();
    }


    /// <summary>
    /// Layers close downward: main closes second, third and dialog; second closes third and dialog;
    /// third closes dialog; dialog and loading close only themselves.
    /// </summary>
    public void CloseMainUI()
    {
        DoCloseUI(uiMain,_panelMain);

        if (uiSecond)
        {
            CloseSecondUI();
        }
        if (uiThird)
        {
            CloseThirdUI();
        }
        if(uiDialog)
        CloseDialogUI();
    }

    public void CloseGuidance()
    {
        DoCloseUI(uiGuidance, _panelGuidance);
    }


    /// <summary>
    /// The cascade below runs even when there was no second UI.
    /// </summary>
    public void CloseSecondUI()
    {
        DoCloseUI(uiSecond,_panelSecond);
        if (uiThird)
        {
            CloseThirdUI();
        }
        if (uiDialog)
        {
            CloseDialogUI();
        }
    }

    public void CloseThirdUI()
    {
        DoCloseUI(uiThird, _panelThird);
        if (uiDialog)
        {
            CloseDialogUI();
        }
    }

    public void CloseDialogUI()
    {
        DoCloseUI(uiDialog, _panelDialog);
    }

    public void CloseLoadingUI()
    {

        DoCloseUI(uiLoading, _panelLoading);
    }


    /// <summary>
    /// Rebases the depth of every UIPanel in the new UI onto the enclosing panel, activates the UI
    /// and its parent, and records it as newShowUI for data injection. A null go is ignored.
    /// </summary>
    void ResetShowLayer(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        // GetComponentInParent checks go itself first, so a UIPanel on the prefab root provides
        // the base values.
        StandardUIDepth(go.transform, go.GetComponentInParent<UIPanel>().depth, go.GetComponentInParent<UIPanel>().sortingOrder);
        NGUITools.SetActive(go, true);

        newShowUI = go;

        // The holding panel is activated as well, so the new UI shows even if that panel was
        // inactive.
        GameObject parent = go.transform.parent.gameObject;

        NGUITools.SetActive(parent, true);


    }

    /// <summary>
    /// Calls OnClose on every UIBase under the UI before deactivating and destroying it. Then every
    /// remaining child of the panel is destroyed, so the panel ends up empty even when go is null.
    /// </summary>
    void DoCloseUI(GameObject go, GameObject parent)
    {
        if (go != null)
        {

            // OnClose runs while the UI is still active, before it is torn down.
            UIBase[] uis = go.GetComponentsInChildren<UIBase>();
            foreach (UIBase ui in uis)
            {
                ui.OnClose();
            }
            NGUITools.SetActive(go, false);
            NGUITools.Destroy(go);
            go = null;
        }

        if (parent)
        {
           
            // Clears any other objects left under the panel.
            LsTools.DestoreAllChildren(parent);


        }
    }

    /// <summary>
    /// Walks the hierarchy recursively. Each UIPanel keeps its depth modulo 100 and its sorting
    /// order modulo 10 as an offset on the base values.
    /// </summary>
    private void StandardUIDepth(Transform trans, int baseDepth,int baseOrder =0)
    {
        try
        {
            UIPanel panel = null;


            
            panel = trans.GetComponent<UIPanel>();
            

            if (panel)
            {
                int depth = panel.depth;
                // Example: base depth 300 and a prefab panel at depth 5 gives 305; running it
                // again gives 305 % 100 + 300 = 305, so depth doesn't pile up.
                depth %= 100;
                depth += baseDepth;
                
                panel.depth = depth;


                int sortingOrder = panel.sortingOrder;
                // Example: base order 2 and a panel order of 1 gives 3.
                sortingOrder %= 10;
                panel.sortingOrder = sortingOrder + baseOrder;
            }
            foreach (Transform item in trans)
            {
                StandardUIDepth(item, baseDepth,baseOrder);
            }
        }
        catch (Exception e)
        {
            // Each recursive call catches its own errors, so a failure skips only that subtree and
            // its siblings are still processed.
            Debug.Log("ChangeLayersRecursively" + e.ToString(), trans);
        }

    }


}
