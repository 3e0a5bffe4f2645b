/*
 * Runs the level-complete scoring screen as a per-frame state machine. Init resets the display and
 * starts a coroutine that captures one camera frame as the panel background. Update then runs
 * state 1, which fills three gauges in turn (time, enemy discovery, treasure) while counting the
 * score label up toward a total. State 2 plays the star animations and records the earned stars,
 * state 3 shows the buttons and reports statistics once, and the screen then stays in state 4. The
 * level number comes from the first one or two characters of the current scene name, depending on
 * whether the name is three or four characters long, and the button handlers restart, return to
 * level select, or chain into the next level through delayed Invoke calls.
 */
using UnityEngine;
using System.Collections;

public class WinForm : MonoBehaviour {

    /// <summary>
    /// Filled by the OnClick handlers with a detail string and toggled so that it is never shown
    /// together with the three buttons.
    /// </summary>
    public UILabel info;

    public UIButton btn_next;
    public UIButton btn_menu;
    public UIButton btn_restart;
    public UILabel score;

    public UISprite star1;
    public UISprite star2;
    public UISprite star3;

    /// <summary>
    /// Gauge roots whose children rise1..rise4 and wave1..wave4 are switched by Level1..Level4;
    /// Init hides all their sprites through SetEffectFalse.
    /// </summary>
    public GameObject gametime;
    public GameObject enemy;
    public GameObject box;

    public UITexture textureBg;

    /// <summary>
    /// 1 counts the score, 2 animates the stars, 3 does the one-shot results and reporting, 4 is
    /// idle; the OnClick handlers only act in 4.
    /// </summary>
    private byte state = 1; //控制数量
    //控制星星的状态
    private byte SingleStarState = 1;
    /// <summary>
    /// Which star is animating; StarScale sets it to its b1 argument when a star settles.
    /// </summary>
    private byte StarState = 1;
    //控制水位的独立小状态
    private byte waterState = 1;

    private bool isShowBtn = false;

    /// <summary>
    /// Set by the getInfo helpers from the bracket matched in Check; the base scores and tapUp_time
    /// feed the total in Update.
    /// </summary>
    private int baseScore_time; private int tapUp_time; private int tapDown_time;
    private int baseScore_enemy; private int tapUp_enemy; private int tapDown_enemy;
    private int baseScore_treasure; private int tapUp_treasure; private int tapDown_treasure;

    /// <summary>
    /// Recomputed every state-1 frame; read by the star thresholds, the best-score save and the
    /// info texts.
    /// </summary>
    int total;
    /// <summary>
    /// Level multiplier from GetCoefficientByLevelId, applied only to the time part of the total.
    /// </summary>
    float  Coefficient;
    int NumDuration;

    public void Init()
    {
        // The coroutine yields one frame before using the texture, so the camera has rendered into
        // it before the scene is destroyed.
        StartCoroutine(getTextureBgByCamera());

        state = 1;
        SingleStarState = 1;
        StarState = 1;
        waterState = 1;

        score.text = "0";
        // Stars start at scale 10 so the first StarScale phase can shrink them down in 0.9 steps.
        star1.transform.localScale = new Vector3(10f, 10f, 10f);
        star2.transform.localScale = new Vector3(10f, 10f, 10f);
        star3.transform.localScale = new Vector3(10f, 10f, 10f);
        star1.gameObject.SetActive(false);
        star2.gameObject.SetActive(false);
        star3.gameObject.SetActive(false);

        SetEffectFalse(gametime);
        SetEffectFalse(enemy);
        SetEffectFalse(box);

        // The score label stays visible and the buttons stay hidden until state 3 swaps them.
        score.gameObject.SetActive(true);
        btn_next.gameObject.SetActive(false);
        btn_menu.gameObject.SetActive(false);
        btn_restart.gameObject.SetActive(false);

        // "3-1" gives level 3 and "12-1" gives level 12; names of any other length leave
        // ShowStarLevel unchanged.
        if (Global.SceneMgr.SceneNameNow.Length == 3)
        {
            Global.RoleMgr.ShowStarLevel = (ushort)(int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 1)));
        }
        else if (Global.SceneMgr.SceneNameNow.Length == 4)
        {
            Global.RoleMgr.ShowStarLevel = (ushort)(int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 2)));
        }
    }

    IEnumerator getTextureBgByCamera()
    {
        RenderTexture tr = new RenderTexture(900, 600, 1);
        // Redirects the main camera to an off-screen 900x600 texture so the last gameplay frame
        // becomes the panel background.
        Camera.main.targetTexture = tr;
        // Yielding a plain object waits one frame, during which the camera draws into tr.
        yield return tr;

        Material material = new Material(Shader.Find("Particles/Alpha Blended"));
        material.mainTexture = tr;
        textureBg.material = material;
        textureBg.MakePixelPerfect();

        
        // The scene is destroyed only after the frame is captured, and the camera target is
        // cleared so rendering goes back to the screen; the material keeps showing the captured
        // texture.
        Global.SceneMgr.DestroyScence(true);
        Camera.main.targetTexture = null;
    }

    private void SetEffectFalse(GameObject obj)
    {
        // Without includeInactive only active sprites are returned, and obj's own UISprite is
        // included if it has one.
        UISprite[] sp = obj.transform.GetComponentsInChildren<UISprite>();
        foreach(var item in sp)
        {
            item.gameObject.SetActive(false);
        }
    }
    #region
    /// <summary>
    /// Each getInfo helper only stores its bracket triple; Update and Check call them again every
    /// counting frame.
    /// </summary>
    private void getInfoTime(int basenum, int up, int down)
    {
        baseScore_time = basenum;
        tapUp_time = up;
        tapDown_time = down;
    }
    private void getInfoEnemy(int basenum, int up, int down)
    {
        baseScore_enemy = basenum;
        tapUp_enemy = up;
        tapDown_enemy = down;
    }
    private void getInfoTreasure(int basenum, int up, int down)
    {
        baseScore_treasure = basenum;
        tapUp_treasure = up;
        tapDown_treasure = down;
    }
    #endregion

    /// <summary>
    /// Parses the level like Init; showStarLevel stays 0 for other name lengths and so takes case
    /// 0, and levels above 30 keep the previous Coefficient. Example: "5-2" gives level 5, so
    /// Coefficient becomes 1.5.
    /// </summary>
    private void GetCoefficientByLevelId()
    {
        //获得系数
        ushort showStarLevel=0;
        if (Global.SceneMgr.SceneNameNow.Length == 3) { showStarLevel = (ushort)(int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 1))); }
        else if (Global.SceneMgr.SceneNameNow.Length == 4) { showStarLevel = (ushort)(int.Parse(Global.SceneMgr.SceneNameNow.Substring(0, 2))); }
        switch (showStarLevel)
        {
            case 0: Coefficient = 2.8f; break;
            case 1: Coefficient = 1.5f; break;
            case 2: Coefficient = 1f; break;
            case 3: Coefficient = 0.98f; break;
            case 4: Coefficient = 1.5f; break;
            case 5: Coefficient = 1.5f; break;
            case 6: Coefficient = 1.37f; break;
            case 7: Coefficient = 1.4f; break;
            case 8: Coefficient = 1f; break;
            case 9: Coefficient = 1.38f; break;
            case 10: Coefficient = 2.1f; break;
            case 11: Coefficient = 0.98f; break;
            case 12: Coefficient = 1.36f; break;
            case 13: Coefficient = 2.1f; break;
            case 14: Coefficient = 1.4f; break;
            case 15: Coefficient = 2f; break;
            case 16: Coefficient = 2.1f; break;
            case 17: Coefficient = 2f; break;
            case 18: Coefficient = 1.8f; break;
            case 19: Coefficient = 2.1f; break;
            case 20: Coefficient = 2f; break;
            case 21: Coefficient = 2.27f; break;
            case 22: Coefficient = 2.23f; break;
            case 23: Coefficient = 2.5f; break;
            case 24: Coefficient = 2.5f; break;
            case 25: Coefficient = 4f; break;
            case 26: Coefficient = 4.1f; break;
            case 27: Coefficient = 4.2f; break;
            case 28: Coefficient = 4.3f; break;
            case 29: Coefficient = 4.4f; break;
            case 30: Coefficient = 4.5f; break;
        }
    }
    //更新水位
    void Level1(GameObject obj)
    {
        obj.transform.FindChild("rise1").gameObject.SetActive(true);
        if (obj.transform.FindChild("rise1").GetComponent<UISprite>().spriteName == "00004")
        {
            obj.transform.FindChild("rise1").GetComponent<UISprite>().spriteName = "00001";

            obj.transform.FindChild("rise1").gameObject.SetActive(false);
            obj.transform.FindChild("wave1").gameObject.SetActive(true);

            if (waterState == 1)//进入下一次判断
                waterState = 2;
            else if (waterState == 2)
                waterState = 3;
            else if (waterState == 3)
                waterState = 4;
        }
    }
    /// <summary>
    /// Same as Level1 for the rise2 and wave2 pair, with its own end frame.
    /// </summary>
    void Level2(GameObject obj)
    {
        obj.transform.FindChild("rise2").gameObject.SetActive(true);
        if (obj.transform.FindChild("rise2").GetComponent<UISprite>().spriteName == "00008")
        {
            obj.transform.FindChild("rise2").GetComponent<UISprite>().spriteName = "00001";

            obj.transform.FindChild("rise2").gameObject.SetActive(false);
            obj.transform.FindChild("wave2").gameObject.SetActive(true);

            if (waterState == 1)
                waterState = 2;
            else if (waterState == 2)
                waterState = 3;
            else if (waterState == 3)
                waterState = 4;
        }
    }
    /// <summary>
    /// Same as Level1 for rise3 and wave3.
    /// </summary>
    void Level3(GameObject obj)
    {
        obj.transform.FindChild("rise3").gameObject.SetActive(true);
        if (obj.transform.FindChild("rise3").GetComponent<UISprite>().spriteName == "00011")
        {
            obj.transform.FindChild("rise3").GetComponent<UISprite>().spriteName = "00001";

            obj.transform.FindChild("rise3").gameObject.SetActive(false);
            obj.transform.FindChild("wave3").gameObject.SetActive(true);

            if (waterState == 1)
                waterState = 2;
            else if (waterState == 2)
                waterState = 3;
            else if (waterState == 3)
                waterState = 4;
        }
    }
    /// <summary>
    /// Same as Level1 for rise4 and wave4.
    /// </summary>
    void Level4(GameObject obj)
    {
        obj.transform.FindChild("rise4").gameObject.SetActive(true);
        if (obj.transform.FindChild("rise4").GetComponent<UISprite>().spriteName == "00015")
        {
            obj.transform.FindChild("rise4").GetComponent<UISprite>().spriteName = "00001";

            obj.transform.FindChild("rise4").gameObject.SetActive(false);
            obj.transform.FindChild("wave4").gameObject.SetActive(true);

            if (waterState == 1)
                waterState = 2;
            else if (waterState == 2)
                waterState = 3;
            else if (waterState == 3)
                waterState = 4;
        }
    }

    /// <summary>
    /// Re-derives all three brackets from the current globals and overwrites what the gauge switch
    /// set, so the total follows live values even after a gauge has finished; its time boundaries
    /// are 60/120/180/240, not the gauge's. Example: 75 s gives getInfoTime(7000, 119, 61).
    /// Evaluate values outside 0..4 match no branch and keep the previous bracket.
    /// </summary>
    void Check()
    {
        //update info 1~4
        #region//根据时间更新系数分数
        float s = Global.RoleMgr.seconds;
        if (s <= 60)
            getInfoTime(10000, 60, 60);
        else if (s > 60 && s < 120)
            getInfoTime(7000, 119, 61);
        else if (s >= 120 && s < 180)
            getInfoTime(4500, 179, 120);
        else if (s >= 180 && s < 240)
            getInfoTime(2000, 239, 180);
        else if (s >= 240)
            getInfoTime(1000, 240, 240);
        #endregion

        #region//根据发现役
        if (Global.RoleMgr.DiscoveredEvaluate == 4)
            getInfoEnemy(250, 10, 6);
        else if (Global.RoleMgr.DiscoveredEvaluate == 3)
            getInfoEnemy(1500, 5, 4);
        else if (Global.RoleMgr.DiscoveredEvaluate == 2)
            getInfoEnemy(3000, 3, 2);
        else if (Global.RoleMgr.DiscoveredEvaluate == 1)
            getInfoEnemy(5500, 1, 1);
        else if (Global.RoleMgr.DiscoveredEvaluate == 0)
            getInfoEnemy(8000, 0, 0);
        #endregion

        #region//根据寻宝役
        if (Global.RoleMgr.TreasureEvaluate == 0)
            getInfoTreasure(250, 0, 0);
        else if (Global.RoleMgr.TreasureEvaluate == 1)
            getInfoTreasure(2500, 1, 1);
        else if (Global.RoleMgr.TreasureEvaluate == 2)
            getInfoTreasure(5000, 2, 2);
        else if (Global.RoleMgr.TreasureEvaluate == 3)
            getInfoTreasure(8000, 3, 3);
        else if (Global.RoleMgr.TreasureEvaluate == 4)
            getInfoTreasure(12000, 4, 4);
        #endregion
    }

    void Update()
    {
        // Nothing in Update checks that Init has run, so the component relies on state starting at
        // 1.
        switch (state)
        {
            case 1:
                {
                    #region
                    //根据时间更新水位
                    switch (waterState)
                    {
                        case 1:
                            {
                                float s = Global.RoleMgr.seconds;
                                // The matching rise animation is called again every frame until it
                                // ends. Example: 45 s plays rise4 and 250 s plays rise1, while 329
                                // s or more skips the animation and moves straight to the enemy
                                // gauge.
                                if (s <= 60) { getInfoTime(10000, 60, 60); Level4(gametime); }
                                else if (s > 60 && s < 119) { getInfoTime(7000, 119, 61); Level3(gametime); }
                                else if (s >= 119 && s < 209) { getInfoTime(4500, 179, 120); Level2(gametime); }
                                else if (s >= 209 && s < 329) { getInfoTime(2000, 239, 180); Level1(gametime); }
                                else if (s >= 329)
                                {
                                    getInfoTime(1000, 240, 240);
                                    waterState = 2;
                                }
                            }
                            break;
                        // DiscoveredEvaluate 4, or any value outside 0..4, skips to the treasure
                        // gauge; lower values play higher-numbered animations, so 0 plays rise4
                        // and 3 plays rise1.
                        case 2:
                            {
                                //根据发现率更新水位
                                if (Global.RoleMgr.DiscoveredEvaluate == 4) { waterState = 3; getInfoEnemy(250, 10, 6); }
                                else if (Global.RoleMgr.DiscoveredEvaluate == 3) { Level1(enemy); getInfoEnemy(1500, 5, 4); }
                                else if (Global.RoleMgr.DiscoveredEvaluate == 2) { Level2(enemy); getInfoEnemy(3000, 3, 2); }
                                else if (Global.RoleMgr.DiscoveredEvaluate == 1) { Level3(enemy); getInfoEnemy(5500, 1, 1);}
                                else if (Global.RoleMgr.DiscoveredEvaluate == 0) { Level4(enemy); getInfoEnemy(8000, 0, 0); }
                                else { waterState = 3; getInfoEnemy(250, 10, 6); }
                            }
                            break;
                        // TreasureEvaluate 0 skips straight to done; 1 to 4 play rise1 to rise4.
                        case 3:
                            {
                                //根据宝物数量更新水位
                                if (Global.RoleMgr.TreasureEvaluate == 0) { waterState = 4; getInfoTreasure(250, 0, 0); }
                                else if (Global.RoleMgr.TreasureEvaluate == 1) { Level1(box); getInfoTreasure(2500, 1, 1); }
                                else if (Global.RoleMgr.TreasureEvaluate == 2) { Level2(box); getInfoTreasure(5000, 2, 2); }
                                else if (Global.RoleMgr.TreasureEvaluate == 3) { Level3(box); getInfoTreasure(8000, 3, 3); }
                                else if (Global.RoleMgr.TreasureEvaluate == 4) { Level4(box); getInfoTreasure(12000, 4, 4); }
                            }
                            break;
                    }
                    #endregion
                    #region//播放时间统计
                    // Starts the counting sound only if it is not already playing, because this
                    // runs every frame.
                    if (!Global.audioMgr.checkEOMIsPlaying("Score")) Global.audioMgr.PlayAudio("Score", true, false);
                    //每次调用计算分数的时候重新读取各项数值，因为首个界面数值信息明细可能会被改变
                    Check();
                    // Seconds left under the bracket's upper bound, floored at 0. Example: 75 s
                    // falls in the 119 bracket, so t is 44.
                    int t = tapUp_time - Global.RoleMgr.seconds;
                    if (t < 0) t = 0;

                    //根据被关卡更新最后的次数
                    GetCoefficientByLevelId();

                    // Example: (7000 + 44 * 10) * 1.5 = 11160 at level 5; the cast to int
                    // truncates.
                    float t1 = (baseScore_time + t * 10) * Coefficient;
                    int allnum_time = (int)t1;
                    // The discovery count is capped at 6 before the bonus. Example: Evaluate 2
                    // gives 3000 + (6 - 2) * 500 = 5000.
                    int allnum_enemy = baseScore_enemy + (6 - (Global.RoleMgr.DiscoveredEvaluate >= 6 ? 6 : Global.RoleMgr.DiscoveredEvaluate)) * 500;
                    int allnum_treasure = baseScore_treasure;

                    // Example: 11160 + 5000 + 5000 (treasure 2) = 21160, which lands in the
                    // two-star range.
                    total = allnum_time + allnum_enemy + allnum_treasure;
                    // The label must hold only digits, which is why Init sets it to "0".
                    int temp = int.Parse(score.text);

                    // Adds a hundredth of the total per frame, so the count reaches the total in
                    // about 100 frames.
                    temp += total / 100;

                    score.text = "" + temp;
                    // Once the count meets or passes the total, the label is clamped to the exact
                    // total.
                    if (int.Parse(score.text) >= total) { Global.audioMgr.PlayAudio("Score", false, false); score.text = total.ToString(); }
                    #endregion

                    #region//如果计分结束后关闭计分显示并初始化三颗星星大小
                    // Counting ends when every gauge is done, and the total of that frame is what
                    // gets saved and judged for stars.
                    if (waterState == 4)
                    {
                        Global.audioMgr.PlayAudio("Score", false, false);
                        state = 2;

                        //将最好记录放进缓存，由于有多个关卡，所以每个关卡的信息放进不同的Key中
                        string str = Global.SceneMgr.SceneNameNow;
                        int LevelNum = 0;
                        if (str.Length == 3) LevelNum = byte.Parse(str.Substring(0, 1));
                        else if (str.Length == 4) LevelNum = byte.Parse(str.Substring(0, 2));

                        // PlayerPrefs.GetInt returns 0 for a missing key, so the first positive
                        // total for a level is always stored; each level has its own "Score" +
                        // number key.
                        if (PlayerPrefs.GetInt("Score" + LevelNum.ToString()) < total)
                        {
                            PlayerPrefs.SetInt("Score" + LevelNum.ToString(), total);
                        }

                        Global.CRole.BestScore = PlayerPrefs.GetInt("Score" + LevelNum.ToString());
                    }
                    #endregion
                }
                break;
            // Runs every frame until StarScale sets state to 3, so the ModefyStar writes below
            // repeat with the same values while the animation plays.
            case 2:
                {
                    //星1点亮的时候设置其Active为true星2，3依次执行动画1次
                    star1.gameObject.SetActive(true);

                    //如果总分不足10000，根本没有星星的时候
                    if (total < 10000)
                    {
                        Global.RoleMgr.StartNum = 0;
                        star1.gameObject.SetActive(false);
                        state = 3;
                    }
                    //如果总分位于10000-20000的时候有一颗星
                    if (total >= 10000 && total <= 20000)
                    {
                        string str = Global.SceneMgr.SceneNameNow;
                        if (str.Length == 3)
                        {
                            // Skips level 0, whose index would be -1; ModefyStar gets the level
                            // index, the star slot (0 to 2) and the value 1.
                            if (int.Parse(str.Substring(0, 1)) - 1 != -1)//如果不是第一关的话就更新星级数据
                                Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 1)) - 1, 0, 1);
                        }
                        else if (str.Length == 4)
                        {
                            Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 2)) - 1, 0, 1);
                        }
                        Global.RoleMgr.StartNum = 1;
                        // One star: star1 is animated and passed as its own next star, and b2 = 3
                        // ends the star state when it settles.
                        StarScale(star1, star1, 1, 3);
                    }
                    //如果总分位于20001-31999
                    if (total > 20000 && total <= 31999)
                    {
                        string str = Global.SceneMgr.SceneNameNow;
                        if (str.Length == 3)
                        {
                            if (int.Parse(str.Substring(0, 1)) - 1 != -1)//如果不是第一关的话就更新星级数据
                            {
                                Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 1)) - 1, 0, 1);
                                Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 1)) - 1, 1, 1);
                            }
                        }
                        else if (str.Length == 4)
                        {
                            Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 2)) - 1, 0, 1);
                            Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 2)) - 1, 1, 1);
                        }
                        Global.RoleMgr.StartNum = 2;
                        #region
                        switch (StarState)
                        {
                            case 1:
                                // Two stars: star1 settles and activates star2 with StarState 2,
                                // and that star then settles with state 3.
                                StarScale(star1, star2, 2, 2);
                                break;
                            case 2:
                                StarScale(star2, star2, 1, 3);
                                break;
                        }
                        #endregion
                    }
                    //如果总分大于等于31999的时候
                    if (total >= 31999)
                    {
                        string str = Global.SceneMgr.SceneNameNow;

                        if (str.Length == 3)
                        {
                            if (int.Parse(str.Substring(0, 1)) - 1 != -1)//如果不是第一关的话就更新星级数据
                            {
                                Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 1)) - 1, 0, 1);
                                Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 1)) - 1, 1, 1);
                                Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 1)) - 1, 2, 1);
                            }
                        }
                        else if (str.Length == 4)
                        {
                            Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 2)) - 1, 0, 1);
                            Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 2)) - 1, 1, 1);
                            Global.DataMgr.ModefyStar(int.Parse(str.Substring(0, 2)) - 1, 2, 1);
                        }
                        Global.RoleMgr.StartNum = 3;
                        #region
                        switch (StarState)
                        {
                            case 1:
                                // Three stars chain star1, then star2, then star3, and only the
                                // last call moves on to state 3.
                                StarScale(star1, star2, 2, 2);
                                break;
                            case 2:
                                StarScale(star2, star3, 3, 2);
                                break;
                            case 3:
                                StarScale(star3, star3, 1, 3);
                                break;
                        }
                        #endregion
                    }
                }
                break;
            case 3:
                {
                    // Runs once, because it ends by setting state to 4; the score label gives way
                    // to the three buttons.
                    score.gameObject.SetActive(false);

                    btn_next.gameObject.SetActive(true);
                    btn_menu.gameObject.SetActive(true);
                    btn_restart.gameObject.SetActive(true);

                    // The star total is recounted from saved data before it is reported.
                    CountStarTotalNum();
                    // Reports the pass statistics and achievement counts, then clears this level's
                    // death counter.
                    TalkingDataManager.NotifPassLevelInfo(Global.CRole.PlayerStarTotal, GetLevelDeathTimes(), Global.SceneMgr.SceneNameNow + "关", Global.RoleMgr.seconds);
                    SetLevelDeathTimesZero();
                    IOSGameCenter.SetPassNPC(Global.CRole.NpcPassedCount);
                    IOSGameCenter.UseItme(Global.CRole.ToolsThrowCount);
                    IOSGameCenter.SetHaveStar(Global.CRole.PlayerStarTotal);
                    Global.CRole.CountHideItemNum();
                    IOSGameCenter.SetHaveTreasure(Global.CRole.GetTreasureCount);
                    state = 4;
                }
                break;
        }
    }

    /// <summary>
    /// Sums earned stars over saved levels 0..29, up to index MaxLevelPass - 1. Only the patterns
    /// 100, 110 and 111 count, as 1, 2 and 3, so a pattern like 010 adds nothing. Example:
    /// MaxLevelPass 3 with 110, 100 and 111 gives 6.
    /// </summary>
    void CountStarTotalNum()
    {
        //进行统计累计星星数量
        int lastLevel = Global.CRole.MaxLevelPass - 1;
        Global.CRole.PlayerStarTotal = 0;
        //遍历所有数据，从第一关到5-6
        for (int i = 0; i <= 29; i++)
        {
            if (i <= lastLevel)
            {
                LevelSavedData ld = Global.DataMgr.GetSavedData().LData[i];
                if (ld.Star[0] == 0 && ld.Star[1] == 0 && ld.Star[2] == 0) continue;
                if (ld.Star[0] == 1 && ld.Star[1] == 0 && ld.Star[2] == 0)
                {
                    Global.CRole.PlayerStarTotal += 1;
                    continue;
                }
                if (ld.Star[0] == 1 && ld.Star[1] == 1 && ld.Star[2] == 0)
                {
                    Global.CRole.PlayerStarTotal += 2;
                    continue;
                }
                if (ld.Star[0] == 1 && ld.Star[1] == 1 && ld.Star[2] == 1)
                {
                    Global.CRole.PlayerStarTotal += 3;
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// The death counter's PlayerPrefs key is just the level number as text, for example "12".
    /// </summary>
    int GetLevelDeathTimes()
    {
        string cashKey = string.Empty;
        if (Global.SceneMgr.SceneNameNow.Length == 3)
        {
            cashKey = Global.SceneMgr.SceneNameNow.Substring(0, 1);
        }
        else if (Global.SceneMgr.SceneNameNow.Length == 4)
        {
            cashKey = Global.SceneMgr.SceneNameNow.Substring(0, 2);
        }
        return PlayerPrefs.GetInt(cashKey);
    }

    /// <summary>
    /// Clears that counter after it has been reported, so the next run of the level starts counting
    /// from zero.
    /// </summary>
    void SetLevelDeathTimesZero()
    {
        string cashKey = string.Empty;
        if (Global.SceneMgr.SceneNameNow.Length == 3)
        {
            cashKey = Global.SceneMgr.SceneNameNow.Substring(0, 1);
        }
        else if (Global.SceneMgr.SceneNameNow.Length == 4)
        {
            cashKey = Global.SceneMgr.SceneNameNow.Substring(0, 2);
        }
        PlayerPrefs.SetInt(cashKey, 0);
    }

    /// <summary>
    /// Animates star and, when it settles, activates nextStar and sets StarState to b1 and state to
    /// b2. From scale 10 it takes 11 shrink frames (0.1), then 8 grow frames (1.7), then 4 settle
    /// frames (0.9).
    /// </summary>
    void StarScale(UISprite star,UISprite nextStar, byte b1, byte b2 = 2)
    {
        switch (SingleStarState)
        {
            case 1:
                if (!Global.audioMgr.checkEOMIsPlaying("StarCome")) Global.audioMgr.PlayAudio("StarCome", true, false);
                star.transform.localScale -= new Vector3(0.9f, 0.9f, 0f);
                if (star.transform.localScale.x < 0.8f) SingleStarState = 2;
                break;
            case 2:
                star.transform.localScale += new Vector3(0.2f, 0.2f, 0f);
                if (star.transform.localScale.x > 1.5f) SingleStarState = 3;
                break;
            case 3:
                if (!Global.audioMgr.checkEOMIsPlaying("StarFall")) Global.audioMgr.PlayAudio("StarFall", true, false);
                star.transform.localScale -= new Vector3(0.2f, 0.2f, 0f);
                if (star.transform.localScale.x < 1)
                {
                    SingleStarState = 1;
                    nextStar.gameObject.SetActive(true);

                    StarState = b1; state = b2;
                }
                break;
        }
    }
    void OnReStart()
    {
        Global.audioMgr.PlayAudio("btn", true, false);
        Global.WinFormMgr.CloseForm();
        // Reloads the first scene of the level held in PlayingLevel, named "<level>-1".
        Global.SceneMgr.SceneInit(Global.CRole.LevelInfo[0].PlayingLevel + "-1", new Vector3(100f, 100f, 100f), true);
    }

    void OnReTurn()
    {
        Global.audioMgr.PlayAudio("btn",true,false);
        Global.WinFormMgr.CloseForm();
        Global.LevelFormMgr.OpenForm();
        Global.MainFormMgr.CloseForm();
        //清除场景
        Global.SceneMgr.DestroyScence(true);
    }

    /// <summary>
    /// A four-character name takes two digits and any other length takes one; level 30 has no next
    /// level, so it returns to level selection.
    /// </summary>
    void OnNext()
    {
        string cashLevelNow = Global.SceneMgr.SceneNameNow;
        int cashLevelNum = 0;
        if (cashLevelNow.Length == 4)
        {
            cashLevelNum = int.Parse(cashLevelNow.Substring(0, 2));
        }
        else
        {
            cashLevelNum = int.Parse(cashLevelNow.Substring(0, 1));
        }

        if (cashLevelNum == 30)
        {
            Global.audioMgr.PlayAudio("btn", true, false);
            Global.WinFormMgr.CloseForm();
            Global.LevelFormMgr.OpenForm();
            Global.MainFormMgr.CloseForm();

            Global.SceneMgr.DestroyScence(true);


        }
        else
        {

            Global.audioMgr.PlayAudio("btn", true, false);
            Global.MainFormMgr.CloseForm();
            Global.SceneMgr.DestroyScence(true);
            Global.LevelFormMgr.OpenForm();

            // WinForm stays open here, because the Invoke calls below need this component alive,
            // and EnterNextLevel2 closes it last.
            Pause.isPause = false;
            // Staggered steps: house animation at 0.5 s, a level click at 1.3 s, and the same
            // click plus closing this form at 2.5 s.
            Invoke("HouseChange", 0.5f);
            Invoke("EnterNextLevel", 1.3f);
            Invoke("EnterNextLevel2", 2.5f);
        }
    }
    void HouseChange()
    {
        if (Global.LevelFormMgr.lf) Global.LevelFormMgr.lf.HouseScale();
    }
    void EnterNextLevel()
    {
        // Unity's null check skips the step if the level form component is gone.
        if (!Global.LevelFormMgr.lf) return;
        string cashLevelNow = Global.SceneMgr.SceneNameNow;
        byte cashLevelNum = 0;
        if (cashLevelNow.Length == 3)
        {
            // The next level is the current level plus one, passed to OnLevelClick.
            cashLevelNum = (byte)(byte.Parse(cashLevelNow.Substring(0, 1)) + 1);
        }
        else
        {
            cashLevelNum = (byte)(byte.Parse(cashLevelNow.Substring(0, 2)) + 1);
        }
        Global.LevelFormMgr.lf.OnLevelClick(cashLevelNum);
    }
    void EnterNextLevel2()
    {
        if (!Global.LevelFormMgr.lf) return;
        string cashLevelNow = Global.SceneMgr.SceneNameNow;
        byte cashLevelNum = 0;
        if (cashLevelNow.Length == 3)
        {
            cashLevelNum = (byte)(byte.Parse(cashLevelNow.Substring(0, 1)) + 1);
        }
        else
        {
            cashLevelNum = (byte)(byte.Parse(cashLevelNow.Substring(0, 2)) + 1);
        }
        Global.LevelFormMgr.lf.OnLevelClick(cashLevelNum);

        // Closing here ends the chain that OnNext started.
        Global.WinFormMgr.CloseForm();
    }


    /// <summary>
    /// Acts only once the results are shown, in state 4; each click refills info and then toggles
    /// between the info label and the three buttons.
    /// </summary>
    void OnClickTreasure()
    {
        if (state == 4)
        {
            string p1 = Global.RoleMgr.TreasureEvaluate.ToString();
            string p2 = total.ToString();
            info.text = string.Format(CConstString.Str_winInfoTreasure, p1, p2, Global.CRole.BestScore);

            if (info.gameObject.activeSelf)
            {
                info.gameObject.SetActive(false);

                btn_next.gameObject.SetActive(true);
                btn_menu.gameObject.SetActive(true);
                btn_restart.gameObject.SetActive(true);
            }
            else
            {
                info.gameObject.SetActive(true);

                btn_next.gameObject.SetActive(false);
                btn_menu.gameObject.SetActive(false);
                btn_restart.gameObject.SetActive(false);
            }

        }
    }
    /// <summary>
    /// Same toggle as OnClickTreasure, with the time text.
    /// </summary>
    void OnClickTime()
    {
        if (state == 4)
        {
            string p1 = Global.RoleMgr.seconds.ToString();
            string p2 = total.ToString();
            info.text = string.Format(CConstString.Str_winInfoTime, p1, p2, Global.CRole.BestScore);

            if (info.gameObject.activeSelf)
            {
                info.gameObject.SetActive(false);

                btn_next.gameObject.SetActive(true);
                btn_menu.gameObject.SetActive(true);
                btn_restart.gameObject.SetActive(true);
            }
            else
            {
                info.gameObject.SetActive(true);

                btn_next.gameObject.SetActive(false);
                btn_menu.gameObject.SetActive(false);
                btn_restart.gameObject.SetActive(false);
            }

        }
    }
    /// <summary>
    /// Same toggle as OnClickTreasure, with the enemy discovery text.
    /// </summary>
    void OnClickEnemy()
    {
        if (state == 4)
        {
            string p1 = Global.RoleMgr.DiscoveredEvaluate.ToString();
            string p2 = total.ToString();
            info.text = string.Format(CConstString.Str_winInfoEnemy, p1, p2, Global.CRole.BestScore);

            if (info.gameObject.activeSelf)
            {
                info.gameObject.SetActive(false);

                btn_next.gameObject.SetActive(true);
                btn_menu.gameObject.SetActive(true);
                btn_restart.gameObject.SetActive(true);
            }
            else
            {
                info.gameObject.SetActive(true);

                btn_next.gameObject.SetActive(false);
                btn_menu.gameObject.SetActive(false);
                btn_restart.gameObject.SetActive(false);
            }

        }
    }
}
