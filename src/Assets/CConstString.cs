/// <summary>
/// Holds the game's fixed Chinese display text as static members read through the class name:
/// confirm and cancel labels, tool and enemy names and descriptions, numbered tutorial dialog
/// lines, shop and door tips, the credits, and result templates. Text that needs values carries
/// string.Format placeholders such as {0}. Text that needs color carries bracketed hex tags closed
/// by Color_End's "[-]", either built into a template or placed mid-sentence as in the tutorial
/// lines. The upper block is const, so those values are compile-time constants. The lower block is
/// static readonly and is set when the class initializes.
/// </summary>
public class CConstString
{
    /// <summary>
    /// Same text as Shop_Ensure and Shop_Cancel further down; they are separate members, so
    /// changing one label leaves the other as it was.
    /// </summary>
    public const string Yes = "确定";
    public const string No = "取消";
    //item Info
    public const string ItemInfo_Type1 = "类型：投掷型道具\n";
    public const string ItemInfo_Type2 = "类型：即时型道具\n";
    public const string ItemInfo_Type3 = "类型：触发型道具\n";
    //item name

    public const string ItemInfo_Tv = "声东击西，全靠它了。";
    public const string ItemInfo_Key = "一把钥匙开一把锁。";

    /// <summary>
    /// These Guide_ names are short labels for tools and, below, for enemies and scene objects.
    /// Guide_Zhenchabing matches NPCName_Scout word for word, but the two are independent members.
    /// </summary>
    public const string Guide_Datouzhen = "大头针";
    public const string Guide_Duzhen = "毒针";
    public const string Guide_Xianhua = "鲜花";
    public const string Guide_Huazhuangxiang = "化妆箱";
    public const string Guide_Yaoshui = "隐身药水";
    public const string Guide_Gou = "狗";
    public const string Guide_Gougutou = "狗骨头";
    public const string Guide_Shexiangtou = "摄像头";
    public const string Guide_Yaoshi = "钥匙";
    public const string Guide_Dianshi = "电视机";

    //npc name

    public const string Guide_Nvren = "女人";
    public const string Guide_Zhenchabing = "侦察兵";
    public const string Guide_Jiqiren = "机器人";

    public const string Guide_Xingzi = "箱子";
    public const string Guide_Zhiqian = "纸钱";

    /// <summary>
    /// The dialog lines are numbered in sequence, but the numbers are only part of the member names
    /// and set no display order here.
    /// </summary>
    public const string Guide_dialog01 = "箭头指向的道具，就是目前我们已经研究成功的！";
    public const string Guide_dialog02 = "这里的数字代表你现在拥有此道具的数量！";
    public const string Guide_dialog03 = "一个都没有的话可无法应对以后的危机，试着点击一下道具。";
    public const string Guide_dialog04 = "您当前还没有此道具，去商城看看吧！";
    public const string Guide_dialog05 = "去商城";
    public const string Guide_dialog06 = "来试着把道具放入工具箱吧。";
    /// <summary>
    /// The span between [fded3a] and [-] carries its own color tag inside the sentence, unlike the
    /// templates below that wrap a whole value.
    /// </summary>
    public const string Guide_dialog07 = "注意首个格子是送你的道具，自己的道具[fded3a]只能放在后面哦[-]。";
    public const string Guide_dialog08 = "想取消的时候，直接[fded3a]点击工具箱内图标[-]就可以了。";
    public const string Guide_dialog09 = "点击GO就可以开始游戏了。";
    public const string Guide_dialog10 = "为了安全,每关都赠道具哦。";
    public const string Guide_dialog11 = "钞票人人爱~点击拿出来吧。";
    /// <summary>
    /// Guide_dialog12, 14 and 15 are fragments with no placeholder: a label, a label, and a unit
    /// ending in \n, so any value has to be concatenated between 14 and 15.
    /// </summary>
    public const string Guide_dialog12 = "功能：";
    public const string Guide_dialog13 = "手指点击使用。";
    public const string Guide_dialog14 = "有效时间：";
    public const string Guide_dialog15 = "秒\n";
    public const string Guide_dialog16 = "现在！沿着我指的方向把道具扔出去吧！";
    public const string Guide_dialog17 = "用两只手试试缩放吧!";
    public const string Guide_dialog18 = "性别：男\n能力：恩...没啥特别。快跑吧你还有机会";
    public const string Guide_dialog19 = "现在,按住摇杆,前进!";
    public const string Guide_dialog20 = "唔,大侠?先学最基本的吧!";
    public const string Guide_dialog21 = "我就大发慈悲来帮帮你好了!";
    public const string Guide_dialog22 = "好好跟着我练习下吧!";
    public const string Guide_dialog23 = "首先,缩放屏幕看看情况。";
    public const string Guide_dialog24 = "隐藏物品~好东西当然要拿走~";
    public const string Guide_dialog25 = "拿取了隐藏物品，还有最终目标哦!找找看!";
    public const string Guide_dialog26 = "这就是最终目标了!打开它!";
    public const string Guide_dialog27 = "小心的移出来,别碰到边缘。";
    public const string Guide_dialog28 = "点WOW!成功了!赶快收好~";
    public const string Guide_dialog29 = "撤退吧,能拿的都拿走!";
    /// <summary>
    /// The count 3 is literal text, not a placeholder, so it stays 3 whatever the level holds.
    /// </summary>
    public const string Guide_dialog30 = "场景内还有3个宝物没拿到哦!";
    public const string Guide_dialog31 = "没错，那彩色物品就是我们挑战的目标了，不过……";
    public const string Guide_dialog32 = "在那等等,有人挡路了!"; 
    public const string Guide_dialog33 = "性别：男\n速度：一般\n视野范围：短\n能力：无\n方法：跑，或者使用道具来躲开他";
    public const string Guide_dialog34 = "让我们干掉…呃,引开他!";
    public const string Guide_dialog35 = "打开工具箱,看看有什么";
    public const string Guide_dialog36 = "不行,太远了,敌人看不到!";
    public const string Guide_dialog37 = "再尝试一次好了!";
    public const string Guide_dialog38 = "干的漂亮!趁现在,快跑!";
    public const string Guide_dialog39 = "再试试,这次扔到视线里吧!";
    public const string Guide_dialog40 = "再点击一次!";
    public const string Guide_dialog41 = "别浪费!点击小手可以捡回。";
    public const string Guide_dialog42 = "一分钱没有怎么行，这些钱拿去，快去买个道具吧!";
    public const string Guide_dialog43 = "切换到新工具看看吧";
    public const string Guide_dialog44 = "购买一个吧。";
    public const string Guide_dialog45 = "手指点击成交按钮。";

    public const string Guide_dialog46 = "现在道具到手了咱们回去吧!以后在闯关前先准备好道具!";
    public const string Guide_dialog47 = "看看它是干什么的吧！";
    public const string Guide_dialog48 = "点击任意位置都可以返回。";
    public const string Door_tips1 = "需要钥匙哦！";
    public const string Door_tips2 = "打不开？换把钥匙再试试";
    public const string Door_tips3 = "你被骗了 假门噢！";

    //define color
    static public readonly string Color_White     = "[ffffff]";
    static public readonly string Color_Green     = "[0df302]";
    static public readonly string Color_Blue      = "[49ceff]";
    static public readonly string Color_Purple    = "[cd03ff]";
    static public readonly string Color_Orange    = "[f39b02]";
    static public readonly string Color_HighYellow = "[ffff00]";
    static public readonly string Color_Yellow    = "[fcee21]";
    static public readonly string Color_Red       = "[ff0000]";
    static public readonly string Color_Brown     = "[c00000]";
    static public readonly string Color_Gray      = "[939393]";
    static public readonly string Color_Pink      = "[e1b69d]";
    static public readonly string Color_End       = "[-]";

    /// <summary>
    /// Templates wrap one value in a color: string.Format(Str_Percent, 75) gives "[ffffff]75%[-]".
    /// Str_GoldNum, Str_DistanceNum and Str_ScoreWrite are identical strings.
    /// </summary>
    static public readonly string Str_GoldNum     = "[ffffff]{0}[-]";
    static public readonly string Str_DistanceNum = "[ffffff]{0}[-]";
    static public readonly string Str_Percent     = "[ffffff]{0}%[-]";
    static public readonly string Str_ScoreYellow = "[ffff00]{0}[-]";
    static public readonly string Str_ScoreBlack  = "[000000]{0}[-]";
    static public readonly string Str_ScoreWrite  = "[ffffff]{0}[-]";

    /// <summary>
    /// Takes three arguments in order: speed, view range and ability. The NPCInfo_ strings below
    /// use the same layout with the values already filled in.
    /// </summary>
    static public readonly string Str_NpcInfo     = "速度:{0}\n视野范围:{1}\n能力:{2}\n";


    /// <summary>
    /// Credits laid out only with \n: each heading is followed by one blank line, and two blank
    /// lines separate sections.
    /// </summary>
    static public readonly string Help_ProductionInfo = "制作人\n\n成员01\n\n\n程序\n\n成员02\n成员03\n\n\n策划\n\n成员04\n\n\n美术\n\n成员05\n成员06\n\n\n支援\n\n成员07\n成员08\n成员09\n成员10\n成员11\n成员12\n成员13\n成员14\n成员15\n成员16\n成员17\n成员18\n成员19\n成员20\n\n\n";
    static public readonly string NPCInfo_Man    = "速度:一般\n视野范围:短\n能力:没什么特别的\n";
    static public readonly string NPCInfo_Scout  = "速度:一般\n视野范围:长且窄\n能力:就是看得远\n";
    static public readonly string NPCInfo_Woman  = "速度:慢\n视野范围:宽\n能力:被她发现可是会穷追不舍的\n";
    static public readonly string NPCInfo_Dog    = "速度:慢\n视野范围:短且宽\n能力:会惊动其他敌人，令警戒增强，只有骨头能够拯救你\n";
    static public readonly string NPCInfo_Robot  = "速度:快\n视野范围:一般\n能力:钢筋铁骨，可以令很多道具无效\n";
    static public readonly string NPCInfo_Vidicon = "速度:慢\n视野范围:长且窄\n能力:会引来一个NPC巡逻一段时间哦\n";
    static public readonly string NPCName_Man     = "普通敌人";
    static public readonly string NPCName_Scout   = "侦察兵";
    static public readonly string NPCName_Woman   = "女人";
    static public readonly string NPCName_Dog     = "狗";
    static public readonly string NPCName_Robot   = "机器人";
    static public readonly string NPCName_Vidicon = "摄像机";

    static public readonly string ItemInfo_Money  = "拿去开心吧,不够两个人分哦~";
    static public readonly string ItemInfo_Box    = "钻进去吧,别去撞敌人就好了。";
    static public readonly string ItemInfo_MakeUp = "稳住不动，谁也不会发现你。";
    static public readonly string ItemInfo_Snail  = "踩到会很疼";
    static public readonly string ItemInfo_Bone   = "狗狗最爱,狗咬狗最精彩~";
    static public readonly string ItemInfo_Medicine = "无敌啦！";
    static public readonly string ItemInfo_Flower = "引来蜜蜂,敌人会疯掉的！";
    static public readonly string ItemInfo_Needle = "只要射中，他就是你的人。";

    static public readonly string ItemName_Money  = "钱";
    static public readonly string ItemName_Box    = "纸箱";
    static public readonly string ItemName_MakeUp = "伪装";
    static public readonly string ItemName_Snail  = "图钉";
    static public readonly string ItemName_Bone   = "骨头";
    static public readonly string ItemName_Medicine = "隐形药水";
    static public readonly string ItemName_Flower = "花";
    static public readonly string ItemName_Needle = "毒针";


    /// <summary>
    /// Same text as Shop_NoUnlock.
    /// </summary>
    static public readonly string Help_NoUnlock   = "未解锁";


    /// <summary>
    /// {0} takes the level number, so 3 gives "第3关".
    /// </summary>
    static public readonly string Show_LevelName  = "第{0}关";


    /// <summary>
    /// Each shop entry is a name line after "名称:" with a description on the next line. The wording
    /// differs slightly from the matching ItemInfo_ strings, so the two sets have to be edited
    /// separately.
    /// </summary>
    static public readonly string Shop_MoneyInfo  = "名称:钱\n拿去开心吧，不够两个人分";
    static public readonly string Shop_BoxInfo    = "名称:纸箱\n钻进去吧，别撞到别人就行";
    static public readonly string Shop_MakeupInfo = "名称:化妆\n稳住不动，谁也不会发现你";
    static public readonly string Shop_SnailInfo  = "名称:图钉\n踩到会很疼";
    static public readonly string Shop_BoneInfo   = "名称:骨头\n狗狗最爱，狗咬狗最精彩";
    static public readonly string Shop_MedicineInfo = "名称:土豪药水\n无敌啦";
    static public readonly string Shop_FlowerInfo = "名称:花\n引来蜜蜂，敌人疯掉了";
    static public readonly string Shop_NeedleInfo = "名称:毒针\n只要射中，他就是你的人";

    static public readonly string Shop_RMBInfo1   = "一小堆金币，够花个几次";
    static public readonly string Shop_RMBInfo2   = "好金币用在道具上";
    static public readonly string Shop_RMBInfo3   = "一袋子金币，够花一阵子的";
    static public readonly string Shop_RMBInfo4   = "想要就买，绝对超值";
    static public readonly string Shop_RMBInfo5   = "大把的金币，大把的道具";
    static public readonly string Shop_RMBInfo6   = "一旦拥有，道具无忧";

    static public readonly string Shop_GiftInfo1  = "首充礼包";
    static public readonly string Shop_GiftInfo2  = "快手大礼包";
    static public readonly string Shop_GiftInfo3  = "快眼大礼包";
    static public readonly string Shop_GiftInfo4  = "通关大礼包";

    static public readonly string Shop_WallInfo   = "下载应用就有丰厚金币奖励";
    static public readonly string Shop_ADInfo     = "每天一次，免费领取，超级实惠";

    /// <summary>
    /// Shop_Tip2 and Shop_Tip3 form one sentence with no placeholder between them, so a price has
    /// to be concatenated in between.
    /// </summary>
    static public readonly string Shop_Tip1 = "金币不足，去兑换金币吧！";
    static public readonly string Shop_Tip2 = "购买需花费";
    static public readonly string Shop_Tip3 = "金币,是否确定？";
    static public readonly string Shop_Tip4 = "请检查网路连接状态后，再重新尝试一次";

    /// <summary>
    /// Shop_Ensure and Shop_Cancel repeat Yes and No, while Shop_Yes and Shop_No hold different
    /// words.
    /// </summary>
    static public readonly string Shop_Yes = "是";
    static public readonly string Shop_No = "否";
    static public readonly string Shop_Ensure = "确定";
    static public readonly string Shop_Cancel = "取消";
    static public readonly string Shop_NoUnlock   = "未解锁";


    //level Info
    static public readonly string Str_winInfoTreasure = "顺利发现{0}个隐藏宝物\n通关成绩:{1}\n最佳成绩:{2}\n";
    static public readonly string Str_winInfoEnemy = "被敌人发现{0}次\n通关成绩:{1}\n最佳成绩:{2}\n";
    static public readonly string Str_winInfoTime = "于{0}秒内通关\n通关成绩:{1}\n最佳成绩:{2}\n";
}
