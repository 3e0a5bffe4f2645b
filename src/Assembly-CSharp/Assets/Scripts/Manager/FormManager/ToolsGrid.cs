/*
 * Shows how many of one item type the player owns. A press hands the cell to GoodsFormGoods
 * through ChooseAndChange. hide and show mark the item as in or out of the toolbox. Init must run
 * before presses, since OnPress parses the label text.
 */
using UnityEngine;

/// <summary>
/// 物品界面中玩家拥有的道具格子,点击后放入工具箱(GoodsGrid)
/// </summary>
public class ToolsGrid : MonoBehaviour
{
		public GoodsType goodtype;
		public UISprite icon;
		public UILabel label;
		public GoodsFormGoods gfg;
		private bool isHide;
	
		//显示拥有的道具数量
		public void Init ()
		{
				label.text = Global.DataMgr.IM.ItmeValue [(int)goodtype].ToString ();
				show ();
		}
	
		public void OnPress (bool isDown)
		{
				// Presses are ignored while the item is in the toolbox or when the count is zero.
				if (isDown && !isHide && int.Parse (label.text) > 0) {
						Global.audioMgr.PlayAudio ("choosegoods", true, false);
						gfg.SendMessage ("ChooseAndChange", this);
				}
		}
	
		//已放入工具箱
		public void hide ()
		{
				isHide = true;
				icon.gameObject.SetActive (false);
				label.gameObject.SetActive (false);
		}
	
		//从工具箱中取出
		public void show ()
		{
				isHide = false;
				icon.gameObject.SetActive (true);
				label.gameObject.SetActive (true);
		}
}
