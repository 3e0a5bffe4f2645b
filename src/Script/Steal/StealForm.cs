/*
 * Hosts the chest-stealing minigame. init loads a stage prefab numbered by the map, and
 * StealFormCallBack parents it here and links its StealGoal back to this form. onSuccedd, sent by
 * StealGoal when the chest reaches it, records the pass, closes the form and hides the scene
 * chest. Between OnPress and OnPressUp, Update makes the box follow the mouse. OnDisable clears
 * Pause.isStop and, outside scene "0-1", restarts the NPCs.
 */
using UnityEngine;

public class StealForm : MonoBehaviour {
    public UIButton box;
    /// <summary>
    /// Set by OnPress and cleared by OnPressUp. While true, Update moves the box every frame.
    /// </summary>
    bool isPressed;
    public UILabel lb;
    Vector2 PressedPosition = Vector2.zero;
    /// <summary>
    /// Distance from the cursor's world point to the box at press time, kept so the box keeps the
    /// same grab point while dragged.
    /// </summary>
    Vector3 offset = new Vector3(0,0,0);

    UIAtlas ua;
    public StealStage stealstage;
    Camera camera;

    public GameObject GuideQishiPosition;
    public GameObject GuideZhongdianPosition;
    public GameObject[] GuidePositionItem;


    void Start () {

    
	}
	
	// Update is called once per frame
	void Update () {
        if(isPressed)
        {
            PressedPosition.x = Input.mousePosition.x;
            PressedPosition.y = Input.mousePosition.y;
            // Adding the press-time offset stops the box from jumping onto the cursor. For
            // example, with a box at x=1 grabbed at world x=0.5, the box stays 0.5 to the cursor's
            // right.
            box.transform.position = offset + camera.ScreenToWorldPoint(new Vector3(PressedPosition.x, PressedPosition.y, 0));
        }
	}

    void OnPress()
    {
        camera = Camera.mainCamera;
        // camera is fetched here, and Update relies on OnPress having run first because it uses
        // this camera.
        offset = box.transform.position - camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        isPressed = true;
        lb.text = "offset:" + offset;
    }
    void OnPressUp()
    {
        isPressed = false;
    }

    public void init(byte stage)
    {

        // The touch-control form is closed before the minigame stage is loaded.
        Global.EasyTouchFormMgr.CloseForm();

        // The stage from any earlier run is destroyed first, so only one stage sits under this
        // form.
        if (stealstage != null)
        {
            
            Object.Destroy(this.stealstage.gameObject);
            stealstage = null;
        }


        DownLoadCallback stealstagecallback = new DownLoadCallback(StealFormCallBack);
        // The prefab name is the stage number itself, e.g. stage 3 loads "Prefabs/Steal/3". The
        // loaded object arrives in StealFormCallBack.
        Global.ResourceMgr.LoadResource(false, "Prefabs/Steal/", stage.ToString(), stealstagecallback, false);

        // If the role is mid-throw, the throw flags are reset and the tool use on the main form is
        // cancelled.
        if (!Global.RoleMgr.isCanThrowNext)
        {
            Global.RoleMgr.isCanThrowNext = true;
            Global.RoleMgr.isThrowToolsReady = false;
            Global.MainFormMgr.mainform.mfg.GiveUpUseTools();
        }
    }
    
    void StealFormCallBack(GameObject obj)
    {
        // The stage is parented here with unit scale and zero offset, and the form itself is
        // recentred.
        obj.transform.parent = this.transform;
        obj.transform.localScale = new Vector3(1,1,1);
        obj.transform.localPosition = new Vector3(0, 0, 0);
        this.transform.localPosition = Vector3.zero;
        stealstage = obj.GetComponentInChildren<StealStage>();

        UISprite us = obj.GetComponentInChildren<UISprite>();

        // A sprite without an atlas gets Atlas_Steal. The atlas is loaded from Resources only once
        // and then reused from ua.
        if (us.atlas == null)
        {
            if (ua == null)
            {
                ua = Resources.Load<UIAtlas>("Atlas/Atlas_Steal");
            }
            us.atlas = ua;
        }

        StealGoal sg = obj.GetComponentInChildren<StealGoal>();
        // StealGoal needs this form to send onSuccedd when the chest enters its trigger.
        sg.sf = this;
    }

    void onFailed()
    {
    }

    /// <summary>
    /// On success, the pass and chest flags are set, the form closes, the pause is cleared and the
    /// scene chest is hidden.
    /// </summary>
    void onSuccedd()
    {
        Global.CRole.isPassSteal = true;
        Global.StealMgr.CloseForm();
        Pause.isPause = false;
        Global.StealMgr.HideBaoxiang();
        Global.RoleMgr.isGetBaoxiang = true;

        if (Global.NewbinGuideMgr.TreauresGuide != null)
        {
            // Only during the first treasure guide in scene "0-1" does control return to the
            // guide. Every other case reopens the touch controls.
            if (Global.NewbinGuideMgr.TreauresGuide.isFirstGuide && Global.SceneMgr.SceneNameNow == "0-1")
            {
                
                Global.NewbinGuideMgr.TreauresGuide.OpenTreasureFoBack();
            }
            else
            {
                Global.EasyTouchFormMgr.OpenForm();
            }
        }
        else
        {
            Global.EasyTouchFormMgr.OpenForm();
        }
    }

    void OnClose()
    {
    }

    void OnDisable()
    {
        Pause.isStop = false;
        // In "0-1" the NPCs were never stopped, so they are not restarted here either.
        if(Global.SceneMgr.SceneNameNow != "0-1")
        Global.NpcMgr.SetAllNpcStop(false);
    }
}
