/// <summary>
/// Plain data record for one purchasable item. The constructor sets every string field to empty and
/// every number to zero, and Num keeps its default of zero, so a new Product has no null string
/// fields.
/// </summary>
public class Product
{
    public string ID;
    public string Name;
    public string Description;
    public string Price;
    public double Price_float;
    public string CurrencySymbol;
    public string CurrencyCode;
    public string CountryCode;
    public double VitaulMoney;
    public int Type;
    public int Num;

    public Product()
    {
        ID = string.Empty;
        Name = string.Empty;
        Description = string.Empty;
        Price = string.Empty;
        Price_float = 0;
        CurrencySymbol = string.Empty;
        CurrencyCode = string.Empty;
        CountryCode = string.Empty;
        VitaulMoney = 0;
        Type = 0;
    }
}
