/*
 * Manages the row of chosen-goods slots. It fills the first empty slot from a tools grid and
 * compacts the row so filled slots stay at the front. Slots are found each time with
 * GetComponentsInChildren, so their order is the child hierarchy order.
 */
using UnityEngine;

public class GoodsFormGoods : MonoBehaviour
{
	
		// Use this for initialization
		public void Init ()
		{
				GoodsGrid[] gs = this.GetComponentsInChildren<GoodsGrid> ();
				foreach (GoodsGrid g in gs) {
						g.Init ();
				}
		}

		/// <summary>
		/// Copies the tool's type, label and icon into the first empty slot, links it back to the
		/// tool and hides the tool. If all slots are full, nothing happens.
		/// </summary>
		private void ChooseAndChange (ToolsGrid tg)
		{
				GoodsGrid[] gs = this.GetComponentsInChildren<GoodsGrid> ();
				foreach (GoodsGrid g in gs) {
						if (!g.isFull) {
								g.goodtype = tg.goodtype;
								g.label.text = tg.label.text;
								g.icon.spriteName = tg.icon.spriteName;
								g.isFull = true;
								g.tg = tg;
								tg.hide ();
								break;
						}
				}
		
		}

		/// <summary>
		/// Each empty slot takes the nearest filled slot after it, which is then reset. Example:
		/// [A, _, B, C] becomes [A, B, _, C] at i=1, then [A, B, C, _] at i=2.
		/// </summary>
		public void Rank ()
		{
				GoodsGrid[] gs = this.GetComponentsInChildren<GoodsGrid> ();
				for (int i = 0; i < gs.Length; i++) {
						if (!gs [i].isFull) {
								GoodsGrid currGG = gs [i];
								for (int j = i + 1; j < gs.Length; j++) {
										if (gs [j].isFull) {
												currGG.goodtype = gs [j].goodtype;
												currGG.label.text = gs [j].label.text;
												currGG.icon.spriteName = gs [j].icon.spriteName;
												currGG.isFull = true;
												currGG.tg = gs [j].tg;
												gs [j].Reset ();
												break;
										}
								}
			
						}
				}
		}
}
