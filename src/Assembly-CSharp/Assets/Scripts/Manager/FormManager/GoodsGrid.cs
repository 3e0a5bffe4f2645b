/*
 * One chosen-goods slot. Pressing a filled slot empties it, shows its source tool again and asks
 * the row to compact.
 */
using UnityEngine;

public class GoodsGrid : MonoBehaviour
{
		public GoodsType goodtype;
		public UISprite icon;
		public UILabel label;
		public ToolsGrid tg;
		public GoodsFormGoods gfg;
		public bool isFull;
	
		// Use this for initialization
		public void Init ()
		{
				Reset ();
		}
	
	
		void OnPress (bool isDown)
		{
				if (isDown) {
						Global.audioMgr.PlayAudio ("choosegoods", true, false);
						if (isFull) {
								isFull = false;
								goodtype = GoodsType.none;
								icon.spriteName = string.Empty;
								label.text = string.Empty;
								tg.show ();
				
								gfg.Rank ();
						}
				}
		}

		/// <summary>
		/// Unlike the press path, Reset also drops the link to the tool.
		/// </summary>
		public void Reset ()
		{
				goodtype = GoodsType.none;
				icon.spriteName = string.Empty;
				label.text = string.Empty;
				tg = null;
				isFull = false;
		}
}
