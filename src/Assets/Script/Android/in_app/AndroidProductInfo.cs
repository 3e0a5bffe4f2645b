/*
 * Fills a product list with eight fixed in-game purchases priced in yuan, giving each a store ID
 * that depends on the billing channel passed as sim. The channel changes only the ID; name,
 * description, price, coin amount, Type and Num are the same on every channel. Entries are
 * appended in Num order 1 to 8, so on a list that starts empty, index i holds Num i+1.
 */
using System.Collections.Generic;

public class AndroidProductInfo
{
    /// <summary>
    /// ProductList is passed by ref so that a null list can be replaced by a new one the caller
    /// sees; an existing list is not cleared, so a second call on it adds all eight products again.
    /// </summary>
    public static void InitProductList(ref List<Product> ProductList, EImsi sim)
    {
        if (ProductList == null)
            ProductList = new List<Product>(8);

        Product TempProduct = new Product();
        // ChianUni and ChinaMobile share the three-digit IDs, Telecom and ChinaMobileMM each have
        // their own codes, and every other value, such as None or HappyWo, falls to the default
        // and gets the plain numbers "1" to "8".
        switch (sim)
        {
            case EImsi.ChianUni: TempProduct.ID = "001"; break;
            case EImsi.ChinaMobile: TempProduct.ID = "001"; break;
            case EImsi.Telecom: TempProduct.ID = "5071579"; break;
            case EImsi.ChinaMobileMM: TempProduct.ID = "30000866254006"; break;
            default: TempProduct.ID = "1"; break;
        }
        // Country, currency code and symbol are the same for every entry: China, yuan and the ¥
        // sign.
        TempProduct.CountryCode = "CN";
        TempProduct.CurrencyCode = "CNY";
        TempProduct.CurrencySymbol = "¥";
        // Price holds the amount as text and Price_float holds the same amount as a number;
        // StoreManager.GetPriceByID parses the text, so both must change together when a price
        // changes.
        TempProduct.Description = "获得999金币，一次性礼包，购买后即消失";
        TempProduct.Name = "首充礼包";
        TempProduct.Price = "1";
        TempProduct.Price_float = 1;
        // VitaulMoney is the coin amount that the name and description promise, here 999 coins for
        // a price of 1.
        TempProduct.VitaulMoney = 999;
        // Type 2 marks the four one-time gift packs whose descriptions say they disappear after
        // purchase; Type 1 marks the four plain coin packs further down.
        TempProduct.Type = 2;
        TempProduct.Num = 1;
        ProductList.Add(TempProduct);

        TempProduct = new Product();
        switch (sim)
        {
            case EImsi.ChianUni: TempProduct.ID = "002"; break;
            case EImsi.ChinaMobile: TempProduct.ID = "002"; break;
            case EImsi.Telecom: TempProduct.ID = "5071580"; break;
            case EImsi.ChinaMobileMM: TempProduct.ID = "30000866254007"; break;
            default: TempProduct.ID = "2"; break;
        }
        TempProduct.CountryCode = "CN";
        TempProduct.CurrencyCode = "CNY";
        TempProduct.CurrencySymbol = "¥";
        TempProduct.Description = "获得2999金币，一次性礼包，购买后即消失";
        TempProduct.Name = "快手大礼包";
        TempProduct.Price = "5";
        TempProduct.Price_float = 5;
        TempProduct.VitaulMoney = 2999;
        TempProduct.Type = 2;
        TempProduct.Num = 2;
        ProductList.Add(TempProduct);

        TempProduct = new Product();
        switch (sim)
        {
            case EImsi.ChianUni: TempProduct.ID = "003"; break;
            case EImsi.ChinaMobile: TempProduct.ID = "003"; break;
            case EImsi.Telecom: TempProduct.ID = "5071581"; break;
            case EImsi.ChinaMobileMM: TempProduct.ID = "30000866254008"; break;
            default: TempProduct.ID = "3"; break;
        }
        TempProduct.CountryCode = "CN";
        TempProduct.CurrencyCode = "CNY";
        TempProduct.CurrencySymbol = "¥";
        TempProduct.Description = "获得6666金币，一次性礼包，购买后即消失";
        TempProduct.Name = "快眼大礼包";
        TempProduct.Price = "18";
        TempProduct.Price_float = 18;
        TempProduct.VitaulMoney = 6666;
        TempProduct.Type = 2;
        TempProduct.Num = 3;
        ProductList.Add(TempProduct);

        TempProduct = new Product();
        switch (sim)
        {
            case EImsi.ChianUni: TempProduct.ID = "004"; break;
            case EImsi.ChinaMobile: TempProduct.ID = "004"; break;
            case EImsi.Telecom: TempProduct.ID = "5071582"; break;
            case EImsi.ChinaMobileMM: TempProduct.ID = "30000866254009"; break;
            default: TempProduct.ID = "4"; break;
        }
        TempProduct.CountryCode = "CN";
        TempProduct.CurrencyCode = "CNY";
        TempProduct.CurrencySymbol = "¥";
        // The list always includes this pack, even though its description says it appears only
        // after stage 16 is opened.
        TempProduct.Description = "获得3990金币，一次性礼包，购买后即消失（关卡16关开启后出现）";
        TempProduct.Name = "通关大礼包";
        TempProduct.Price = "10";
        TempProduct.Price_float = 10;
        TempProduct.VitaulMoney = 3990;
        TempProduct.Type = 2;
        TempProduct.Num = 4;
        ProductList.Add(TempProduct);

        TempProduct = new Product();
        switch (sim)
        {
            case EImsi.ChianUni: TempProduct.ID = "005"; break;
            case EImsi.ChinaMobile: TempProduct.ID = "005"; break;
            case EImsi.Telecom: TempProduct.ID = "5071583"; break;
            // The ChinaMobileMM codes do not follow list order: the gift packs end in 006 to 009
            // and the coin packs end in 001 to 004.
            case EImsi.ChinaMobileMM: TempProduct.ID = "30000866254001"; break;
            default: TempProduct.ID = "5"; break;
        }
        TempProduct.CountryCode = "CN";
        TempProduct.CurrencyCode = "CNY";
        TempProduct.CurrencySymbol = "¥";
        TempProduct.Description = "获得300金币";
        TempProduct.Name = "300金币";
        TempProduct.Price = "3";
        TempProduct.Price_float = 3;
        TempProduct.VitaulMoney = 300;
        // From here on Type is 1: plain coin purchases whose descriptions carry no one-time
        // wording.
        TempProduct.Type = 1;
        TempProduct.Num = 5;
        ProductList.Add(TempProduct);

        TempProduct = new Product();
        switch (sim)
        {
            case EImsi.ChianUni: TempProduct.ID = "006"; break;
            case EImsi.ChinaMobile: TempProduct.ID = "006"; break;
            case EImsi.Telecom: TempProduct.ID = "5071584"; break;
            case EImsi.ChinaMobileMM: TempProduct.ID = "30000866254002"; break;
            default: TempProduct.ID = "6"; break;
        }
        TempProduct.CountryCode = "CN";
        TempProduct.CurrencyCode = "CNY";
        TempProduct.CurrencySymbol = "¥";
        TempProduct.Description = "获得648金币";
        TempProduct.Name = "648金币";
        TempProduct.Price = "6";
        TempProduct.Price_float = 6;
        TempProduct.VitaulMoney = 648;
        TempProduct.Type = 1;
        TempProduct.Num = 6;
        ProductList.Add(TempProduct);

        TempProduct = new Product();
        switch (sim)
        {
            case EImsi.ChianUni: TempProduct.ID = "007"; break;
            case EImsi.ChinaMobile: TempProduct.ID = "007"; break;
            case EImsi.Telecom: TempProduct.ID = "5071585"; break;
            case EImsi.ChinaMobileMM: TempProduct.ID = "30000866254003"; break;
            default: TempProduct.ID = "7"; break;
        }
        TempProduct.CountryCode = "CN";
        TempProduct.CurrencyCode = "CNY";
        TempProduct.CurrencySymbol = "¥";
        TempProduct.Description = "获得1098金币";
        TempProduct.Name = "1098金币";
        // Two products cost 10, this coin pack and the stage pack above with 3990 coins, so price
        // alone does not identify a product.
        TempProduct.Price = "10";
        TempProduct.Price_float = 10;
        TempProduct.VitaulMoney = 1098;
        TempProduct.Type = 1;
        TempProduct.Num = 7;
        ProductList.Add(TempProduct);

        TempProduct = new Product();
        switch (sim)
        {
            case EImsi.ChianUni: TempProduct.ID = "008"; break;
            case EImsi.ChinaMobile: TempProduct.ID = "008"; break;
            case EImsi.Telecom: TempProduct.ID = "5071586"; break;
            case EImsi.ChinaMobileMM: TempProduct.ID = "30000866254004"; break;
            default: TempProduct.ID = "8"; break;
        }
        TempProduct.CountryCode = "CN";
        TempProduct.CurrencyCode = "CNY";
        TempProduct.CurrencySymbol = "¥";
        TempProduct.Description = "获得2228金币";
        TempProduct.Name = "2228金币";
        TempProduct.Price = "20";
        TempProduct.Price_float = 20;
        TempProduct.VitaulMoney = 2228;
        TempProduct.Type = 1;
        TempProduct.Num = 8;
        ProductList.Add(TempProduct);
    }
}
