/*
 * Drives the player character from EasyJoystick events. Init subscribes the handlers. OnJoyMove
 * turns the stick axis into a facing angle, a run animation and a Rigidbody2D velocity, while the
 * touch and move handlers stop the character or reset the stick visuals. Update records path
 * points, publishes the position to Global.CRole and sets Z from the map each frame. The box
 * disguise swaps the visible model and colliders; while an NPC trigger overlaps it, BoxTimer
 * counts moving ticks and ends the disguise through a flashing fade. Powder box and drug tools
 * toggle renderers or pulse mesh alpha, and MoveToPosition tweens the character to a grid cell for
 * the treasure guide.
 */
using UnityEngine;

public class RoleControl : MonoBehaviour {
	
	public GameObject RoleModel;			//角色模型
	public GameObject boxModel;				//装箱子模型
	/// <summary>
	/// Replaced in OnJoyMove by the tweener returned from UITweener.Begin, so it always refers to
	/// the latest rotation tween.
	/// </summary>
	public TweenRotation tweenRotate;
	public PolygonCollider2D modelColloder;	//角色碰撞器
	public PolygonCollider2D boxColloder;	//装箱碰撞器
	/// <summary>
	/// Holds the normal model while boxModel is shown, so the box-ending paths can restore it into
	/// RoleModel.
	/// </summary>
	private GameObject modelTemp;
	public Animation roleAnim;				// 控制角色脚本
	private bool LastPosError;				// 连续两次出现负数坐标的情况
	public Vector2 inGridVector = new Vector2 (0, 0);//角色所在位置
	/// <summary>
	/// Extra multiplier applied to the joystick velocity in OnJoyMove.
	/// </summary>
	private float speed = 1.4f;				//角色移动速度
	/// <summary>
	/// Sine and cosine components of the heading, each scaled by PlayerMoveSpeed.
	/// </summary>
	private Vector2 aimPos = new Vector2 (0, 0);
	private Vector2 LastPos = new Vector2 (0, 0);
	private Vector2 lasttickpos = new Vector2 (0, 0);
	private Vector2 ScreenSize = Vector2.zero;
	public float charaWorldZ;
	private bool isCanMove = true;
	private Vector3 PressedPosition = Vector3.zero;
	private Vector3 DownPosition = Vector3.zero;
	private Vector3 OffSetPosition = Vector3.zero;
	private Vector3 offset = Vector3.zero;
	
	private EasyJoystick m_EJ;				// EasyJoystick插件
	private bool m_IsDown;
	private bool isEasyTouchMove;
	private bool isPressDown;
	
	private MovingJoystick joystick;
	private bool isPressed;
	
	private Camera camera;
	bool IsMove;
	
	[HideInInspector]
	public bool isBoxState;
	
	[HideInInspector]
	public bool isAddSpeed;					// 是否开启加速
	
	[HideInInspector]
	public float maxStrength = 1.0f;
	
	[HideInInspector]
	public float AddSpeed = 1.0f;
	
	[HideInInspector]
	public bool m_roleMoving;				// 角色是否处于移动状态
	
	[HideInInspector]
	public bool isPC;						// 是否为PC端，是则TRUE
	
	[HideInInspector]
	public Vector2 firstPosition;			// First position of Role

	public SpriteRenderer shadow;			//角色阴影
	
	private bool m_isCalculateGuideTreasure;
	
	// Use this for initialization
	void Start () {
		// Cached for the button layout in aOnGUI.
		ScreenSize = new Vector2 (Screen.width, Screen.height);
		Animation boxAni = boxModel.GetComponent<Animation>();											// 获取动画组件
		// The box model's run clip plays at double speed.
		boxAni["role_run"].speed = 2f;	
	}
	
	private void OnJoyMove(MovingJoystick move) {
		if (move.joystickName == "New joystick") {
			// The heading is measured clockwise from up in degrees. Axis (0.5, 0.5) gives 45 and
			// axis (-0.5, 0.5) gives 360-45 = 315. An axis with x exactly 0 takes the else branch,
			// so straight up yields 360 and straight down yields 180.
			float angle = 0;
			if (move.joystickAxis.x > 0) {
				angle = Vector3.Angle (Vector3.up, new Vector3 (move.joystickAxis.x, move.joystickAxis.y, 0));
			} else {
				angle = 360 - Vector3.Angle (Vector3.up, new Vector3 (move.joystickAxis.x, move.joystickAxis.y, 0));
			}

			float nowAngle = tweenRotate.transform.localRotation.eulerAngles.y;
			if (nowAngle > 360) {
				nowAngle = nowAngle %360;
			}
			
			// Shifts the target by 360 so it lies within 180 of the current angle. For example,
			// nowAngle 10 and angle 350 gives a difference of 340, so angle becomes -10 and the
			// turn is 20 degrees instead of 340.
			if (angle - nowAngle > 180) {
				angle = angle -360;
			} else if (nowAngle - angle > 180) {
				angle = angle + 360;
			}

			float addSpeed = 0;
			// Turns larger than 100 degrees animate over 0.3 s; smaller ones snap immediately.
			if (Mathf.Abs (nowAngle - angle) > 100) {
				tweenRotate = UITweener.Begin<TweenRotation>(tweenRotate.gameObject, 0.3f); 
				tweenRotate.from = new Vector3(0,nowAngle,0);
				tweenRotate.to = new Vector3(0,angle,0);
				tweenRotate.duration = 0.3f;
				tweenRotate.Play();

			} else {
				RoleModel.transform.localRotation = (Quaternion.Euler (new Vector3 (0, angle, 0)));
			}
			if (!roleAnim.IsPlaying("role_run")) {
				roleAnim.Play("role_run");
			}
			
			Global.CRole.PlayerDirection = new Vector2(move.joystickAxis.x, move.joystickAxis.y);
			
			// 3.14 is used as pi for the degree-to-radian conversion. PlayerMoveSpeed is applied
			// here and again below, so the speed is PlayerMoveSpeed squared × 1.4 × AddSpeed × 3.
			// With PlayerMoveSpeed 1 this is 4.2 units/s, or 6.3 with AddSpeed 1.5.
			aimPos.x = Global.CRole.PlayerMoveSpeed * Mathf.Sin (angle * 3.14f / 180);
			aimPos.y = Global.CRole.PlayerMoveSpeed * Mathf.Cos (angle * 3.14f / 180);
			Vector3 dir = new Vector3 (aimPos.x, aimPos.y, 0);
			dir = transform.TransformDirection (dir);
			dir *= Global.CRole.PlayerMoveSpeed;
			dir *= speed;
			dir *= AddSpeed;
			rigidbody2D.velocity = new Vector2(dir.x*3, dir.y*3);
			
			// Moves the touch indicator by the axis times a radius: 65 in fixed mode and 58 in
			// easy-touch mode. For example, axis (1, 0) places it at x = 65.
			if (Global.EasyTouchFormMgr.easyColliderMove != null) {
				if (!isEasyTouchMove) {
					Global.EasyTouchFormMgr.easyColliderMove.transform.localPosition = new Vector3 (move.joystickAxis.x * 65, 65* move.joystickAxis.y, 0);
				} else {
					Global.EasyTouchFormMgr.easyColliderMove.transform.localPosition = new Vector3 (move.joystickAxis.x * 58, 58 * move.joystickAxis.y, 0);
				}
			}			
		} else {
			// Events from any other joystick name stop the body.
			rigidbody2D.velocity = Vector2.zero;
		}

		// m_EJ is looked up only once, on the first move event, and kept afterwards.
		if (m_EJ == null) {
			m_EJ = EasyJoystick.FindObjectOfType<EasyJoystick>();
		}
	}
	
	/// <summary>
	/// Clears any pending scheduled call of itself and allows movement again.
	/// </summary>
	private void TweenRotateReturn() {
		CancelInvoke ("TweenRotateReturn");
		isCanMove = true;
	}
	
	/// <summary>
	/// Ends running: clears the moving flag (which stops the boost drain), plays the stand clip and
	/// zeroes velocity.
	/// </summary>
	private void On_JoystickMoveEnd(MovingJoystick move) {
		if (move.joystickName == "New joystick") {
			m_roleMoving = false;
			roleAnim.Play("role_stand");
			rigidbody2D.velocity = Vector2.zero;
			Global.audioMgr.PlayAudio ("walk", true);
		}
	}

	/// <summary>
	/// In easy-touch mode, recenters the stick and keeps this event in joystick so JoyStickReturn
	/// can clear its offset 0.06 s later. In fixed mode, shrinks TouchSize back to the 25 that
	/// OnJoyTouchDown had enlarged to 65.
	/// </summary>
	private void OnJoyTouchUp(MovingJoystick move) {
		if (move.joystickName == "New joystick") {
			if (isEasyTouchMove) {
				move.joystick.transform.localPosition = Vector3.zero;
				move.joystick.JoystickPositionOffset = Vector2.zero;
				joystick = move;
				Invoke ("JoyStickReturn", 0.06f);
			} else {
				move.joystick.TouchSize = 25;
				if (Global.EasyTouchFormMgr.easyColliderMove != null) {
					Global.EasyTouchFormMgr.easyColliderMove.transform.localPosition = Vector3.zero;
				}
			}		
		}
		m_IsDown = false;
	}
	
	private void OnJoyTouchDown(MovingJoystick move) {
		if (move.joystickName == "New joystick") {
			// During the treasure guide, records the touch-down position; Update then triggers the
			// guide step once the character has moved 1 unit from it.
			if (Global.NewbinGuideMgr.TreauresGuide != null && Global.NewbinGuideMgr.TreauresGuide.isEasyTouch) {
				Global.NewbinGuideMgr.TreauresGuide.isEasyTouch = false;
				m_TreasureFirst = new Vector2(transform.localPosition.x, transform.localPosition.y);
				m_isCalculateGuideTreasure = true;
				Global.NewbinGuideMgr.TreauresGuide.isEasyTouch = false;
				Global.NewbinGuideMgr.guideForm01.OnClickDialogReturn(7);
			}
			if (!isEasyTouchMove) {
				move.joystick.TouchSize = 65;
			}
		}
			
		if (isEasyTouchMove) {
			
		}
		m_IsDown = true;
	}
	
	/// <summary>
	/// m_roleMoving must be true for FixedUpdateSpeed to drain the boost gauge.
	/// </summary>
	private void OnJoyMoveStart(MovingJoystick move) {
		if (move.joystickName == "New joystick") {
			m_roleMoving = true;
			Global.audioMgr.PlayAudio ("walk", true);
		}
	}
	
	/// <summary>
	/// Relies on joystick having been stored by OnJoyTouchUp. In easy-touch mode it chains a second
	/// 0.06 s delay before SetEasyTouchPosition.
	/// </summary>
	private void JoyStickReturn() {
		joystick.joystick.JoystickPositionOffset = Vector2.zero;
		if (Global.EasyTouchFormMgr.easyColliderMove != null) {
			Global.EasyTouchFormMgr.easyColliderMove.transform.localPosition = Vector3.zero;
		}

		if (isEasyTouchMove) {
			Invoke ("SetEasyTouchPosition", 0.06f);
		}
	}
	
	private void SetEasyTouchPosition() {
		if (Global.EasyTouchFormMgr.etf != null) {
			Global.EasyTouchFormMgr.etf.SetTouchPositon ();
		}
	}
	/// <summary>
	/// Must run before joystick input has any effect, because it does the subscribing. Calling it
	/// again without ReInit subscribes each handler a second time. It also fills the boost gauge,
	/// stores the first path point and starts two repeating timers.
	/// </summary>
	public void Init()
	{
		maxStrength = 1.0f;
		Global.EasyTouchFormMgr.setRadialSprite (1.0f);
		Global.EasyTouchFormMgr.setRadialSpriteActive (false);
		roleAnim.Play("role_stand");
		EasyJoystick.On_JoystickMove += OnJoyMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
		EasyJoystick.On_JoystickTouchUp += OnJoyTouchUp;
		EasyJoystick.On_JoystickTouchStart += OnJoyTouchDown;
		EasyJoystick.On_JoystickMoveStart += OnJoyMoveStart;
		firstPosition = new Vector2 (transform.localPosition.x, transform.localPosition.y);
		Global.RoleMgr.rolePath.Add (new Vector2(firstPosition.x, firstPosition.y));
		// Camera.main must carry a Main component, since isPC is read from it.
		Main main = Camera.main.GetComponent<Main>();
			isEasyTouchMove = Global.EasyTouchFormMgr.isEasyTouchMove;
			 isPC = main.isPC;
		
		InvokeRepeating ("FixedUpdateSpeed", 0f, 0.05f);
		Global.RoleMgr.DiscoveredEvaluate = 0; 
		Global.RoleMgr.TreasureEvaluate = 0; 
		Global.RoleMgr.seconds = 0;
		InvokeRepeating ("SignUpdate", 0f, 0.1f);
	}
		
	/// <summary>
	/// Runs every 0.05 s and drains 0.002 per tick while boosted and moving, which is 0.04 per
	/// second. A full gauge of 1.0 lasts about 500 ticks, or 25 s of movement, after which AddSpeed
	/// returns to 1 while isAddSpeed stays true.
	/// </summary>
	private void FixedUpdateSpeed() {
		if (Pause.isStop) {
			return;
		}
		if (isAddSpeed && m_roleMoving) {
			
			if (maxStrength > 0f) {
				Global.EasyTouchFormMgr.setRadialSprite (maxStrength);
				maxStrength -= 0.002f;	
			} else {
				AddSpeed = 1.0f;
			}	
		}
	}
	
	/// <summary>
	/// Removes exactly the five handlers that Init adds.
	/// </summary>
	public void ReInit()
	{
		EasyJoystick.On_JoystickMove -= OnJoyMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
		EasyJoystick.On_JoystickTouchUp -= OnJoyTouchUp;
		EasyJoystick.On_JoystickTouchStart -= OnJoyTouchDown;
		EasyJoystick.On_JoystickMoveStart -= OnJoyMoveStart;
	}

	
	[HideInInspector]
	public bool isStopBox;						//忙碌时该值会变为true，停止判断箱子时间
	void Update () {
		if (Pause.isStop) {
			return;
		}

		// The powder box effect ends as soon as the position differs from where it was applied.
		if (isUsePowderBox && PowderBoxPosition != transform.localPosition)
		{
			isUsePowderBox = false;
			UseToolsByPowderBox(false);
		}

		// firstPosition now serves as the last recorded path point; a new point is appended each
		// time the character is at least ROLE_PATH_DISTANCE away from it.
		if (Vector2.Distance (firstPosition, new Vector2 (transform.localPosition.x, transform.localPosition.y)) >= ConstPreference.ROLE_PATH_DISTANCE) {
			firstPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
			Global.RoleMgr.UpdateRolePath(firstPosition);
		}

		Global.CRole.PlayerPosX = transform.localPosition.x;
		Global.CRole.PlayerPosY = transform.localPosition.y;

		// Z is taken from the map height at the current XY every frame.
		transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, Global.SceneMgr.getMapZ(transform.localPosition.x, transform.localPosition.y));

		if (m_isCalculateGuideTreasure) {
			if (Vector2.Distance(m_TreasureFirst, new Vector2 (transform.localPosition.x, transform.localPosition.y)) >= 1.0f) {
				m_isCalculateGuideTreasure = false;
				Global.NewbinGuideMgr.TreauresGuide.HidePos.SetActive(true);
				EasyTouchGuide();
			}
		}
	}
	Vector2 m_TreasureFirst = Vector2.zero;		// 开启新手引导 - 第一次移动时记录藏宝图所在坐标
	
	private void SignUpdate () {
		
	}
	
	/// <summary>
	/// Stops the character, closes the joystick and tool box, then after 0.2 s walks to grid cell
	/// (5, 8).
	/// </summary>
	private void EasyTouchGuide() {
		rigidbody2D.velocity = Vector2.zero;
		roleAnim.Play("role_stand");
		Global.EasyTouchFormMgr.CloseNewjoystick ();
		Global.MainFormMgr.RemoveToolBox (false,false);
		Invoke ("GuideNextToHideTreasure", 0.2f);
	}
	
	private void GuideNextToHideTreasure() {
		// The tween's finish method ArrivalHiddenTreasure is sent to the object held by
		// Global.RoleMgr.roleControl.
		MoveToPosition (Global.RoleMgr.roleControl.gameObject, new Vector2(5, 8), "ArrivalHiddenTreasure");
	}
	
	[HideInInspector]
	private bool boxMustReturn;
	[HideInInspector]
	private bool boxMoving;
	[HideInInspector]
	private int boxMoveTime;
	private Collider2D boxColliderView;
	/// <summary>
	/// Has three modes. isMissing enters the box disguise. isGiveUp leaves it at once and makes the
	/// box usable again. Neither flag starts the 80-tick flash in BoxMissingByFlash, which leaves
	/// it gradually.
	/// </summary>
	public void usToolByBox(bool isMissing, bool isGiveUp = false) {
		//方法改变，取出隐身闪烁效果
		if (isMissing) {
			// If the powder box is still in effect (isCanPowderNext false), it is ended first.
			if (!Global.RoleMgr.isCanPowderNext) {
				//先取出其他工具
				isUsePowderBox = false;
				UseToolsByPowderBox (false);
			}
			isBoxState = true;
			modelColloder.enabled = false;
			boxColloder.enabled = true;
			modelTemp = RoleModel;
			RoleModel = boxModel;
			// The child camera's orthographic size is 0.42 in the box and 0.009 in normal form.
			GetComponentInChildren<Camera> ().orthographicSize = 0.42f;
			// Copies the rotation so the facing direction survives the model swap.
			RoleModel.transform.localRotation = modelTemp.transform.localRotation;
			modelTemp.SetActive (false);
			RoleModel.SetActive (true);
			roleAnim = RoleModel.GetComponent <Animation > ();
			roleAnim.Play ("role_stand");	
			shadow.enabled = false;
		} else if (isGiveUp) {
			isBoxState = false;
			modelColloder.enabled = true;
			boxColloder.enabled = false;
			if (boxColliderView != null) {
				NpcViewTrigger npcV = boxColliderView.gameObject.GetComponent<NpcViewTrigger>();
				if (null != npcV) {
					npcV.PlayDoubtAnim(false);
				}
			}
			RoleModel = modelTemp;
			RoleModel.transform.localRotation = boxModel.transform.localRotation;
			GetComponentInChildren<Camera> ().orthographicSize = 0.009f;
			RoleModel.SetActive (true);
			boxModel.SetActive (false);
			roleAnim = RoleModel.GetComponent <Animation > ();
			roleAnim.Play ("role_stand");
			if (Global.RoleMgr.isCanPowderNext) {
				shadow.enabled = true;
			}
			Global.RoleMgr.isCanBoxNext = true;
			Global.RoleMgr.useBoxLastTime = 1;
			CancelInvoke("BoxTimer");
		} else {//闪烁
			
			cBox = 0;
			cBoxAll = 0;
			isAddBox = true;
			InvokeRepeating("BoxMissingByFlash", 0f, 0.06f);
		}
	}
	
	/// <summary>
	/// 箱子消失闪烁
	/// </summary>/
	int cBox, cBoxAll;
	bool isBoxFirst = false;
	/// <summary>
	/// Runs every 0.06 s and does nothing while paused, so paused ticks are not counted. cBox rises
	/// 0 to 10 and back, and alpha is 0.1 × (10 - cBox), so it goes from 1 at cBox 0 down to 0 at
	/// cBox 10. At tick 70 (about 4.2 s) the normal model returns; at tick 80 (about 4.8 s) the
	/// flash stops and the box may be used again.
	/// </summary>
	private void BoxMissingByFlash(){
		if (Pause.isStop) {
			return;
		}
		cBoxAll ++;
		if (isAddBox) {
			cBox ++;
		} else {
			cBox --;
		}
		MeshFilter flashImg = gameObject.GetComponent<MeshFilter>();
		Color[] c = flashImg.mesh.colors;
		for (int i = c.Length - 1; i >= 0; i--)
			c[i].a = 0.1f * (10 - cBox);
		flashImg.mesh.colors = c;
		
		if (cBox == 10) {
			isAddBox = false;
		}
		if (cBox == 0) {
			isAddBox = true;
		}
		if (cBoxAll == 70) {
			isBoxState = false;
			modelColloder.enabled = true;
			boxColloder.enabled = false;
			if (boxColliderView != null) {
				NpcViewTrigger npcV = boxColliderView.gameObject.GetComponent<NpcViewTrigger>();
				if (null != npcV) {
					npcV.PlayDoubtAnim(false);
				}
			}
			RoleModel = modelTemp;
			RoleModel.transform.localRotation = boxModel.transform.localRotation;
			GetComponentInChildren<Camera> ().orthographicSize = 0.009f;
			RoleModel.SetActive (true);
			boxModel.SetActive (false);
			roleAnim = RoleModel.GetComponent <Animation > ();
			roleAnim.Play ("role_stand");
			if (Global.RoleMgr.isCanPowderNext) {
				shadow.enabled = true;
			}
		}
		if (cBoxAll == 80) {
			Global.RoleMgr.isCanBoxNext = true;
			Global.RoleMgr.useBoxLastTime = 1;
			CancelInvoke("BoxMissingByFlash");
			CancelInvoke("BoxTimer");
		}
	}
	
	/// <summary>
	/// Ignored unless isCanDrugNext is set, and ignored for NPCs whose box is ineffective or whose
	/// model is not real. isBoxFirst lets only one overlap start BoxTimer, and pos1 is stored as
	/// the baseline for movement detection.
	/// </summary>
	private void BoxOnTriggerEnter2D(Collider2D other) {
		if (!Global.RoleMgr.isCanDrugNext) {
			return;
		}
		
		NpcViewTrigger npcV = other.gameObject.GetComponent<NpcViewTrigger>();
		if (null != npcV) {
			//判定状态
			if (!npcV.npcCon.npcTypeInfo.npcToolsType.isBoxEffective) {
				return;
			}
			if (!npcV.npcCon.modelIsReally) {
				return;
			}
		}
		
		if (isBoxFirst) {
			return;
		} 
			
		boxColliderView = other;
		InvokeRepeating("BoxTimer",0.1f, 0.1f);
		pos1 = transform.position;
		boxMoveTime = 0;
		isBoxFirst = true;
	}
	
	/// <summary>
	/// Stops the box timer and the doubt animation, except for NPCs whose box is ineffective.
	/// </summary>
	private void BoxOnTriggerExit2D(Collider2D other) {
		NpcViewTrigger npcV = other.gameObject.GetComponent<NpcViewTrigger>();
		if (null != npcV && !npcV.npcCon.npcTypeInfo.npcToolsType.isBoxEffective) {
			return;
		}
		CancelInvoke("BoxTimer");
		boxMoving = false;
		isBoxFirst = false;
		if (null != npcV) {
			npcV.PlayDoubtAnim(false);
		}
	}
	
	private void BodyOnTriggerEnter2D(Collider2D collider)
	{
	}
	
	private void BodyOnTriggerExit2D(Collider2D collider) {
	}
	
	Vector3 pos1 = Vector3.zero;
	
	// + 箱子
	void BoxTimer()
	{
		// Runs every 0.1 s. When the position has changed since the last tick, the NPC plays its
		// doubt animation and counting starts in that same tick. Any tick without movement clears
		// boxMoving, so the next movement restarts the count from 0.
		if (Pause.isStop) {
			return;
		}
		
		// isStopBox is consumed once: it clears all box movement state and skips this tick.
		if (isStopBox) {
			isStopBox = false;
			pos1 = Vector3.zero;
			boxMustReturn = false;
			boxMoving = false;
			boxMoveTime = 0;
			return;
		}
		if (pos1 != transform.position && !boxMoving) {
			NpcViewTrigger npcV = boxColliderView.gameObject.GetComponent<NpcViewTrigger>();
			if (null != npcV) {
				npcV.PlayDoubtAnim(true);
			}
			boxMoveTime = 0;
			boxMoving = true;
		}
		if(boxMoving){   //如果开始移动了
            if(pos1 == transform.position){//停止移动了  
                //停止播放动画
                if (boxColliderView != null) {
					NpcViewTrigger npcV = boxColliderView.gameObject.GetComponent<NpcViewTrigger>();
					if (null != npcV) {
						npcV.PlayDoubtAnim(false);
					}
                }
                boxMoving = false;
                return;
            }
            //如果还在移动
            pos1 = transform.position;
            //判定箱子是否消失
            boxMoveTime++;
            // 30 consecutive moving ticks (about 3 s) end the disguise through the flash path in
            // usToolByBox.
            if(boxMoveTime == 30)
            {
                // 箱子消失
                if (boxColliderView != null) {
					NpcViewTrigger npcV = boxColliderView.gameObject.GetComponent<NpcViewTrigger>();
					if (null != npcV) {
						npcV.PlayDoubtAnim(false);
					}
                }
                CancelInvoke("BoxTimer");
                boxMoving = false;
				isBoxFirst = false;      
               	usToolByBox(false);
            }
		}
	}
	
	[HideInInspector]
	private bool isAddBox = true;
	Vector3 PowderBoxPosition = Vector3.zero;
	private bool isUsePowderBox = false;
	public SpriteRenderer spPowderBox;
	/// <summary>
	/// true hides the MeshRenderer, shows the powder sprite and remembers the position that Update
	/// compares against. false reverses this, marks the powder tool available again and restores
	/// the shadow unless the box disguise is active.
	/// </summary>
	public void UseToolsByPowderBox(bool isEffect = true)
	{
		//方法改变，取出隐身闪烁效果	
		if (isEffect)
		{
			PowderBoxPosition =  transform.localPosition;
			isUsePowderBox = true;
			shadow.enabled = false;
		}
		spPowderBox.gameObject.SetActive(isEffect);
		gameObject.GetComponent<MeshRenderer>().enabled = !isEffect;

		if (!isEffect) {
			Global.RoleMgr.isCanPowderNext = true;
			Global.MainFormMgr.MakeUpBeUsed();
			if (!isBoxState) {
				shadow.enabled = true;
			}
		}
	}
	
	private bool isAddDrug = true;
	private int cDrug;//试剂摔瓶
	
	
	/// <summary>
	/// use to control RoleModel
	/// </summary>
	/// <param name="isEffect">If set to <c>true</c> control RoleModel active .</param>		
	public void UseToolsByDrug(bool isEffect = true)
	{
		if (!Global.RoleMgr.isCanPowderNext) {
			UseToolsByPowderBox(false);
		}
		//方法改变，取出隐身闪烁效果
		if (isEffect)
		{
			cDrug = 0;
			isAddDrug=true;
			InvokeRepeating("RichDrug",0f,0.02f);
		} else {
			CancelInvoke("RichDrug");
			MeshFilter flashImg = gameObject.GetComponent<MeshFilter>();
			Color[] c = flashImg.mesh.colors;
			for (int i = c.Length - 1; i >= 0; i--)
				c[i].a = 1f;
			flashImg.mesh.colors = c;
		}
	}
	
	/// <summary>
	/// 试剂使隐身效果
	/// </summary>/
	private void RichDrug(){
		if (Pause.isStop) {
			return;
		}
		if (isAddDrug) {
			cDrug ++;
		} else {
			cDrug --;
		}
		MeshFilter flashImg = gameObject.GetComponent<MeshFilter>();
		Color[] c = flashImg.mesh.colors;
		for (int i = c.Length - 1; i >= 0; i--)
			c[i].a = 0.01f * cDrug;
		flashImg.mesh.colors = c;
		
		if (cDrug == 50) {
			isAddDrug = false;
		}
		if (cDrug == 0) {
			isAddDrug = true;
		}
	}
	
	
	/// <summary>
	/// 强制角色移动到某一点 (将所有坐标拿成相机正右方才开始计算)
	/// </summary>
	/// <param name="position">Position.</param>
	public void MoveToPosition(GameObject gameObj, Vector2 position, string methord) {
		Global.RoleMgr.isCanRoleStand = false;
		roleAnim.Play ("role_run");
		float dis = 0f;
		Vector2 placeOff = Global.CNPCMgr.GridToCoordinateXY(position);
		dis = Vector2.Distance (new Vector2(transform.localPosition.x, transform.localPosition.y), placeOff);
		
		float angle = 0;
		// The angle is computed from the target toward the role, and 180 is added to face the
		// target. For example, a role at (0, 0) with the target at (0, 2) gives (0, -2), then 360
		// - 180 = 180, plus 180 = 360, which faces up.
		float SquireX = transform.localPosition.x - placeOff.x;
		float SquireY = transform.localPosition.y - placeOff.y;
		if (SquireX > 0) {
			angle = Vector3.Angle (Vector3.up, new Vector3 (SquireX, SquireY, 0));
		} else {
			angle =  360 - Vector3.Angle (Vector3.up, new Vector3 (SquireX, SquireY, 0));
		}

		RoleModel.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 180 + angle, 0f));

		TweenPosition tweenpos = TweenPosition.Begin(gameObject, dis, new Vector3 (SquireX, SquireY, 0f));

		tweenpos.IgnoreZ = true;
		tweenpos.ignoreTimeScale = false;
		tweenpos.from = transform.localPosition;
		// to replaces the offset passed to Begin, and Z is set to 0 with IgnoreZ on.
		tweenpos.to = new Vector3(placeOff.x, placeOff.y, 0);
		tweenpos.eventReceiver = gameObj;
		tweenpos.callWhenFinished = methord;
		tweenpos.duration = dis;
		tweenpos.Play();
	}
	
	/// <summary>
	/// Called when the guide tween finishes: the character may stand again and the treasure guide
	/// form opens.
	/// </summary>
	private void ArrivalHiddenTreasure() {
		Global.RoleMgr.isCanRoleStand = true;
		roleAnim.Play ("role_stand");
		Global.NewbinGuideMgr.TreauresGuide.OpenForm ();
	}
	
	/// <summary>
	/// Buttons at a quarter and about 0.6 of the screen width turn the 1.5× boost and its gauge on
	/// or off.
	/// </summary>
	private void aOnGUI() {
		if (GUI.Button (new Rect (ScreenSize.x / 4, ScreenSize.y / 24, ScreenSize.x / 6.5f, ScreenSize.y/ 9), "开启加速")) {
			Global.EasyTouchFormMgr.setRadialSpriteActive (true);
			AddSpeed = 1.5f;
			isAddSpeed = true;
		}

		if (GUI.Button (new Rect (ScreenSize.x / 1.68f, ScreenSize.y / 24, ScreenSize.x / 6.5f, ScreenSize.y/ 9), "关闭加速")) {
			Global.EasyTouchFormMgr.setRadialSpriteActive (false);
			AddSpeed = 1f;
			isAddSpeed = false;
		}
	}

	public bool PC { 
		get{ return isPC; }
	}
	
	public bool TouchMoving {
		get { return isEasyTouchMove; }
	}
	
	/// <summary>
	/// Reopens the easy-touch form, re-reads the movement mode from it and repositions the touch
	/// control.
	/// </summary>
	private void EasyTouchMoveLater() {
		Global.EasyTouchFormMgr.OpenForm (false);
		isEasyTouchMove = Global.EasyTouchFormMgr.isEasyTouchMove;
		SetEasyTouchPosition ();
	}
	
	
}
