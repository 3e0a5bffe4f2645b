/*
 * Opens the goods form asynchronously. It stores the level name and guide flag for the load
 * callback, which runs Init and, the first time level "2-1" opens outside guide mode, starts the
 * tool-choice tutorial if the guide manager allows it.
 */
using UnityEngine;

public class GoodsFormManager
{

		public GoodsForm goodForm;

		/// <summary>
		/// Set true on open. GoodsForm sets it false when the level is started.
		/// </summary>
		public bool isOpenGoodsForm;

		string Pass = string.Empty;

		bool IsGuide;

		/// <summary>
		/// 加载窗体
		/// </summary>
		public void OpenForm (string pass, bool isGuide = false)
		{
				Pass = pass;
				IsGuide = isGuide;
				DownLoadCallback callback = new DownLoadCallback (GoodsFormCallBack);
				Global.UIMgr.OpenPanelView ("GoodsForm", callback, false);
				isOpenGoodsForm = true;
		}

		/// <summary>
		/// Keeps the "2-1" tutorial check to once per manager instance.
		/// </summary>
		bool isFirst = false;

		private void GoodsFormCallBack (GameObject obj)
		{
				if (Global.UIMgr.Forms.ContainsKey ("GoodsForm")) {
						goodForm = Global.UIMgr.Forms ["GoodsForm"].gameObject.GetComponent<GoodsForm> ();
				}
				if (goodForm == null) {
						return;
				}
				goodForm.Init (Pass, IsGuide);

				if (Pass == "2-1" && !IsGuide && !isFirst) {
						isFirst = true;
						if (Global.NewbinGuideMgr.CheckGuide (2, Pass)) goodForm.ChooseToolsGuide ();
				}
		}

		/// <summary>
		///  关闭窗体
		/// </summary>
		public void CloseForm ()
		{
				Global.UIMgr.ClosePanelView ("GoodsForm", false);
		}
}
