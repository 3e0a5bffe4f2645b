/*
 * Drives the level-select map. Init rebuilds which level buttons, houses, locks, stars and the
 * newest black house are visible, using the player's highest passed level and saved star data, and
 * recounts the star total. A click on another button starts a two-step walk animation that Update
 * advances through the state field. A click on the button where the figure waits opens the level
 * info panel, with star gates at levels 10, 20 and 30. Update also pans and zooms the map, by
 * arrow keys on PC or by touch and pinch otherwise: t1 and t3 viewport checks refuse moves that
 * would expose an edge, and the four border sprites pull the map back. HouseScale starts a
 * repeating squash-and-stretch of the current level's black house.
 */
using UnityEngine;

public class LevelForm : MonoBehaviour
{
    /// <summary>
    /// Lock, house, black house, star and not-passed arrays are used at entries 0 to 29;
    /// LevelBtnArray is read at 0 to 30, one more button than houses.
    /// </summary>
    public UISprite[] NopassBtnArray;
    public UIButton[] LevelBtnArray;
    public UISprite[] StarArray;
    public UISprite[] HouseArray;
    public UISprite[] BlackHouseArray;
    public UISprite[] LockArray;
    public UITexture t1;
    public UITexture t2;
    public UITexture t3;
    public UITexture t4;
    public UISprite bg;
    public GameObject ScaleObj;

    /// <summary>
    /// Touch positions from the previous pinch frame, compared by isEnlarge to decide the zoom
    /// direction.
    /// </summary>
    private Vector2 oldPos1;
    private Vector2 oldPos2;
    private Vector2 tempPos;

    public UISprite left;
    public UISprite right;
    public UISprite top;
    public UISprite down;

    /// <summary>
    /// Viewport coordinates of t1 and t3, cached between calls: t1 is checked against the left and
    /// top edges, t3 against the right and bottom, and a pan or zoom-in is refused while either
    /// marker would sit inside the view.
    /// </summary>
    private float vpx1;
    private float vpy1;
    private float vpx3;
    private float vpy3;
    private int oldStarNum;
    /// <summary>
    /// Button index where the walking figure stands and the one it is walking to; Update copies
    /// newClick into oldClick when the walk ends.
    /// </summary>
    private int oldClick;
    private int newClick;
    /// <summary>
    /// Phase of the black house animation run by change; phases 1 to 5 move the house, and 6 leaves
    /// change doing nothing on each later tick.
    /// </summary>
    byte ChangeState = 1;
    /// <summary>
    /// Draws two buttons: one shows every level button and house, hides locks and sets
    /// isOpenMaxLevel, and the other deletes all PlayerPrefs.
    /// </summary>
    void aOnGUI()
    {
        if (GUI.Button(new Rect(150, 100, 100, 50), "开启所有关卡"))
        {
            isOpenMaxLevel = true;
            //开启所有关卡按钮
            for (int i = 0; i <= 30; i++)
            {
                LevelBtnArray[i].gameObject.SetActive(true);
            }
            //开启所有关卡房子
            for (int i = 0; i <= 29; i++)
            {
                HouseArray[i].gameObject.SetActive(true);
                LockArray[i].gameObject.SetActive(false);
                NopassBtnArray[i].gameObject.SetActive(false);
            }
        }

        if (GUI.Button(new Rect(300, 100, 100, 50), "重置关卡"))
        {
            PlayerPrefs.DeleteAll();
        }
    }

    public void HouseScale()
    {
        // Reset to the first phase and cancel any running repeat so two schedules never drive the
        // same house at once.
        ChangeState = 1;
        CancelInvoke("change");

        InvokeRepeating("change", 0f, 0.02f);
        // Scene names are read as a level number before a dash part: "3-1" has length 3 and gives
        // 3, "12-1" has length 4 and gives 12; any other length leaves level 0.
        string sceneName = Global.SceneMgr.SceneNameNow;

        int currentLevel = 0;

        if (sceneName.Length == 3)
            currentLevel = byte.Parse(sceneName.Substring(0, 1));
        else if (sceneName.Length == 4)
            currentLevel = byte.Parse(sceneName.Substring(0, 2));

        if (BlackHouseArray[currentLevel].gameObject.activeSelf)
        {
            Global.audioMgr.PlayAudio("house");
        }
        // Starting from zero scale lets phase 1 grow the house into view.
        BlackHouseArray[currentLevel].transform.localScale = new Vector3(0f, 0f, 1f);
    }

    private void change()
    {
        // The level is derived again on every tick rather than stored, so it follows the current
        // scene name.
        string sceneName = Global.SceneMgr.SceneNameNow;

        int currentLevel = 0;

        if (sceneName.Length == 3)
            currentLevel = byte.Parse(sceneName.Substring(0, 1));
        else if (sceneName.Length == 4)
            currentLevel = byte.Parse(sceneName.Substring(0, 2));

        switch (ChangeState)
        {
            // Grow 0.05 per tick and rise 2 units: from scale 0 this takes about 20 ticks, roughly
            // 0.4 s at the 0.02 s repeat, and lifts the house about 40 units.
            case 1:
                BlackHouseArray[currentLevel].transform.localScale += new Vector3(0.05f, 0.05f, 0f);
                BlackHouseArray[currentLevel].transform.localPosition += new Vector3(0f, 2f, 0f);


                if (BlackHouseArray[currentLevel].transform.localScale.x >= 1f)
                    ChangeState = 2;
                break;
            // Flatten y by 0.001 and sink 2 units per tick; about 20 ticks take y from 1 to 0.98
            // and bring the house back down roughly the 40 units phase 1 raised it.
            case 2:
                BlackHouseArray[currentLevel].transform.localScale += new Vector3(0f, -0.001f, 0f);
                BlackHouseArray[currentLevel].transform.localPosition += new Vector3(0f, -2f, 0f);

                if (BlackHouseArray[currentLevel].transform.localScale.y <= 0.98f)
                    ChangeState = 3;
                break;
            // Phases 3 to 5 trade width for height in 0.02 steps: x goes to 1.2, back to 0.8, then
            // to 1, with y moving the opposite way by the same amounts.
            case 3:
                BlackHouseArray[currentLevel].transform.localScale += new Vector3(0.02f, -0.02f, 0f);

                if (BlackHouseArray[currentLevel].transform.localScale.x >= 1.2f)
                    ChangeState = 4;
                break;
            case 4:
                BlackHouseArray[currentLevel].transform.localScale += new Vector3(-0.02f, 0.02f, 0f);

                if (BlackHouseArray[currentLevel].transform.localScale.x <= 0.8f)
                    ChangeState = 5;
                break;
            case 5:
                BlackHouseArray[currentLevel].transform.localScale += new Vector3(0.02f, -0.02f, 0f);

                if (BlackHouseArray[currentLevel].transform.localScale.x >= 1f)
                    ChangeState = 6;
                break;
        }
    }

    /// <summary>
    /// 物体播放初始化
    /// </summary>
    public void Init()
    {
        Global.CRole.isPassSteal = false;

        // Button 0 is never hidden; every other button and all houses, locks and markers are
        // hidden first, then shown again below as progress allows.
        for (int i = 0; i <= 30; i++)
        {
            if (i >= 1)
                LevelBtnArray[i].gameObject.SetActive(false);
        }

        for (int i = 0; i <= 29; i++)
        {
            HouseArray[i].gameObject.SetActive(false);
            BlackHouseArray[i].gameObject.SetActive(false);
            LockArray[i].gameObject.SetActive(false);
            NopassBtnArray[i].gameObject.SetActive(false);
        }

        // Worked case with MaxLevelPass = 3: index is 2, so stars for entries 0 to 2, buttons 0 to
        // 3, houses 0 to 2, locks and not-passed markers 4 to 29, then button 4 and black house 3
        // after the cap check.
        int index = Global.CRole.MaxLevelPass - 1;
	
        // The total is recounted from saved data on each Init, and the star gates in OnLevelClick
        // read this value.
        Global.CRole.PlayerStarTotal = 0;

        for (int i = 0; i <= 29; i++)
        {
            if (i <= index)
            {
                StarArray[i].gameObject.SetActive(true);
                UISprite star1 = StarArray[i].transform.FindChild("Sprite1").GetComponent<UISprite>();
                UISprite star2 = StarArray[i].transform.FindChild("Sprite2").GetComponent<UISprite>();
                UISprite star3 = StarArray[i].transform.FindChild("Sprite3").GetComponent<UISprite>();
                LevelSavedData ldata = Global.DataMgr.GetSavedData().LData[i];

                // Only the patterns 1-0-0, 1-1-0 and 1-1-1 count; any other combination, such as
                // all zero, shows and adds no stars.
                if (ldata.Star[0] == 0 && ldata.Star[1] == 0 && ldata.Star[2] == 0)
                {
                    continue;
                }

                if (ldata.Star[0] == 1 && ldata.Star[1] == 0 && ldata.Star[2] == 0)
                {
                    star1.gameObject.SetActive(true);
                    
                    Global.CRole.PlayerStarTotal++;

                }
                else if (ldata.Star[0] == 1 && ldata.Star[1] == 1 && ldata.Star[2] == 0)
                {
                    star1.gameObject.SetActive(true);
                    star2.gameObject.SetActive(true);
                    
                    Global.CRole.PlayerStarTotal += 2;
                }
                else if (ldata.Star[0] == 1 && ldata.Star[1] == 1 && ldata.Star[2] == 1)
                {
                    star1.gameObject.SetActive(true);
                    star2.gameObject.SetActive(true);
                    star3.gameObject.SetActive(true);

                    Global.CRole.PlayerStarTotal += 3;

                }

            }


        }


        //===按钮开启长度
        for (int i = 0; i <= 30; i++)
        {
            if (i <= Global.CRole.MaxLevelPass)
            {
                LevelBtnArray[i].gameObject.SetActive(true);


            }

        }

        //===房子
        for (int i = 0; i <= 29; i++)
        {
            if (i <= Global.CRole.MaxLevelPass - 1)
            {
                HouseArray[i].gameObject.SetActive(true);
            }
        }

        for (int i = 0; i <= 29; i++)
        {
            if (i > Global.CRole.MaxLevelPass)
            {
                LockArray[i].gameObject.SetActive(true);
                NopassBtnArray[i].gameObject.SetActive(true);
            }
        }

        // Clears every waiting figure before placing one on the button of the current scene's
        // level.
        foreach (UIButton btn in LevelBtnArray)
        {
            btn.transform.FindChild("redman_wait").gameObject.SetActive(false);
        }

        // Same scene name parsing as HouseScale, so the figure starts on the level of the scene
        // last loaded.
        if (Global.SceneMgr.SceneNameNow.Length == 3)
            oldClick = (ushort)int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 1));
        else if (Global.SceneMgr.SceneNameNow.Length == 4)
            oldClick = (ushort)int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 2));

        LevelBtnArray[oldClick].transform.FindChild("redman_go").gameObject.SetActive(false);
        LevelBtnArray[oldClick].transform.FindChild("redman_come").gameObject.SetActive(false);
        LevelBtnArray[oldClick].transform.FindChild("redman_wait").gameObject.SetActive(true);

        // Levels 16 and up start the map at y 70, and earlier ones at y 700.
        if (oldClick >= 16)
        {
            bg.transform.localPosition =new Vector3(-426, 70, 0);
        }
        else
        {
            bg.transform.localPosition = new Vector3(-426, 700, 0);
        }
		

        // Once MaxLevelPass equals the cap there is no next level, so no extra button or black
        // house is shown.
        if (Global.CRole.MaxLevelPass == ConstPreference.MAX_PASS_COUNT)
        {
            return;
        }

        // Shows the next level's button and its black house; HouseScale plays its sound only when
        // the black house at the current level is active.
        LevelBtnArray[Global.CRole.MaxLevelPass + 1].gameObject.SetActive(true);

        //===黑房子
        BlackHouseArray[Global.CRole.MaxLevelPass].gameObject.SetActive(true);
        
    }


    private bool isPC;
    void Start()
    {

        // Start runs before the first Update, so the input branch is fixed from Main's isPC flag
        // when the form appears.
        isPC = Camera.main.GetComponent<Main>().isPC;
    }


    /// <summary>
    /// Moves the map by the touch delta divided by 300, using the viewport values Update just
    /// computed for the shifted markers; if any marker would enter the view, the whole move is
    /// cancelled.
    /// </summary>
    void TouchMove(float tempx, float tempy)
    {
        float x = bg.transform.position.x;
        float y = bg.transform.position.y;
        if (vpx1 > 0 || vpy1 < 1 || vpx3 < 1 || vpy3 > 0)
        {
            return;
        }
        bg.transform.position = new Vector3(x + tempx / 300f, y + tempy / 300f, 0);
    }

    /// <summary>
    /// Zooms in 0.03 per call up to 1.3 using the cached viewport values; at scale 1.28 the next
    /// step would give 1.31, so the scale stays at 1.28.
    /// </summary>
    void TouchLarger()
    {
        float x = ScaleObj.transform.localScale.x;
        float y = ScaleObj.transform.localScale.y;

        if (vpy3 > 0 || vpy1 < 1 || vpx3 < 1 || vpx1 > 0 || ScaleObj.transform.localScale.x + 0.03f > 1.3f)
        {
            return;
        }
        ScaleObj.transform.localScale = new Vector3(x + 0.03f, y + 0.03f, 1);
    }

    /// <summary>
    /// Refreshes all four viewport values with the markers nudged 0.03 inward, then zooms out 0.04
    /// per call unless an edge would show or the scale would fall below 0.5; for example 0.52 stays
    /// because 0.48 is too small.
    /// </summary>
    void TouchSmaller()
    {
        float x = ScaleObj.transform.localScale.x;
        float y = ScaleObj.transform.localScale.y;

        //--左
        Vector3 tt1 = new Vector3(t1.transform.position.x + 0.03f, t1.transform.position.y, 0);
        vpx1 = UICamera.currentCamera.WorldToViewportPoint(tt1).x;
        //--右
        Vector3 tt3 = new Vector3(t3.transform.position.x - 0.03f, t3.transform.position.y, 0);
        vpx3 = UICamera.currentCamera.WorldToViewportPoint(tt3).x;
        //--上
        Vector3 tt1n = new Vector3(t1.transform.position.x, t1.transform.position.y - 0.03f, 0);
        vpy1 = UICamera.currentCamera.WorldToViewportPoint(tt1n).y;
        //--下
        Vector3 tt3n = new Vector3(t3.transform.position.x, t3.transform.position.y + 0.03f, 0);
        vpy3 = UICamera.currentCamera.WorldToViewportPoint(tt3n).y;

        if (vpy3 > 0 || vpy1 < 1 || vpx3 < 1 || vpx1 > 0 || ScaleObj.transform.localScale.x - 0.04f < 0.5f)
        {
            return;
        }

        ScaleObj.transform.localScale = new Vector3(x - 0.04f, y - 0.04f, 1);
    }
    int state = 0;
    public void Update()
    {
        // States 1 and 2 run the walk set up by OnLevelClick; 0 means idle, and OnLevelClick
        // accepts clicks only then.
        switch (state)
        {
            case 1:
                LevelBtnArray[oldClick].transform.FindChild("redman_wait").gameObject.SetActive(false);
                LevelBtnArray[oldClick].transform.FindChild("redman_go").gameObject.SetActive(true);
                LevelBtnArray[oldClick].transform.FindChild("redman_go").GetComponent<UISpriteAnimation>().framesPerSecond = 25;
			
                // The go animation ends at the frame named 003; the frame is reset to 001 so the
                // next walk starts from the beginning, then the come animation takes over.
                if (LevelBtnArray[oldClick].transform.FindChild("redman_go").GetComponent<UISprite>().spriteName == "003")
                {
                    LevelBtnArray[oldClick].transform.FindChild("redman_go").GetComponent<UISprite>().spriteName = "001";
                    LevelBtnArray[oldClick].transform.FindChild("redman_go").gameObject.SetActive(false);
					
                    state = 2;
                }
                break;
            case 2:
                LevelBtnArray[newClick].transform.FindChild("redman_come").gameObject.SetActive(true);
                LevelBtnArray[newClick].transform.FindChild("redman_come").GetComponent<UISpriteAnimation>().framesPerSecond = 25;

                // Once the come animation reaches frame 007, the figure waits on the new button,
                // which becomes oldClick for the next click.
                if (LevelBtnArray[newClick].transform.FindChild("redman_come").GetComponent<UISprite>().spriteName == "007")
                {
                    LevelBtnArray[newClick].transform.FindChild("redman_come").GetComponent<UISprite>().spriteName = "001";
                    LevelBtnArray[newClick].transform.FindChild("redman_come").gameObject.SetActive(false);
                    LevelBtnArray[newClick].transform.FindChild("redman_wait").gameObject.SetActive(true);
                    oldClick = newClick;

                    state = 0;
                }
                break;

        }
        

		//PC调试用
        if (isPC)
        {
            // Arrow keys pan 0.05 per frame; each key checks only the edge it moves toward, and
            // its return ends Update for this frame, skipping later keys and the snap-back.
            float x = bg.transform.position.x;
            float y = bg.transform.position.y;

            if (Input.GetKey(KeyCode.UpArrow))
            {
                Vector3 tt3 = new Vector3(t3.transform.position.x, t3.transform.position.y + 0.03f, 0);
                vpy3 = UICamera.currentCamera.WorldToViewportPoint(tt3).y;

                if (vpy3 > 0)
                {
                    return;
                }
                bg.transform.position = new Vector3(x, y + 0.05f, 0);
            }

            if (Input.GetKey(KeyCode.DownArrow))
            {
                Vector3 tt1 = new Vector3(t1.transform.position.x, t1.transform.position.y - 0.03f, 0);
                vpy1 = UICamera.currentCamera.WorldToViewportPoint(tt1).y;

                if (vpy1 < 1)
                {
                    return;
                }

                bg.transform.position = new Vector3(x, y - 0.05f, 0);
            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                //--右
                Vector3 tt3 = new Vector3(t3.transform.position.x - 0.03f, t3.transform.position.y, 0);
                vpx3 = UICamera.currentCamera.WorldToViewportPoint(tt3).x;

                if (vpx3 < 1)
                {
                    return;
                }
                bg.transform.position = new Vector3(x - 0.05f, y, 0);
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                //--左
                Vector3 tt1 = new Vector3(t1.transform.position.x + 0.03f, t1.transform.position.y, 0);
                vpx1 = UICamera.currentCamera.WorldToViewportPoint(tt1).x;

                if (vpx1 > 0)
                {
                    return;
                }
                bg.transform.position = new Vector3(x + 0.05f, y, 0);
            }

			
            if (Input.GetKey(KeyCode.Keypad1))
            {
                TouchLarger();
            }
            if (Input.GetKey(KeyCode.Keypad0))
            {
                TouchSmaller();
            }

            
            // Snap-back: while a border sprite is inside the view, the map is pushed 0.04 per
            // frame until it covers that side again; a left border at viewport x 0.1, for example,
            // moves the map left until x is 0 or less.
            float lx = UICamera.currentCamera.WorldToViewportPoint(left.transform.position).x;

            if (lx > 0)
            {
                bg.transform.position = bg.transform.position + new Vector3(-0.04f, 0, 0);
            }

            float rx = UICamera.currentCamera.WorldToViewportPoint(right.transform.position).x;

            if (rx < 1)
            {
                bg.transform.position = bg.transform.position + new Vector3(0.04f, 0, 0);
            }

            float ty = UICamera.currentCamera.WorldToViewportPoint(top.transform.position).y;

            if (ty < 1)
            {
                bg.transform.position = bg.transform.position + new Vector3(0, 0.04f, 0);
            }

            float dy = UICamera.currentCamera.WorldToViewportPoint(down.transform.position).y;

            if (dy > 0)
            {
                bg.transform.position = bg.transform.position + new Vector3(0, -0.04f, 0);
            }
        }
        else
        {
            // One-finger drag predicts both markers' viewport positions after the delta divided by
            // 290, so TouchMove can refuse a move before it exposes an edge.
            if (Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    tempPos = Input.GetTouch(0).deltaPosition;

                    Vector3 tt1 = new Vector3(t1.transform.position.x + tempPos.x / 290f, t1.transform.position.y + tempPos.y / 290f, 0);
                    vpx1 = UICamera.currentCamera.WorldToViewportPoint(tt1).x;
                    vpy1 = UICamera.currentCamera.WorldToViewportPoint(tt1).y;

                    Vector3 tt3 = new Vector3(t3.transform.position.x + tempPos.x / 290f, t3.transform.position.y + tempPos.y / 290f, 0);
                    vpx3 = UICamera.currentCamera.WorldToViewportPoint(tt3).x;
                    vpy3 = UICamera.currentCamera.WorldToViewportPoint(tt3).y;

                    TouchMove(tempPos.x, tempPos.y);
                }
            }


            // Pinch zooms in when the fingers moved apart since the last stored pair and zooms out
            // otherwise; the pair is stored only on frames where a finger moved.
            if (Input.touchCount > 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Vector2 p1 = Input.GetTouch(0).position;
                    Vector2 p2 = Input.GetTouch(1).position;
                    if (isEnlarge(p1, p2, oldPos1, oldPos2))
                    {
                        TouchLarger();
                    }
                    else
                    {
                        TouchSmaller();
                    }

                    oldPos1 = p1;
                    oldPos2 = p2;
                }
            }

            // Snap-back runs only when no finger is down, at 0.02 per frame.
            if (Input.touchCount == 0)
            {

                float lx = UICamera.currentCamera.WorldToViewportPoint(left.transform.position).x;

                if (lx > 0)
                {
                    bg.transform.position = bg.transform.position + new Vector3(-0.02f, 0, 0);
                }

                float rx = UICamera.currentCamera.WorldToViewportPoint(right.transform.position).x;

                if (rx < 1)
                {
                    bg.transform.position = bg.transform.position + new Vector3(0.02f, 0, 0);
                }

                float ty = UICamera.currentCamera.WorldToViewportPoint(top.transform.position).y;

                if (ty < 1)
                {
                    bg.transform.position = bg.transform.position + new Vector3(0, 0.02f, 0);
                }

                float dy = UICamera.currentCamera.WorldToViewportPoint(down.transform.position).y;

                if (dy > 0)
                {
                    bg.transform.position = bg.transform.position + new Vector3(0, -0.02f, 0);
                }
            }
        }
    }


    /// <summary>
    /// True only when the current finger distance is strictly larger: an old pair 5 apart and a new
    /// pair 10 apart gives true, while equal distances give false, so TouchSmaller is called.
    /// </summary>
    bool isEnlarge(Vector2 v1, Vector2 v2, Vector2 oldv1, Vector2 oldv2)
    {
        float oldJl = Mathf.Sqrt((oldv1.x - oldv2.x) * (oldv1.x - oldv2.x) + (oldv1.y - oldv2.y) * (oldv1.y - oldv2.y));
        float Jl = Mathf.Sqrt((v1.x - v2.x) * (v1.x - v2.x) + (v1.y - v2.y) * (v1.y - v2.y));
        if (oldJl < Jl)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Opens the start form before closing this one; CloseForm also clears LevelFormManager's
    /// cached component.
    /// </summary>
    void OnReturn()
    {
        Global.audioMgr.PlayAudio("Close");
        Global.StartFormMgr.OpenForm();
        Global.LevelFormMgr.CloseForm();
    }
    /// <summary>
    /// When set, OnLevelClick skips the star gates; only aOnGUI sets it.
    /// </summary>
    bool isOpenMaxLevel = false;

    /// <summary>
    /// Two-click flow: a button away from the figure starts the walk (state 1), and a click on the
    /// figure's button enters that level; clicks during a walk only play the button sound.
    /// </summary>
    public void OnLevelClick(byte idx)
    {
        Global.audioMgr.PlayAudio("btn");

        if (state == 0)
        {
            if (oldClick == idx)
            {
                if (!isOpenMaxLevel)
                {
					// Levels 10, 20 and 30 need 20, 45 and 75 stars from the total Init counted;
					// short of that, a tip shows the count and the click ends.
					if (idx == 10 && Global.CRole.PlayerStarTotal < 20)
					{
						Global.TipsFormMgr.OpenForm(this.gameObject, "集齐20颗星星，立即开启关卡！\n星星："+Global.CRole.PlayerStarTotal+"/"+20, false, "确定", "yes", "取消", "OnClickNo");
						return;
					}
					if (idx == 20 && Global.CRole.PlayerStarTotal < 45)
					{
						Global.TipsFormMgr.OpenForm(this.gameObject, "集齐45颗星星，立即开启关卡！\n星星："+Global.CRole.PlayerStarTotal+"/"+45, false, "确定", "yes", "取消", "OnClickNo");
						return;
					}
					if (idx == 30 && Global.CRole.PlayerStarTotal < 75)
					{
						Global.TipsFormMgr.OpenForm(this.gameObject, "集齐75颗星星，立即开启关卡！\n星星："+Global.CRole.PlayerStarTotal+"/"+75, false, "确定", "yes", "取消", "OnClickNo");
						return;
					}
                    
                }

                // PlayingLevel is set before the info form opens because LevelInfoForm.Init reads
                // it.
                Global.CRole.LevelInfo[0].PlayingLevel = idx;

                Global.LevelInfoFormMgr.OpenForm();
                Global.LevelFormMgr.CloseForm();

                // EnterLevel is called only for a level beyond the highest one passed.
                if (Global.CRole.LevelInfo[0].PlayingLevel > Global.CRole.MaxLevelPass)
                {
                    TalkingDataManager.EnterLevel(Global.CRole.LevelInfo[0].PlayingLevel.ToString() + "关");
                }
                return;
            }
            else
            {
                Global.audioMgr.PlayAudio("blink");
                newClick = idx;
                state = 1;
            }
        }

    }

    /// <summary>
    /// Named as the confirm callback of the star-gate tips; it does nothing.
    /// </summary>
    void yes()
    {
    }

    //未开房子
    void OnLevelDouble(byte idx)
    {
    }
}
