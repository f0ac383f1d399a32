/*
 * Runs the startup loading screen and hands control to the main scene once it has loaded. Awake
 * hides both panels, and in development builds it shows a server and mobile-id picker; otherwise a
 * coroutine fills in the device identity and calls onEnter directly. onEnter starts an additive
 * async load of "MainScene", and every frame Update maps that load to the first half of the
 * progress bar. After the scene finishes, this object registers on MainContainer and eases toward
 * the percent supplied through setPercent, then destroys itself once finishLoading has been called
 * and the bar reaches its target. In parallel, the audio root and the named audio group prefabs
 * are instantiated once, kept across scene loads and registered with Fabric.
 */
using UnityEngine;
using System.Collections;
using PrivetorLab.Core;
using PrivetorLab.Sys;
using PrivetorLab.OL;
using PrivetorLab.ADS;
using KUtil = PrivetorLab.Util.KDebug;
using KKPlayerPrefs = PrivetorLab.Util.KPlayerPrefs;
using PrivetorLab.Adx;
using PrivetorUtilities;
using System;
using JsonFx.Json;
using System.IO;
using System.Collections.Generic;
using Fabric;

public class LoadingScene : MonoBehaviour
{
	/// <summary>
	/// Stays null until onEnter runs, so until then updateScenePercent does nothing and the bar
	/// holds at its 3% minimum.
	/// </summary>
	protected AsyncOperation load;
    public UISlider slider_progress;
    public UILabel progress;
    public UITexture bg;
    public UIInput input;
    public ServerSelectItem serverSelectPrefab;
    public GameObject ServerListObj;
    public GameObject go_center;
    public GameObject go_loading;
    private GameObject AudioPrefab;
	private GameObject audioGo;
    public EXT_UITexture ut_privetor_bg;
    public EXT_UITexture ut_privetor_logo;
    public GoogleQuestToast toastPrefab;
    public UIPanel RootPanel;
    /// <summary>
    /// Static flag that is true between OnEnable and OnDisable, so other code can check it without
    /// a reference to this object.
    /// </summary>
    public static bool IsInLoadingScreen = false;
    public UILabel tipLabel;

    /// <summary>
    /// Assigned in Awake, so it holds whichever instance woke most recently.
    /// </summary>
    public static LoadingScene _instance = null;
    void Awake()
    {
        HDebug.Log("loading scene is awake\n");
        // Both panels start hidden. _showDebugInfo re-shows go_center in development builds, and
        // onEnter later shows go_loading.
        go_loading.SetActive(false);
        go_center.SetActive(false);
        KUtil.init();
        OLAdapter.isDev = Versions.isDevelop;
        DServerConnection.connectionEnabled = true;

        if (Versions.isDevelop)
        {
            _showDebugInfo();
        }
        _instance = this;
    }

	// Use this for initialization
	void Start () {
		// Clear the asset bundle pool as any assets cached during the login module are highly unlikely to be used in the rest of the game.
		// This needs to be done after all active panels have unloaded, hence it is here and not in LoginModule.OnRemove
		AssetPool.Instance.Release();

        if(!Versions.isDevelop)
        {
            // Development builds skip this, so loading does not start here and waits for onEnter
            // with an entered mobile id.
            StartCoroutine(BeginBounceNum());
        }

        StartCoroutine(InitAudioEngine());
        StartCoroutine(InitGame());

        PrivetorLab.Sys.KSysMgr.getInstance().CallNativeGAID();
	}


    public IEnumerator InitGame()
    {
        // bInitHoC is static, so the launch reporting below runs at most once per process even if
        // this scene is loaded again.
        if (bInitHoC == false)
        {
            bInitHoC = true;

            KADS.StartNewRelic();

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                ADX.reportAppOpen();
                ADX.SendAdXEvent("Launch", string.Empty, string.Empty);
            }
        }

        yield return 0;
    }

	/*
	 * Initialise audio in a background task.
	 * 
	 */
    public IEnumerator InitAudioEngine()
    {
        audioGo = GameObject.Find("Audio");
        // When an Audio object already exists, this only waits a frame; instantiation is then
        // skipped and the else branch logs it.
        if(audioGo != null)
        {
            yield return 0;
        }

        if (AudioPrefab == null)
        {
            // The prefab reference is kept in a field, so Resources.Load runs only while it is
            // still null.
            AudioPrefab = Resources.Load("Prefabs/Audio/Audio", typeof(GameObject)) as GameObject;
        }
                
        if(audioGo == null && AudioPrefab != null)
        {
			audioGo = Instantiate(AudioPrefab) as GameObject;
            if (audioGo != null)
            {
				// Audio game object will not be destroyed automatically when another scene is loaded.
				// If the audio game object is destroyed nothing will play.
				DontDestroyOnLoad(audioGo);
            }
        }
        else
        {
            HDebug.Log("audio game object already exist!");
        }

        // Waits one frame after instantiation before starting music and loading groups.
        yield return 0;

		// When audio is instatiated start loading and playing the music for loading screen.
        if (audioGo != null)
        {
			SoundHelper.PlayBG("MUS/Loading", true, 1);
            LoadAudioGroup("AMB", "Arena");
            LoadAudioGroup("AMB", "FTE");
            LoadAudioGroup("AMB", "Home");
            LoadAudioGroup("AMB", "Quest");
            LoadAudioGroup("MUS", "Common_Often");
            LoadAudioGroup("MUS", "Common_Rare");
            LoadAudioGroup("MUS", "Home_Camelot");
            LoadAudioGroup("MUS", "Home_Druid");
            LoadAudioGroup("MUS", "Siege");
            LoadAudioGroup("SFX", "Battle");
            LoadAudioGroup("SFX", "Card");
            LoadAudioGroup("SFX", "Common");
            LoadAudioGroup("SFX", "Minigame");
            LoadAudioGroup("SFX", "Quest");
            LoadAudioGroup("SFX", "Siege");
            LoadAudioGroup("SFX", "UnSure");
            LoadAudioGroup("SFX", "UnUsed");
            LoadAudioGroup("UI", "Minigame");
            LoadAudioGroup("UI", "Inventory");
        }
    }

    /// <summary>
    /// Builds names from both arguments: ("SFX", "Battle") finds or loads "SFX_Battle" from
    /// "Prefabs/Audio/SFX_Battle" and registers it under "Audio_SFX". Because an existing object is
    /// found by name first, repeated calls do not create duplicates.
    /// </summary>
    private void LoadAudioGroup(string groupCategory, string groupName)
    {
        string objectName = groupCategory + "_" + groupName;
        string prefabPath = "Prefabs/Audio/" + objectName;
        GameObject groupObject = GameObject.Find(objectName);
        if (groupObject == null)
        {
            GameObject prefab = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
            if (prefab != null)
            {
                groupObject = Instantiate(prefab) as GameObject;
                if (groupObject != null)
                {
                    DontDestroyOnLoad(groupObject);
                }
                else
                {
                    Debug.LogError("Could not instantiate " + objectName);
                    // Releases the loaded prefab asset when no instance could be made from it.
                    Resources.UnloadAsset(prefab);
                }
            }
            else
            {
                Debug.LogError("Could not load prefab " + prefabPath);
            }
        }

        // Reached for both a newly created object and one found already in the scene, so an
        // existing group is also handed to Fabric.
        if (groupObject != null)
        {
            string parentPath = "Audio_" + groupCategory;
            FabricManager.Instance.LoadAsset(groupObject, parentPath);
            Debug.Log(string.Format("{0:F5} LoadingScene.LoadAudioGroup: {1} loaded into Fabric hierarchy at {2}", AudioSettings.dspTime, groupObject.name, parentPath));
        }
    }

    public IEnumerator BeginBounceNum()
    {
        // Short delay before reading device info and entering the load.
        yield return new WaitForSeconds(0.01f);
        DeviceInfo info = KPlatform.getDeviceInfo();
        go_center.SetActive(false);
        ApplicationVO.UDID = info.mobileId;
        ApplicationVO.mobileId = info.mobileId;
        // Outside development builds the server is fixed to "Prod", ignoring any saved choice.
        ApplicationVO.serverSelected = "Prod";
	    onEnter();
    }
    
    void OnEnable()
    {
        // These textures are loaded on enable and unloaded in OnDisable, so each enable/disable
        // pair loads and releases them once.
        TextureHelper.SetTexture(ut_privetor_bg, TextureManager.Instance.GetTexture("UI/loading_privetor_bg"));
        TextureHelper.SetTexture(ut_privetor_logo, TextureManager.Instance.GetTextureCurrLanguage("UI/logo/logo"));
        TextureHelper.SetTexture(bg, TextureManager.Instance.GetTexture("Bg/bg_loading"));
        IsInLoadingScreen = true;
    }

    void OnDisable()
    {
        TextureHelper.UnloadTexture(ut_privetor_bg);
        TextureHelper.UnloadTexture(ut_privetor_logo);
        TextureHelper.UnloadTexture(bg);
        IsInLoadingScreen = false;

        // When the screen goes away with the home module on top of the module stack, chat is shown
        // again.
        var stackProxy = ApplicationFacade.Instance.RetrieveProxy("ModuleStackProxy") as ModuleStackProxy;
        if( stackProxy != null && stackProxy.PeekModule() == "module_home"){
            ApplicationFacade.Instance.SendNotification("show_chat", true);
        }
    }
	
	void Update()
	{
        updatePercent();
	}
    private void _showDebugInfo()
    {
        DeviceInfo info = KPlatform.getDeviceInfo();
        go_center.SetActive(true);
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            input.text = info.mobileId;
        }
        else
        {
            // On non-iPhone development builds the field is prefilled with the id that onEnter
            // last saved.
            input.text = PlayerPrefs.GetString("LAST_MOBILEID", string.Empty);
        }
        // Falls back to "Dev" when no server choice has been saved yet.
        string serverSelected = PlayerPrefs.GetString("serverSelected", "Dev");
        foreach(KeyValuePair<string, string> keyValue in ApplicationVO.serverDict)
        {
            ServerSelectItem item = Instantiate(serverSelectPrefab) as ServerSelectItem;
            item.gameObject.AddComponent<UIDragPanelContents>();
            item.transform.parent = ServerListObj.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.SetContent(keyValue.Key, keyValue.Key);
            item.gameObject.GetComponent<UICheckbox>().radioButtonRoot = ServerListObj.transform;
            item.selectedHandler += OnServerSelected;
            // Pre-selects the entry that matches the saved server name.
            if (keyValue.Key.Equals(serverSelected))
            {
                item.MarkAsSelected();
            }
        }

        // Development builds keep running while the app is in the background.
        Application.runInBackground = true;
    }
    private void OnServerSelected(string serverId)
    {
        // The choice is persisted on every selection, even when it equals the current server.
        PlayerPrefs.SetString("serverSelected", serverId);
        if(serverId != ApplicationVO.serverSelected)
        {
            HDebug.Log("server changed...\n");
            ApplicationVO.serverSelected = serverId;
        }
    }

    private void OnForbidServerRedirectionSelected(bool bSelected)
    {
        ApplicationVO.ForbidServerURLRedirection = bSelected;
    }

    private void onEnter()
    {
        HDebug.Log("onEnter...........\n");
        if(Versions.isDevelop)
        {
            // In development builds an empty id aborts: the method returns before any loading UI
            // or scene load starts.
            if(input.text.Trim().Length > 0)
            {
                ApplicationVO.mobileId = input.text.Trim();
                PlayerPrefs.SetString("LAST_MOBILEID", ApplicationVO.mobileId);
            }
            else
            {
                FPSDisplay.showFPSInDebug = false;
                return;
            }
        }
        
        bg.gameObject.SetActive(true);        
        go_center.gameObject.SetActive(false);
        go_loading.gameObject.SetActive(true);
        tipLabel.text = string.Empty;

        HDebug.Log("Begin LoadLevelAdditiveAsync MainScene.");
        // The load is additive, so this loading scene stays alive and keeps drawing progress while
        // MainScene loads.
        load = Application.LoadLevelAdditiveAsync("MainScene");
        StartCoroutine(SetTipString());
    }

    public IEnumerator SetTipString()
    {
        // Yielding a plain value waits one frame before the tip is read and shown.
        yield return 10;
        string str = getRandomLoadingSTR();
        tipLabel.text = str;
    }

    public string getRandomLoadingSTR()
    {
        string str = string.Empty;
        // Tips are always read from this one cached English file under the documents path; if it
        // is missing, the result is an empty string.
        string filePath = Utils.GetMobileDeviceDocumentsPath() + "/cache/loadingStr/loadingStr_en_w1.json";
        try
        {
            Dictionary<string, object> dic = null;
            if (File.Exists(filePath))
            {

                string jsonString = File.ReadAllText(filePath);
                dic = JsonReader.Deserialize<Dictionary<string, object>>(jsonString);
                object obj;
                // Expects a "tip" object whose keys are "0" to "n-1". With 5 tips, Random.Range(0,
                // 5) returns 0 to 4 and, for example, key "3" is read.
                dic.TryGetValue("tip", out obj);
                if (obj != null)
                {
                    Dictionary<string, object> tips = (Dictionary<string, object>)obj;
                    int length = tips.Count;
                    int index = UnityEngine.Random.Range(0, length);
                    object tipStr;
                    tips.TryGetValue(index.ToString(), out tipStr);
                    str = tipStr.ToString();
                }
            }
            else
            {
                return str;
            }
        }
        catch (System.Exception ex)
        {
            HDebug.Log(ex.StackTrace);
            // Any exception while reading or parsing is logged, and the cached file is deleted so
            // it is not read again; the method then returns an empty string.
            File.Delete(filePath);
        }
        return str;
    }
    
    private void onClear()
    {
        HDebug.Log("Do clear playerprefs\n");
        // Language and server are read before the wipe so they can be written back after
        // DeleteAll.
        string language = PlayerPrefs.GetString("app_language", string.Empty);
        string serverSelected = PlayerPrefs.GetString("serverSelected", "Dev");
		
        // These OL keys are backed up, all PlayerPrefs are wiped, and then the keys are restored
        // together with the chosen server and the app language.
        KKPlayerPrefs.backUp(new string[]{"OL_App_Key", "OL_UDID", "OL_Tracking_ID"});
        PlayerPrefs.DeleteAll();
        KKPlayerPrefs.reStore();
        PlayerPrefs.SetString("serverSelected", serverSelected);
        PlayerPrefs.SetString("app_language", language);
    }
    
    private void OnBattleSimulatorActive(bool on)
    {
        ApplicationFacade.isBattleSimulator = on;
    }

    private void OnShowFPS(bool on)
    {
        FPSDisplay.showFPSInDebug = on;
    }
    
    ///MenuPanel.loading call begin==============
    public void setPercent(int percent)
    {
        // Only used as a target: after the scene has loaded, updatePercent eases curPercent toward
        // this value.
        targetPercent = percent;
    }
    
    public void finishLoading()
    {
        finished = true;
    }
    
    protected void finishDone()
    {
        // Notifies MainContainer before this loading object is destroyed.
        MainContainer.loadingCleared();
        Destroy(gameObject);
    }
    
    protected int targetPercent = 0;
    protected float curPercent = 0;
    protected bool sceneLoaded = false;
    protected bool finished = false;
    
    protected void updatePercent()
    {
        if (!sceneLoaded)
        {
            updateScenePercent();
        }
        else
        {
            // After the scene loads, the bar eases toward targetPercent by a tenth of the gap plus
            // 0.1 each frame, and stops at the target. From 50 toward 100 it moves 5.1 on the first
            // frame, so it closes in on the target even when the gap is small.
            curPercent = Mathf.Min(curPercent + (targetPercent - curPercent)*0.1f + 0.1f, targetPercent);
        }
        
        updateViewWithPercent(curPercent);
        
        // Completion needs both finishLoading and the bar within 0.1 of the target. With target
        // 100, the step rule keeps moving until curPercent is capped at 100, which then meets this
        // test.
        if (finished && System.Math.Abs(targetPercent - curPercent) < 0.1)
        {
            finishDone();
        }
    }
    
    protected void updateScenePercent()
    {
        if(load != null)
        {
            // Maps scene-load progress to the first half of the bar: a progress of 0.9 shows 45%.
            curPercent = load.progress * 50.0f;
            // Once the load is done, the bar switches to easing mode with a target of 50 and this
            // object becomes MainContainer's loading scene, so callers can push later percentages.
            if(load.isDone)
            {
                this.sceneLoaded = true;
                MainContainer.loadingScene = this;
                setPercent(50);
            }
        }
    }
    
    protected void updateViewWithPercent(float percent)
    {
        // The bar never shows less than 3%, and the cast truncates: 49.9 displays "49 %".
        percent = System.Math.Max(3, percent);
        progress.text = ((int) percent) + " %";
        // The slider takes a 0 to 1 value, so the percent is divided by 100.
        slider_progress.sliderValue = percent/100;
    }
    
    /// <summary>
    /// Simply mirrors the development-build flag.
    /// </summary>
    public static bool hasm
    {
        get { return Versions.isDevelop; }
    }
    ///MenuPanel.loading call end==============
    
    public void ShowGoogleQuestToast(string msg)
    {
        // The toast is parented to RootPanel, centered at the origin and shown at unit scale.
        GoogleQuestToast toast = Instantiate(toastPrefab) as GoogleQuestToast;
        toast.transform.parent = RootPanel.transform;
        toast.transform.localPosition = Vector3.zero;
        toast.transform.localScale = Vector3.one;
        toast.SetContent(msg);
    }


    /// <summary>
    /// Static, so it survives this object being destroyed and any later reload of the scene.
    /// </summary>
    private static bool bInitHoC = false;
}
