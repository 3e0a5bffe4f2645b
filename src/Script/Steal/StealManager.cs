/*
 * Opens and closes the steal minigame and keeps references to the scene chest (baoxiang, set by
 * SendMySelf). On load, it derives the stage from the current map id and starts StealForm,
 * freezing NPCs outside scene "0-1". In "0-1" it also clears the tutorial hand and click box.
 */
using UnityEngine;

public class StealManager{
    public StealForm stealForm;
    public GameObject baoxiang;
    public GameObject baowu;
	public void OpenForm(bool isGuide = false)
    {
        // A second open request is ignored while the panel already exists and is active.
        if (Global.UIMgr.Forms.ContainsKey("StealForm"))
        {
            if (Global.UIMgr.Forms["StealForm"].gameObject.activeSelf)
	        {
                return;
            }
        }
        Global.UIMgr.OpenPanelView("StealForm", new DownLoadCallback(StealCallBack), false);
    }
    void StealCallBack(GameObject obj)
    {
        if (Global.UIMgr.Forms.ContainsKey("StealForm"))
        {
            stealForm = Global.UIMgr.Forms["StealForm"].gameObject.GetComponent<StealForm>();
        }
        if (stealForm == null)
        {
            return;
        }
        string mapId = Global.SceneMgr.currMapData.MapId;
        // The stage is the map id's prefix before the first '-'. For example, "3-2" gives "3",
        // which parses to stage 3.
        mapId = mapId.Substring(0,mapId.IndexOf('-'));
        byte stage;
        // If the prefix is not a byte value, such as a non-number or a value above 255, init is
        // skipped and the pause and NPC state are left unchanged.
        if (byte.TryParse(mapId, out stage))
        {
            stealForm.init(stage);
            if (Global.SceneMgr.SceneNameNow != "0-1")
            {
                // Sets Pause.isStop and clears Pause.isPause while the game is running, and
                // freezes all NPCs. CloseForm and StealForm.OnDisable undo this.
                Pause.isStop = true;
                Pause.isPause = false;
                Global.NpcMgr.SetAllNpcStop(true);
            }
            
        }
        if (Global.SceneMgr.SceneNameNow == "0-1")
        {
            Global.NewbinGuideMgr.dialog.handsClick.Close();
            Global.NewbinGuideMgr.TreauresGuide.RemoveClickValueBox();
        }
    }

    public void CloseForm()
    {
        // Mirrors StealCallBack, so NPCs are restarted only outside "0-1", where they were
        // stopped.
        Pause.isStop = false;
        if (Global.SceneMgr.SceneNameNow != "0-1")
        {
            Global.NpcMgr.SetAllNpcStop(false);
        }
        Global.UIMgr.ClosePanelView("StealForm");
        stealForm = null;
    }

    public void HideBaoxiang()
    {
        baoxiang.SetActive(false);
    }
}
