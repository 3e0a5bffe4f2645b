/*
 * Holds the type, icon and label of the fixed item slot.
 */
using UnityEngine;

public class FixGrid : MonoBehaviour {
    public GoodsType goodtype;
    public UISprite icon;
    public UILabel label;

}
