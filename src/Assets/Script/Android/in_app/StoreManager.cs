/*
 * Android in-app store component. When it is enabled, it asks the current Android activity to
 * initialise, accepts a billing channel name as a string, and builds the product list for that
 * channel. A purchase goes to the activity by product ID; its outcome arrives as a result code
 * string through AndroidBuyResult, which raises the static BuySuccess or BuyFailed delegate. Only
 * one purchase can be pending at a time, held in m_IsWait and m_CurBuyProduct between the two
 * calls.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class StoreManager : MonoBehaviour
{
    /// <summary>
    /// -1 until a valid channel name is accepted, then 100; IsInit and the guard in
    /// JavaCallAndriodInit test these exact values.
    /// </summary>
    private int m_InitSetp = -1;
    private List<Product> m_Products;
    private string[] m_ProductIDs = new string[9] { "HNN_648J", "HNN_1318J", "HNN_1998J", "HNN_3398J", "HNN_7688J", "HNN_14688J", "HNN_LB1", "HNN_LB2", "HNN_LB3" };
    public static BuySuccessNotfie BuySuccess;
    public static BuyFailedNotife BuyFailed;
    public static StoremanagerInitFinish InitFinish;
    private bool m_IsWait;
    public static string m_Channel = "N/A";
    private Texture2D m_StoreWait;
    private float m_StoreWaitSize = -1f;
    private float m_WaitAngle;
    private BuyProductInfo m_CurBuyProduct;
    private DateTime StartCheckTime = new DateTime(2015, 1, 9);
    private AndroidJavaClass m_unityPlayer;
    private AndroidJavaObject m_curActivity;

    private void OnEnable()
    {
        m_unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        m_curActivity = m_unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        if (m_curActivity == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        // Initialisation is requested only while no channel has been accepted, so enabling the
        // component again after setup does not ask again.
        if (m_InitSetp == -1)
        {
            m_curActivity.Call("UnitCallInit");
        }
    }

    /// <summary>
    /// Only the first valid channel name is accepted. A repeat, null, "N/A" or an unknown name is
    /// logged and ignored, and an unknown name leaves m_InitSetp at -1, so a later valid name still
    /// works. For example, "欢乐沃" maps to HappyWo, which AndroidProductInfo treats as its default
    /// case, giving product IDs "1" to "8".
    /// </summary>
    private void JavaCallAndriodInit(string Channle)
    {
        if (m_InitSetp != -1 || Channle == null || Channle.Equals("N/A"))
        {
            Debug.LogError("初始化调用错误:" + Channle);
            return;
        }
        EImsi sim = EImsi.None;
        switch (Channle)
        {
            case "联通沃":
                sim = EImsi.ChianUni;
                break;
            case "移动MM":
                sim = EImsi.ChinaMobileMM;
                break;
            case "电信":
                sim = EImsi.Telecom;
                break;
            case "移动基地":
                sim = EImsi.ChinaMobile;
                break;
            case "欢乐沃":
                sim = EImsi.HappyWo;
                break;
            default:
                Debug.LogError("初始化调用错误:" + Channle);
                return;
        }
        m_Channel = Channle;
        // Errors from starting analytics are swallowed, so they cannot stop the store from
        // initialising.
        try
        {
            TalkingDataManager.AndroidStar();
        }
        catch
        {
        }
        m_InitSetp = 100;
        m_Products = new List<Product>(8);
        AndroidProductInfo.InitProductList(ref m_Products, sim);
    }

    private void OnDisable()
    {
    }

    public bool IsInit()
    {
        return m_InitSetp == 100;
    }

    public bool IsCanPay()
    {
        bool Can = false;
        return Can && !m_IsWait;
    }

    /// <summary>
    /// Nothing is initialised here; the current step is reported to InitFinish, so listeners
    /// receive -1 before a channel is accepted and 100 after.
    /// </summary>
    public void Init(string[] IDlist = null)
    {
        if (InitFinish != null)
            InitFinish(m_InitSetp);
    }

    public List<Product> GetProductsList()
    {
        return m_Products;
    }

    /// <summary>
    /// Returns -1 for an unknown ID or before initialisation; otherwise it returns the parsed Price
    /// text, so "18" gives 18.
    /// </summary>
    public float GetPriceByID(string ID)
    {
        Product P = GetProductByID(ID);
        if (P == null)
            return -1;
        return Convert.ToSingle(P.Price);
    }

    public Product GetProductByID(string ID)
    {
        // Returns null until initialised; otherwise returns the first product whose ID compares
        // equal.
        if (!IsInit() || m_Products == null || m_Products.Count < 1)
            return null;
        for (int i = 0; i < m_Products.Count; ++i)
            if (m_Products[i].ID.CompareTo(ID) == 0)
                return m_Products[i];
        return null;
    }

    public void BuyProduct(string ID, int Count)
    {
        // While a purchase is still waiting for its result, a new request is dropped, not queued.
        if (m_IsWait)
            return;
        if (m_curActivity == null)
        {
            Debug.LogError("获得不到JAVA对象");
            return;
        }
        m_curActivity.Call("BuyProduct", ID);
        // The transaction ID joins the device ID, a random number from 0 to 999998 and the current
        // millisecond: device D, 42 and 7 give "D427". The recorded count is always 1.
        m_CurBuyProduct = new BuyProductInfo(GetProductByID(ID), 1, TalkingDataGA.GetDeviceId() + UnityEngine.Random.Range(0, 999999).ToString() + DateTime.Now.Millisecond.ToString());
        TalkingDataManager.PayRequest(m_CurBuyProduct.transactionIdentifier, m_CurBuyProduct.ProductInfo.Name, m_CurBuyProduct.ProductInfo.Price_float, m_CurBuyProduct.ProductInfo.CurrencyCode, m_CurBuyProduct.ProductInfo.VitaulMoney, m_Channel);
        // Set last, so AndroidBuyResult accepts exactly one result for this purchase.
        m_IsWait = true;
    }

    public void AndroidBuyResult(string Result)
    {
        // A result that arrives with no pending purchase is logged and ignored.
        if (m_CurBuyProduct == null || !m_IsWait)
        {
            Debug.LogError("错误返回，不存在购买等待");
            return;
        }
        switch (Result)
        {
            // Code 1 means success; 2, 3 and any other code report failure, with the parsed code
            // as the reason.
            case "1":
                BuySuccess(m_CurBuyProduct.ProductInfo.ID, m_CurBuyProduct.Count);
                TalkingDataManager.PaySuccess(m_CurBuyProduct.transactionIdentifier);
                break;
            case "2":
                BuyFailed(m_CurBuyProduct.ProductInfo.ID, m_CurBuyProduct.Count, Convert.ToInt32(Result));
                break;
            case "3":
                BuyFailed(m_CurBuyProduct.ProductInfo.ID, m_CurBuyProduct.Count, Convert.ToInt32(Result));
                break;
            default:
                BuyFailed(m_CurBuyProduct.ProductInfo.ID, m_CurBuyProduct.Count, Convert.ToInt32(Result));
                Debug.LogError("错误的返回结果");
                break;
        }
        // Clearing both fields ends the pending purchase, so BuyProduct accepts the next one.
        m_CurBuyProduct = null;
        m_IsWait = false;
    }
}
