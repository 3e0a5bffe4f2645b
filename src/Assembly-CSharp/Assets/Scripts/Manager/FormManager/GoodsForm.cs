/*
 * Runs the pre-level tool screen. Init unlocks tool slots by the player's highest cleared level,
 * shows the level's fixed bonus item and initialises the chosen-goods row and every tools grid.
 * OnClickDialogReturn is a step-numbered newbie tutorial. Each step highlights one widget and
 * passes the next step number to the guide dialog, ending in OnStart, which opens the main form.
 * The JianTou methods run looping arrow tweens by having each tween name its partner as the finish
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodsForm : MonoBehaviour
{
		public GameObject[] child;
		public FixGrid fixGrid;
		public GoodsGrid[] goodGrid;
		public GameObject[] ItemArray;

		public UISprite FixItemSprite;
		public UILabel FixItemNum;
		public BoxCollider2D formCollider;
		public GameObject spriteBox;
		public GameObject spNone;
		public GameObject spBegin;
		public GameObject jiantou1;
		public GameObject jiantou2;
		public GameObject OkOrNo;
		public GameObject boxArea;
		public GameObject OwnArea;
		public GameObject ToolsCount;
		public GameObject Go;
		public UITexture spBg;
		public ToolsGrid toolsGrid;

		/// <summary>
		/// Set only by the last tutorial step, then passed to the main form by OnStart.
		/// </summary>
		[HideInInspector]
		public bool isGuideBox;

		/// <summary>
		/// Set when the tutorial sends the player to the shop.
		/// </summary>
		[HideInInspector]
		public bool isOpenShop;

		public TweenPosition tpJiantou1;
		public TweenPosition tpJiantou2;

	void SetTrue(GameObject obj)
	{
		obj.SetActive (true);
	}
		void SetFalse (GameObject obj)
		{
				obj.SetActive (false);
		}

		/// <summary>
		/// ItemArray must hold at least eight entries. Slot 0 is always on. passNum is the next
		/// level to play, for example MaxLevelPass 15 gives passNum 16, which turns on slots 1 to
		/// 3. From 26 upward all eight are on.
		/// </summary>
		public void Init (string pass,bool isGuide)
		{
			//初始化固定道具位
			SetTrue(ItemArray[0]);
			SetFalse(ItemArray[1]);
			SetFalse(ItemArray[2]);
			SetFalse(ItemArray[3]);
			SetFalse(ItemArray[4]);
			SetFalse(ItemArray[5]);
			SetFalse(ItemArray[6]);
			SetFalse(ItemArray[7]);

			int passNum=Global.CRole.MaxLevelPass+1;
			if(passNum>=2&&passNum<9)
			{
				SetTrue(ItemArray[1]);
			}
			else if(passNum>=9&&passNum<16)
			{
				SetTrue(ItemArray[1]);
				SetTrue(ItemArray[2]);
			}
			else if(passNum>=16&&passNum<18)
			{
				SetTrue(ItemArray[1]);
				SetTrue(ItemArray[2]);
				SetTrue(ItemArray[3]);
			}
			else if(passNum>=18&&passNum<21)
			{
				SetTrue(ItemArray[1]);
				SetTrue(ItemArray[2]);
				SetTrue(ItemArray[3]);
				SetTrue(ItemArray[4]);
			}
			else if(passNum>=21&&passNum<24)
			{
				SetTrue(ItemArray[1]);
				SetTrue(ItemArray[2]);
				SetTrue(ItemArray[3]);
				SetTrue(ItemArray[4]);
				SetTrue(ItemArray[5]);
			}
			else if(passNum>=24&&passNum<26)
			{
				SetTrue(ItemArray[1]);
				SetTrue(ItemArray[2]);
				SetTrue(ItemArray[3]);
				SetTrue(ItemArray[4]);
				SetTrue(ItemArray[5]);
				SetTrue(ItemArray[6]);
			}
			else if(passNum>=26)
			{
				SetTrue(ItemArray[1]);
				SetTrue(ItemArray[2]);
				SetTrue(ItemArray[3]);
				SetTrue(ItemArray[4]);
				SetTrue(ItemArray[5]);
				SetTrue(ItemArray[6]);
				SetTrue(ItemArray[7]);
			}

			


			//title初始化
			if (pass == "0-1") {
					fixGrid.label.text = "1";
					fixGrid.goodtype = GoodsType.money;
					fixGrid.icon.spriteName = "money";
					Global.MainFormMgr.OpenForm (true, this.gameObject,false);
					Global.GoodsFormMgr.isOpenGoodsForm = false;
					return;
			}
			//levelpass
			ushort levelpass = 0;
			// Reads the chapter number before the dash: "3-2" gives 3 and "12-4" gives 12. Any
			// other length leaves 0.
			if (pass.Length == 3) {
					levelpass = (ushort)int.Parse (pass.Substring (0, 1) [0].ToString ());
			} else if (pass.Length == 4) {
					levelpass = (ushort)int.Parse ((pass [0].ToString () + pass [1].ToString ()));
			}
			RItemData ri = Global.ReadFormDataMgr.GetItemDataByLevelID (levelpass);
			//改变icon图标
			switch (ri.ItemId) {
					case 1:
						FixItemSprite.spriteName = "box";
					break;
					case 2:
						FixItemSprite.spriteName = "money";
					break;
					case 3:
						FixItemSprite.spriteName = "snail";
					break;
					case 4:
						FixItemSprite.spriteName = "bone";
					break;
					case 5:
						FixItemSprite.spriteName = "flower";
					break;
					case 6:
						FixItemSprite.spriteName = "needle";
					break;
			}
			//改变数量
			FixItemNum.text=ri.ItemNum.ToString ();		

			base.GetComponentInChildren<GoodsFormGoods>().Init ();

			ToolsGrid[] tgs = base.GetComponentsInChildren<ToolsGrid> ();
			foreach(ToolsGrid tg in tgs)
			{
				tg.Init ();
			}
			// Guided entry skips the first three tutorial steps and starts at step 4, the
			// drag-into-box prompt.
			if(isGuide)
			{
				OnClickDialogReturn(4);
			}
		}
	
		/// <summary>
		/// Clears the open flag before handing off to the main form, together with whether the
		/// tutorial was finished here.
		/// </summary>
		void OnStart ()
		{
				Global.GoodsFormMgr.isOpenGoodsForm = false;
				Global.MainFormMgr.OpenForm (true, this.gameObject,isGuideBox);
		}

		//道具班选择引导
		public void ChooseToolsGuide()
		{
			Global.EasyTouchFormMgr.CloseForm();
			List<CarveInfo> list = new List<CarveInfo>();
			CarveInfo info = new CarveInfo();
			info.carveType = CarveFigureType.Circle;
			info.widthOrRadius = 43;
			info.position = spriteBox.transform.position;
            info.id = 22;
			list.Add(info);
			Global.NewbinGuideMgr.ShowDialog(this.gameObject,"箭头指向的道具，就是目前我们已经研究成功的！",1,DialogType.LeftUp,false,true,list);
		}

		/// <summary>
		/// Each case shows one prompt and passes id + 1 as ShowDialog's third argument (case 4
		/// passes 5, skipping nothing). Step 3 switches to a tips form whose first button names
		/// GotoShop. Step 8 ends the tutorial by starting the level.
		/// </summary>
		public void OnClickDialogReturn(byte id)
		{
			switch(id)
			{
				case 1:
					List<CarveInfo> list1 = new List<CarveInfo>();
					CarveInfo info1 = new CarveInfo();
					info1.carveType = CarveFigureType.Circle;
					info1.widthOrRadius = 20;
					info1.position = ToolsCount.transform.position;
                    info1.id = 22;
					list1.Add(info1);
					Global.NewbinGuideMgr.ShowDialog(this.gameObject,"这里的数字代表你现在拥有此道具的数量！",2,DialogType.LeftUp,false,true,list1);
				break;
				case 2:
					spBg.gameObject.SetActive(false);
					List<CarveInfo> list2 = new List<CarveInfo>();
					CarveInfo info2 = new CarveInfo();
					info2.carveType = CarveFigureType.Circle;
					info2.widthOrRadius = 45;
					info2.position = spriteBox.transform.position;
					info2.id = 4;
					list2.Add(info2);
					Global.NewbinGuideMgr.ShowDialog(this.gameObject,"一个都没有的话可无法应对以后的危机，试着点击一下道具。",3,DialogType.LeftUp,true,true,list2);
					break;
				case 3:
					Global.NewbinGuideMgr.dialog.handsClick.Close();
					Global.TipsFormMgr.OpenForm(gameObject,"您当前还没有此道具，去商城看看吧！",false,
						"去商城","GotoShop","取消","OnClickNo");
					break;
				case 4:
					formCollider.enabled=true;
					List<CarveInfo> list4 = new List<CarveInfo>();
					CarveInfo info4 = new CarveInfo();
					info4.carveType = CarveFigureType.Circle;
					info4.widthOrRadius = 45;
					info4.height=45;
					info4.position = spriteBox.transform.position;
					info4.id = 5;
					list4.Add(info4);
					Global.NewbinGuideMgr.ShowDialog(this.gameObject,"来试着把道具放入工具箱吧。",5,DialogType.LeftUp,true,true,list4);
					break;
				case 5:
					// Widens the guide dialog's third collider to 820x480 centred on the screen,
					// then simulates a press on the tools grid so the tool is put in the box for
					// the player.
					Global.NewbinGuideMgr.dialog.collider2D[2].size=new Vector2(820f,480f);
					Global.NewbinGuideMgr.dialog.collider2D[2].transform.localPosition=new Vector3(0f,0f,-0.3f);
					Global.NewbinGuideMgr.dialog.handsClick.Close();
					toolsGrid.OnPress(true);
					List<CarveInfo> list5 = new List<CarveInfo>();
					CarveInfo info5 = new CarveInfo();
					info5.carveType = CarveFigureType.Rectangle;
					info5.widthOrRadius = 70;
					info5.height=180;
					info5.position = OwnArea.transform.position;
					list5.Add(info5);
					Global.NewbinGuideMgr.ShowDialog(this.gameObject,"注意首个格子是送你的道具，自己的道具[fded3a]只能放在后面哦[-]。",6,DialogType.LeftUp,true,true,list5);
					break;
				case 6:
					List<CarveInfo> list6 = new List<CarveInfo>();
					CarveInfo info6 = new CarveInfo();
					info6.carveType = CarveFigureType.Circle;
					info6.widthOrRadius = 40;
					info6.position = boxArea.transform.position;
					list6.Add(info6);
					Global.NewbinGuideMgr.ShowDialog(this.gameObject,"想取消的时候，直接[fded3a]点击工具箱内图标[-]就可以了。",7,DialogType.LeftUp,true,true,list6);
					break;
				case 7:
					List<CarveInfo> list7 = new List<CarveInfo>();
					//雕刻框
					CarveInfo info7 = new CarveInfo();
					info7.carveType = CarveFigureType.Circle;
					info7.widthOrRadius = 75;
					info7.height=75;
					info7.position = Go.transform.position;
					info7.id = 5;
					list7.Add(info7);
					Global.NewbinGuideMgr.ShowDialog(this.gameObject,"点击GO就可以开始游戏了。",8,DialogType.LeftUp,true,true,list7);
				break;
				case 8:
					isGuideBox=true;
					OnStart ();
				break;
			}
		}

		//前往商店
		void GotoShop()
		{
			spBg.gameObject.SetActive(true);
			Global.NewbinGuideMgr.CloseDialog();
			formCollider.enabled=false;
			isOpenShop=true;
                Global.DataMgr.IM.AddMoney (300);
			if(PlayerPrefs.HasKey("Money"))
			{
				PlayerPrefs.SetInt("Money",Global.CRole.Money);
			}
			Global.GoodsFormMgr.CloseForm();
			Global.StartFormMgr.sf.OpenShop();
		}

		/// <summary>
		/// Showing starts the endless bob. Hiding starts a fresh tween and disables it at once,
		/// which ends the callback loop.
		/// </summary>
		public void JianTou1(bool isActivity)
		{
			jiantou1.SetActive(isActivity);
			if(isActivity)
			{
				JianTou01();
				return;
			}
			else
			{
				tpJiantou1 = UITweener.Begin<TweenPosition>(tpJiantou1.gameObject,0.8f);
				tpJiantou1.enabled=false;
			}
		}

		/// <summary>
		/// JianTou01 and JianTou02 call each other through callWhenFinished, moving the arrow down
		/// and up 20 units at x -225 every 0.7 seconds.
		/// </summary>
		void JianTou01()
		{
			tpJiantou1 = UITweener.Begin<TweenPosition>(tpJiantou1.gameObject,0.7f);
			tpJiantou1.from=new Vector3(-225f,-18f,0f);
			tpJiantou1.to=new Vector3(-225f,-38f,0f);
			tpJiantou1.callWhenFinished = "JianTou02";
			tpJiantou1.eventReceiver = this.gameObject;
			tpJiantou1.method=UITweener.Method.EaseInOut;
			tpJiantou1.duration=0.7f;
		}

		void JianTou02()
		{
			tpJiantou1 = UITweener.Begin<TweenPosition>(tpJiantou1.gameObject,0.7f);
			tpJiantou1.from=new Vector3(-225f,-38f,0f);
			tpJiantou1.to=new Vector3(-225f,-18f,0f);
			tpJiantou1.callWhenFinished = "JianTou01";
			tpJiantou1.eventReceiver = this.gameObject;
			tpJiantou1.method=UITweener.Method.EaseInOut;
			tpJiantou1.duration=0.7f;
		}

		public void JianTou2(bool isActivity)
		{
			jiantou2.SetActive(isActivity);
			if(isActivity)
			{
				JianTou03();
				return;
			}
			else
			{
				tpJiantou2 = UITweener.Begin<TweenPosition>(tpJiantou2.gameObject,0.7f);
				tpJiantou2.enabled=false;
			}
		}

		/// <summary>
		/// Same ping-pong as JianTou01/02, but horizontal, between x -113 and -133 at y -150.
		/// </summary>
		void JianTou03()
		{
			tpJiantou2 = UITweener.Begin<TweenPosition>(tpJiantou2.gameObject,0.7f);
			tpJiantou2.from=new Vector3(-113f,-150f,0f);
			tpJiantou2.to=new Vector3(-133f,-150f,0f);
			tpJiantou2.callWhenFinished = "JianTou04";
			tpJiantou2.eventReceiver = this.gameObject;
			tpJiantou2.method=UITweener.Method.EaseInOut;
			tpJiantou2.duration=0.7f;
		}
		
		void JianTou04()
		{
			tpJiantou2 = UITweener.Begin<TweenPosition>(tpJiantou2.gameObject,0.7f);
			tpJiantou2.from=new Vector3(-133f,-150f,0f);
			tpJiantou2.to=new Vector3(-113f,-150f,0f);
			tpJiantou2.callWhenFinished = "JianTou03";
			tpJiantou2.eventReceiver = this.gameObject;
			tpJiantou2.method=UITweener.Method.EaseInOut;
			tpJiantou2.duration=0.7f;
		}
}
