/*
 * Central registry of the game's shared managers, each kept in one static field and reached
 * through a static property. Every getter builds its manager on first read, so callers never get
 * null and the same instance is returned until reset. Each setter accepts only null: null drops
 * the current instance so the next read builds a fresh one, and any other value is ignored. The
 * audio manager has no setter and cannot be reset this way.
 */
using UnityEngine;

/// <summary>
/// 全局管理器(单件)
/// </summary>
public class Global
{
    /// <summary>
    /// Backing field for ResourceMgr, declared apart from its property further down.
    /// </summary>
    private static ResourceManager m_resourceMgr;

    private static CDataManager m_ReadFormDataMgr;

    /// <summary>
    /// Main.InitMgr reads this at startup, which forces the data manager to be created then.
    /// </summary>
    public static CDataManager ReadFormDataMgr
    {
        get {
            if (m_ReadFormDataMgr==null)
            {
                m_ReadFormDataMgr = new CDataManager();
            }
            return m_ReadFormDataMgr;
        }
        set
        {
            // A non-null value falls through without effect; only null clears the cached instance.
            if (value == null)
                m_ReadFormDataMgr = null;
        }
    }

    //UI管理器
    private static GUIManager m_uiMgr = null;
    /// <summary>
    /// Main.InitMgr reads this first, so the UI manager is the first manager built at startup.
    /// </summary>
    public static GUIManager UIMgr
    {
        get {
            if (m_uiMgr == null)
            {
                m_uiMgr = new GUIManager();
            }
            return m_uiMgr ;
        }
        set {
            if (value == null)
            {
                m_uiMgr = null;
            }
        }
    }

	/// <summary>
	/// Holds the player role that Main initialises at startup and then fills from saved
	/// preferences: level reached, tool throw count and NPC pass count.
	/// </summary>
	private static CRole m_crole=null;
	public static CRole CRole
    {
        get
		{
			if(m_crole==null){
				m_crole=new CRole();
			}
			return m_crole;
        }
		set
		{
			if(value==null){
				m_crole=null;
			}
		}
    }

    /// <summary>
    /// Built on first read; Main.InitMgr reads it at startup.
    /// </summary>
    public static ResourceManager ResourceMgr
    {
        get {
            if (m_resourceMgr == null)
            {
                m_resourceMgr = new ResourceManager();
            }
            return m_resourceMgr;
        }
        set
        {
            if (value == null)
            {
                m_resourceMgr = null;
            }
        }
    }

    /// <summary>
    /// 场景管理器
    /// </summary>
    private static SceneManager m_sceneMgr;

    /// <summary>
    /// Main stores the LoadingForm found under the UI root on this instance and forwards its
    /// delayed scene-init calls here, so resetting it to null loses that form reference until it is
    /// set again.
    /// </summary>
    public static SceneManager SceneMgr
    {
        get
        {
            if (m_sceneMgr == null)
            {
                m_sceneMgr = new SceneManager();
            }
            return m_sceneMgr;
        }
        set
        {
            if (value == null)
                m_sceneMgr = null;
        }
    }

    /// <summary>
    /// 失败提示框管理器
    /// </summary>
    private static FailedTipsManager m_failedTipsMgr;
    /// <summary>
    /// Built on first read; Main.InitMgr touches it so it exists before any form opens.
    /// </summary>
    public static FailedTipsManager FailedTipsMgr
    {
        get
        {
            if (m_failedTipsMgr == null)
            {
                m_failedTipsMgr = new FailedTipsManager();
            }
            return m_failedTipsMgr;
        }
        set
        {
            if (value == null)
                m_failedTipsMgr = null;
        }
    }

    private static CNPC m_cnpc;
    /// <summary>
    /// npc管理器
    /// </summary>
    public static CNPC CNPCMgr
    {
        // Returns one shared CNPC whose two shadow counters live on this instance, so they keep
        // counting across every model copied through it until the property is reset.
        get
        {
            if (m_cnpc == null)
            {
                m_cnpc = new CNPC();
            }
            return m_cnpc;
        }
        set
        {
            if (value == null)
                m_cnpc = null;
        }
    }

    /// <summary>
    /// 游戏主界面管理器
    /// </summary>
    private static MainFormManager m_mainMgr;
    /// <summary>
    /// Part of the startup check in Main.InitMgr; the form managers that follow are built only when
    /// first read.
    /// </summary>
    public static MainFormManager MainFormMgr
    {
        get
        {
            if (m_mainMgr == null)
            {
                m_mainMgr = new MainFormManager();
            }
            return m_mainMgr; 
        }
        set
        {
            if (value == null)
            {
                m_mainMgr = null;
            }
        }
    }


    private static PauseFormManager m_pauseMgr;
    /// <summary>
    /// 暂停界面管理器
    /// </summary>
    public static PauseFormManager PauseFormMgr
    {
        // Not touched at startup, so it is built on its first read.
        get
        {
            if (m_pauseMgr == null)
            {
                m_pauseMgr = new PauseFormManager();
            }
            return m_pauseMgr;
        }
        set
        {
            if (value == null)
                m_pauseMgr = null;
        }
    }

    private static ToolsFormManager m_toolsMgr;
    /// <summary>
    /// 道具界面管理器
    /// </summary>
    public static ToolsFormManager ToolsFormMgr
    {
        // Like the pause manager, built on first read rather than at startup.
        get
        {
            if (m_toolsMgr == null)
            {
                m_toolsMgr = new ToolsFormManager();
            }
            return m_toolsMgr;
        }
        set
        {
            if (value == null)
                m_toolsMgr = null;
        }
    }

    private static CartoonFormManager m_CartoonMgr;
    /// <summary>
    /// 漫画界面管理器
    /// </summary>
    public static CartoonFormManager CartoonFormMgr
    {
        // Main opens this form at startup when the newbie guide check for step 1 passes; otherwise
        // the start form opens.
        get
        {
            if (m_CartoonMgr == null)
            {
                m_CartoonMgr = new CartoonFormManager();
            }
            return m_CartoonMgr;
        }
        set
        {
            if (value == null)
                m_CartoonMgr = null;
        }
    }

    private static AboutFormManager m_AboutMgr;
    /// <summary>
    /// 关于界面管理器
    /// </summary>
    public static AboutFormManager AboutFormMgr
    {
        get
        {
            if (m_AboutMgr == null)
            {
                m_AboutMgr = new AboutFormManager();
            }
            return m_AboutMgr;
        }
        set
        {
            if (value == null)
                m_AboutMgr = null;
        }
    }



    private static StealManager m_stealMgr;
    /// <summary>
    /// 偷东西主界面管理器
    /// </summary>
    public static StealManager StealMgr
    {
        // Same create-on-read and null-only reset as the managers above.
        get
        {
            if (m_stealMgr == null)
            {
                m_stealMgr = new StealManager();
            }
            return m_stealMgr;
        }
        set
        {
            if (value == null)
            {
                m_stealMgr = null;
            }
        }
    }


    private static RoleManager m_roleMgr;
    /// <summary>
    /// 游戏角色管理器
    /// </summary>
    public static RoleManager RoleMgr
    {
        // Main ticks this manager once per second through Timer and reads its throw-ready flag and
        // role control from Update.
        get
        {
            if (m_roleMgr == null)
            {
                m_roleMgr = new RoleManager();
            }
            return m_roleMgr;
        }
        set
        {
            if (value == null)
            {
                m_roleMgr = null;
            }
        }
    }

    private static NpcManager m_npcMgr;
    /// <summary>
    /// NPC管理器
    /// </summary>
    public static NpcManager NpcMgr
    {
        // Shared hub for NPC work: MeshCamera registers itself here on Start, copied models go
        // into its AddObjectForScene list, and Main calls its TimeOut each second.
        get
        {
            if (m_npcMgr == null)
            {
                m_npcMgr = new NpcManager();
            }
            return m_npcMgr;
        }
        set
        {
            if (value == null)
            {
                m_npcMgr = null;
            }
        }
    }

    //数据管理器
    private static DataManager m_DataMgr;
    public static DataManager DataMgr
    {
        // Main saves through this manager when the application quits or is paused; clearing it
        // means the next save runs on a freshly built instance.
        get {
            if (m_DataMgr==null)
            {
                m_DataMgr = new DataManager();
            }
            return m_DataMgr;
        }
        set
        {
            if (value == null)
            {
                m_DataMgr = null;
            }
        }
    }

    /// <summary>
    /// 地图界面的管理器
    /// </summary>
    private static LevelFormManager m_levelMgr;
    public static LevelFormManager LevelFormMgr
    {
        get
        {
            if (m_levelMgr == null)
            {
                m_levelMgr = new LevelFormManager();
            }
            return m_levelMgr;
        }
        set
        {
            if (value == null)
            {
                m_levelMgr = null;
            }
        }
    }

    private static LevelInfoFormManager m_levelinfoMgr;
    public static LevelInfoFormManager LevelInfoFormMgr
    {
        get
        {
            if (m_levelinfoMgr == null)
            {
                m_levelinfoMgr = new LevelInfoFormManager();
            }
            return m_levelinfoMgr;
        }
        set
        {
            if (value == null)
            {
                m_levelinfoMgr = null;
            }
        }
    }

    
    private static EasyTouchFormManager m_easytouchMgr;
    /// <summary>
    /// EasyTouch的管理器
    /// </summary>
    public static EasyTouchFormManager EasyTouchFormMgr
    {
        // Main opens this form with true at startup and ignores floor taps while its etf is null.
        get
        {
            if (m_easytouchMgr == null)
            {
                m_easytouchMgr = new EasyTouchFormManager();
            }
            return m_easytouchMgr;
        }
        set
        {
            if (value == null)
                m_easytouchMgr = null;
        }
    }


    /// <summary>
    /// Read-only: with no setter, once built this audio manager stays for the whole run. Its
    /// backing field is declared at the end of the class.
    /// </summary>
    public static CAuidioMgr audioMgr
    {
        get
        {
            if (m_audioMgr == null)
                m_audioMgr = new CAuidioMgr();
            return m_audioMgr;
        }
    }


    private static TipsFormManager m_tipsMgr;
    /// <summary>
    /// 提示界面的管理器
    /// </summary>
    public static TipsFormManager TipsFormMgr
    {
        get
        {
            if (m_tipsMgr == null)
            {
                m_tipsMgr = new TipsFormManager();
            }
            return m_tipsMgr;
        }
        set
        {
            if (value == null)
                m_tipsMgr = null;
        }
    }

    private static StartFormManager m_startMgr;
    /// <summary>
    /// 开始界面的管理器
    /// </summary>
    public static StartFormManager StartFormMgr
    {
        // Opened by Main at startup when the newbie guide check for step 1 does not pass.
        get
        {
            if (m_startMgr == null)
            {
                m_startMgr = new StartFormManager();
            }
            return m_startMgr;
        }
        set
        {
            if (value == null)
                m_startMgr = null;
        }
    }

    private static OptionFormManager m_optionMgr;
    /// <summary>
    /// 设置界面的管理器
    /// </summary>
    public static OptionFormManager OptionFormMgr
    {
        get
        {
            if (m_optionMgr == null)
            {
                m_optionMgr = new OptionFormManager();
            }
            return m_optionMgr;
        }
        set
        {
            if (value == null)
                m_optionMgr = null;
        }
    }

    #region 游戏大厅

    private static WinFormManager m_winMgr;
    /// <summary>
    /// First of the lobby-region managers; each in this region follows the same create-on-read,
    /// reset-on-null rule.
    /// </summary>
    public static WinFormManager WinFormMgr
    {
        get
        {
            if (m_winMgr == null)
            {
                m_winMgr = new WinFormManager();
            }
            return m_winMgr;
        }
        set
        {
            if (value == null)
                m_winMgr = null;
        }
    }

    private static ShowFormManager m_showMgr;
    public static ShowFormManager ShowFormMgr
    {
        get
        {
            if (m_showMgr == null)
            {
                m_showMgr = new ShowFormManager();
            }
            return m_showMgr;
        }
        set
        {
            if (value == null)
                m_showMgr = null;
        }
    }

    private static ShopFormManager m_shopMgr;
    public static ShopFormManager ShopFormMgr
    {
        get
        {
            if (m_shopMgr == null)
            {
                m_shopMgr = new ShopFormManager();
            }
            return m_shopMgr;
        }
        set
        {
            if (value == null)
                m_shopMgr = null;
        }
    }

    private static MapScale m_mapScale;
    /// <summary>
    /// Property and type share the name MapScale; the type is used in the declaration and after
    /// new.
    /// </summary>
    public static MapScale MapScale
    {
        get
        {
            if (m_mapScale == null)
            {
                m_mapScale = new MapScale();
            }
            return m_mapScale;
        }
        set
        {
            if (value == null)
                m_mapScale = null;
        }
    }

    private static GoodsFormManager m_goodsMgr;
    /// <summary>
    /// 物品界面管理器
    /// </summary>
    public static GoodsFormManager GoodsFormMgr
    {
        get
        {
            if (m_goodsMgr == null)
            {
                m_goodsMgr = new GoodsFormManager();
            }
            return m_goodsMgr;
        }
        set
        {
            if (value == null)
                m_goodsMgr = null;
        }
    }

    private static HelpFormManager m_HelpMgr;
    /// <summary>
    /// 帮助说明界面管理器
    /// </summary>
    public static HelpFormManager HelpFormMgr
    {
        get
        {
            if (m_HelpMgr == null)
            {
                m_HelpMgr = new HelpFormManager();
            }
            return m_HelpMgr;
        }
        set
        {
            if (value == null)
                m_HelpMgr = null;
        }
    }
    #endregion

	/// <summary>
	/// 新手指引的管理器
	/// </summary>
	private static NewbieGuideManager m_guideMgr;
	public static NewbieGuideManager NewbinGuideMgr
	{
		// Main asks this manager whether guide step 1 applies before choosing the first form, and
		// forwards the guide form callback to it.
		get
		{
			if (m_guideMgr == null)
			{
				m_guideMgr = new NewbieGuideManager();
			}
			return m_guideMgr;
		}
		set
		{
			if (value == null)
				m_guideMgr = null;
		}
	}

    /// <summary>
    /// Backing field for audioMgr; no accessor clears it.
    /// </summary>
    private static CAuidioMgr m_audioMgr;
}
