/*
 * Runs the main form's tool bar. Slot 0 holds the level's fixed item, the other slots are copied
 * from a GoodsForm, and one sprite shows the item now in hand. MainFormGrid sends handle when a
 * slot is released. handle checks the slot, puts down the held item and uses the new one, or puts
 * the item away when the same type is tapped again. Box, makeup and medicine set flags that
 * outlast switching. When a use ends or a tool is given up, the hand falls back to box and then
 * medicine, and ChangeIcon redraws the sprite. The guided money throw opens a dialog, and
 * OnClickDialogReturn answers it with a throw at grid cell (8, 7).
 */
using UnityEngine;
using System.Collections.Generic;

public class MainFormGoods : MonoBehaviour
{
    public UISprite goods;
    /// <summary>
    /// The slot picked by the last accepted handle call. UseGoods and BeUsed reduce its count, so
    /// they depend on handle having run first.
    /// </summary>
    private MainFormGrid mfg;
    public MainFormGrid[] toolsPositon;
    /// <summary>
    /// These three flags stay set while their effect lasts, independent of goodTypeOnUse.
    /// </summary>
    private bool boxOnUse;
    private bool makeupOnUse;
    private bool medicineOnUse;

    /// <summary>
    /// The item currently shown in hand; none means the empty-hand sprite.
    /// </summary>
    private GoodsType goodTypeOnUse = GoodsType.none;

    public MainForm mainForm;

    public void ChangeGoods(GameObject obj)
    {
        GoodsForm gfs = obj.GetComponent<GoodsForm>();
        if (gfs == null)
        {
            Debug.LogError("GoodsForm获取失败：" + obj);
            return;
        }

        // The level id is the scene name minus its last two characters: "105" gives 1 and "1203"
        // gives 12. Any other name length leaves 0.
        ushort levelid = 0;
        if (Global.SceneMgr.SceneNameNow.Length == 3)
        {
            levelid = (ushort)int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 1));
        }
        else if (Global.SceneMgr.SceneNameNow.Length == 4)
        {
            levelid = (ushort)int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 2));
        }
        RItemData ItemData = Global.ReadFormDataMgr.GetItemDataByLevelID(levelid);
        // Item ids 1 to 6 set slot 0's type; any other id leaves slot 0's previous type in place.
        switch (ItemData.ItemId)
        {
            case 1:
                toolsPositon[0].goodtype = GoodsType.box;
                break;
            case 2:
                toolsPositon[0].goodtype = GoodsType.money;
                break;
            case 3:
                toolsPositon[0].goodtype = GoodsType.snail;
                break;
            case 4:
                toolsPositon[0].goodtype = GoodsType.bone;
                break;
            case 5:
                toolsPositon[0].goodtype = GoodsType.flower;
                break;
            case 6:
                toolsPositon[0].goodtype = GoodsType.needle;
                break;
        }
        // Slot 0 takes its count from the level data but its icon from the goods form's fixed
        // grid.
        toolsPositon[0].label.text = ItemData.ItemNum.ToString();
        toolsPositon[0].icon.spriteName = gfs.fixGrid.icon.spriteName;
        // goodGrid[i] goes to slot i + 1, so toolsPositon needs one more entry than goodGrid.
        for (int i = 0; i < gfs.goodGrid.Length; i++)
        {
            toolsPositon[i + 1].goodtype = gfs.goodGrid[i].goodtype;
            toolsPositon[i + 1].label.text = gfs.goodGrid[i].label.text;
            toolsPositon[i + 1].icon.spriteName = gfs.goodGrid[i].icon.spriteName;
        }
    }

    /// <summary>
    /// Clears every flag, makeupOnUse included, and shows the empty-hand sprite.
    /// </summary>
    public void Reset()
    {
        goodTypeOnUse = GoodsType.none;
        boxOnUse = false;
        makeupOnUse = false;
        medicineOnUse = false;
        ChangeIcon(goodTypeOnUse);
    }

    /// <summary>
    /// The box effect has ended: medicine takes the hand if it is still active, otherwise
    /// everything resets.
    /// </summary>
    public void BoxBeUsed()
    {
        if (medicineOnUse)
        {
            boxOnUse = false;
            goodTypeOnUse = GoodsType.medicine;
            ChangeIcon(goodTypeOnUse);
        }
        else
        {
            Reset();
        }
    }

    /// <summary>
    /// The hand falls back to box, then medicine, then empty.
    /// </summary>
    public void MakeUpBeUsed()
    {
        if (boxOnUse)
        {
            makeupOnUse = false;
            goodTypeOnUse = GoodsType.box;
            ChangeIcon(goodTypeOnUse);
        }
        else if (medicineOnUse)
        {
            makeupOnUse = false;
            goodTypeOnUse = GoodsType.medicine;
            ChangeIcon(goodTypeOnUse);
        }
        else
        {
            Reset();
        }
    }

    /// <summary>
    /// Takes one from the last handled slot, then shows box or medicine if either is still active.
    /// </summary>
    public void BeUsed()
    {
        mfg.Reduce();
        if (boxOnUse)
        {
            goodTypeOnUse = GoodsType.box;
            ChangeIcon(goodTypeOnUse);
        }
        else if (medicineOnUse)
        {
            goodTypeOnUse = GoodsType.medicine;
            ChangeIcon(goodTypeOnUse);
        }
        else
        {
            Reset();
        }
    }

    /// <summary>
    /// Slots with no type, or whose label reads "0", are ignored. Box, makeup and medicine only
    /// open the bag when RoleMgr does not allow another use.
    /// </summary>
    void handle(MainFormGrid mfg)
    {
        if (mfg.goodtype == GoodsType.none)
        {
            return;
        }
        else if (mfg.label.text == "0")
        {
            return;
        }
        else if (mfg.goodtype == GoodsType.box && !Global.RoleMgr.isCanBoxNext)
        {
            Global.MainFormMgr.OpenBag();
            return;
        }
        else if (mfg.goodtype == GoodsType.makeup && !Global.RoleMgr.isCanPowderNext)
        {
            Global.MainFormMgr.OpenBag();
            return;
        }
        else if (mfg.goodtype == GoodsType.medicine && !Global.RoleMgr.isCanDrugNext)
        {
            Global.MainFormMgr.OpenBag();
            return;
        }
        // Stored before UseGoods runs so that UseGoods reduces this slot and reads its fix flag.
        this.mfg = mfg;
        Global.MainFormMgr.OpenBag();
        //判断点击的物品和目前装备的是否一样
        if (goodTypeOnUse != mfg.goodtype)
        {
            // When switching items, the old one is put down before the new one is used.
            DropGoods(goodTypeOnUse);
            UseGoods(mfg.goodtype);
            //装备拖动的物品
            goodTypeOnUse = mfg.goodtype;
        }
        else
        {
            // Tapping the held type again puts it down; the hand then shows an active box or
            // medicine, or else goes empty.
            DropGoods(mfg.goodtype);
            //取下身上的物品
            if (boxOnUse)
            {
                goodTypeOnUse = GoodsType.box;
            }
            else if (medicineOnUse)
            {
                goodTypeOnUse = GoodsType.medicine;
            }
            else
            {
                goodTypeOnUse = GoodsType.none;
            }
        }
        ChangeIcon(goodTypeOnUse);
    }

    /// <summary>
    /// 放弃操作工具
    /// </summary>
    public void GiveUpUseTools()
    {
        // Any item without a lasting effect leaves the hand; then box beats medicine, which beats
        // makeup. Example: holding money while boxOnUse is true shows the box.
        if (goodTypeOnUse != GoodsType.box && goodTypeOnUse != GoodsType.medicine && goodTypeOnUse != GoodsType.makeup)
        {
            goodTypeOnUse = GoodsType.none;
        }
        if (boxOnUse)
        {
            goodTypeOnUse = GoodsType.box;
        }
        else if (medicineOnUse)
        {
            goodTypeOnUse = GoodsType.medicine;
        }
        else if (makeupOnUse)
        {
            goodTypeOnUse = GoodsType.makeup;
        }
        ChangeIcon(goodTypeOnUse);
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="goodtype"></param>
    public void UseGoods(GoodsType goodtype)
    {
        // Thrown items pass !mfg.fix to RoleMgr and are not reduced here. Box, makeup and medicine
        // reduce the slot at once.
        switch (goodtype)
        {
            case GoodsType.none:
                break;
            case GoodsType.box:
                boxOnUse = true;
                Global.RoleMgr.UseToolsByBox(!mfg.fix);
                mfg.Reduce();
                break;
            case GoodsType.money:
                {
                    Global.RoleMgr.UseToolsByKind(ThrowTools.useMoney, !mfg.fix);
                    // The flag is cleared, so this tutorial step runs only once.
                    if (mainForm.isOpenGuideBox)
                    {
                        mainForm.isOpenGuideBox = false;
                        // Builds one circle marker with id 2 and radius 33 at grid cell (8, 7),
                        // the same cell OnClickDialogReturn later throws at.
                        List<CarveInfo> list = new List<CarveInfo>();
                        CarveInfo info = new CarveInfo();
                        info.carveType = CarveFigureType.Circle;
                        info.widthOrRadius = 33;
                        info.position = Global.CNPCMgr.GridToCoordinateXY(new Vector2(8, 7));
                        info.isNGUI = false;
                        info.id = 2;
                        list.Add(info);
                        // OnClickDialogReturn checks for the dialog id 1 sent here, with this
                        // object as the receiver.
                        Global.NewbinGuideMgr.ShowDialog(gameObject, "现在！沿着我指的方向把道具扔出去吧！", 1, DialogType.ThrowMoney, true, true, list);
                        Camera.main.GetComponent<Main>().isGuide = true;
                        isCanThrow = true;
                        // Arms OnClickDialogReturn for one throw and switches off the main form's
                        // collider.
                        Global.MainFormMgr.mainform.boxCollider.enabled = false;
                    }
                    // isChooseAnother is cleared before the call with 17, so a later money use
                    // does not repeat that call.
                    if (Global.NewbinGuideMgr.TreauresGuide != null && Global.NewbinGuideMgr.TreauresGuide.isChooseAnother)
                    {
                        Global.NewbinGuideMgr.TreauresGuide.isChooseAnother = false;
                        Global.NewbinGuideMgr.TreauresGuide.OnClickDialogReturn(17);
                    }
                }
                break;
            case GoodsType.snail:
                Global.RoleMgr.UseToolsByKind(ThrowTools.useNeedle, !mfg.fix);
                break;
            case GoodsType.bone:
                Global.RoleMgr.UseToolsByKind(ThrowTools.useBone, !mfg.fix);
                break;
            case GoodsType.flower:
                Global.RoleMgr.UseToolsByKind(ThrowTools.useFlower, !mfg.fix);
                break;
            case GoodsType.needle:
                Global.RoleMgr.UseToolsByKind(ThrowTools.useVertigoNail, !mfg.fix);
                break;
            case GoodsType.makeup:
                makeupOnUse = true;
                Global.RoleMgr.UseToolsByKind(ThrowTools.usePowderBox, false);
                mfg.Reduce();
                break;
            case GoodsType.medicine:
                medicineOnUse = true;
                Global.RoleMgr.UseToolsByKind(ThrowTools.useDrug, false);
                mfg.Reduce();
                break;
        }
    }

    /// <summary>
    /// 放下物品
    /// </summary>
    /// <param name="goodtype"></param>
    void DropGoods(GoodsType goodtype)
    {
        // Only thrown items call GiveUpUsingTools; box, makeup and medicine keep their effect when
        // put down.
        switch (goodtype)
        {
            case GoodsType.none:
                break;
            case GoodsType.box:
                break;
            case GoodsType.money:
                Global.RoleMgr.GiveUpUsingTools();
                break;
            case GoodsType.snail:
                Global.RoleMgr.GiveUpUsingTools();
                break;
            case GoodsType.bone:
                Global.RoleMgr.GiveUpUsingTools();
                break;
            case GoodsType.flower:
                Global.RoleMgr.GiveUpUsingTools();
                break;
            case GoodsType.needle:
                Global.RoleMgr.GiveUpUsingTools();
                break;
            case GoodsType.makeup:
                break;
        }
    }

    /// <summary>
    /// 更换道具头像
    /// </summary>
    /// <param name="goodtype"></param>
    void ChangeIcon(GoodsType goodtype)
    {
        // The empty hand uses the "boxon" sprite at 32 by 52, and each item uses a 35 by 35 sprite
        // named after its type.
        switch (goodtype)
        {
            case GoodsType.none:
                goods.height = 52;
                goods.width = 32;
                goods.spriteName = "boxon";
                break;
            case GoodsType.box:
                goods.height = 35;
                goods.width = 35;
                goods.spriteName = "box";
                break;
            case GoodsType.money:
                goods.height = 35;
                goods.width = 35;
                goods.spriteName = "money";
                break;
            case GoodsType.snail:
                goods.height = 35;
                goods.width = 35;
                goods.spriteName = "snail";
                break;
            case GoodsType.bone:
                goods.height = 35;
                goods.width = 35;
                goods.spriteName = "bone";
                break;
            case GoodsType.flower:
                goods.height = 35;
                goods.width = 35;
                goods.spriteName = "flower";
                break;
            case GoodsType.needle:
                goods.height = 35;
                goods.width = 35;
                goods.spriteName = "needle";
                break;
            case GoodsType.makeup:
                goods.height = 35;
                goods.width = 35;
                goods.spriteName = "makeup";
                break;
            case GoodsType.medicine:
                goods.height = 35;
                goods.width = 35;
                goods.spriteName = "medicine";
                break;
        }
    }



    /// <summary>
    /// Set only by the guided money use and cleared after one throw.
    /// </summary>
    private bool isCanThrow;

    public void OnClickDialogReturn(byte id)
    {
        // Only dialog id 1 is handled, and only while the guided throw is armed.
        if (id == 1)
        {
            if (isCanThrow == false)
            {
                return;
            }
            // Collects every collider at the world point of cell (8, 7); the first one tagged
            // Floor receives the throw.
            Collider2D[] colliders = Physics2D.OverlapPointAll(new Vector2(Global.CNPCMgr.GridToCoordinateXY(new Vector2(8, 7)).x, Global.CNPCMgr.GridToCoordinateXY(new Vector2(8, 7)).y));
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].transform.CompareTag("Floor"))
                {
                    // The Floor script sits on the FloorMessager's target, not on the collider's
                    // own object.
                    Floor floor = colliders[i].transform.GetComponent<FloorMessager>().target.GetComponent<Floor>();
                    int count = floor.floor.Count;
                    for (int j = 0; j < count; j++) //Floor下的所有子物体都得看（左右隔墙上连地面刷子标记也得释放掉）
                    {
                        floor.floor[j].useMoney = false;
                    }
                    // The flag is set just before FloorOnMouseDown is called at the same point.
                    floor.useMoney = true;
                    floor.FloorOnMouseDown(Global.CNPCMgr.GridToCoordinateXY(new Vector2(8, 7)));
                    isCanThrow = false;
                    break;
                }
                else
                {
                    continue;
                }
            }
            // These steps run even when no Floor was found, and in that case isCanThrow stays
            // true.
            Camera.main.GetComponent<Main>().isGuide = false;
            if (Global.NewbinGuideMgr.TreauresGuide != null)
            {
                Global.NewbinGuideMgr.TreauresGuide.OnClickDialogReturn(10);
            }
        }
    }
}
