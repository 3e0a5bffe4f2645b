/*
 * Pairs a purchased Product with a count and the transaction ID used to report that purchase.
 */
using UnityEngine;

public class BuyProductInfo
{
    public Product ProductInfo;
    public int Count;
    public string transactionIdentifier;

    public BuyProductInfo(Product P, int C, string TID)
    {
        ProductInfo = P;
        Count = C;
        transactionIdentifier = TID;
    }
}
