/*
 * Scene entry behaviour that starts the game. On Start it forces creation of the core managers,
 * initialises the role, sets frame rate and camera size, loads or seeds saved progress from
 * PlayerPrefs, then opens the cartoon or start form. A one-second repeating Timer ticks the role
 * and NPC managers unless play is stopped. Update handles quit keys and touches on treasures and
 * then floor tiles, and samples the frame rate every half second.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    public bool CheckBug = false;
    public bool isPC = false;

    /// <summary>
    /// Frame-rate sampling state: accum sums per-frame rates, frames counts them, timeleft runs
    /// down from updateInterval in seconds.
    /// </summary>
    float accum = 0;
    float frames = 0;
    float timeleft;
    private float updateInterval = 0.5f;
    [HideInInspector]
    public string a = string.Empty;
    [HideInInspector]
    public string b = string.Empty;
    private string stext = string.Empty;
    private string c = string.Empty;
    public Camera uicamera;

    [HideInInspector]
    public MonoBehaviour mono;

    float SceneSpeed = 75;
    float RoleSpeed = 15;

    System.Collections.Generic.List<GameObject> camer = new System.Collections.Generic.List<GameObject>();
    System.Collections.Generic.List<GameObject> view_ = new System.Collections.Generic.List<GameObject>();

    bool isGUINpc = false;
    bool isGUISpeed = false;
    int Npc = 0;
    bool npc1 = false;
    bool npc2 = false;
    bool npc3 = false;


    /// <summary>
    /// Both start false and are not changed in this class; Update ignores floor taps unless
    /// isCanClick is true and isGuide is false.
    /// </summary>
    [HideInInspector]
    public bool isCanClick = false;
    [HideInInspector]
    public bool isGuide = false;

    /// <summary>
    /// Filled from Camera.main on the first began touch and reused after that.
    /// </summary>
    private Camera m_Camera;

    void OnGUI()
    {
    }

	
    // Use this for initialization
    void Start()
    {
        // InitMgr reads every core manager, which builds each one through its lazy getter before
        // anything below uses it.
        if (InitMgr())
        {
            this.mono = this;
            Global.CRole.Init();

            IOSGameCenter.AuthenticateLocalPlayer();

            InvokeRepeating("Timer", 0, 1);   

			Application.targetFrameRate=60;
			
            this.camera.orthographicSize = 2.4f;
			
			
            LoadData();


            //检查新手指引
            if (Global.NewbinGuideMgr.CheckGuide(1))
            {
                Global.CartoonFormMgr.OpenForm();
            }
            else
            {
                Global.StartFormMgr.OpenForm();
            }
            Global.EasyTouchFormMgr.OpenForm(true);

            // The loading form is looked up only once, among children of the object named UI Root;
            // an inactive form is not found and an error is logged.
            if (Global.SceneMgr.loadingForm == null)
            {
                GameObject root = GameObject.Find("UI Root");
                if (root != null)
                {
                    Global.SceneMgr.loadingForm = root.GetComponentInChildren<LoadingForm>();

                }

                if (Global.SceneMgr.loadingForm == null)
                {
                    Debug.LogError("请把LoadingForm预设放在UIRoot下面并且不能隐藏即SetActive（true）");
                }
            }

        }
        else
        {
            // Fallback when InitMgr fails: with no GUIText the behaviour disables itself,
            // otherwise frame sampling starts with a full interval.
            if (!guiText)
            {
                enabled = false;
                return;
            }
            timeleft = updateInterval;
        }

    }

    /// <summary>
    /// Seeds each key with a default on first run and otherwise copies the stored value onto the
    /// role; the Guide key is only seeded, never read here.
    /// </summary>
    void LoadData()
    {
        bool isExit = PlayerPrefs.HasKey("MaxLevelPass");
        if (!isExit)
        {
            PlayerPrefs.SetInt("MaxLevelPass", 0);
            Global.CRole.MaxLevelPass = 0;
        }
        else
        {
            Global.CRole.MaxLevelPass = PlayerPrefs.GetInt("MaxLevelPass");
        }


        bool isExit1 = PlayerPrefs.HasKey("ToolsThrowCount");
        if (!isExit1)
        {
            PlayerPrefs.SetInt("ToolsThrowCount", 0);
            Global.CRole.ToolsThrowCount = 0;
        }
        else
        {
            Global.CRole.ToolsThrowCount = PlayerPrefs.GetInt("ToolsThrowCount");
        }

        //每关NPC是否通关
        bool isExit2 = PlayerPrefs.HasKey("NpcPassedCount");
        if (!isExit2)
        {
            string attackCounts = string.Empty;
            for (int i = 0; i < ConstPreference.MAX_PASS_COUNT; i++)
            {
                // Each pass adds a two-digit level number and a 0 flag: i = 0 gives 010 and i = 9
                // gives 100.
                attackCounts += i < 9 ? "0" + (i + 1).ToString() + "0" : (i + 1).ToString() + "0";
            }

            // The last three digits hold the count read back below: with two passes the stored
            // text is 010020000 and the count parses as 0.
            attackCounts += "000";
            PlayerPrefs.SetString("NpcPassedCount", attackCounts);

            Global.CRole.NpcPassedCount = 0;
        }
        else
        {
            string result = PlayerPrefs.GetString("NpcPassedCount");
            // Relies on the stored string being at least three characters long and ending in
            // digits, as the seeding above produces.
            string tempStr = result.Substring(result.Length - 3, 3);
            Global.CRole.NpcPassedCount = int.Parse(tempStr);
        }

        //每关的指引是否通知过 
        bool isExit4= PlayerPrefs.HasKey("Guide");
        if (!isExit4)
        {
            string attackCounts = string.Empty;
            for (int i = 0; i < ConstPreference.MAX_PASS_COUNT; i++)
            {
                attackCounts += i < 9 ? "0" + (i + 1).ToString() + "0" : (i + 1).ToString() + "0";
            }
            PlayerPrefs.SetString("Guide", attackCounts);
        }
    }

    void Timer()
    {
        // While Pause.isStop is set neither manager ticks, so their per-second timers freeze.
        if (Pause.isStop)
        {
            return;
        }

        Global.RoleMgr.Timer();

        Global.NpcMgr.TimeOut();
    }
	
    // Update is called once per frame
	void Update ()
	{
	    if(Input.GetKey(KeyCode.Q))
	    {
	        Global.RoleMgr.roleControl.AddSpeed = 5;
	        Global.RoleMgr.isCanDrugNext = false;
	    }


        if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu)) 
			{ 
				Application.Quit();  
			}				
		}

        // Escape quits on every platform; the Android branch above adds the Menu key.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
		
        if(Input.touchCount>=1)
        {
			// First pass: for each touch that began this frame, hit-test the main camera's world
			// point; the first treasure collider found gets its message and ends Update for this
			// frame.
			for (int i=0; i<Input.touchCount; i++) {
				if (Input.GetTouch (i).phase != TouchPhase.Began)
						continue;

				if(m_Camera==null)
                    m_Camera=Camera.main;

                Collider2D[] GoToutObject = Physics2D.OverlapPointAll(new Vector2(m_Camera.ScreenToWorldPoint(Input.GetTouch(i).position).x, m_Camera.ScreenToWorldPoint(Input.GetTouch(i).position).y));

				for (int x = 0; x < GoToutObject.Length; x++) {
					if (GoToutObject [x].transform.CompareTag ("HiddenTreasures")) {
						GoToutObject [x].SendMessage ("GetHidder");
						return;
					}
					if (GoToutObject [x].transform.CompareTag ("Treasures")) {
						GoToutObject [x].SendMessage ("GetTreasures");
						return;
					}
				}
            }
            
            //没有准备投掷道具不处理
            if (!Global.RoleMgr.isThrowToolsReady|| !isCanClick)
            {
                // A return anywhere in this touch block also skips the frame-rate sampling at the
                // end of Update for this frame.
                return;
            }
            //新手引导中，按键无效
			if(isGuide || Global.EasyTouchFormMgr.etf==null)
			{
				return;
            }
			//游戏暂停时,按键无效
			if(Pause.isPause)
			{
				return;
			}

			for (int i=0; i<Input.touchCount; i++) {
				if (Input.GetTouch (i).phase != TouchPhase.Began)
						continue;
				
				// Second pass hit-tests with the UI camera reported as current, falling back to
				// the assigned uicamera; a touch over any GUI-tagged collider is skipped.
				Camera curCamera=null;
				curCamera=UICamera.currentCamera;
				if(curCamera==null)
					curCamera=uicamera;

				Collider2D[] colliders = Physics2D.OverlapPointAll(new Vector2(curCamera.ScreenToWorldPoint(Input.GetTouch(i).position).x, curCamera.ScreenToWorldPoint(Input.GetTouch(i).position).y));
				bool isgui=true;
				for(int x=0; x<colliders.Length; x++)
                {
					if(colliders[x].transform.CompareTag("GUI"))
					{
						isgui=false;	
					}
                }
				if(!isgui)
					continue;
					
			   // Floor colliders are scanned in overlap order: an Untagged or HiddenTreasures
			   // collider ends the scan for this touch, and the first Floor hit passes its
			   // position to its Floor target and ends Update.
			   Collider2D[] CollidersFloor = Physics2D.OverlapPointAll(new Vector2(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).x, Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position).y));
				for (int x = 0; x < CollidersFloor.Length; x++) {
					if (CollidersFloor [x].transform.CompareTag ("Untagged")) //除非玩经过宝物时候！
						break;
					if (CollidersFloor [x].transform.CompareTag ("HiddenTreasures")) //除非玩经过宝物时候！
						break;
					if (CollidersFloor [x].transform.CompareTag ("Floor")) {
						CollidersFloor [x].transform.GetComponent<FloorMessager> ().target.GetComponent<Floor> ().FloorOnMouseDown (CollidersFloor[x].transform.position);
						return;
					}
				}
			}
        }
        timeleft -= Time.deltaTime;
		// Adds this frame's rate scaled by timeScale: at 60 fps and timeScale 1 each frame adds
		// 60, so 30 frames give 1800 / 30 = 60.00.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// When Start succeeded timeleft begins at 0, so the first interval closes after one
			// frame; later ones last 0.5 s.
			stext=string.Empty+(accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}

    /// <summary>
    /// 检查各个管理器，以后增加不用每个地方重复代码
    /// </summary>
    /// <returns></returns>
    private bool InitMgr()
    {
        // Each check reads a lazy getter, so this call also creates these nine managers in this
        // order.
        if (Global.UIMgr == null)
        {
            return false;
        }
        if (Global.CRole == null)
        {
            return false;
        }
        if (Global.ResourceMgr == null)
        {
            return false;
        }
        if (Global.SceneMgr == null)
        {
            return false;
        }
        if(Global.FailedTipsMgr==null)
        {
            return false;
        }
        if (Global.CNPCMgr == null)
        {
            return false;
        }
        if (Global.MainFormMgr == null)
        {
            return false;
        }

        if(Global.DataMgr == null)
        {
            return false;
        }

        if(Global.ReadFormDataMgr == null)
        {
            return false;
        }
        return true;
    }

    void OnApplicationFocus()
    {
    }


    #region 游戏状态改变

    void OnApplicationQuit()
    {
        //保存数据，退出游戏，保存数据  ，切换到后台时间照常走动，保存数据
        Global.DataMgr.SaveData();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Saves only when the app goes to the background, not when it returns.
        if (pauseStatus)
        {
            //退出游戏，保存数据 
            Global.DataMgr.SaveData();
        }
    }
    #endregion


    /// <summary>
    /// 新手指引框回调
    /// </summary>
    public void GuideFormCallBackLater()
    {
        Global.NewbinGuideMgr.GuideFormCallBack();
    }

    /// <summary>
    /// Forwards to the scene manager; SceneInitLater2 instead only marks the scene as ready to
    /// advance.
    /// </summary>
    void SceneInitLater()
    {
        Global.SceneMgr.SceneInitLater();
    }

    void SceneInitLater2()
    {
        Global.SceneMgr.isCanNext = true;
    }
}
