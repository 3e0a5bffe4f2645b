/*
 * Drives a help screen with a four-option menu and one sliding info frame that shows NPC cards,
 * item cards, a three-page comic or an auto-scrolling credits panel. Init must run first: it puts
 * the frames at their resting spots, clears the animation state and shows or locks each card from
 * Global.CRole.MaxLevelPass. A menu click starts a repeating slide of the menu frames to the left.
 * Update polls positions, stops that slide, starts the info frame's slide in and marks the info
 * view as showing. The return button reverses this, or closes the form when the menu is already
 * showing.
 */
using UnityEngine;

public class HelpForm : MonoBehaviour{
	
	//菜单
	public UISprite frame1,frame2,frame3,frame4;
	//存放三个图片的容器
	public GameObject ItemPanel,NpcPanel;
	public UISprite[] ItemSArray,NpcArray;
	//信息界面
	public UISprite infoframe,manhua;
	public UIButton upBtn,downBtn;
	public UISprite upBlack,downBlack;
	public UIPanel panelIntroduce;
	public UILabel ProductionInfo;
	/// <summary>
	/// Panel y recorded by the last auto-scroll step in Update; 0 means no step has been recorded
	/// since OnClickFrame4 reset it.
	/// </summary>
	private float oldy;
	/// <summary>
	/// Cleared once the intro panel is seen away from its last auto-scroll y, which stops the
	/// auto-scroll for good until OnClickFrame4 runs again.
	/// </summary>
	private bool isMove = true;
	private bool isNpcUI = true;//当前显示ui
	private byte UIState = 1;//ui状态 1菜单界面 2信息界面
	//动画状态
	private byte state;//总状态
	/// <summary>
	/// 1 while the menu frames slide out, 2 while the info frame slides in, 0 when done;
	/// InfoToMenuState uses the same steps in reverse.
	/// </summary>
	private byte MenuToInfoState;//从菜单到信息界面动画状态
	private byte InfoToMenuState;//退回菜单动画状态
	//未解锁的npc和道具显示的信息
	public UILabel[] NotUnlockNpcInfoArray,NotUnlockItemInfoArray;
	
	/// <summary>
	/// 初始化界面
	/// </summary>
	public void Init(){
		// Invoke and InvokeRepeating run on scaled time, so the slide animations would stall if
		// the time scale were left at 0.
		Time.timeScale = 1;
		//初始化菜单界面
		frame1.transform.localPosition = new Vector3(86,100,0);
		frame2.transform.localPosition = new Vector3(122,-10,0);
		frame3.transform.localPosition = new Vector3(123,-115,0);
		frame4.transform.localPosition = new Vector3(100,-230,0);
		//初始化信息界面
		infoframe.transform.localPosition = new Vector3(-800,0,0);
		//初始化动画状态
		state = 0;
		MenuToInfoState = 0;
		InfoToMenuState = 0;
		isNpcUI = true;
		UIState = 1;
		//初始化图片类型
		ItemInit();
		NpcInit();
	}
	
	//设置显示
	private void SetTrue(UISprite sp){
		// Each card must have children with these exact names; this shows the real picture, name
		// and info, and hides the locked placeholder.
		sp.transform.FindChild("npc").gameObject.SetActive(true);
		sp.transform.FindChild("name").gameObject.SetActive(true);
		sp.transform.FindChild("info").gameObject.SetActive(true);
		sp.transform.FindChild("Label").gameObject.SetActive(false);
		sp.transform.FindChild("text").gameObject.SetActive(false);
	}
	
	//设置未解锁显示
	private void SetFalse(UISprite sp){
		sp.transform.FindChild("npc").gameObject.SetActive(false);
		sp.transform.FindChild("name").gameObject.SetActive(false);
		sp.transform.FindChild("info").gameObject.SetActive(false);
		sp.transform.FindChild("Label").gameObject.SetActive(true);
		sp.transform.FindChild("text").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// npc图片内容初始化和设置解锁未解问问题
	/// </summary>
	private void NpcInit(){
		NpcArray[0].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Man;
		NpcArray[1].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Vidicon;
		NpcArray[2].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Scout;
		NpcArray[3].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Dog;
		NpcArray[4].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Woman;
		NpcArray[5].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.NPCInfo_Robot;
		
		NpcArray[0].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Man;
		NpcArray[1].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Vidicon;
		NpcArray[2].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Scout;
		NpcArray[3].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Dog;
		NpcArray[4].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Woman;
		NpcArray[5].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.NPCName_Robot;
		
		// Entry 0 is never locked. The others are locked first and then unlocked in tiers from
		// temp, e.g. MaxLevelPass 14 gives temp 15, which falls in 13 to 17 and unlocks entries 1
		// and 2; temp below 8 leaves only entry 0.
		SetFalse(NpcArray[1]);
		SetFalse(NpcArray[2]);
		SetFalse(NpcArray[3]);
		SetFalse(NpcArray[4]);
		SetFalse(NpcArray[5]);
		int temp = Global.CRole.MaxLevelPass + 1;
		if(temp>=8&&temp<13){//第4个搭档钻洞
			SetTrue(NpcArray[1]);
		}else if(temp>=13&&temp<18){//第5个搭档酋长
			SetTrue(NpcArray[1]);
			SetTrue(NpcArray[2]);
		}else if(temp>=18&&temp<22){//第6个搭档千里眼
			SetTrue(NpcArray[1]);
			SetTrue(NpcArray[2]);
			SetTrue(NpcArray[3]);
		}else if(temp>=22&&temp<28){//第7个搭档阿蓝
			SetTrue(NpcArray[1]);
			SetTrue(NpcArray[2]);
			SetTrue(NpcArray[3]);
			SetTrue(NpcArray[4]);
		}else if(temp>=28){//第8个搭档机器人
			SetTrue(NpcArray[1]);
			SetTrue(NpcArray[2]);
			SetTrue(NpcArray[3]);
			SetTrue(NpcArray[4]);
			SetTrue(NpcArray[5]);
		}
	}
	
	/// <summary>
	/// 道具图片内容初始化和设置解锁未解问问题
	/// </summary>
	private void ItemInit(){
		// The locked placeholder text for both lists is filled here, so NpcInit relies on this
		// running first.
		foreach(UILabel label in NotUnlockNpcInfoArray){
			label.text = CConstString.Help_NoUnlock;
		}
		foreach(UILabel label in NotUnlockItemInfoArray){
			label.text = CConstString.Help_NoUnlock;
		}
		ItemSArray[0].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Money;
		ItemSArray[1].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Box;
		ItemSArray[2].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_MakeUp;
		ItemSArray[3].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Snail;
		ItemSArray[4].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Bone;
		ItemSArray[5].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Medicine;
		ItemSArray[6].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Flower;
		ItemSArray[7].transform.FindChild("info").GetComponent<UILabel>().text = CConstString.ItemInfo_Needle;
		
		ItemSArray[0].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Money;
		ItemSArray[1].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Box;
		ItemSArray[2].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_MakeUp;
		ItemSArray[3].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Snail;
		ItemSArray[4].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Bone;
		ItemSArray[5].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Medicine;
		ItemSArray[6].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Flower;
		ItemSArray[7].transform.FindChild("name").GetComponent<UILabel>().text = CConstString.ItemName_Needle;
		
		SetFalse(ItemSArray[1]);
		SetFalse(ItemSArray[2]);
		SetFalse(ItemSArray[3]);
		SetFalse(ItemSArray[4]);
		SetFalse(ItemSArray[5]);
		SetFalse(ItemSArray[6]);
		SetFalse(ItemSArray[7]);
		// Same tiering as NpcInit with other thresholds, e.g. MaxLevelPass 0 gives temp 1 and
		// unlocks nothing beyond entry 0, and MaxLevelPass 20 gives temp 21 and unlocks entries 1
		// to 5.
		int temp = Global.CRole.MaxLevelPass + 1;
		if(temp>=2&&temp<9){//第2个道具箱子
			SetTrue(ItemSArray[1]);
		}else if(temp>=9&&temp<16){//第3个道具面具
			SetTrue(ItemSArray[1]);
			SetTrue(ItemSArray[2]);
		}else if(temp>=16&&temp<18){//第4个道具蜗牛
			SetTrue(ItemSArray[1]);
			SetTrue(ItemSArray[2]);
			SetTrue(ItemSArray[3]);
		}else if(temp>=18&&temp<21){//第5个道具骨头
			SetTrue(ItemSArray[1]);
			SetTrue(ItemSArray[2]);
			SetTrue(ItemSArray[3]);
			SetTrue(ItemSArray[4]);
		}else if(temp>=21&&temp<24){//第6个道具药水
			SetTrue(ItemSArray[1]);
			SetTrue(ItemSArray[2]);
			SetTrue(ItemSArray[3]);
			SetTrue(ItemSArray[4]);
			SetTrue(ItemSArray[5]);
		}else if(temp>=24&&temp<26){//第7个道具花
			SetTrue(ItemSArray[1]);
			SetTrue(ItemSArray[2]);
			SetTrue(ItemSArray[3]);
			SetTrue(ItemSArray[4]);
			SetTrue(ItemSArray[5]);
			SetTrue(ItemSArray[6]);
		}else if(temp>=26){//第8个道具针
			SetTrue(ItemSArray[1]);
			SetTrue(ItemSArray[2]);
			SetTrue(ItemSArray[3]);
			SetTrue(ItemSArray[4]);
			SetTrue(ItemSArray[5]);
			SetTrue(ItemSArray[6]);
			SetTrue(ItemSArray[7]);
		}
	}
	
	//逻辑
	private void Update () {
		//菜单界面转信息界面
		if(state == 1){
			switch(MenuToInfoState){
			case 1:
				// frame4 is the last frame in the cascade, so once it passes -400 all four are
				// gone; the frame slide is stopped before the info slide is started.
				if(frame4.transform.localPosition.x<-400){//当选择框都飞出去后进行下一步
					this.CancelInvoke("ChooseFrameChange1");
					InvokeRepeating("InfoFrameChange1",0.1f,0.0001f);
					MenuToInfoState = 2;
				}
				break;
			case 2:
				// The info frame moves in steps of 20 from -800 and first passes 0 at 20 after 41
				// steps, so it is snapped back to 0. UIState 2 makes the return button animate
				// back instead of closing.
				if(infoframe.transform.localPosition.x>0){//当信息界面飞出来后属性初始化
					infoframe.transform.localPosition = new Vector3(0,0,0);
					this.CancelInvoke("InfoFrameChange1");
					MenuToInfoState = 0;
					state = 0;
					UIState = 2;
				}
				break;
			}
		}
		//退回菜单界面
		if(state == 2){
			switch(InfoToMenuState){
			case 1:
				if(infoframe.transform.localPosition.x<-800){//当信息界面飞出去后进行下一步
					this.CancelInvoke("InfoFrameChange2");
					InvokeRepeating("ChooseFrameChange2",0.1f,0.0001f);
					InfoToMenuState = 2;
				}
				break;
			case 2:
				// ChooseFrameChange2 clamps frames 2 to 4 itself but not frame1, so frame1 is
				// snapped to its rest spot here once it passes 86.
				if(frame1.transform.localPosition.x>86){//当选择框都飞出来后退出动画
					frame1.transform.localPosition = new Vector3(86,100,0);
					this.CancelInvoke("ChooseFrameChange2");
					InfoToMenuState = 0;
					state = 0;
					UIState = 1;
				}
				break;
			}
		}
		//制作介绍界面移动   向上向下移动
		if(panelIntroduce.gameObject.activeSelf){
			// Auto-scroll moves the panel 0.5 per frame, so a gap over 1 from the recorded y means
			// something else moved it. The oldy check skips the first frame after OnClickFrame4,
			// when oldy is still 0 and the panel sits at -690.
			if(panelIntroduce.transform.localPosition.y-oldy>1||panelIntroduce.transform.localPosition.y-oldy<-1){
				if(oldy!=0){
					isMove = false;
				}
			}
			// Moves the panel up by 0.5 and its clip offset down by 0.5 each frame, so the content
			// scrolls while the clip window stays put, until y reaches 500.
			if(panelIntroduce.transform.localPosition.y<500&&isMove){
				oldy = panelIntroduce.transform.localPosition.y;
				panelIntroduce.transform.localPosition += new Vector3(0,0.5f,0);
				panelIntroduce.clipOffset += new Vector2(0,-0.5f);
			}
		}
	}
	
	//点击按钮响应事件
	private void OnClickFrame1(){
		Global.audioMgr.PlayAudio("HelpFormMain", true);
		state = 1;
		MenuToInfoState = 1;
		// The first step comes after 0.1 s and later ones at the shortest interval; Update stops
		// it once frame4 is off screen.
		InvokeRepeating("ChooseFrameChange1",0.1f,0.0001f);//菜单动画移动
		isNpcUI = true;
		manhua.gameObject.SetActive(false);
		panelIntroduce.gameObject.SetActive(false);
		NpcPanel.SetActive(true);
		ItemPanel.SetActive(false);
		upBtn.gameObject.SetActive(false);
		downBtn.gameObject.SetActive(false);
		upBlack.gameObject.SetActive(false);
		downBlack.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Same transition as OnClickFrame1, but it shows the item panel instead of the NPC panel.
	/// </summary>
	private void OnClickFrame2(){
		Global.audioMgr.PlayAudio("HelpFormMain", true);
		state = 1;
		MenuToInfoState = 1;
		InvokeRepeating("ChooseFrameChange1",0.1f,0.0001f);
		isNpcUI = false;
		manhua.gameObject.SetActive(false);
		panelIntroduce.gameObject.SetActive(false);
		NpcPanel.SetActive(false);
		ItemPanel.SetActive(true);
		upBtn.gameObject.SetActive(false);
		downBtn.gameObject.SetActive(false);
		upBlack.gameObject.SetActive(false);
		downBlack.gameObject.SetActive(false);
	}
	
	private void OnClickFrame3(){
		Global.audioMgr.PlayAudio("HelpFormMain", true);
		state = 1;
		MenuToInfoState = 1;
		InvokeRepeating("ChooseFrameChange1",0.1f,0.0001f);
		manhua.gameObject.SetActive(true);
		panelIntroduce.gameObject.SetActive(false);
		NpcPanel.SetActive(false);
		ItemPanel.SetActive(false);
		upBtn.gameObject.SetActive(true);
		downBtn.gameObject.SetActive(true);
		// Reads the digit at index 7 of the sprite name as the page number 1 to 3; the name must
		// have a digit there or int.Parse throws. Page 1 swaps the up button for its black
		// placeholder, and page 3 does the same for the down button.
		int num = int.Parse(manhua.spriteName.Substring(7,1));
		switch(num){
		case 1:
			upBlack.gameObject.SetActive(true);
			upBtn.gameObject.SetActive(false);
			break;
		case 2:
			upBlack.gameObject.SetActive(false);
			upBtn.gameObject.SetActive(true);
			downBlack.gameObject.SetActive(false);
			downBtn.gameObject.SetActive(true);
			break;
		case 3:
			downBlack.gameObject.SetActive(true);
			downBtn.gameObject.SetActive(false);
			break;
		}
	}
	
	private void OnClickFrame4(){
		Global.audioMgr.PlayAudio("HelpFormMain", true);
		ProductionInfo.text = CConstString.Help_ProductionInfo;
		state = 1;
		MenuToInfoState = 1;
		InvokeRepeating("ChooseFrameChange1",0.1f,0.0001f);
		manhua.gameObject.SetActive(false);
		panelIntroduce.gameObject.SetActive(true);
		// Puts the panel back at y = -690 with a matching clip offset of 690; together with isMove
		// and oldy this re-arms the auto-scroll in Update.
		panelIntroduce.transform.localPosition = new Vector3(0,-690,0);
		panelIntroduce.clipOffset = new Vector2(0,690);
		isMove = true;
		oldy=0;
		NpcPanel.SetActive(false);
		ItemPanel.SetActive(false);
		upBtn.gameObject.SetActive(false);
		downBtn.gameObject.SetActive(false);
		upBlack.gameObject.SetActive(false);
		downBlack.gameObject.SetActive(false);
	}
	
	private void OnClickUpBtn(){//向上
		if(manhua.gameObject.activeSelf){//漫画可见
			// The sprite is renamed only while the new page is at least 1, e.g. page 2 becomes
			// prefix + "1", and the up button is then swapped for its black placeholder.
			int num = int.Parse(manhua.spriteName.Substring(7,1));
			num--;
			if(num>=1){
				manhua.spriteName = manhua.spriteName.Substring(0,7)+num;
			}
			switch(num){
			case 1:
				upBlack.gameObject.SetActive(true);
				upBtn.gameObject.SetActive(false);
				break;
			case 2:
				upBlack.gameObject.SetActive(false);
				upBtn.gameObject.SetActive(true);
				downBlack.gameObject.SetActive(false);
				downBtn.gameObject.SetActive(true);
				break;
			case 3:
				break;
			}
		}
	}
	
	private void OnClickDownBtn(){//向下
		if(manhua.gameObject.activeSelf){//漫画可见
			// The mirror of OnClickUpBtn: the page never goes past 3, and reaching page 3 swaps
			// the down button for its black placeholder.
			int num = int.Parse(manhua.spriteName.Substring(7,1));
			num++;
			if(num<=3){
				manhua.spriteName = manhua.spriteName.Substring(0,7)+num;
			}
			switch(num){
			case 1: 
				break;
			case 2:
				downBlack.gameObject.SetActive(false);
				downBtn.gameObject.SetActive(true);
				upBlack.gameObject.SetActive(false);
				upBtn.gameObject.SetActive(true);
				break;
			case 3:
				downBlack.gameObject.SetActive(true);
				downBtn.gameObject.SetActive(false);
				break;
			}
		}
	}
	
	//退回
	private void OnClickReturnBtn(){
		Global.audioMgr.PlayAudio("Close", true);
		// UIState 1 means the menu is showing, so the form closes through the manager; otherwise
		// the slide back to the menu starts.
		if(UIState == 1){
			Global.HelpFormMgr.CloseForm();
		}else{
			state = 2;
			InfoToMenuState = 1;
			InvokeRepeating("InfoFrameChange2",0.1f,0.0001f);
		}
	}
	
	/// <summary>
	/// 选择菜单界面选项动画方法1
	/// </summary>
	private void ChooseFrameChange1(){
		// Cascade: each frame starts moving only after the one above it passes x = -50. frame1
		// goes 86, 56, 26, -4, -34, -64, so frame2 starts on the fifth step.
		frame1.transform.localPosition += new Vector3(-30,0,0);//向左移动
		if(frame1.transform.localPosition.x<-50){
			frame2.transform.localPosition += new Vector3(-30,0,0);//当一个运行一定时间后运行下一个
		}
		if(frame2.transform.localPosition.x<-50){
			frame3.transform.localPosition += new Vector3(-30,0,0);
		}
		if(frame3.transform.localPosition.x<-50){
			frame4.transform.localPosition += new Vector3(-30,0,0);
		}
	}
	
	/// <summary>
	/// 返回菜单界面选项动画方法2
	/// </summary>
	private void ChooseFrameChange2(){
		// On return all four frames move together by 30 per step; frames 2 to 4 are clamped to
		// their rest spots, and frame1 is left for Update.
		frame1.transform.localPosition += new Vector3(30,0,0);//向右移动
		frame2.transform.localPosition += new Vector3(30,0,0);
		frame3.transform.localPosition += new Vector3(30,0,0);
		frame4.transform.localPosition += new Vector3(30,0,0);
		if(frame2.transform.localPosition.x>122){
			frame2.transform.localPosition = new Vector3(122,-10,0);
		}
		if(frame3.transform.localPosition.x>123){
			frame3.transform.localPosition = new Vector3(123,-115,0);
		}
		if(frame4.transform.localPosition.x>100){
			frame4.transform.localPosition = new Vector3(100,-230,0);
		}
	}
	
	/// <summary>
	/// 从菜单界面选项动画进入信息界面
	/// </summary>
	private void InfoFrameChange1(){
		// Starting from -800, it takes 41 steps to pass 0, at which point Update snaps it to 0.
		infoframe.transform.localPosition += new Vector3(20,0,0);//向右移动
	}
	
	/// <summary>
	/// 从信息界面返回菜单界面动画
	/// </summary>
	private void InfoFrameChange2(){
		// Starting from 0, it takes 41 steps to reach -820 and pass -800, at which point Update
		// starts the menu slide back.
		infoframe.transform.localPosition += new Vector3(-20,0,0);//向左移动
	}
}
