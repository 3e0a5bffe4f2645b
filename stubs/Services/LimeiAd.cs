// Stand-in for the Limei ad bridge (a MonoBehaviour on the main camera): no ads here,
// RequestInterstitial shows nothing and ExchangeGoldFormLimei grants no gold.
using UnityEngine;

public class LimeiAd : MonoBehaviour
{
    public void RequestInterstitial()
    {
    }

    public void ExchangeGoldFormLimei()
    {
    }
}
