using System.IO.Compression;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine;

public class ShopTests
{
    // a save with this much gold (HNNSavedData3.xml as DataManager writes it: IMSaveData marshaled, zlib, bytes
    // 0-1 and 2-3 swapped) and MaxLevelPass
    internal static void Prepare(string dir, int gold, int maxLevelPass = 0)
    {
        IMSaveData im = new IMSaveData();
        im.AddMoney(gold);
        // The bytes are the struct exactly as marshaled, so Saved can read gold and item counts
        // back at fixed offsets.
        byte[] raw = new byte[Marshal.SizeOf(im)];
        IntPtr p = Marshal.AllocHGlobal(raw.Length);
        Marshal.StructureToPtr(im, p, false);
        Marshal.Copy(p, raw, 0, raw.Length);
        Marshal.FreeHGlobal(p);
        MemoryStream z = new MemoryStream();
        // The zlib stream must be closed before ToArray, or its trailer is missing. ToArray still
        // works on the closed MemoryStream.
        using (ZLibStream s = new ZLibStream(z, CompressionLevel.Fastest)) s.Write(raw);
        // Swapping the two byte pairs undoes itself, so Saved uses the same Swap to read the file
        // back.
        File.WriteAllBytes(Path.Combine(dir, "HNNSavedData3.xml"), Swap(z.ToArray()));
        PastComic(dir, maxLevelPass);
    }

    // gold and the counts of items 0-7 in the save
    internal static int[] Saved(string dir)
    {
        MemoryStream raw = new MemoryStream();
        using (ZLibStream s = new ZLibStream(new MemoryStream(Swap(File.ReadAllBytes(Path.Combine(dir, "HNNSavedData3.xml")))), CompressionMode.Decompress))
            s.CopyTo(raw);
        byte[] b = raw.ToArray();
        int[] v = new int[9];
        v[0] = BitConverter.ToInt32(b, 0);
        // Gold is the int at byte 0. Items 0 to 7 are ints at bytes 20, 24, up to 48, read in the
        // host's byte order.
        for (int i = 0; i < 8; i++) v[i + 1] = BitConverter.ToInt32(b, 20 + 4 * i);
        return v;
    }

    /// <summary>
    /// This needs at least 4 bytes. It changes `d` in place and returns the same array.
    /// </summary>
    static byte[] Swap(byte[] d)
    {
        (d[0], d[1], d[2], d[3]) = (d[2], d[3], d[0], d[1]);
        return d;
    }

    const string Open = "call StartForm OnShop";
    const string Add1 = "call ShopForm OnClickAddBtn\ncall ShopForm OnReleasedAddBtn";

    [Fact]
    public void BuyingTwoItemsTakesTheGoldAndBothAreKeptAfterARestart()
    {
        using GameRun game = new GameRun();
        Prepare(game.DataDir, 1000);
        // Two presses give 2 x 208 = 416, and 1000 - 416 leaves 584.
        string text = game.Play("wait 1", Open, Add1, Add1, "show ShopForm/Cost", "call ShopForm OnDeal", "show TipsForm",
            "call TipsForm OnClickOK", "show ShopForm/HaveMoney", "quit");
        Assert.Contains("Cost label=\"416\"", text);
        Assert.Contains("购买需花费416金币,是否确定？", text);
        Assert.Contains("TalkingData: MoneyBuyItme 钱 2 416", text);
        Assert.Contains("HaveMoney label=\"584\"", text);
        // Both items went to item 1, the second count in the array.
        Assert.Equal(new[] { 584, 0, 2, 0, 0, 0, 0, 0, 0 }, Saved(game.DataDir));

        string again = game.Play("wait 1", Open, "show ShopForm/HaveMoney", "quit");
        Assert.Contains("HaveMoney label=\"584\"", again);
        Assert.Equal(new[] { 584, 0, 2, 0, 0, 0, 0, 0, 0 }, Saved(game.DataDir));
    }

    [Fact]
    public void ACancelledDealBuysNothingAndTooLittleGoldLeadsToTheGoldTab()
    {
        using GameRun game = new GameRun();
        // MaxLevelPass 8 makes level 9 the current one. One box is 148, which is affordable but
        // cancelled. The count stays at one, so the second Add1 asks for 296, more than the 200 in
        // hand.
        Prepare(game.DataDir, 200, 8);
        // level 9 opens the box (148) right of the money (reached by holding the right button); one box: cancel;
        // two boxes: too little gold -> gold tab
        string text = game.Play("wait 1", Open, "call ShopForm OnClickRightBtn", "wait 1.6", "call ShopForm OnReleaseRightBtn",
            "show ShopForm/GoodsPanel/BigGoodsFrame", Add1, "call ShopForm OnDeal", "show TipsForm", "call TipsForm OnClickNo", "show ShopForm/HaveMoney", Add1, "call ShopForm OnDeal", "show TipsForm",
            "call TipsForm OnClickOK", "show ShopForm", "quit");
        Assert.Contains("icon sprite=goods4", text);
        Assert.Contains("购买需花费148金币,是否确定？", text);
        Assert.Contains("HaveMoney label=\"200\"", text);
        Assert.Contains("金币不足，去兑换金币吧！", text);
        // The commands are echoed with "> ", so this takes only what the last show of ShopForm
        // printed.
        string tab = text.Substring(text.LastIndexOf("> show ShopForm"));
        Assert.Contains("MoneyPanel", tab);
        Assert.DoesNotContain("GoodsPanel", tab);
        Assert.DoesNotContain("MoneyBuyItme", text);
        Assert.Equal(new[] { 200, 0, 0, 0, 0, 0, 0, 0, 0 }, Saved(game.DataDir));
    }

    [Fact]
    public void TheGoldTabListsTheCarriersProductsAndAnUnpaidAnswerAddsNoGold()
    {
        using GameRun game = new GameRun();
        Prepare(game.DataDir, 50);
        string text = game.Play("wait 1", Open, "call ShopForm OnMoney", "show ShopForm/MoneyPanel", "call ShopForm OnClickBigMoneyFrame",
            "show ShopForm/Cost", "call ShopForm OnDeal", "wait 1", "show ShopForm/HaveMoney", "quit");
        // a new save: first-purchase, quick-hands and quick-eyes packs; the level-clear pack not yet
        Assert.Contains("icon sprite=box1", text);
        Assert.Contains("icon sprite=box4", text);
        Assert.DoesNotContain("icon sprite=box3", text);
        // The price of 3 is CNY, not gold.
        Assert.Contains("Cost label=\"3\"", text);
        Assert.Contains("TalkingData: PayRequest", text);
        Assert.Contains("300金币 3 CNY 300 移动MM", text);
        Assert.DoesNotContain("PaySuccess", text);
        Assert.Contains("HaveMoney label=\"50\"", text);
        // Without a paid answer from the billing, the gold stays at the 50 in the save.
        Assert.Equal(50, Saved(game.DataDir)[0]);
    }
}

// The only in-process runs of the game (only the test's own call may make the billing stand-in answer paid): they run
// alone, after the parallel tests, each with its own data folder, and drop the statics that earlier runs left.
[CollectionDefinition("ShopInProcess", DisableParallelization = true)]
public class ShopInProcess
{
}

[Collection("ShopInProcess")]
public class ShopPaidTests
{
    // the start in-process on a save with no gold and `maxLevelPass`: `play` runs after the boot
    static void InProcess(int maxLevelPass, Action<Host, StringWriter> play)
    {
        // Each run gets a fresh temp folder with its own save, which is deleted even if the run
        // fails.
        string dir = Directory.CreateTempSubdirectory("thief-shop").FullName;
        ShopTests.Prepare(dir, 0, maxLevelPass);
        try
        {
            InDataDir(dir, () =>
            {
                Player.Reset();
                PlayerPrefs.Reload();
                // The forms reach the managers through these statics, so values left by an earlier
                // run would carry into this one.
                foreach (FieldInfo f in typeof(Global).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                    f.SetValue(null, null);                      // the managers and buy callbacks of an earlier in-process run
                StoreManager.BuySuccess = null;
                StoreManager.BuyFailed = null;
                StringWriter output = new StringWriter();
                Host host = new Host(output);
                host.Boot();
                host.Run("wait 1");
                play(host, output);
                // Errors the game logged fail the test even when every assertion above has passed.
                Assert.Empty(Player.Errors);
            });
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    // the gold tab, `right` frames to the right, shown and bought; the billing answers paid only when `paid`
    static void Buy(Host host, int right, bool paid)
    {
        host.Run("call StartForm OnShop");
        host.Run("call ShopForm OnMoney");
        for (int i = 0; i < right; i++)
        {
            host.Run("call ShopForm OnClickRightBtn");
            host.Run("call ShopForm OnReleaseRightBtn");
        }
        host.Run("show ShopForm/MoneyPanel/BigMoneyFrame");
        host.Run("call ShopForm OnClickBigMoneyFrame");
        // This is set just before the deal, so only this deal's answer is paid or unpaid.
        AndroidJavaObject.NextBuyPaid = paid;
        host.Run("call ShopForm OnDeal");
        host.Run("wait 1");
    }

    [Fact]
    public void APaidAnswerCreditsTheGoldAndMarksTheGiftPackBought()
    {
        InProcess(0, (host, output) =>
        {
            Buy(host, 4, true);                                  // the first-purchase pack (999 gold)
            // Text before the mark comes from Buy's show; text after it shows the shop once the
            // pack has been bought.
            int mark = output.ToString().Length;
            host.Run("show ShopForm");
            string text = output.ToString();
            Assert.Contains("icon sprite=box1", text.Substring(0, mark));
            Assert.Equal(999, Global.DataMgr.IM.MoneyValue);
            Assert.Equal(1, PlayerPrefs.GetInt("ANDROIDGift1"));
            string shown = text.Substring(mark);
            Assert.Contains("HaveMoney label=\"999\"", shown);
            Assert.DoesNotContain("box1", shown);
            Assert.Contains("gift1 sprite=frame", shown);
        });
    }

    [Fact]
    public void ABoughtLevelClearPackIsNoLongerOfferedButAnUnpaidAttemptLeavesIt()
    {
        InProcess(16, (host, output) =>
        {
            Buy(host, 6, false);                                 // the level-clear pack (from level 16 on)
            host.Run("call ShopForm OnClose");
            // Zero moves to the right still lands on box3, so this second attempt buys the same
            // pack.
            Buy(host, 0, true);                                  // the carousel stays where it was
            // box3 was shown in both Buys, so it is still offered after the unpaid attempt.
            Assert.Equal(2, output.ToString().Split("icon sprite=box3").Length - 1);    // still offered after the unpaid try
            host.Run("call ShopForm OnClose");
            host.Run("call StartForm OnShop");
            host.Run("call ShopForm OnMoney");
            int mark = output.ToString().Length;
            host.Run("show ShopForm/MoneyPanel");
            Assert.Contains("box4", output.ToString().Substring(mark));
            Assert.DoesNotContain("box3", output.ToString().Substring(mark));
        });
    }
}
