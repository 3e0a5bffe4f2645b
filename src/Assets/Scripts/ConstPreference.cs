/*
 * Holds compile-time constants for the game: screen size, limits, timers, per-NPC speeds and
 * item-effect flags, guide IDs, item prices, and purchase tiers with their gold amounts for two
 * mobile platforms. Each value is a const, so it is baked into every script that reads it, and a
 * change takes effect only after those scripts recompile.
 */
using UnityEngine;

/// <summary>
/// Only constants and no state, so no instance is needed. Some names use CJK characters or a
/// full-width underscore (the POISON＿EFFECT names) and must be typed with those exact characters.
/// </summary>
public class ConstPreference
{

    // 调试参数，不保存新手引导
    public const bool 不保存新手引导数据_测试 = true;

    //分辨率
    public const int SCREEN_WIDTH = 800;
    /// <summary>
    /// 800 by 480 is a 5:3 aspect ratio (800 / 480 ≈ 1.667).
    /// </summary>
    public const int SCREEN_HEIGHT = 480;
    //最大通关关卡数
    public const int MAX_PASS_COUNT = 30;
    //最大巡逻点
    public const byte MAX_NPC_POINT_COUNT = 10;
    //使用道具持续时间(秒)
    public const int USE_BOX_LASTTIME = 15;
    //最大Npc数量
    public const int MAX_NPC_COUNT = 20;
    //Npc转到下一个巡逻点最大时间(秒)
    public const float MAX_NPC_MOVE_ROTATE_TIME = 0.6f;
    //保存在内存条卡槽里的字符串长度
    public const int MAX_STORAGE_STRING_LENGTH = 250;
    //护盾持续时间
    public const float SHIELD_LAST_TIME = 5f;
    //NPC的看见距离
    public const int NPC_VIEW_LONG_TIME = 10;
    //人物最大加速度
    public const float MAX_ROLE_ADD_SPEED = 1.5f;
    //最大引导数量
    public const int MAX_NEWBINGUIDE_COUNT = 30;
    //最大加载资源数量
    public const int MAX_LOAD_RESOURCE_COUNT = 20;
    //道具最大领取间距时间
    public const float TOOL_MAX_NPC_MEET_TIME = 0.2f;
    //道具画视图持续时间
    public const int TOOL_MAX_BOX_VIEW_MOVE_TIME = 3;
    //针管昏倒持续时间
    public const float TOOL_MAX_NEEDLE_FAINT_TIME = 5f;
    //花瓶持续时间
    public const float TOOL_MAX_FLOWER_LAST_TIME = 15f;

    //人物位置(摇头幅度)
    public const float MOVE_SHAKE_ANGLE_ZHENCHA = 30f;
    /// <summary>
    /// Of the five shake angles, ZHENCHA's 30 is the smallest and WOMAN, DOG and ROBOT share the
    /// largest, 45.
    /// </summary>
    public const float MOVE_SHAKE_ANGLE_NORMAL = 40f;
    public const float MOVE_SHAKE_ANGLE_WOMAN = 45f;
    public const float MOVE_SHAKE_ANGLE_DOG = 45f;
    public const float MOVE_SHAKE_ANGLE_ROBOT = 45f;
    //人物位置(摇头速度)
    public const float MOVE_SHAKE_SPEED_ZHENCHA = 1f;
    /// <summary>
    /// All five shake speeds are 1, so only the angles above differ between the types.
    /// </summary>
    public const float MOVE_SHAKE_SPEED_NORMAL = 1f;
    public const float MOVE_SHAKE_SPEED_WOMAN = 1f;
    public const float MOVE_SHAKE_SPEED_DOG = 1f;
    public const float MOVE_SHAKE_SPEED_ROBOT = 1f;
    //人物视图路径节点数量 
    public const int ROLE_PATH_COUNT = 200;
    //人物视图路径节点距离
    public const float ROLE_PATH_DISTANCE = 0.3f;

    //道具，可隐藏物品总数
    public const int TOOLS_TOTAL_NUMBER = 8;
    public const int HIDEGOODS_TOTAL_NUMBER = 120;

    //机器人射击速度
    public const float ROBOT_SHOOT_SPEED = 0.5f;
    //机器人子弹飞行距离
    public const float ROBOT_DART_FLY_DISTANCE = 3f;
    //机器人子弹飞行速度
    public const float ROBOT_DART_FLY_SPEED = 1.5f;

    public const float TV_LAST_TIME = 50f;

    //游戏配置表中的关卡数量
    public const int MAX_LEVEL_COUNT = 100;

    //关卡中工具箱格子数量
    public const int TOOLBOX_AREA = 40;

    // npc路径点之间停顿的时间
    public const float NPC_MOVE_PAUSE_TIME = 4.0f;

    // 大爷
    public const bool NOR_IS_ACROSSWALL = false;
    /// <summary>
    /// Each of the five blocks starting here defines the same eleven names with a type prefix:
    /// IS_ACROSSWALL, MOVE_SPEED, PURSUE_SPEED and eight effect flags. In every block PURSUE_SPEED
    /// is higher than MOVE_SPEED, here 1.8 against 1.4.
    /// </summary>
    public const float NOR_MOVE_SPEED = 1.4f;
    public const float NOR_PURSUE_SPEED = 1.8f;
    public const bool NOR_MONEY_EFFECT = true;
    public const bool NOR_BOX_EFFECT = true;
    public const bool NOR_NEEDLE_EFFECT = true;
    public const bool NOR_FLOWER_EFFECT = true;
    public const bool NOR_POISON＿EFFECT = true;
    public const bool NOR_PRETEND_EFFECT = true;
    public const bool NOR_MEDICINE_EFFECT = true;
    public const bool NOR_BONE_EFFECT = false;
    // 狗
    public const bool DOG_IS_ACROSSWALL = true;
    /// <summary>
    /// DOG is the only block with IS_ACROSSWALL and BONE_EFFECT true and BOX_EFFECT false; its
    /// pursuit speed of 2 is double its move speed.
    /// </summary>
    public const float DOG_MOVE_SPEED = 1f;
    public const float DOG_PURSUE_SPEED = 2f;
    public const bool DOG_MONEY_EFFECT = false;
    public const bool DOG_BOX_EFFECT = false;
    public const bool DOG_NEEDLE_EFFECT = true;
    public const bool DOG_FLOWER_EFFECT = true;
    public const bool DOG_POISON＿EFFECT = true;
    public const bool DOG_PRETEND_EFFECT = true;
    public const bool DOG_MEDICINE_EFFECT = true;
    public const bool DOG_BONE_EFFECT = true;
    // 侦察兵
    public const bool SCOUT_IS_ACROSSWALL = false;
    /// <summary>
    /// Every SCOUT flag and its 1.4 MOVE_SPEED equal the NOR values; only PURSUE_SPEED differs, 2.3
    /// against 1.8.
    /// </summary>
    public const float SCOUT_MOVE_SPEED = 1.4f;
    public const float SCOUT_PURSUE_SPEED = 2.3f;
    public const bool SCOUT_MONEY_EFFECT = true;
    public const bool SCOUT_BOX_EFFECT = true;
    public const bool SCOUT_NEEDLE_EFFECT = true;
    public const bool SCOUT_FLOWER_EFFECT = true;
    public const bool SCOUT_POISON＿EFFECT = true;
    public const bool SCOUT_PRETEND_EFFECT = true;
    public const bool SCOUT_MEDICINE_EFFECT = true;
    public const bool SCOUT_BONE_EFFECT = false;
    // 大妈
    public const bool WOMAN_IS_ACROSSWALL = false;
    /// <summary>
    /// WOMAN's flags also equal NOR's; its PURSUE_SPEED of 2.5 is the highest of the five and 2.5
    /// times its MOVE_SPEED.
    /// </summary>
    public const float WOMAN_MOVE_SPEED = 1f;
    public const float WOMAN_PURSUE_SPEED = 2.5f;
    public const bool WOMAN_MONEY_EFFECT = true;
    public const bool WOMAN_BOX_EFFECT = true;
    public const bool WOMAN_NEEDLE_EFFECT = true;
    public const bool WOMAN_FLOWER_EFFECT = true;
    public const bool WOMAN_POISON＿EFFECT = true;	//只是分神
    public const bool WOMAN_PRETEND_EFFECT = true;
    public const bool WOMAN_MEDICINE_EFFECT = true;
    public const bool WOMAN_BONE_EFFECT = false;
    // 机器人
    public const bool ROBOT_IS_ACROSSWALL = false;
    /// <summary>
    /// ROBOT has the highest MOVE_SPEED, 1.8, but pursues at only 2; just BOX, PRETEND and MEDICINE
    /// are true, and PRETEND and MEDICINE are true in all five blocks.
    /// </summary>
    public const float ROBOT_MOVE_SPEED = 1.8f;
    public const float ROBOT_PURSUE_SPEED = 2f;
    public const bool ROBOT_MONEY_EFFECT = false;
    public const bool ROBOT_BOX_EFFECT = true;
    public const bool ROBOT_NEEDLE_EFFECT = false;
    public const bool ROBOT_FLOWER_EFFECT = false;
    public const bool ROBOT_POISON＿EFFECT = false;	//没有影响
    public const bool ROBOT_PRETEND_EFFECT = true;
    public const bool ROBOT_MEDICINE_EFFECT = true;
    public const bool ROBOT_BONE_EFFECT = false;



    //游戏中各个NPC引导的ID
    public const string GUIDE_DATOUDING = "16-1";
    /// <summary>
    /// All twelve IDs are a number followed by "-1", with distinct numbers; being strings, they
    /// match only by exact text, e.g. "9-1" and not "09-1".
    /// </summary>
    public const string GUIDE_DUZHEN = "26-1";
    public const string GUIDE_HUA = "24-1";
    public const string GUIDE_HUAZHUANGXING = "9-1";
    public const string GUIDE_TUHAOYAOSHUI = "21-1";
    public const string GUIDE_GOU = "18-1";
    public const string GUIDE_SHEXIANGTOU = "8-1";
    public const string GUIDE_YAOSHI = "15-1";
    public const string GUIDE_DIANSHIJI = "20-1";
    public const string GUIDE_WOMEN = "22-1";
    public const string GUIDE_ZHENCHABING = "13-1";
    public const string GUIDE_JIQIREN = "28-1";

    // 道具消息价格
    public const int COST_BOX = 148;
    /// <summary>
    /// Eight prices, the same count as TOOLS_TOTAL_NUMBER, from 66 for BONE to 588 for MEDICINE.
    /// </summary>
    public const int COST_MONEY = 208;
    public const int COST_BONE = 66;
    public const int COST_SNAIL = 88;
    public const int COST_FLOWER = 308;
    public const int COST_NEEDLE = 268;
    public const int COST_MAKEUP = 108;
    public const int COST_MEDICINE = 588;

    //ios平台 人民币价格
    public const int COST_IOSRMB1 = 6;
    /// <summary>
    /// Six tiers from 6 to 128, and three gifts whose prices repeat the first three tiers;
    /// COST_IOSWall is 0.
    /// </summary>
    public const int COST_IOSRMB2 = 12;
    public const int COST_IOSRMB3 = 18;
    public const int COST_IOSRMB4 = 30;
    public const int COST_IOSRMB5 = 68;
    public const int COST_IOSRMB6 = 128;
    public const int COST_IOSGift1 = 6;
    public const int COST_IOSGift2 = 12;
    public const int COST_IOSGift3 = 18;
    public const int COST_IOSWall = 0;
    //ios平台 兑换金币价格
    public const int COST_IOSRMB1ToGAMEGOLD = 648;
    /// <summary>
    /// RMB1 gives 648 / 6 = 108 gold per unit and RMB6 gives 14688 / 128 = 114.75. Gifts give more
    /// at the same price, e.g. Gift1 yields 3998 for 6 against 648 for RMB1; the zero-priced Wall
    /// entry pairs with 100.
    /// </summary>
    public const int COST_IOSRMB2ToGAMEGOLD = 1318;
    public const int COST_IOSRMB3ToGAMEGOLD = 1998;
    public const int COST_IOSRMB4ToGAMEGOLD = 3398;
    public const int COST_IOSRMB5ToGAMEGOLD = 7688;
    public const int COST_IOSRMB6ToGAMEGOLD = 14688;
    public const int COST_IOSGift1ToGAMEGOLD = 3998;
    public const int COST_IOSGift2ToGAMEGOLD = 4790;
    public const int COST_IOSGift3ToGAMEGOLD = 6666;
    public const int COST_IOSWallToGAMEGOLD = 100;

    //Android平台 人民币价格
    public const int COST_AndroidRMB1 = 3;
    /// <summary>
    /// Five tiers from 3 to 30 and four gifts from 1 to 18, one gift more than the iOS list.
    /// </summary>
    public const int COST_AndroidRMB2 = 6;
    public const int COST_AndroidRMB3 = 10;
    public const int COST_AndroidRMB4 = 20;
    public const int COST_AndroidRMB5 = 30;
    public const int COST_AndroidGift1 = 1;
    public const int COST_AndroidGift2 = 5;
    public const int COST_AndroidGift3 = 10;
    public const int COST_AndroidGift4 = 18;
    //Android平台 兑换金币价格
    public const int COST_AndroidRMB1ToGAMEGOLD = 300;
    /// <summary>
    /// Equal prices buy equal gold on both platforms: 6 buys 648 (Android RMB2, iOS RMB1), 30 buys
    /// 3398 (Android RMB5, iOS RMB4) and gift price 18 buys 6666. Android RMB1 gives 300 / 3 = 100
    /// per unit.
    /// </summary>
    public const int COST_AndroidRMB2ToGAMEGOLD = 648;
    public const int COST_AndroidRMB3ToGAMEGOLD = 1098;
    public const int COST_AndroidRMB4ToGAMEGOLD = 2228;
    public const int COST_AndroidRMB5ToGAMEGOLD = 3398;
    public const int COST_AndroidGift1ToGAMEGOLD = 999;
    public const int COST_AndroidGift2ToGAMEGOLD = 2999;
    public const int COST_AndroidGift3ToGAMEGOLD = 3990;
    public const int COST_AndroidGift4ToGAMEGOLD = 6666;

}
