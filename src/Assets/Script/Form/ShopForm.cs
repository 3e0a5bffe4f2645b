/*
 * Runs an in-game shop screen with two tabs: an item tab paid for with in-game money, and a
 * recharge tab whose Android entries are bought through StoreManager. Each tab shows a horizontal
 * strip of sprites that moves in 220-unit steps. Check finds the sprite within 110 units of the
 * centre, hides it, snaps the strip onto it and shows its details in a large frame. Every other
 * method treats that inactive sprite as the current selection. Quantities, prices and totals are
 * kept as UILabel text and read back with int.Parse, and gift availability is persisted through
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The form is prepared by GoodsInit. After that, button handlers and StoreManager callbacks change
/// label text and sprite activity, and Check brings the large frame back in line with whichever
/// sprite sits in the centre band.
/// </summary>
public class ShopForm : MonoBehaviour
{
    #region 成员变量
    /// <summary>
    /// 是否是商品Panel
    /// </summary>
    private bool isGoodsOpen = true;

    /// <summary>
    /// 道具Sprite数组
    /// </summary>
    public UISprite[] GoodsArray;

    /// <summary>
    /// iOS的Sprite数组
    /// </summary>
    public UISprite[] MoneyIOSArray;

    /// <summary>
    /// 安卓的Sprite数组
    /// </summary>
    public UISprite[] MoneyANDROIDArray;

    /// <summary>
    /// 道具的大背景
    /// </summary>
    public UISprite BigGoodsFrame;

    /// <summary>
    /// ios大背景
    /// </summary>
    public UISprite BigMoneyIOSFrame;
   
    /// <summary>
    /// 安卓大背景
    /// </summary>
    public UISprite BigMoneyANDROIDFrame;

    /// <summary>
    /// 玩家拥有的钱
    /// </summary>
    public UILabel haveMoney;

    /// <summary>
    /// 当前花费
    /// </summary>
    public UILabel costLabel;

    /// <summary>
    /// 单个花费
    /// </summary>
    public UILabel perCost;

    /// <summary>
    /// 小图
    /// </summary>
    public UISprite SmallIcon;

    /// <summary>
    /// 大图
    /// </summary>
    public UISprite BigIcon;

    /// <summary>
    /// 道具商品栏
    /// </summary>
    public GameObject GoodsPanel;

    /// <summary>
    /// IOS商品栏
    /// </summary>
    public GameObject MoneyIOSPanel;
    
    /// <summary>
    /// 安卓商品栏
    /// </summary>
    public GameObject MoneyANDROIDPanel;

    /// <summary>
    /// 道具Frame
    /// </summary>
    public UISprite GoodsFrame2;

    /// <summary>
    /// IOSFrame
    /// </summary>
    public UISprite MoneyIOSFrame2;

    /// <summary>
    /// 安卓Frame
    /// </summary>
    public UISprite MoneyANDROIDFrame2;

    /// <summary>
    /// 是否向右
    /// </summary>
    private bool isRight;

    /// <summary>
    /// 是否向左
    /// </summary>
    private bool isLeft;

    /// <summary>
    /// 是否增加
    /// </summary>
    private bool isAdd;

    /// <summary>
    /// 是否减少
    /// </summary>
    private bool isReduce;

    /// <summary>
    ///移动按钮
    /// </summary>
    public BoxCollider2D RBtnCol;

    /// <summary>
    /// 移动按钮
    /// </summary>
    public BoxCollider2D LBtnCol;

    /// <summary>
    /// 累计金额
    /// </summary>
    private int AllGetMoney;

    /// <summary>
    /// 左右按鈕控制按下时間
    /// </summary>
    private int CountTime;

    /// <summary>
    /// StoreManager
    /// </summary>
    public StoreManager StoreMgr;

    /// <summary>
    /// iOS礼包
    /// </summary>
    public UISprite[] GiftArrayIOS;

    /// <summary>
    /// 安卓礼包
    /// </summary>
    public UISprite[] GiftArrayANDROID;

    /// <summary>
    /// Captions for locked item slots; GoodsInit writes CConstString.Shop_NoUnlock into each of
    /// them every time the shop is set up.
    /// </summary>
    public UILabel[] NotUnlockItemLabel;

    /// <summary>
    /// Same locked caption for the iOS recharge slots, written once per GoodsInit call.
    /// </summary>
    public UILabel[] NotUnlockMoneyIOSLabel;

    /// <summary>
    /// Same locked caption for the Android recharge slots, written once per GoodsInit call.
    /// </summary>
    public UILabel[] NotUnlockMoneyANDROIDLabel;

    public UIButton CancleBtn;

    /// <summary>
    /// 灰色按鈕
    /// </summary>
    public UISprite GreyBtn;

    /// <summary>
    /// 遮罩
    /// </summary>
    public UITexture GreyBg;
    
    /// <summary>
    /// 礼包数组
    /// </summary>
    ArrayList GiftArrayList = new ArrayList();
    #endregion
    #region 新手引导UI
    /// <summary>
    /// Scene objects whose world positions become the centres of the guide's highlight cut-outs:
    /// GuideNext for step 3, ownMoney for step 2, buyAdd and goodInfo2 for step 4, btnOK and
    /// goodBuy for step 5, and goodInfo with goodInfo2 for step 8.
    /// </summary>
    public GameObject GuideNext;
    /// <summary>
    /// Enabled at guide step 1 and disabled again at step 7, so it covers the form while the guide
    /// runs.
    /// </summary>
    public BoxCollider2D formCollider;
    public GameObject ownMoney;
    public GameObject buyAdd;
    public GameObject btnOK;
    public GameObject goodChoose;
    public GameObject goodInfo;
    public GameObject goodInfo2;
    public GameObject goodBuy;
    #endregion
    #region 新手引导用字段
    /// <summary>
    /// While true, OnClickAddBtn, OnClickReduceBtn and OnClicGoodsBall return at once, so the
    /// player cannot change quantities or flip the info side during the guide. Guide steps 4 and 5
    /// clear it around their own calls to those methods, then set it again.
    /// </summary>
    private bool isGuide;
    /// <summary>
    /// Set at guide step 5 and cleared right after step 6 calls OnDeal; while it is set, OnDeal
    /// buys at once instead of opening the confirmation dialog.
    /// </summary>
    private bool isGuideBuy;
    #endregion
    /// <summary>
    /// Unity creates MonoBehaviour instances itself, so setup is done in Awake, OnEnable and
    /// GoodsInit rather than here.
    /// </summary>
    public ShopForm()
    {

    }

    /// <summary>
    /// 初始化礼包
    /// </summary>
    private void GiftInit()
    {
        // The list is rebuilt from scratch on every call, so it always matches the current
        // PlayerPrefs flags. OK relies on this after it removes a bought gift, and
        // GiftArrayList.Count then drives the Android scroll limits.
        GiftArrayList = new ArrayList();
        // A flag of 0 means the gift is still offered and 1 means it is gone. Missing keys are
        // created as 0, so a first launch offers box1, box2 and box4; box3 is decided separately
        // below.
        if (!PlayerPrefs.HasKey("ANDROIDGift1"))
        {
            PlayerPrefs.SetInt("ANDROIDGift1", 0);
        }
        if (!PlayerPrefs.HasKey("ANDROIDGift2"))
        {
            PlayerPrefs.SetInt("ANDROIDGift2", 0);
        }
        if (!PlayerPrefs.HasKey("ANDROIDGift3"))
        {
            PlayerPrefs.SetInt("ANDROIDGift3", 0);
        }
        if (!PlayerPrefs.HasKey("ANDROIDGift4"))
        {
            PlayerPrefs.SetInt("ANDROIDGift4", 0);
        }


        // Box3 is recomputed on every call. It is offered only once MaxLevelPass reaches 16 and
        // ANDROIDGift3Get is still 0; an absent key reads as 0, and OK sets it to 1 after box3 is
        // bought. In every other case its flag is forced to 1. For example, MaxLevelPass 15 hides
        // box3 even on a fresh install.
        if (Global.CRole.MaxLevelPass >= 16 && PlayerPrefs.GetInt("ANDROIDGift3Get") == 0)
        {
            PlayerPrefs.SetInt("ANDROIDGift3", 0);
        }
        else
        {
            PlayerPrefs.SetInt("ANDROIDGift3", 1);
        }

        // Available gifts are appended in the fixed order box1 to box4, each with the amount shown
        // on its slot, so this order decides which slot each gift lands in.
        if (PlayerPrefs.GetInt("ANDROIDGift1") == 0)
        {
            GiftArrayList.Add(new GiftInfo("box1", string.Empty,999));
        }
        if (PlayerPrefs.GetInt("ANDROIDGift2") == 0)
        {
            GiftArrayList.Add(new GiftInfo("box2", string.Empty,2999));
        }
        if (PlayerPrefs.GetInt("ANDROIDGift3") == 0)
        {
            GiftArrayList.Add(new GiftInfo("box3", string.Empty,3990));
        }
        if (PlayerPrefs.GetInt("ANDROIDGift4") == 0)
        {
            GiftArrayList.Add(new GiftInfo("box4", string.Empty,6666));

        }

        // Slots are filled from the front. The first Count slots get the matching gift's sprite
        // and amount, and each remaining slot shows its Label child instead of the icon, with a
        // num of 0. For example, with box1 bought and box3 locked the list is box2, box4: slot 0
        // shows 2999, slot 1 shows 6666, and slots 2 and 3 are blanked.
        if (GiftArrayList.Count == 4)
        {
            GiftInfo[] GiftArray = new GiftInfo[4];
            GiftArray[0] = (GiftInfo)GiftArrayList[0];
            GiftArray[1] = (GiftInfo)GiftArrayList[1];
            GiftArray[2] = (GiftInfo)GiftArrayList[2];
            GiftArray[3] = (GiftInfo)GiftArrayList[3];

            GiftArrayANDROID[0].transform.FindChild("icon").GetComponent<UISprite>().spriteName = GiftArray[0].g_name;
            GiftArrayANDROID[0].transform.FindChild("num").GetComponent<UILabel>().text = GiftArray[0].g_num.ToString();

            GiftArrayANDROID[1].transform.FindChild("icon").GetComponent<UISprite>().spriteName = GiftArray[1].g_name;
            GiftArrayANDROID[1].transform.FindChild("num").GetComponent<UILabel>().text = GiftArray[1].g_num.ToString();

            GiftArrayANDROID[2].transform.FindChild("icon").GetComponent<UISprite>().spriteName = GiftArray[2].g_name;
            GiftArrayANDROID[2].transform.FindChild("num").GetComponent<UILabel>().text = GiftArray[2].g_num.ToString();

            GiftArrayANDROID[3].transform.FindChild("icon").GetComponent<UISprite>().spriteName = GiftArray[3].g_name;
            GiftArrayANDROID[3].transform.FindChild("num").GetComponent<UILabel>().text = GiftArray[3].g_num.ToString();
        }
        else if (GiftArrayList.Count == 3)
        {
            GiftInfo[] GiftArray = new GiftInfo[3];
            GiftArray[0] = (GiftInfo)GiftArrayList[0];
            GiftArray[1] = (GiftInfo)GiftArrayList[1];
            GiftArray[2] = (GiftInfo)GiftArrayList[2];

            GiftArrayANDROID[0].transform.FindChild("icon").GetComponent<UISprite>().spriteName = GiftArray[0].g_name;
            GiftArrayANDROID[0].transform.FindChild("num").GetComponent<UILabel>().text = GiftArray[0].g_num.ToString();

            GiftArrayANDROID[1].transform.FindChild("icon").GetComponent<UISprite>().spriteName = GiftArray[1].g_name;
            GiftArrayANDROID[1].transform.FindChild("num").GetComponent<UILabel>().text = GiftArray[1].g_num.ToString();

            GiftArrayANDROID[2].transform.FindChild("icon").GetComponent<UISprite>().spriteName = GiftArray[2].g_name;
            GiftArrayANDROID[2].transform.FindChild("num").GetComponent<UILabel>().text = GiftArray[2].g_num.ToString();


            // Blank slot: the icon is hidden, the Label is shown and the amount is set to 0.
            GiftArrayANDROID[3].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[3].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[3].transform.FindChild("num").GetComponent<UILabel>().text = "0";

        }
        else if (GiftArrayList.Count == 2)
        {
            GiftInfo[] GiftArray = new GiftInfo[2];
            GiftArray[0] = (GiftInfo)GiftArrayList[0];
            GiftArray[1] = (GiftInfo)GiftArrayList[1];

            GiftArrayANDROID[0].transform.FindChild("icon").GetComponent<UISprite>().spriteName = GiftArray[0].g_name;
            GiftArrayANDROID[0].transform.FindChild("num").GetComponent<UILabel>().text = GiftArray[0].g_num.ToString();

            GiftArrayANDROID[1].transform.FindChild("icon").GetComponent<UISprite>().spriteName = GiftArray[1].g_name;
            GiftArrayANDROID[1].transform.FindChild("num").GetComponent<UILabel>().text = GiftArray[1].g_num.ToString();

            GiftArrayANDROID[2].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[2].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[2].transform.FindChild("num").GetComponent<UILabel>().text = "0";


            GiftArrayANDROID[3].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[3].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[3].transform.FindChild("num").GetComponent<UILabel>().text = "0";

        }
        else if (GiftArrayList.Count == 1)
        {
            GiftInfo[] GiftArray = new GiftInfo[1];
            GiftArray[0] = (GiftInfo)GiftArrayList[0];

            GiftArrayANDROID[0].transform.FindChild("icon").GetComponent<UISprite>().spriteName = GiftArray[0].g_name;
            GiftArrayANDROID[0].transform.FindChild("num").GetComponent<UILabel>().text = GiftArray[0].g_num.ToString();

            GiftArrayANDROID[1].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[1].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[1].transform.FindChild("num").GetComponent<UILabel>().text = "0";



            GiftArrayANDROID[2].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[2].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[2].transform.FindChild("num").GetComponent<UILabel>().text = "0";
   

            GiftArrayANDROID[3].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[3].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[3].transform.FindChild("num").GetComponent<UILabel>().text = "0";
     
        }
        else if (GiftArrayList.Count == 0)
        {
            // No gifts remain, so all four slots are blanked the same way.
            GiftArrayANDROID[0].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[0].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[0].transform.FindChild("num").GetComponent<UILabel>().text = "0";

            GiftArrayANDROID[1].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[1].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[1].transform.FindChild("num").GetComponent<UILabel>().text = "0";

            GiftArrayANDROID[2].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[2].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[2].transform.FindChild("num").GetComponent<UILabel>().text = "0";

            GiftArrayANDROID[3].transform.FindChild("icon").gameObject.SetActive(false);
            GiftArrayANDROID[3].transform.FindChild("Label").gameObject.SetActive(true);
            GiftArrayANDROID[3].transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }

    }

    /// <summary>
    /// 初始化商品
    /// </summary>
    public void GoodsInit()
    {
        // Called when the shop opens. It resets captions, unlock state, gift slots, the balance,
        // the basket and the selection, and leaves the item tab showing.
        foreach (UILabel l in NotUnlockItemLabel)
        {
            l.text = CConstString.Shop_NoUnlock;
        }
        foreach (UILabel l in NotUnlockMoneyIOSLabel)
        {
            l.text = CConstString.Shop_NoUnlock;
        }
        foreach (UILabel l in NotUnlockMoneyANDROIDLabel)
        {
            l.text = CConstString.Shop_NoUnlock;
        }

        // 先隐藏闯关前商店可能购买的道具
        SetFalse(GoodsArray[2]);
        // SetFalse swaps a slot's icon for its Label child but keeps the slot's GameObject active,
        // so locked slots stay in the strip and can still be scrolled to.
        SetFalse(GoodsArray[3]);
        SetFalse(GoodsArray[4]);
        SetFalse(GoodsArray[5]);
        SetFalse(GoodsArray[6]);
        SetFalse(GoodsArray[7]);
        SetFalse(GoodsArray[8]);
        // The unlock tier is the next level to play, MaxLevelPass + 1, and each tier reveals one
        // more slot from index 2 upward. For example, MaxLevelPass 17 gives state 18, which shows
        // slots 2 to 5 and leaves 6 to 8 locked. Slots 0 and 1 are not touched here. Update and
        // OnReleaseRightBtn use the same thresholds for their scroll limits, so all three must
        // change together.
        int state = Global.CRole.MaxLevelPass + 1;

        if (state <= 1)
        {

        }
        else if (state >= 2 && state < 9)
        {
            SetTrue(GoodsArray[2]);
        }
        else if (state >= 9 && state < 16)
        {
            SetTrue(GoodsArray[2]);
            SetTrue(GoodsArray[3]);
        }
        else if (state >= 16 && state < 18)
        {
            SetTrue(GoodsArray[2]);
            SetTrue(GoodsArray[3]);
            SetTrue(GoodsArray[4]);
        }
        else if (state >= 18 && state < 21)
        {
            SetTrue(GoodsArray[2]);
            SetTrue(GoodsArray[3]);
            SetTrue(GoodsArray[4]);
            SetTrue(GoodsArray[5]);
        }
        else if (state >= 21 && state < 24)
        {
            SetTrue(GoodsArray[2]);
            SetTrue(GoodsArray[3]);
            SetTrue(GoodsArray[4]);
            SetTrue(GoodsArray[5]);
            SetTrue(GoodsArray[6]);
        }
        else if (state >= 24 && state < 26)
        {
            SetTrue(GoodsArray[2]);
            SetTrue(GoodsArray[3]);
            SetTrue(GoodsArray[4]);
            SetTrue(GoodsArray[5]);
            SetTrue(GoodsArray[6]);
            SetTrue(GoodsArray[7]);
        }
        else if (state >= 26)
        {
            SetTrue(GoodsArray[2]);
            SetTrue(GoodsArray[3]);
            SetTrue(GoodsArray[4]);
            SetTrue(GoodsArray[5]);
            SetTrue(GoodsArray[6]);
            SetTrue(GoodsArray[7]);
            SetTrue(GoodsArray[8]);
        }

        // GiftInit must run before any Check so that the Android slots and GiftArrayList are
        // current. This first Check runs before isGoodsOpen is reset below, so it centres
        // whichever tab was open last.
        GiftInit();
        Check();



        // Concatenating with string.Empty turns the integer balance into label text.
        haveMoney.text = Global.DataMgr.IM.MoneyValue + string.Empty;
        costLabel.text = "0";
        // Only the Android recharge panel is shown elsewhere in this class, so the iOS panel is
        // simply kept hidden here.
        GoodsPanel.gameObject.SetActive(true);
        MoneyIOSPanel.gameObject.SetActive(false);
        MoneyANDROIDPanel.gameObject.SetActive(false);
        isGoodsOpen = true;
        SmallIcon.spriteName = "gold1";
        BigIcon.spriteName = "gold2";

        // 隐藏选中
        foreach (UISprite sp in GoodsArray)
        {
            sp.transform.FindChild("yes").gameObject.SetActive(false);
        }
        // 隐藏单个花费数量为0
        foreach (UISprite sp in GoodsArray)
        {
            sp.transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }
        // The large frame's count and mark are cleared as well, because Check copies these from
        // the centred sprite and would otherwise keep an old selection.
        BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(false);
        BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = "0";


        // 每次打开UI时,如果金币为被选中的,固定在当前选中的不会移动
        foreach (UISprite sp in GoodsArray)
        {
            // The centred item is the one Check deactivated, so its index, read from its name,
            // sets the unit price label. A six-character name uses the digit at position 5, and a
            // seven-character name uses the two digits from position 5. For example, a
            // six-character name ending in 7 gives 588 from CheckGoodsPerCost. Any other name
            // length leaves index 0, which prices at 0.
            if (!sp.gameObject.activeSelf)
            {
                int index = 0;
                if (sp.name.Length == 6)
                {
                    string srt = sp.name.Substring(5, 1);
                    index = int.Parse(srt);
                }
                else if (sp.name.Length == 7)
                {
                    string srt = sp.name.Substring(5, 2);
                    index = int.Parse(srt);
                }
                perCost.text = CheckGoodsPerCost(index).ToString();
            }
        }
        // This Check runs with isGoodsOpen now true, so it centres the item strip and refills the
        // item large frame.
        Check();

        // 查看界面是否是打开
        if (Global.GoodsFormMgr.goodForm != null)
        {
            // A flag on the goods form asks for the newcomer guide, which starts here at step 1.
            // Clearing the flag first keeps the guide from starting again the next time the shop
            // opens.
            if (Global.GoodsFormMgr.goodForm.isOpenShop)
            {
                Global.GoodsFormMgr.goodForm.isOpenShop = false; // 关闭
                OnClickDialogReturn(1);
            }
        }

        // 兑换

        LimeiAd la = Camera.main.GetComponent<LimeiAd>();
        // The exchange runs only when the main camera carries an enabled LimeiAd component.
        if (la != null && la.enabled)
        {
            la.ExchangeGoldFormLimei();
        }
    }

    /// <summary>
    /// Per-frame work. First, any tab whose large frame is showing while an active sprite lies in
    /// the centre band is re-centred. Then held-button scrolling is applied to the current tab.
    /// </summary>
    void Update()
    {
        // An active sprite inside ±110 while the large frame is up means the strip moved under the
        // frame. Reactivating every sprite and hiding the frame before Check lets Check choose the
        // new centre and rebuild the frame.
        if (BigGoodsFrame.gameObject.activeSelf)
        {
            foreach (UISprite item in GoodsArray)
            {
                float dis = item.transform.localPosition.x;

                if (dis >= -110f && dis <= 110f && item.gameObject.activeSelf)
                {
                    SetTrue();

                    SetBigFrameFalse();

                    Check();
                }
            }
        }

        // SetTrue, SetBigFrameFalse and Check choose between the item and Android arrays by
        // isGoodsOpen, so this branch acts on one of those, not on MoneyIOSArray.
        if (BigMoneyIOSFrame.gameObject.activeSelf)
        {
            foreach (UISprite item in MoneyIOSArray)
            {
                float dis = item.transform.localPosition.x;

                if (dis >= -110f && dis <= 110f && item.gameObject.activeSelf)
                {
                    SetTrue();

                    SetBigFrameFalse();

                    Check();
                }

            }

        }

        if (BigMoneyANDROIDFrame.gameObject.activeSelf)
        {
            foreach (UISprite item in MoneyANDROIDArray)
            {
                float dis = item.transform.localPosition.x;

                if (dis >= -110f && dis <= 110f && item.gameObject.activeSelf)
                {
                    SetTrue();

                    SetBigFrameFalse();

                    Check();

                }
            }

        }
        // Held scrolling on the item tab. The right-hand limit for GoodsFrame2 grows by 220 per
        // unlock tier: 0 with nothing unlocked, -220 for states 2 to 8, and -1540 for state 26 and
        // above.
        if (isGoodsOpen)
        {
            int state = Global.CRole.MaxLevelPass + 1;
            if (state <= 1)
            {
                PressMove(0f);
            }
            else if (state >= 2 && state < 9)
            {
                PressMove(-220f);
            }
            else if (state >= 9 && state < 16)
            {
                PressMove(-440f);
            }
            else if (state >= 16 && state < 18)
            {
                PressMove(-660f);
            }
            else if (state >= 18 && state < 21)
            {
                PressMove(-880f);
            }
            else if (state >= 21 && state < 24)
            {
                PressMove(-1100f);
            }
            else if (state >= 24 && state < 26)
            {
                PressMove(-1320f);
            }
            else if (state >= 26)
            {
                PressMove(-1540f);
            }
        }
        else if (isLeft && CountTime >= 50)
        {
            // Android tab held left. A CountTime of 50 or more means the button has been down for
            // about a second (50 ticks of 0.02 s). The strip then moves 5 units per frame and
            // stops before MoneyANDROIDFrame2 would pass x = 0.
            if (MoneyANDROIDFrame2.transform.localPosition.x + 5f > 0f)
            {
                return;
            }
            foreach (UISprite item in MoneyANDROIDArray)
            {
                item.transform.localPosition += new Vector3(5f, 0f, 0f);
            }
           
        }
        else if (isRight && CountTime >= 50)
        {
            // Held right on the Android tab is limited by the number of gifts still offered. Each
            // gift adds one 220-unit step, from -660 with no gifts to -1540 with all four; two
            // gifts, for example, give -1100.
            if (GiftArrayList.Count == 4)
            {
                if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < -1540f)
                {
                    return;
                }
            }
            else if (GiftArrayList.Count == 3)
            {
                if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < -1320f)
                {
                    return;
                }
            }
            else if (GiftArrayList.Count == 2)
            {
                if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < -1100f)
                {
                    return;
                }
            }
            else if (GiftArrayList.Count == 1)
            {
                if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < -880f)
                {
                    return;
                }
            }
            else if (GiftArrayList.Count == 0)
            {
                if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < -660f)
                {
                    return;
                }
            }

            foreach (UISprite item in MoneyANDROIDArray)
            {

                item.transform.localPosition += new Vector3(-5f, 0f, 0f);

            }

        }
    }

    /// <summary>
    /// Returns true as soon as any iOS recharge sprite has its yes child shown, and false when none
    /// does.
    /// </summary>
    private bool IsSelectProduct()
    {
        foreach (UISprite item in MoneyIOSArray)
        {
            if (item.transform.FindChild("yes").gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 处理订单
    /// </summary>
    void OnDeal()
    {
        // The sound plays before any check, so it is heard even when the deal stops early.
        Global.audioMgr.PlayAudio("Deal", true);
        if (isGoodsOpen)
        {
            // The total comes back from costLabel text, which CountTotalItemCost wrote. The
            // strings GoRMB and EnsureBugItem passed with gameObject to the tips form match the
            // names of methods in this class.
            if (!Global.DataMgr.IM.CanDelMoney(int.Parse(costLabel.text)))
            {
                Global.TipsFormMgr.OpenForm(gameObject, CConstString.Shop_Tip1, true, CConstString.Shop_Yes, "GoRMB", CConstString.Shop_No, string.Empty);
            }
            else
            {
                // A total of 0 means nothing was put in the basket, so no confirmation dialog is
                // opened.
                if (int.Parse( costLabel.text) == 0)
                {
                    return;
                }
                // During guide step 6 the purchase completes with no confirmation dialog.
                if (isGuideBuy)
                {
                    EnsureBugItem();
                }
                else
                {
                    Global.TipsFormMgr.OpenForm(gameObject, CConstString.Shop_Tip2 + costLabel.text + CConstString.Shop_Tip3, true, CConstString.Shop_Ensure, "EnsureBugItem", CConstString.Shop_Cancel, string.Empty);
                }
            }
        }
        else
        {

            // Recharge tab: each sprite with yes shown is mapped by its icon sprite name to a
            // fixed position in StoreManager's product list and bought once. rmb1 to rmb4 use
            // entries 4 to 7 and box1 and box2 use entries 0 and 1, while box3 uses entry 3 and
            // box4 uses entry 2. These indices therefore depend on the order of the product list.
            foreach (UISprite item in MoneyANDROIDArray)
            {
                if (item.transform.FindChild("yes").gameObject.activeSelf)
                {
                    string name = item.transform.FindChild("icon").GetComponent<UISprite>().spriteName;

                    switch (name)
                    {
                        case "rmb1":

                            StoreMgr.BuyProduct(StoreMgr.GetProductsList()[4].ID, 1);

                            break;
                        case "rmb2":

                            StoreMgr.BuyProduct(StoreMgr.GetProductsList()[5].ID, 1);

                            break;
                        case "rmb3":

                            StoreMgr.BuyProduct(StoreMgr.GetProductsList()[6].ID, 1);

                            break;
                        case "rmb4":

                            StoreMgr.BuyProduct(StoreMgr.GetProductsList()[7].ID, 1);

                            break;
                        case "box1":



                            StoreMgr.BuyProduct(StoreMgr.GetProductsList()[0].ID, 1);


                            break;
                        case "box2":



                            StoreMgr.BuyProduct(StoreMgr.GetProductsList()[1].ID, 1);


                            break;
                        case "box3":


                            StoreMgr.BuyProduct(StoreMgr.GetProductsList()[3].ID, 1);


                            break;
                        case "box4":


                            StoreMgr.BuyProduct(StoreMgr.GetProductsList()[2].ID, 1);


                            break;
                    }

                }
            }
        }

    }

    /// <summary>
    /// 取消
    /// </summary>
    void OnCancel()
    {
        // Clears the selection and quantities of the current tab and zeroes the total. Sprite
        // positions are left as they are.
        Global.audioMgr.PlayAudio("Close", true);
        if (isGoodsOpen)
        {
            costLabel.text = "0";
            foreach (UISprite item in GoodsArray)
            {
                item.transform.FindChild("yes").gameObject.SetActive(false);
            }
            foreach (UISprite item in GoodsArray)
            {
                item.transform.FindChild("num").GetComponent<UILabel>().text = "0";
            }
            BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(false);
            BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }

        else
        {
                // On the recharge tab the sprites' num labels are kept; for gift slots they hold
                // the amounts set by GiftInit, which OnClickBigMoneyFrame later sums into
                // AllGetMoney.
                costLabel.text = "0";
                foreach (UISprite item in MoneyANDROIDArray)
                {
                    item.transform.FindChild("yes").gameObject.SetActive(false);
                }
            BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 道具栏
    /// </summary>
    void OnGoods()
    {
        // Switches to the item tab and clears any chosen quantities. It then sets the unit price
        // from the centred sprite, parsing its name the same way GoodsInit does.
        Global.audioMgr.PlayAudio("btn", true);
        GoodsPanel.gameObject.SetActive(true);
        MoneyIOSPanel.gameObject.SetActive(false);
        MoneyANDROIDPanel.gameObject.SetActive(false);
        isGoodsOpen = true;
        SmallIcon.spriteName = "gold1";
        BigIcon.spriteName = "gold2";
        
        costLabel.text = "0";
        foreach (UISprite item in GoodsArray)
        {
            item.transform.FindChild("yes").gameObject.SetActive(false);
        }
        foreach (UISprite item in GoodsArray)
        {
            item.transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }
        BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(false);
        BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = "0";
        foreach (UISprite item in GoodsArray)
        {
            if (!item.gameObject.activeSelf)
            {
                int index = 0;
                if (item.name.Length == 6)
                {
                    string srt =item.name.Substring(5, 1);
                    index = int.Parse(srt);
                }
                else if (item.name.Length == 7)
                {
                    string srt = item.name.Substring(5, 2);
                    index = int.Parse(srt);
                }
                perCost.text = CheckGoodsPerCost(index).ToString();
            }
        }
        // Check runs with isGoodsOpen true, so it rebuilds the item large frame from whichever
        // sprite is now in the centre band.
        Check();
    }

    /// <summary>
    /// 充值栏
    /// </summary>
    void OnMoney()
    {
        // Switches to the Android recharge tab; MoneyIOSPanel is not touched here. AllGetMoney is
        // zeroed so that an earlier selection is not credited by a later purchase callback.
        Global.audioMgr.PlayAudio("btn", true);
        GoodsPanel.gameObject.SetActive(false);
        MoneyANDROIDPanel.gameObject.SetActive(true);
        isGoodsOpen = false;
        SmallIcon.spriteName = "rmbicon1";
        BigIcon.spriteName = "rmbicon2";

        AllGetMoney = 0;
        costLabel.text = "0";
        foreach (UISprite item in MoneyANDROIDArray)
        {
            item.transform.FindChild("yes").gameObject.SetActive(false);
        }

        BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.SetActive(false);
        foreach (UISprite item in MoneyANDROIDArray)
        {
            if (!item.gameObject.activeSelf)
            {
                string name = item.transform.FindChild("icon").GetComponent<UISprite>().spriteName;

                // Unit price of the centred pack; a centred rmb3 sprite, for example, shows 10.
                perCost.text = CheckMoneyPerCostRMB(name).ToString();
            }
        }
        Check();
    }

    void OnClose()
    {
        // When the shop was opened from a scene, isScene is cleared and the current scene is
        // initialised again through SceneManager. Otherwise the close sound plays and the start
        // form is reopened.
        if (Global.ShopFormMgr.isScene)
        {
            Global.ShopFormMgr.isScene = false;
            Global.ShopFormMgr.CloseForm();
            Global.SceneMgr.SceneInit(Global.SceneMgr.SceneNameNow, new Vector3(100f, 100f, 100f), true);
        }
        else
        {
            Global.audioMgr.PlayAudio("Close", true);
            Global.ShopFormMgr.CloseForm();
            Global.StartFormMgr.OpenForm();
        }
    }

    /// <summary>
    /// Pressing left disables the right button's collider, so both buttons cannot be held at once.
    /// It restarts CountTime and ticks it every 0.02 s through PressTimer. All sprites are
    /// reactivated and the large frame is hidden so the whole strip can move; Update starts
    /// scrolling once CountTime reaches 50.
    /// </summary>
    void OnClickLeftBtn()
    {
        RBtnCol.gameObject.SetActive(false);
        CountTime = 0;
        InvokeRepeating("PressTimer", 0F, 0.02F);
        isLeft = true;
        SetTrue();
        SetBigFrameFalse();
        perCost.text = "0";
    }

    /// <summary>
    /// Mirror of OnClickLeftBtn: the left collider is disabled while the right button is held.
    /// </summary>
    void OnClickRightBtn()
    {
        LBtnCol.gameObject.SetActive(false);
        CountTime = 0;
        InvokeRepeating("PressTimer", 0F, 0.02F);
        isRight = true;
        SetTrue();
        SetBigFrameFalse();
        perCost.text = "0";
    }

    /// <summary>
    /// The release decides between a tap and a hold. Under 50 ticks it counts as a tap, and the
    /// strip steps one 220-unit slot to the right unless the reference sprite would pass x = 0.
    /// After a hold, Update has already moved the strip. Either way, Check snaps to the sprite now
    /// in the centre band and the right collider is enabled again.
    /// </summary>
    void OnReleaseLeftBtn()
    {
        Global.audioMgr.PlayAudio("btn", true);

        isLeft = false;
        CancelInvoke("PressTimer");
        if (isGoodsOpen)
        {
            if (CountTime < 50)
            {
                // At the left end, Check still runs and the right collider is restored before
                // returning, so the early exit leaves the form in the same state as the normal
                // path.
                if (GoodsFrame2.transform.localPosition.x + 5f > 0)
                {
                    Check();
                    RBtnCol.gameObject.SetActive(true);
                    return;
                }
                else
                {
                    foreach (UISprite item in GoodsArray)
                    {
                        item.transform.localPosition += new Vector3(220f, 0f, 0f);
                    }
                }
            }
        }
        else
        {
            if (CountTime < 50)
            {
                if (MoneyANDROIDFrame2.transform.localPosition.x + 5f > 0)
                {
                    Check();
                    RBtnCol.gameObject.SetActive(true);
                    return;
                }
                else
                {

                    foreach (UISprite item in MoneyANDROIDArray)
                    {
                        item.transform.localPosition += new Vector3(220f, 0f, 0f);
                    }
                
                        
             
                }
            }
        }
        CountTime = 0;
        Check();
        RBtnCol.gameObject.SetActive(true);
    }

    /// <summary>
    /// Mirror of the left release. On the item tab, ClickMove applies the tap step with the same
    /// unlock-tier limits used in Update. On the Android tab, the limit depends on the number of
    /// gifts still offered.
    /// </summary>
    void OnReleaseRightBtn()
    {
        Global.audioMgr.PlayAudio("btn", true);

        isRight = false;
        CancelInvoke("PressTimer");
        if (isGoodsOpen)
        {
            // ClickMove steps only when CountTime is under 50. Its early exit returns from
            // ClickMove alone, so the CountTime reset, Check and the left collider below still
            // run.
            int state = Global.CRole.MaxLevelPass + 1;
            if (state <= 1)
            {
                ClickMove(0f);
            }
            else if (state >= 2 && state < 9)
            {
                ClickMove(-220f);
            }
            else if (state >= 9 && state < 16)
            {
                ClickMove(-440f);
            }
            else if (state >= 16 && state < 18)
            {
                ClickMove(-660f);
            }
            else if (state >= 18 && state < 21)
            {
                ClickMove(-880f);
            }
            else if (state >= 21 && state < 24)
            {
                ClickMove(-1100f);
            }
            else if (state >= 24 && state < 26)
            {
                ClickMove(-1320f);
            }
            else if (state >= 26)
            {
                ClickMove(-1540f);

            }
        }
        else
        {
            if (CountTime < 50)
            {
                // These limits match Update's: -660, plus another -220 for each gift still
                // offered.
                if (GiftArrayList.Count == 4)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < -1540f)
                    {
                        Check();
                        LBtnCol.gameObject.SetActive(true);
                        return;
                    }
                }
                else if (GiftArrayList.Count == 3)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < -1320f)
                    {
                        Check();
                        LBtnCol.gameObject.SetActive(true);
                        return;
                    }
                }
                else if (GiftArrayList.Count == 2)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < -1100f)
                    {
                        Check();
                        LBtnCol.gameObject.SetActive(true);
                        return;
                    }
                }
                else if (GiftArrayList.Count == 1)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < -880f)
                    {
                        Check();
                        LBtnCol.gameObject.SetActive(true);
                        return;
                    }
                }
                else if (GiftArrayList.Count == 0)
                {
                    if (MoneyANDROIDFrame2.transform.localPosition.x - 5f < -660f)
                    {
                        Check();
                        LBtnCol.gameObject.SetActive(true);
                        return;
                    }
                }

                foreach (UISprite item in MoneyANDROIDArray)
                {

                    item.transform.localPosition += new Vector3(-220f, 0f, 0f);

                }
         
            }
        }

        CountTime = 0;
        Check();
        LBtnCol.gameObject.SetActive(true);
    }

    /// <summary>
    /// Schedules repeated AddNum calls, first after 1.5 s and then every 0.1 s. isAdd is cleared
    /// here and set by AddNum, so the release handler can tell whether the repeat has already
    /// fired.
    /// </summary>
    void OnClickAddBtn()
    {
        if (!isGuide)
        {
            isAdd = false;
            InvokeRepeating("AddNum", 1.5F, .1F);
        }
    }

    void OnClickReduceBtn()
    {
        if (!isGuide)
        {
            isReduce = false;
            InvokeRepeating("ReduceNum", 1.5f, .1f);
        }
    }

    /// <summary>
    /// A short tap never reaches the 1.5 s delay, so release cancels the schedule and adds exactly
    /// one. After a long press the repeat has already added, so release only cancels.
    /// </summary>
    void OnReleasedAddBtn()
    {
        if (isAdd)
        {
            CancelInvoke("AddNum");
        }
        else
        {
            CancelInvoke("AddNum");
            AddNum();
        }
    }

    /// <summary>
    /// Same tap-or-hold rule as OnReleasedAddBtn, applied to decreasing.
    /// </summary>
    void OnReleasedReduceBtn()
    {
        if (isReduce)
        {
            CancelInvoke("ReduceNum");
        }
        else
        {
            CancelInvoke("ReduceNum");
            ReduceNum();
        }
    }

    /// <summary>
    /// Tapping the large item frame acts as one tap of the add button, adding one unit to the
    /// centred item; while the guide runs, the press part does nothing and the release still adds
    /// once.
    /// </summary>
    void OnClickBigItemFrame()
    {
        OnClickAddBtn();
        OnReleasedAddBtn();
    }

    /// <summary>
    /// Toggles the selection of the centred pack. Selecting clears yes on every sprite and marks
    /// only the hidden centred one, so one pack is selected at a time. Totals are then summed over
    /// the marked sprites: costLabel gets the price and AllGetMoney the amount from each sprite's
    /// num label. For example, a centred box2 slot from GiftInit gives a cost of 5 and an
    /// AllGetMoney of 2999.
    /// </summary>
    void OnClickBigMoneyFrame()
    {
        if (BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.activeSelf)
        {
            BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.SetActive(false);
            foreach (UISprite sp in MoneyANDROIDArray)
            {
                if (!sp.gameObject.activeSelf)
                {
                    sp.transform.FindChild("yes").gameObject.SetActive(false);
                }
            }
        }
        else
        {
            foreach (UISprite sp in MoneyANDROIDArray)
            {
                if (sp.transform.FindChild("yes").gameObject.activeSelf)
                {
                    sp.transform.FindChild("yes").gameObject.SetActive(false);
                }
                if (!sp.gameObject.activeSelf)
                {
                    sp.transform.FindChild("yes").gameObject.SetActive(true);
                }
                BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.SetActive(true);
            }
            foreach (UISprite sp in MoneyANDROIDArray)
            {
                if (!sp.gameObject.activeSelf)
                {
                    sp.transform.FindChild("yes").gameObject.SetActive(true);
                }
            }
        }
        // Both totals are rebuilt from zero on every call, so deselecting leaves costLabel at 0
        // and AllGetMoney at 0.
        int totalNum = 0;
        AllGetMoney = 0;
        foreach (var item in MoneyANDROIDArray)
        {
            if (item.transform.FindChild("yes").gameObject.activeSelf)
            {
                string name = item.transform.FindChild("icon").GetComponent<UISprite>().spriteName;

                totalNum += CheckMoneyPerCostRMB(name);

                // The num label must hold a plain integer, or int.Parse throws a FormatException.
                int num = int.Parse(item.transform.FindChild("num").GetComponent<UILabel>().text);

                AllGetMoney = AllGetMoney + num;
            }
        }
        costLabel.text = totalNum.ToString();
    }
    /// <summary>
    /// Flips the item large frame between its icon and its info text, using the symbol sprite name
    /// as the current state: icon1 means the icon is showing. Input is ignored while the guide runs
    /// unless a guide step clears isGuide first.
    /// </summary>
    void OnClicGoodsBall()
    {
        if (!isGuide)
        {
            string symbol = BigGoodsFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName;
            if (symbol == "icon1")
            {
                BigGoodsFrame.transform.FindChild("info").gameObject.SetActive(true);
                BigGoodsFrame.transform.FindChild("icon").gameObject.SetActive(false);
                BigGoodsFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon2";
            }
            else
            {
                BigGoodsFrame.transform.FindChild("info").gameObject.SetActive(false);
                BigGoodsFrame.transform.FindChild("icon").gameObject.SetActive(true);
                BigGoodsFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon1";
            }
        }
    }

    /// <summary>
    /// Same flip for the Android large frame, without a guide check.
    /// </summary>
    void OnClickMoneyBall()
    {
        string symbol = BigMoneyANDROIDFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName;
        if (symbol == "icon1")
        {
            BigMoneyANDROIDFrame.transform.FindChild("info").gameObject.SetActive(true);
            BigMoneyANDROIDFrame.transform.FindChild("icon").gameObject.SetActive(false);
            BigMoneyANDROIDFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon2";
        }
        else
        {
            BigMoneyANDROIDFrame.transform.FindChild("info").gameObject.SetActive(false);
            BigMoneyANDROIDFrame.transform.FindChild("icon").gameObject.SetActive(true);
            BigMoneyANDROIDFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon1";
        }
    }

    public void OpenGrayBG()
    {
        GreyBg.gameObject.SetActive(true);
    }

    public void CloseGrayBG()
    {
        GreyBg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Subscribes to StoreManager's static events while the form is active. OnDisable removes the
    /// same three handlers, so a disabled form is not called back and handlers are not added twice
    /// when it is enabled again.
    /// </summary>
    void OnEnable()
    {
        StoreManager.BuySuccess += OK;
        StoreManager.BuyFailed += NOTOK;
        StoreManager.InitFinish += VitaulMoneyInit;
    }

    void OnDisable()
    {
        StoreManager.BuySuccess -= OK;
        StoreManager.BuyFailed -= NOTOK;
        StoreManager.InitFinish -= VitaulMoneyInit;
    }

    /// <summary>
    /// Takes StoreMgr from the main camera, replacing any value set in the inspector; Camera.main
    /// needs a camera tagged MainCamera to exist when this runs.
    /// </summary>
    void Awake()
    {
        StoreMgr = Camera.main.transform.GetComponent<StoreManager>();
    }

    /// <summary>
    /// Handles StoreManager's InitFinish event. A negative status opens a tip once for every iOS
    /// sprite marked yes. Otherwise, each product whose ID equals one of the listed strings gets
    /// the VitaulMoney written beside it, and other products keep their value.
    /// </summary>
    private void VitaulMoneyInit(int status)
    {
        if (status < 0)
        {
            foreach (var item in MoneyIOSArray)
            {
                if (item.transform.FindChild("yes").gameObject.activeSelf)
                {
                   // The cancel callback is named OnClickNo and the confirm callback is yes, which
                   // is empty below.
                   Global.TipsFormMgr.OpenForm(gameObject, CConstString.Shop_Tip4, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo"); 
                }
            }
        }
        else
        {
            for (int i = 0; i < StoreMgr.GetProductsList().Count; i++)
            {
                if (StoreMgr.GetProductsList()[i].ID == "HNN_648J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 648.0;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_1318J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 1318.0;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_1998J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 1998.0;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_3398J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 3398.0;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_7688J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 7688.0;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_14688J")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 14688.0;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_LB1")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 3998.0;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_LB2")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 4790.0;
                }
                else if (StoreMgr.GetProductsList()[i].ID == "HNN_LB3")
                {
                    StoreMgr.GetProductsList()[i].VitaulMoney = 6666.0;
                }

            }
        }
    }

    /// <summary>
    ///购买成功
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="Count"></param>
    private void OK(string ID, int Count)
    {
        // Purchase-success callback. The bought pack is taken from whichever Android sprite has
        // yes shown, not from ID or Count. A bought gift is removed from GiftArrayList and its
        // PlayerPrefs flag is set to 1 so GiftInit stops offering it.
        foreach (var item in MoneyANDROIDArray)
        {
            if (item.transform.FindChild("yes").gameObject.activeSelf)
            {
                if (item.transform.FindChild("icon").GetComponent<UISprite>().spriteName == "box1")
                {
                    for (int i = 0; i < GiftArrayList.Count; i++)
                    {
                        GiftInfo g = (GiftInfo)GiftArrayList[i];
                        if (g.g_name == "box1")
                        {
                            GiftArrayList.Remove(GiftArrayList[i]);
                            PlayerPrefs.SetInt("ANDROIDGift1", 1);
                        }
                    }
                }
                else if (item.transform.FindChild("icon").GetComponent<UISprite>().spriteName == "box2")
                {
                    for (int i = 0; i < GiftArrayList.Count; i++)
                    {
                        GiftInfo g = (GiftInfo)GiftArrayList[i];
                        if (g.g_name == "box2")
                        {
                            GiftArrayList.Remove(GiftArrayList[i]);
                            PlayerPrefs.SetInt("ANDROIDGift2", 1);
                        }
                    }
                }
                else if (item.transform.FindChild("icon").GetComponent<UISprite>().spriteName == "box3")
                {
                    // Box3 also records ANDROIDGift3Get, which GiftInit checks alongside the level
                    // rule so box3 stays hidden after it is bought.
                    PlayerPrefs.SetInt("ANDROIDGift3Get", 1);
                    for (int i = 0; i < GiftArrayList.Count; i++)
                    {
                        GiftInfo g = (GiftInfo)GiftArrayList[i];
                        if (g.g_name == "box3")
                        {
                            GiftArrayList.Remove(GiftArrayList[i]);
                            PlayerPrefs.SetInt("ANDROIDGift3", 1);
                        }
                    }
                }
                else if (item.transform.FindChild("icon").GetComponent<UISprite>().spriteName == "box4")
                {
                    for (int i = 0; i < GiftArrayList.Count; i++)
                    {
                        GiftInfo g = (GiftInfo)GiftArrayList[i];
                        if (g.g_name == "box4")
                        {
                            GiftArrayList.Remove(GiftArrayList[i]);
                            PlayerPrefs.SetInt("ANDROIDGift4", 1);
                        }
                    }
                }
            }
        }
        // GiftInit rebuilds the slots, MoveMoneyFrame puts the second sprite at x = 0, SetTrue and
        // SetBigFrameFalse unhide the strip, and Check re-centres it and refills the large frame.
        // Only after this is the balance credited.
        GiftInit();
        MoveMoneyFrame();
        SetTrue();
        SetBigFrameFalse();
        Check();
        // AllGetMoney, summed by OnClickBigMoneyFrame, is credited before it is zeroed below; if
        // no pack was selected there, it is 0 and AddMoney receives 0.
        Global.DataMgr.IM.AddMoney(AllGetMoney);
        int m = Global.DataMgr.IM.MoneyValue;
        haveMoney.text = m.ToString();
        AllGetMoney = 0;
        costLabel.text = "0";
        foreach (UISprite item in MoneyANDROIDArray)
        {
            item.transform.FindChild("yes").gameObject.SetActive(false);
        }

        BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.SetActive(false);

    }

    /// <summary>
    /// 购买失败
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="Count"></param>
    /// <param name="FailedType"></param>
    private void NOTOK(string ID, int Count, int FailedType)
    {
    }

    #region 方法
    /// <summary>
    /// Unit price of an item by the index read from its sprite name. Indices 2 to 9 each have a
    /// price; anything else, including 0 from an unparsed name, costs 0. The same prices appear in
    /// CountTotalItemCost, ChangeItemBigFrame and EnsureBugItem, so all four must be changed
    /// together.
    /// </summary>
    private int CheckGoodsPerCost(int state)
    {
        switch (state)
        {
            case 2:

                return 208;

            case 3:

                return 148;
            case 4:

                return 108;

            case 5:

                return 88;

            case 6:

                return 66;

            case 7:

                return 588;

            case 8:

                return 308;

            case 9:

                return 268;

            default:

                return 0;

        }
    }

    /// <summary>
    /// Price of a recharge pack by its icon sprite name. An unknown name prices at 0, which then
    /// adds nothing to costLabel in OnClickBigMoneyFrame.
    /// </summary>
    private int CheckMoneyPerCostRMB(string name)
    {
        switch (name)
        {
            case "rmb1":

                return 3;

            case "rmb2":

                return 6;
            case "rmb3":

                return 10;

            case "rmb4":

                return 20;
            case "box1":

                return 1;

            case "box2":

                return 5;

            case "box3":

                return 10;

            case "box4":

                return 18;

            default:

                return 0;
        }
    }

    /// <summary>
    /// Recomputes the basket total from every item sprite's num label, not only the marked ones.
    /// The digit at name position 5 gives the index, which selects NumArray[index - 2] and
    /// multiplies it by the matching price. For example, 2 of index 3 and 1 of index 7 give 2 × 148
    /// + 1 × 588 = 884.
    /// </summary>
    private void CountTotalItemCost()
    {
        int[] NumArray = new int[8];

        int[] CostArray = new int[8];

        foreach (UISprite sp in GoodsArray)
        {
            string stri = sp.name.Substring(5, 1);
            int i = int.Parse(stri);
            switch (i)
            {
                case 2:

                    NumArray[0] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);

                    break;

                case 3:

                    NumArray[1] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);

                    break;
                case 4:

                    NumArray[2] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);

                    break;

                case 5:

                    NumArray[3] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);

                    break;
                case 6:

                    NumArray[4] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);

                    break;
                case 7:

                    NumArray[5] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);

                    break;
                case 8:

                    NumArray[6] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);

                    break;
                case 9:

                    NumArray[7] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);

                    break;
            }
        }

        // Same order as NumArray: position k holds the price of index k + 2.
        CostArray[0] = 208;

        CostArray[1] = 148;

        CostArray[2] = 108;

        CostArray[3] = 88;

        CostArray[4] = 66;

        CostArray[5] = 588;

        CostArray[6] = 308;

        CostArray[7] = 268;

        int totalCost = 0;
        for (int i = 0; i <= 7; i++)
        {

            int num = NumArray[i] * CostArray[i];
            totalCost += num;
        }
        costLabel.text = totalCost.ToString();
    }

    /// <summary>
    /// Adds one to the centred item, using the large frame's count as the source. The result is
    /// copied to the hidden centred sprite, and both are marked yes so that EnsureBugItem and
    /// AddPlayerItemNum pick the item up. Setting isAdd tells the release handler that an add has
    /// happened.
    /// </summary>
    private void AddNum()
    {
        Global.audioMgr.PlayAudio("btn", true);
        isAdd = true;
        string num = BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text;
        int currNum = int.Parse(num);
        currNum++;
        BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = currNum.ToString();

        foreach (UISprite item in GoodsArray)
        {
            if (!item.gameObject.activeSelf)
            {
                item.transform.FindChild("yes").gameObject.SetActive(true);
                item.transform.FindChild("num").GetComponent<UILabel>().text = currNum.ToString();
            }
        }
        BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(true);

        CountTotalItemCost();
    }

    /// <summary>
    /// Subtracts one and clamps at 0. The count goes back onto the centred sprite, and reaching 0
    /// unmarks both that sprite and the large frame so a zero quantity is not bought. Above 0, an
    /// existing mark is kept.
    /// </summary>
    private void ReduceNum()
    {
        Global.audioMgr.PlayAudio("btn", true);
        isReduce = true;
        string num = BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text;
        int currNum = int.Parse(num);
        currNum--;
        if (currNum < 0)
        {
            currNum = 0;
        }
        BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = currNum.ToString();


        foreach (UISprite item in GoodsArray)
        {
            if (!item.gameObject.activeSelf)
            {

                item.transform.FindChild("num").GetComponent<UILabel>().text = currNum.ToString();
            }
        }
        if (currNum == 0)
        {
            BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(false);
            foreach (UISprite item in GoodsArray)
            {
                if (!item.gameObject.activeSelf)
                {
                    item.transform.FindChild("yes").gameObject.SetActive(false);
                }
            }
        }


        CountTotalItemCost();
    }

    /// <summary>
    /// Adds each marked item's quantity to the inventory. Indices 2 to 9 map to the type passed as
    /// AddItme's second argument, which does not follow index order: 2→1, 3→0, 4→6, 5→3, 6→2, 7→7,
    /// 8→4, 9→5.
    /// </summary>
    private void AddPlayerItemNum()
    {
        int[] NumArray = new int[8];

        foreach (UISprite sp in GoodsArray)
        {
            if (sp.transform.FindChild("yes").gameObject.activeSelf)
            {
                string stri= sp.name.Substring(5, 1);
                int i = int.Parse(stri);
                switch (i)
                {
                    case 2:

                        NumArray[0] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);
                        Global.DataMgr.IM.AddItme(NumArray[0], 1);
                        break;

                    case 3:

                        NumArray[1] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);
                        Global.DataMgr.IM.AddItme(NumArray[1], 0);
                        break;

                    case 4:

                        NumArray[2] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);
                        Global.DataMgr.IM.AddItme(NumArray[2], 6);
                        break;

                    case 5:

                        NumArray[3] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);
                        Global.DataMgr.IM.AddItme(NumArray[3], 3);
                        break;



                    case 6:

                        NumArray[4] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);
                        Global.DataMgr.IM.AddItme(NumArray[4], 2);
                        break;

                    case 7:

                        NumArray[5] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);
                        Global.DataMgr.IM.AddItme(NumArray[5], 7);
                        break;
                    
                    case 8:

                        NumArray[6] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);
                        Global.DataMgr.IM.AddItme(NumArray[6], 4);
                        break;

                    case 9:

                        NumArray[7] = int.Parse(sp.transform.FindChild("num").GetComponent<UILabel>().text);
                        Global.DataMgr.IM.AddItme(NumArray[7], 5);
                        break;
                }
            }
        }


    }

    /// <summary>
    /// Reactivates every sprite of the current tab, undoing the hiding Check uses to mark the
    /// centred one. Unlike SetTrue(UISprite), it switches whole GameObjects rather than icon
    /// children.
    /// </summary>
    private void SetTrue()
    {
        if (isGoodsOpen)
        {
            foreach (UISprite item in GoodsArray)
            {

                item.gameObject.SetActive(true);

            }
        }
        else
        {
            foreach (UISprite item in MoneyANDROIDArray)
            {

                item.gameObject.SetActive(true);

            }
        }
    }

    /// <summary>
    /// Hides the current tab's large frame. Together with SetTrue, it turns the strip back into a
    /// plain row before it moves or before Check picks a new centre.
    /// </summary>
    void SetBigFrameFalse()
    {
        if (isGoodsOpen)
        {
            BigGoodsFrame.gameObject.SetActive(false);
        }
        else
        {
            BigMoneyANDROIDFrame.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called every 0.02 s by InvokeRepeating while a move button is held, so 50 ticks is about one
    /// second.
    /// </summary>
    void PressTimer()
    {
        CountTime++;
    }

    /// <summary>
    /// Writes the icon sprite and info text into the current tab's large frame and the unit price
    /// into perCost. num is written only on the Android frame, because the item frame's count comes
    /// from Check.
    /// </summary>
    void Change(string name, string cost, string info, string num = "0")
    {
        if (isGoodsOpen)
        {
            BigGoodsFrame.transform.FindChild("icon").GetComponent<UISprite>().spriteName = name;
            BigGoodsFrame.transform.FindChild("info").GetComponent<UILabel>().text = info;
        }
        else
        {
            BigMoneyANDROIDFrame.transform.FindChild("icon").GetComponent<UISprite>().spriteName = name;
            BigMoneyANDROIDFrame.transform.FindChild("info").GetComponent<UILabel>().text = info;
            BigMoneyANDROIDFrame.transform.FindChild("num").GetComponent<UILabel>().text = num;
        }
        perCost.text = cost;
    }

    /// <summary>
    /// Fills the item large frame for indices 2 to 9; any other index leaves both the frame and
    /// perCost unchanged.
    /// </summary>
    private void ChangeItemBigFrame(int state)
    {
        switch (state)
        {
            case 2:

                Change("goods6", 208.ToString(), CConstString.Shop_MoneyInfo);

                break;

            case 3:

                Change("goods4", 148.ToString(), CConstString.Shop_BoxInfo);

                break;
            case 4:

                Change("goods7", 108.ToString(), CConstString.Shop_MakeupInfo);

                break;

            case 5:

                Change("goods2", 88.ToString(), CConstString.Shop_SnailInfo);

                break;
            case 6:

                Change("goods1", 66.ToString(), CConstString.Shop_BoneInfo);

                break;
            case 7:

                Change("goods3", 588.ToString(), CConstString.Shop_MedicineInfo);

                break;
            case 8:

                Change("goods5", 308.ToString(), CConstString.Shop_FlowerInfo);

                break;

            case 9:

                Change("goods8", 268.ToString(), CConstString.Shop_NeedleInfo);

                break;
        }
    }

    /// <summary>
    /// Fills the Android large frame by icon name with its price and pack amount; box3 takes
    /// Shop_GiftInfo4 and box4 takes Shop_GiftInfo3.
    /// </summary>
    private void ChangeMoneyBigFrame(string name)
    {
        switch (name)
        {
            case "rmb1":

                Change("rmb1", 3.ToString(), CConstString.Shop_RMBInfo1, 300.ToString());

                break;

            case "rmb2":

                Change("rmb2", 6.ToString(), CConstString.Shop_RMBInfo2, 648.ToString());

                break;
            case "rmb3":

                Change("rmb3", 10.ToString(), CConstString.Shop_RMBInfo3, 1098.ToString());

                break;

            case "rmb4":

                Change("rmb4", 20.ToString(), CConstString.Shop_RMBInfo4, 2228.ToString());

                break;
            case "box1":

                Change("box1", 1.ToString(), CConstString.Shop_GiftInfo1, 999.ToString());

                break;

            case "box2":

                Change("box2", 5.ToString(), CConstString.Shop_GiftInfo2, 2999.ToString());

                break;
            case "box3":

                Change("box3", 10.ToString(), CConstString.Shop_GiftInfo4, 3990.ToString());

                break;
            case "box4":

                Change("box4", 18.ToString(), CConstString.Shop_GiftInfo3, 6666.ToString());

                break;
        }
    }

    /// <summary>
    /// Finds the first sprite of the current tab whose x lies within ±110 of the centre and copies
    /// its yes state to the large frame, plus its count on the item tab. It then hides that sprite,
    /// fills the frame and shifts the whole strip by -x so the sprite sits at exactly 0. One sprite
    /// is handled per call, and nothing changes if none is in the band. For example, a sprite at x
    /// = 40 after a hold moves every sprite 40 to the left.
    /// </summary>
    private void Check()
    {
        if (isGoodsOpen)
        {
            foreach (var item in GoodsArray)
            {
                float dis = item.transform.localPosition.x;
                if (dis >= -110f && dis <= 110f)
                {
                    if (item.transform.FindChild("yes").gameObject.activeSelf)
                    {
                        BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(true);
                    }
                    else
                    {
                        BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(false);
                    }
                    // Parsing and reprinting the count normalises the text and throws if the label
                    // does not hold an integer.
                    string num = int.Parse(item.transform.FindChild("num").GetComponent<UILabel>().text).ToString();
                    BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = num;
                    // Hiding the centred sprite is how the rest of the class finds the selection,
                    // since later loops test !activeSelf.
                    item.gameObject.SetActive(false);
                    int index = 0;
                    if (item.name.Length == 6)
                    {
                        string str = item.name.Substring(5, 1);
                        index = int.Parse(str);
                    }
                    else if (item.name.Length == 7)
                    {
                        string str = item.name.Substring(5, 2);
                        index = int.Parse(str);
                    }
                    ChangeItemBigFrame(index);

                    foreach (UISprite sp in GoodsArray)
                    {

                        sp.transform.localPosition += new Vector3(-dis, 0f, 0f);

                    }
                    // The frame always reopens on its icon side with the symbol set to icon1.
                    BigGoodsFrame.transform.FindChild("info").gameObject.SetActive(false);
                    BigGoodsFrame.transform.FindChild("icon").gameObject.SetActive(true);
                    BigGoodsFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon1";
                    BigGoodsFrame.gameObject.SetActive(true);
                    return;
                }
            }
        }
        else
        {
            foreach (var item in MoneyANDROIDArray)
            {
                float dis = item.transform.localPosition.x;
                // Same band test on the Android strip; the pack amount comes from
                // ChangeMoneyBigFrame rather than from the sprite's num label.
                if (dis >= -110f && dis <= 110f)
                {
                    if (item.transform.FindChild("yes").gameObject.activeSelf)
                    {
                        BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.SetActive(true);
                    }
                    else
                    {
                        BigMoneyANDROIDFrame.transform.FindChild("yes").gameObject.SetActive(false);
                    }
                    item.gameObject.SetActive(false);
                    string name = item.transform.FindChild("icon").GetComponent<UISprite>().spriteName;
                    ChangeMoneyBigFrame(name);

                    item.gameObject.SetActive(false);
                    foreach (UISprite sp in MoneyANDROIDArray)
                    {
                        sp.transform.localPosition += new Vector3(-dis, 0f, 0f);
                    }
                    BigMoneyANDROIDFrame.transform.FindChild("info").gameObject.SetActive(false);
                    BigMoneyANDROIDFrame.transform.FindChild("icon").gameObject.SetActive(true);
                    BigMoneyANDROIDFrame.transform.FindChild("symbol").GetComponent<UISprite>().spriteName = "icon1";
                    BigMoneyANDROIDFrame.gameObject.SetActive(true);
                    return;
                }
            }
        }



    }

    /// <summary>
    /// Buys one unit of the product when its ID is in StoreManager's list and returns true;
    /// otherwise it buys nothing and returns false.
    /// </summary>
    bool CheckClientProductsIsExist(string name)
    {
        for (int i = 0; i < StoreMgr.GetProductsList().Count; i++)
        {
            if (StoreMgr.GetProductsList()[i].ID == name)
            {
                StoreMgr.BuyProduct(name, 1);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Shifts the Android strip so that its second sprite sits at x = 0. For example, if that
    /// sprite is at 440, every sprite moves 440 to the left.
    /// </summary>
    private void MoveMoneyFrame()
    {
        float temp = MoneyANDROIDArray[1].transform.localPosition.x;
        foreach (UISprite sp in MoneyANDROIDArray)
        {
            sp.transform.localPosition -= new Vector3(temp, 0f, 0f);
        }
    }

    /// <summary>
    /// Tap step to the right on the item tab. Under 50 ticks, the strip moves 220 to the left
    /// unless GoodsFrame2 would pass pos, in which case Check only re-centres. A hold of 50 ticks
    /// or more changes nothing here, because Update has already moved the strip.
    /// </summary>
    private void ClickMove(float pos)
    {
        if (CountTime < 50)
        {
            if (GoodsFrame2.transform.localPosition.x - 5f < pos)
            {
                Check();
                return;
            }
            else
            {
                foreach (UISprite item in GoodsArray)
                {
                    item.transform.localPosition += new Vector3(-220f, 0f, 0f);
                }
               
            }
        }
    }

    /// <summary>
    /// Held scrolling on the item tab at 5 units per frame once CountTime reaches 50. Left stops
    /// before GoodsFrame2 passes 0, and right stops before it passes pos.
    /// </summary>
    private void PressMove(float pos)
    {
        if (isLeft && CountTime >= 50)
        {
            if (GoodsFrame2.transform.localPosition.x + 5f > 0f)
            {
                return;
            }
            foreach (UISprite item in GoodsArray)
            {
                item.transform.localPosition += new Vector3(5f, 0f, 0f);
            }
       
        }
        else if (isRight && CountTime >= 50)
        {
            if (GoodsFrame2.transform.localPosition.x - 5f < pos)
            {
                return;
            }
            foreach (UISprite item in GoodsArray)
            {

                item.transform.localPosition += new Vector3(-5f, 0f, 0f);
            }
        }
    }

    /// <summary>
    /// Shows a slot's icon and hides its locked Label; the slot's own GameObject stays as it was.
    /// </summary>
    private void SetTrue(UISprite sp)
    {
        sp.transform.FindChild("icon").gameObject.SetActive(true);
        sp.transform.FindChild("Label").gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides a slot's icon and shows its locked Label, leaving the slot's GameObject active.
    /// </summary>
    private void SetFalse(UISprite sp)
    {
        sp.transform.FindChild("icon").gameObject.SetActive(false);
        sp.transform.FindChild("Label").gameObject.SetActive(true);
    }
    #endregion

    #region 弹出窗口返回的方法
    /// <summary>
    /// Named as the confirm callback of OnDeal's not-enough-money dialog; it opens the recharge
    /// tab.
    /// </summary>
    void GoRMB()
    {
        OnMoney();
    }

    /// <summary>
    /// Named as the confirm callback of the tip in VitaulMoneyInit; its body is empty.
    /// </summary>
    void yes()
    {
    }

    #endregion

    #region 成交的实时逻辑
    /// <summary>
    /// Completes an item purchase. Each marked item is first reported to TalkingDataManager with
    /// its count, count × unit price, and the scene name plus a suffix; 3 of goods2, for example,
    /// report 264. Then AddPlayerItemNum adds the items and DelMoney takes the costLabel total.
    /// Marks, counts and costLabel are cleared only after that, because both steps read them.
    /// </summary>
    void EnsureBugItem()
    {
        foreach (UISprite item in GoodsArray)
        {
            if (item.transform.FindChild("yes").gameObject.activeSelf)
            {
                string name = item.transform.FindChild("icon").GetComponent<UISprite>().spriteName;
                string num = item.transform.FindChild("num").GetComponent<UILabel>().text;
                int numInt = int.Parse(num);
                switch (name)
                {
                    case "goods1":
                        TalkingDataManager.MoneyBuyItme("骨头", numInt, numInt * 66, Global.SceneMgr.SceneNameNow + "关");
                        break;
                    case "goods2":
                        TalkingDataManager.MoneyBuyItme("图钉", numInt, numInt * 88, Global.SceneMgr.SceneNameNow + "关");
                        break;
                    case "goods3":
                        TalkingDataManager.MoneyBuyItme("无敌药水", numInt, numInt * 588, Global.SceneMgr.SceneNameNow + "关");
                        break;
                    case "goods4":
                        TalkingDataManager.MoneyBuyItme("箱子", numInt, numInt * 148, Global.SceneMgr.SceneNameNow + "关");
                        break;
                    case "goods5":
                        TalkingDataManager.MoneyBuyItme("花", numInt, numInt * 308, Global.SceneMgr.SceneNameNow + "关");
                        break;
                    case "goods6":
                        TalkingDataManager.MoneyBuyItme("钱", numInt, numInt * 208, Global.SceneMgr.SceneNameNow + "关");
                        break;
                    case "goods7":
                        TalkingDataManager.MoneyBuyItme("伪装", numInt, numInt * 108, Global.SceneMgr.SceneNameNow + "关");
                        break;
                    case "goods8":
                        TalkingDataManager.MoneyBuyItme("毒针", numInt, numInt * 268, Global.SceneMgr.SceneNameNow + "关");
                        break;
                }

            }
        }
        // Must run before the marks and num labels are reset below, since it reads both to decide
        // what to add.
        AddPlayerItemNum();
        // Reads costLabel before it is zeroed on the next lines.
        Global.DataMgr.IM.DelMoney(int.Parse(costLabel.text));
        haveMoney.text = Global.DataMgr.IM.MoneyValue.ToString();
        costLabel.text = "0";
        foreach (UISprite item in GoodsArray)
        {
            item.transform.FindChild("yes").gameObject.SetActive(false);
        }
        foreach (UISprite item in GoodsArray)
        {
            item.transform.FindChild("num").GetComponent<UILabel>().text = "0";
        }
        BigGoodsFrame.transform.FindChild("yes").gameObject.SetActive(false);
        BigGoodsFrame.transform.FindChild("num").GetComponent<UILabel>().text = "0";
        // SaveItem persists the new inventory, and Check then refreshes the large frame with the
        // cleared count.
        Global.CRole.SaveItem();
        Check();
    }
    #endregion

    /// <summary>
    /// 增加钱的时候显示钱数
    /// </summary>
    public void AddShowMoney()
    {
        // For callers that change the balance while this form is open; it refreshes the label from
        // the current money value.
        haveMoney.text = Global.DataMgr.IM.MoneyValue.ToString();
    }

    #region 新手引导方法
    public void OnClickDialogReturn(byte id)
    {
        // Newcomer guide steps. Each ShowDialog call passes the id of another case in this switch,
        // giving the order 1, 2, 3, 8, 4, 5, 6, 7. Each step builds CarveInfo highlight regions
        // around guide objects. Steps that drive the shop themselves clear isGuide around their
        // calls, because the normal handlers ignore input while it is set.
        switch (id)
        {
            case 1:
                isGuide = true;
                // The form collider is switched on for the whole guide and switched off again only
                // in step 7.
                formCollider.enabled = true;
                OnClickDialogReturn(2);
                break;
            case 2:
                List<CarveInfo> lis = new List<CarveInfo>();
                CarveInfo info = new CarveInfo();
                info.carveType = CarveFigureType.Rectangle;
                info.widthOrRadius = 240;
                info.height = 62;
                info.position = ownMoney.transform.position;
                info.id = 22;
                lis.Add(info);
                Global.NewbinGuideMgr.dialog.isTexture2 = true;
                Global.NewbinGuideMgr.ShowDialog(gameObject, "一分钱没有怎么行，这些钱拿去，快去买个道具吧!", 3, DialogType.LeftUp, true, true, lis);
                // Highlights the balance area with a 240 × 62 rectangle, then enlarges dialog
                // collider 2.
                Global.NewbinGuideMgr.dialog.collider2D[2].size = new Vector2(850, 500);
                break;
            case 3:
                List<CarveInfo> lis2 = new List<CarveInfo>();
                CarveInfo info2 = new CarveInfo();
                info2.carveType = CarveFigureType.Circle;
                info2.widthOrRadius = 40;
                info2.height = 40;
                info2.position = GuideNext.transform.position;
                info2.id = 5;
                lis2.Add(info2);
                Global.NewbinGuideMgr.dialog.isTexture2 = true;
                Global.NewbinGuideMgr.ShowDialog(gameObject, "切换到新工具看看吧", 8, DialogType.MiddleDown, true, true, lis2);
                break;
            case 4:
                Global.NewbinGuideMgr.dialog.collider2D[5].size = new Vector2(820, 480);
                Global.NewbinGuideMgr.dialog.collider2D[5].transform.localPosition = new Vector3(0, 0, -0.3f);
                // Closes the pointing hand, opens the centred item's info side through
                // OnClicGoodsBall, then points at the add button and the info area.
                Global.NewbinGuideMgr.dialog.handsClick.Close();
                isGuide = false;
                OnClicGoodsBall();
                isGuide = true;
                List<CarveInfo> lis3 = new List<CarveInfo>();
                CarveInfo info3 = new CarveInfo();
                info3.carveType = CarveFigureType.Circle;
                info3.widthOrRadius = 30;
                info3.height = 30;
                info3.position = buyAdd.transform.position;
                info3.id = 6;
                lis3.Add(info3);
                info3 = new CarveInfo();
                info3.carveType = CarveFigureType.Rectangle;
                info3.widthOrRadius = 210;
                info3.height = 160;
                info3.position = goodInfo2.transform.position;
                lis3.Add(info3);
                Global.NewbinGuideMgr.dialog.isTexture2 = true;
                Global.NewbinGuideMgr.ShowDialog(gameObject, "购买一个吧。", 5, DialogType.MiddleDown, true, true, lis3);
                break;
            case 5:
                Global.NewbinGuideMgr.dialog.collider2D[0].size = new Vector2(820, 480);
                Global.NewbinGuideMgr.dialog.collider2D[0].transform.localPosition = new Vector3(0, 0, -0.3f);
                Global.NewbinGuideMgr.dialog.handsClick.Close();
                isGuide = false;
                // A click followed by an immediate release of add gives exactly one AddNum, so the
                // basket holds one unit before the deal button is highlighted.
                OnClickAddBtn();
                OnReleasedAddBtn();
                isGuide = true;
                List<CarveInfo> lis4 = new List<CarveInfo>();
                CarveInfo info4 = new CarveInfo();
                info4.carveType = CarveFigureType.Rectangle;
                info4.widthOrRadius = 150;
                info4.height = 50;
                info4.position = btnOK.transform.position;
                info4.id = 5;
                lis4.Add(info4);
                info4 = new CarveInfo();
                info4.carveType = CarveFigureType.Rectangle;
                info4.widthOrRadius = 450;
                info4.height = 60;
                info4.position = goodBuy.transform.position;
                lis4.Add(info4);
                Global.NewbinGuideMgr.dialog.isTexture2 = true;
                Global.NewbinGuideMgr.ShowDialog(gameObject, "手指点击成交按钮。", 6, DialogType.LeftUp, true, true, lis4);
                // Lets step 6 buy without the confirmation dialog.
                isGuideBuy = true;
                break;
            case 6:
                Global.NewbinGuideMgr.dialog.collider2D[2].size = new Vector2(820, 480);
                Global.NewbinGuideMgr.dialog.collider2D[2].transform.localPosition = new Vector3(0, 0, -0.3f);
                Global.NewbinGuideMgr.dialog.handsClick.Close();
                // OnDeal still checks the balance and a zero total before it buys.
                OnDeal();
                isGuideBuy = false;
                Global.NewbinGuideMgr.dialog.isTexture2 = true;
                Global.NewbinGuideMgr.ShowDialog(gameObject, "现在道具到手了咱们回去吧!以后在闯关前先准备好道具!", 7, DialogType.LeftUp, true, true, null);
                break;
            case 7:
                // Ends the guide, closes the shop and opens the goods form with 2-1.
                formCollider.enabled = false;
                isGuide = false;
                Global.ShopFormMgr.CloseForm();
                Global.GoodsFormMgr.OpenForm("2-1", true);
                break;
            case 8:
                // A simulated tap of the right button. CountTime is reset to 0 on press and stays
                // there, so the release takes the one-slot step path through ClickMove.
                OnClickRightBtn();
                OnReleaseRightBtn();
                List<CarveInfo> lis5 = new List<CarveInfo>();
                CarveInfo info5 = new CarveInfo();
                info5.carveType = CarveFigureType.Circle;
                info5.widthOrRadius = 30;
                info5.height = 30;
                info5.position = goodInfo.transform.position;
                info5.id = 5;
                lis5.Add(info5);
                info5 = new CarveInfo();
                info5.carveType = CarveFigureType.Rectangle;
                info5.widthOrRadius = 210;
                info5.height = 160;
                info5.position = goodInfo2.transform.position;
                lis5.Add(info5);
                Global.NewbinGuideMgr.dialog.isTexture2 = true;
                Global.NewbinGuideMgr.ShowDialog(gameObject, "看看它是干什么的吧！", 4, DialogType.MiddleDown, true, true, lis5);
                break;
        }
    }
    #endregion

    /// <summary>
    /// 礼包信息
    /// </summary>
    public class GiftInfo
    {
        /// <summary>
        /// g_name becomes the slot's icon sprite name (box1 to box4), which OK and OnDeal compare,
        /// and g_num is the amount written to the slot's num label. Every call in GiftInit passes
        /// string.Empty for g_info.
        /// </summary>
        public string g_name;
        public string g_info;
        public int g_num;

        public GiftInfo(string name, string info, int num)
        {
            g_name = name;
            g_info = info;
            g_num = num;
        }
    }
}
