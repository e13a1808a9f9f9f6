/*
 * Loads static game tables from two Resources text assets into a lazily created singleton.
 * Initialize must run before any table is read: it parses the fish config once, lets each loader
 * copy one section into a dictionary or list of plain data objects, then does the same for the
 * notification config. GameHuafeiFishMgr picks a fish type for the current room by a random roll
 * against that room's chances and sends it through NetLogicFunc, while GameGoldShipFishMgr sends a
 * random score. GamePlayerMgr maps the four server seats onto UI slots, follows enter and leave
 * notices, requests robots at random and watches ping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class GameConfigure
{
    static GameConfigure instance;

    public Dictionary<int, HuafeiInfo> huafeiCfgDic = new Dictionary<int, HuafeiInfo>();

    public Dictionary<int, HuafeiExchange> huafeiExchangeDic = new Dictionary<int, HuafeiExchange>();

    public Dictionary<int, LoginRewardData> loginRewardDic = new Dictionary<int, LoginRewardData>();

    public Dictionary<int, VipBaseData> VipCfgDic = new Dictionary<int, VipBaseData>();

    public List<IconLock> icons = new List<IconLock>();

    public GameConfigure()
    {

    }

    /// <summary>
    /// The instance is created on first access with empty collections; the tables stay empty until
    /// Initialize has been called on it.
    /// </summary>
    public static GameConfigure Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameConfigure();
            }
            return instance;
        }
    }

    Configure configure;
    Configure notificationConfigure;

    /// <summary>
    /// Each loader clears its own collection first, so calling Initialize again rebuilds the tables
    /// instead of failing on duplicate keys. If a text asset is missing, the as-cast yields null
    /// and reading its text throws.
    /// </summary>
    public void Initialize()
    {
        configure = new Configure();
        string content = (Resources.Load("Cfg/FishCfg") as TextAsset).text;
        configure.Load(content);
        // The loaders read only the already-loaded configure and none uses another loader's
        // output, so Load must come first but the loaders can run in any order.
        LoadRoomInfo();
        LoadCannonInfo();
        LoadFishData();
        LoadIapInfo();
        LoadIapGiftInfo();
        LoadRewardData();
        LoadHuafeiCfg();
        LoadHuafeiExchg();
        LoadLoginRewardInfo();
        LoadVipInfo();
        LoadIconInfo();


        // Notification rows live in a separate asset with their own Configure, which must be
        // loaded before LoadNotificationData reads it.
        notificationConfigure = new Configure();
        content = (Resources.Load("Cfg/NotificationCfg") as TextAsset).text;
        notificationConfigure.Load(content);
        LoadNotificationData();
    }

    public Dictionary<int, RoomItemInfo> roomInfoDic = new Dictionary<int, RoomItemInfo>();
    /// <summary>
    /// Each roomInfo row under Room becomes one entry keyed by its row position i, not by its index
    /// column. Columns are index, limit, name, two icon names and a FishType name; int.Parse throws
    /// on non-numeric text and Enum.Parse throws when the last column names no FishType member.
    /// </summary>
    void LoadRoomInfo()
    {
        roomInfoDic.Clear();
        for (int i = 0; i < configure.CountArray2("Room", "roomInfo"); i++)
        {
            RoomItemInfo info = new RoomItemInfo();
            info.index = int.Parse(configure.GetArray2("Room", "roomInfo", i, 0).Trim());
            info.limit = int.Parse(configure.GetArray2("Room", "roomInfo", i, 1).Trim());
            info.name = configure.GetArray2("Room", "roomInfo", i, 2).Trim();
            info.icon = configure.GetArray2("Room", "roomInfo", i, 3).Trim();
            info.icon1 = configure.GetArray2("Room", "roomInfo", i, 4).Trim();
            info.m_bossType = (FishType)Enum.Parse(typeof(FishType), configure.GetArray2("Room", "roomInfo", i, 5).Trim());
            roomInfoDic.Add(i, info);
        }
    }

    public List<IapInfo> iapInfoList = new List<IapInfo>();
    /// <summary>
    /// Columns 0 to 6 are required in every IapItem row. A row with exactly 8 columns also supplies
    /// saleTag; with any other count saleTag stays null. Prices are parsed with the invariant
    /// culture, so '.' is the decimal separator whatever the device locale.
    /// </summary>
    void LoadIapInfo()
    {
        iapInfoList.Clear();
        for (int i = 0; i < configure.CountArray2("IAP", "IapItem"); i++)
        {
            IapInfo info = new IapInfo();
            info.index = int.Parse(configure.GetArray2("IAP", "IapItem", i, 0).Trim());
            info.rewardCoin = int.Parse(configure.GetArray2("IAP", "IapItem", i, 1).Trim());
            info.costRMB = float.Parse(configure.GetArray2("IAP", "IapItem", i, 2).Trim(), System.Globalization.CultureInfo.InvariantCulture);
            info.iconName = configure.GetArray2("IAP", "IapItem", i, 3).Trim();
            info.proudctID = configure.GetArray2("IAP", "IapItem", i, 4).Trim();
            info.proudctUID = configure.GetArray2("IAP", "IapItem", i, 5).Trim();
            info.payType = configure.GetArray2("IAP", "IapItem", i, 6).Trim();
            if (configure.CountArray2("IAP", "IapItem", i) == 8)
            {
                info.saleTag = configure.GetArray2("IAP", "IapItem", i, 7).Trim();
            }
            iapInfoList.Add(info);
        }
    }

    public List<IapInfo> iapGiftInfoList = new List<IapInfo>();
    /// <summary>
    /// Gift rows are a plain IAPGift array with five columns: reward, price, product ID, product
    /// UID and pay type. index and iconName are never set here, and entries go into a list separate
    /// from iapInfoList.
    /// </summary>
    void LoadIapGiftInfo()
    {
        iapGiftInfoList.Clear();
        for (int i = 0; i < configure.CountArray("IAPGift"); i++)
        {
            IapInfo info = new IapInfo();
            info.rewardCoin = int.Parse(configure.GetArray("IAPGift", i, 0).Trim());
            info.costRMB = float.Parse(configure.GetArray("IAPGift", i, 1).Trim(), System.Globalization.CultureInfo.InvariantCulture);
            info.proudctID = configure.GetArray("IAPGift", i, 2).Trim();
            info.proudctUID = configure.GetArray("IAPGift", i, 3).Trim();
            info.payType = configure.GetArray("IAPGift", i, 4).Trim();
            iapGiftInfoList.Add(info);
        }
    }

    public Dictionary<int, List<CannonInfo>> roomCannonInfoDic = new Dictionary<int, List<CannonInfo>>();
    /// <summary>
    /// The number of entries under Cannon sets the room count, and room i's cannons come from the
    /// key "room0" + i: room 0 reads room00 and room 3 reads room03, while a room 10 would read
    /// room010. Each room's list keeps the row order of its section.
    /// </summary>
    void LoadCannonInfo()
    {
        roomCannonInfoDic.Clear();
        int roomCount = configure.CountArray("Cannon");
        for (int i = 0; i < roomCount; i++)
        {
            List<CannonInfo> cannonLst = new List<CannonInfo>();
            int itemCount = configure.CountArray2("Cannon", "room0" + i);
            for (int j = 0; j < itemCount; j++)
            {
                CannonInfo cannonInfo = new CannonInfo();
                cannonInfo.score = int.Parse(configure.GetArray2("Cannon", "room0" + i, j, 0).Trim());
                cannonInfo.type = int.Parse(configure.GetArray2("Cannon", "room0" + i, j, 1).Trim());
                cannonInfo.fShotTime = float.Parse(configure.GetArray2("Cannon", "room0" + i, j, 2).Trim(), System.Globalization.CultureInfo.InvariantCulture);
                // A 0 in column 3 gives bRebound true and any other number gives false; column 4
                // sets bContinuous the same way.
                cannonInfo.bRebound = int.Parse(configure.GetArray2("Cannon", "room0" + i, j, 3).Trim()) == 0;
                cannonInfo.bContinuous = int.Parse(configure.GetArray2("Cannon", "room0" + i, j, 4).Trim()) == 0;
                cannonLst.Add(cannonInfo);
            }
            roomCannonInfoDic.Add(i, cannonLst);
        }
    }
    //奖励数据
    public Dictionary<int, RewardData> rewardInfoDic = new Dictionary<int, RewardData>();
    /// <summary>
    /// Columns are num, fTime and icon, keyed by row position. fTime is parsed as an integer, so a
    /// value such as 1.5 makes int.Parse throw.
    /// </summary>
    void LoadRewardData()
    {
        rewardInfoDic.Clear();
        int rewardCount = configure.CountArray("Reward");
        for (int i = 0; i < rewardCount; i++)
        {
            RewardData reward = new RewardData();
            reward.index = i;
            reward.num = int.Parse(configure.GetArray("Reward", i, 0).Trim());
            reward.fTime = int.Parse(configure.GetArray("Reward", i, 1).Trim());
            reward.icon = configure.GetArray("Reward", i, 2).Trim();
            rewardInfoDic.Add(i, reward);
        }
    }

    public Dictionary<FishType, FishBaseInfo> fishBaseInfo = new Dictionary<FishType, FishBaseInfo>();
    /// <summary>
    /// Unlike the other tables, each row's key is itself a FishType name and becomes the dictionary
    /// key, so two rows naming the same fish make Add throw. Column 2 must match an EffentType
    /// member name. Values here are not trimmed before use.
    /// </summary>
    void LoadFishData()
    {
        fishBaseInfo.Clear();
        int fishCount = configure.CountArray("Fish");
        for (int i = 0; i < fishCount; i++)
        {
            FishBaseInfo info = new FishBaseInfo();
            string key = configure.GetKey("Fish", i);
            FishType fishType = (FishType)Enum.Parse(typeof(FishType), key);
            string strScoreValue = configure.GetArray("Fish", i, 0);
            info.m_strUIHelpIcon = configure.GetArray("Fish", i, 1);
            info.m_EffectType = (FishBaseInfo.EffentType)Enum.Parse(typeof(FishBaseInfo.EffentType), configure.GetArray("Fish", i, 2));
            // Column 0 may hold several scores separated by '|': "2|5|10" yields a three-element
            // m_iScore of 2, 5 and 10, while a single number yields one element.
            string[] ary = strScoreValue.Split('|');
            ObscuredInt[] tempy = new ObscuredInt[ary.Length];
            for (int j = 0; j < tempy.Length; j++)
            {
                tempy[j] = int.Parse(ary[j]);
            }
            info.m_iScore = tempy;
            // Silver coin is set only when column 3 is exactly "0"; help visibility only when
            // column 6 is exactly "1". A padded value such as " 1" fails these string comparisons.
            info.m_bSilverCoin = configure.GetArray("Fish", i, 3) == "0";
            info.m_iCoinNum = int.Parse(configure.GetArray("Fish", i, 4));
            info.m_strFishName = configure.GetArray("Fish", i, 5);
            info.m_bShowInHelp = configure.GetArray("Fish", i, 6) == "1";
            fishBaseInfo.Add(fishType, info);
        }
    }

    public List<NotificationInfo> notificationInfoList = new List<NotificationInfo>();
    /// <summary>
    /// Column 0 holds a string id rather than the text itself; the shown content comes from
    /// UICommon.GetString. bLoop is true only for the number 1.
    /// </summary>
    void LoadNotificationData()
    {
        notificationInfoList.Clear();
        int count = notificationConfigure.CountArray2("Notification", "LocalInfo");
        for (int i = 0; i < count; i++)
        {
            NotificationInfo info = new NotificationInfo();
            string id = notificationConfigure.GetArray2("Notification", "LocalInfo", i, 0);
            info.content = UICommon.GetString(id);
            info.bLoop = int.Parse(notificationConfigure.GetArray2("Notification", "LocalInfo", i, 1)) == 1;
            notificationInfoList.Add(info);
        }
    }

    /// <summary>
    /// Entries are keyed by row position i, while the trigger rows are found through the room index
    /// column: a row with m_roomIndex 2 reads huafeiRefeshTrigger2. InitHuafeiFish looks this
    /// dictionary up by CurRoomIndex, so row i has to describe room i. Each trigger row adds one
    /// fish type and one chance, keeping both lists the same length and in step; a room with no
    /// trigger rows gets empty lists.
    /// </summary>
    void LoadHuafeiCfg()
    {
        huafeiCfgDic.Clear();
        for (int i = 0; i < configure.CountArray2("Room", "huafeiInfo"); i++)
        {
            HuafeiInfo info = new HuafeiInfo();
            info.m_roomIndex = int.Parse(configure.GetArray2("Room", "huafeiInfo", i, 0).Trim());
            info.m_iMaxNum = int.Parse(configure.GetArray2("Room", "huafeiInfo", i, 1).Trim());
            int frize = configure.CountArray2("Room", "huafeiRefeshTrigger" + info.m_roomIndex);
            for (int j = 0; j < frize; j++)
            {
                info.m_typeList.Add(int.Parse(configure.GetArray2("Room", "huafeiRefeshTrigger" + info.m_roomIndex, j, 0).Trim()));
                info.m_RefeshChance.Add(float.Parse(configure.GetArray2("Room", "huafeiRefeshTrigger" + info.m_roomIndex, j, 1).Trim(), System.Globalization.CultureInfo.InvariantCulture));
            }
            huafeiCfgDic.Add(i, info);
        }
    }

    void LoadHuafeiExchg()
    {
        huafeiExchangeDic.Clear();
        // Each huafeiExchange row under Room becomes an entry keyed by row position, holding an
        // index and the amount it needs.
        for (int i = 0; i < configure.CountArray2("Room", "huafeiExchange"); i++)
        {
            HuafeiExchange info = new HuafeiExchange();
            info.index = int.Parse(configure.GetArray2("Room", "huafeiExchange", i, 0).Trim());
            info.needNum = int.Parse(configure.GetArray2("Room", "huafeiExchange", i, 1).Trim());
            huafeiExchangeDic.Add(i, info);
        }
    }

    /// <summary>
    /// Column 0 must be a LoginRewardData.Type name, and that enum has only Gold, so any other text
    /// makes Enum.Parse throw.
    /// </summary>
    void LoadLoginRewardInfo()
    {
        loginRewardDic.Clear();
        for (int i = 0; i < configure.CountArray("LoginReward"); i++)
        {
            LoginRewardData data = new LoginRewardData();
            data.m_type = (LoginRewardData.Type)Enum.Parse(typeof(LoginRewardData.Type), configure.GetArray("LoginReward", i, 0));
            data.m_num = int.Parse(configure.GetArray("LoginReward", i, 1));
            data.m_des = configure.GetArray("LoginReward", i, 2);
            loginRewardDic.Add(i, data);
        }
    }

    /// <summary>
    /// Row i holds VIP level i + 1: the first row is VIP 1.
    /// </summary>
    void LoadVipInfo()
    {
        VipCfgDic.Clear();
        for (int i = 0; i < configure.CountArray("VIPInfo"); i++)
        {
            VipBaseData data = new VipBaseData();
            // m_lv takes the zero-based row position and is also the dictionary key, so the first
            // row is stored under 0.
            data.m_lv = i;
            data.m_NeedRMB = int.Parse(configure.GetArray("VIPInfo", i, 0));
            data.m_effectiveData = int.Parse(configure.GetArray("VIPInfo", i, 1));
            data.vipjlIcon = configure.GetArray("VIPInfo", i, 2);
            data.paoPrefebName = configure.GetArray("VIPInfo", i, 3);
            data.m_extraGoldReward = int.Parse(configure.GetArray("VIPInfo", i, 4));
            data.m_loginGoldReward = int.Parse(configure.GetArray("VIPInfo", i, 5));
            // Skill and other rewards are kept as the raw column text; nothing here parses them.
            data.m_SkillReward = configure.GetArray("VIPInfo", i,6);
            data.m_OtherReward = configure.GetArray("VIPInfo", i,7);
            VipCfgDic.Add(data.m_lv, data);
        }
    }

    /// <summary>
    /// Each Icon row pairs an icon name with a VIP number from column 1; index records the row
    /// position and the list keeps row order.
    /// </summary>
    void LoadIconInfo()
    {
        icons.Clear();
        for (int i = 0; i < configure.CountArray("Icon"); i++)
        {
            IconLock data = new IconLock();
            data.index = i;
            data.m_iconName = configure.GetArray("Icon", i, 0);
            data.m_VIP = int.Parse(configure.GetArray("Icon", i, 1));
            icons.Add(data);
        }
    }
}
public class RoomItemInfo
{
    public int index;        //房间下标
    public string name;      //房间名字
    public int limit;        //最低进入费用
    public string icon;      //房间贴图
    public string icon1;
    /// <summary>
    /// LoadRoomInfo always overwrites this default from the config, so it only remains on instances
    /// created elsewhere.
    /// </summary>
    public FishType m_bossType = FishType.BigShark20;     //房间boss品种
}
/// <summary>
/// Shared by regular and gift IAP rows; the numeric fields use obscured types, which keep their
/// values in memory in a masked form.
/// </summary>
public class IapInfo
{
    public ObscuredInt index;           //列表下标
    public ObscuredInt rewardCoin;       //奖励金币数量
    public ObscuredFloat costRMB;       //花费金额(美元为单位)
    public string iconName;   //贴图名字
    public string proudctID;  //商品ID
    public string proudctUID; //商品内部ID(兼容各平台，详情见开发人员手册)
    public string payType;     //付费类型
    public string saleTag;     //促销标签
    public string tempData;     //临时数据，在购买等待服务器反馈时促存储该条数据防止玩家强制退出
}
public class CannonInfo
{
    public int type;                    //炮炉类型
    public ObscuredInt score;           //解锁需要的分数
    public float fShotTime;             //射击时间间隔
    public bool bRebound = true;        //子弹是否弹射
    public bool bContinuous = true;     //是否支持子弹连发
}
public class FishBaseInfo
{
    /// <summary>
    /// Member names must match the text in the fish config's column 2 exactly, since Enum.Parse is
    /// called without ignoring case.
    /// </summary>
    public enum EffentType
    {
        none,
        boom,
        huafei,
        boom_yellow,
        boom_long,
    };
    public ObscuredInt[] m_iScore;
    public string m_strUIHelpIcon;
    public EffentType m_EffectType;
    public bool m_bSilverCoin;
    public int m_iCoinNum;
    public string m_strFishName;
    public bool m_bShowInHelp=false;
}
public class NotificationInfo
{
    public string content;
    public bool bLoop;  //是否循环播放
}
/// <summary>
/// m_typeList[k] and m_RefeshChance[k] come from the same trigger row; InitHuafeiFish picks a
/// position from the chance list and uses it to index the type list.
/// </summary>
public class HuafeiInfo
{
    public int m_roomIndex; //房间类型
    public int m_iMaxNum;  //最大可刷出数目 
    public List<int> m_typeList = new List<int>();//必杀鱼类型
    public List<float> m_RefeshChance = new List<float>();//刷新几率
}

public class HuafeiExchange
{
    public int index;
    public int needNum;

}

public class LoginRewardData
{
    public enum Type
    {
        Gold,
    };
    public Type m_type;
    public int m_num;
    public string m_des;

}

public class VipBaseData
{
    public int m_lv;
    public int m_NeedRMB;
    public int m_effectiveData;
    public string vipjlIcon;
    public string paoPrefebName;
    public int m_extraGoldReward;
    public int m_loginGoldReward;
    public string m_SkillReward;
    public string m_OtherReward;
}

public class IconLock
{
    public int index;
    public string m_iconName;
    public int m_VIP;
}
public class GameHuafeiFishMgr
{
    //当前的花费鱼类型
    public static SpecialFishData s_HuafeiData;

    /// <summary>
    /// Rolls a float between 0 and 100 and picks the first trigger whose chance is above the roll:
    /// with chances 30, 70 and 100, a roll of 45 picks index 1. If no chance is above the roll,
    /// m_index keeps its default 0 and the first fish type is requested.
    /// </summary>
    public static void InitHuafeiFish()
    {
        s_HuafeiData = new SpecialFishData();

        float range1 = UnityEngine.Random.Range(0.0f, 100.0f);


        // A CurRoomIndex with no entry, such as the initial -1, makes this lookup throw, and an
        // empty chance list makes the type lookup below throw.
        HuafeiInfo info = GameConfigure.Instance.huafeiCfgDic[(int)FishGameApp.Instance.GameState.CurRoomIndex];
        for (int i = 0; i < info.m_RefeshChance.Count; i++)
        {
            SDebug.Log(range1 + "           " + info.m_RefeshChance[i]);
            if (range1 < info.m_RefeshChance[i])
            {
                s_HuafeiData.m_index = i;
                break;
            }
        }

        int fishIndex = info.m_typeList[s_HuafeiData.m_index];

        NetLogicFunc.RequestRefeshHuafei(fishIndex);
    }
}
public class GameGoldShipFishMgr
{
    public static SpecialFishData s_GoldShipData;

    /// <summary>
    /// Resets s_GoldShipData, then sends the fish type with a random integer score from 100 to 699,
    /// as Unity's integer Random.Range excludes its upper bound.
    /// </summary>
    public static void InitGoldShipFish(FishType fishType)
    {
        s_GoldShipData = new SpecialFishData();

        int score = UnityEngine.Random.Range(100, 700);
        NetLogicFunc.RequestRefeshSpecialFish(fishType, score);
    }
}
public class SpecialFishData
{
    public int m_index;      //是否存在当前品种此类鱼 -1是不存在
    public ObscuredByte m_Probability = 0;   //存活概率
    public bool m_bCanDie = false;      //是否可以被打死
}
#region 游戏玩家管理器
public class GamePlayerMgr : MonoBehaviour
{
    /// <summary>
    /// Must hold at least four entries, one per seat, since Start hides slots 0 to 3 before filling
    /// any.
    /// </summary>
    [SerializeField]
    List<FishBasePlayer> m_playList = null;
    List<NetRoomMemberInfo> memberList;
    [SerializeField]
    UILabel PingLable;
    //花费广播Tip
    public UIBaseItem huafeiTip;

    void Start()
    {
        NetGameDelegate.OnNoticePlayerEnterRoomEvent += OnNotifyMemberEnterRoom;
        NetGameDelegate.OnNoticePlayerLeaveRoomEvent += OnNotifyMemberLeaveRoom;
        memberList = FishGameApp.Instance.DataCenter.RoomMemberInfo;
        SDebug.Log("房间成员人数：" + memberList.Count);
        // Sorting by seat index in ascending order makes the slots fill in seat order.
        memberList.Sort(Compare);

        for (int i = 0; i < 4; i++)
        {
            m_playList[i].Hide();
        }
        NetRoomMemberInfo info = NetLogicFunc.GetYourRoomMemberInfo(FishGameApp.Instance.DataCenter.GetSelfGUID());
        // When the local seat is 2 or 3, the halves swap so that seat lands in slot 0 or 1. For
        // example, with the local player at seat 3, a member at seat 0 goes to slot 2 and the
        // local player goes to slot 1.
        if (info.m_Index >= 2) //自己是炮台1或者2
        {
            //对调
            for (int i = 0; i < memberList.Count; i++)
            {
                if (memberList[i].m_Index <= 1)
                {
                    m_playList[memberList[i].m_Index + 2].Initialize(this, memberList[i]);
                }
                else
                {
                    m_playList[memberList[i].m_Index - 2].Initialize(this, memberList[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < memberList.Count; i++)
            {
                m_playList[memberList[i].m_Index].Initialize(this, memberList[i]);
            }
        }
        RequestRobotJoin();
    }

    /// <summary>
    /// Removes the handlers added in Start; since Start runs only once per component, re-enabling
    /// it does not subscribe them again.
    /// </summary>
    void OnDisable()
    {
        NetGameDelegate.OnNoticePlayerEnterRoomEvent -= OnNotifyMemberEnterRoom;
        NetGameDelegate.OnNoticePlayerLeaveRoomEvent -= OnNotifyMemberLeaveRoom;
    }

    //插入实现
    private static int Compare(NetRoomMemberInfo v1, NetRoomMemberInfo v2)
    {
        return v1.m_Index.CompareTo(v2.m_Index);           //升序排列
    }

    #region 请求机器人进入


    void RequestRobotJoin()
    {
        // The coroutine is started by its name as a string, which must match the method name
        // exactly.
        StartCoroutine("Range2CreateRobot");
    }

    /// <summary>
    /// Each pass first rolls a 15% gate; past it, a robot is requested with 50% odds when one
    /// member is present, 30% with two and 10% with three, and never with four. Combined, that is
    /// 7.5%, 4.5% and 1.5% per pass. A failed gate or a sent request waits 2 seconds, while a
    /// passed gate without a request moves on after a single frame.
    /// </summary>
    IEnumerator Range2CreateRobot()
    {
        while (true)
        {
            float range = UnityEngine.Random.Range(0.0f, 1.0f);
            if (range <= 0.15f)
            {
                if (memberList.Count == 1)        //场上只有一个玩家还剩三个空位
                {
                    range = UnityEngine.Random.Range(0.0f, 1.0f);
                    if (range >= 0.5f)
                    {
                        NetLogicFunc.RequestRobotJoin();
                        yield return new WaitForSeconds(2.0f);
                    }
                }
                else if (memberList.Count == 2)        //场上只有两个玩家还剩两个空位
                {
                    range = UnityEngine.Random.Range(0.0f, 1.0f);
                    if (range > 0.7f)
                    {
                        NetLogicFunc.RequestRobotJoin();
                        yield return new WaitForSeconds(2.0f);
                    }
                }
                else if (memberList.Count == 3)
                {
                    range = UnityEngine.Random.Range(0.0f, 1.0f);
                    if (range > 0.9f)
                    {
                        NetLogicFunc.RequestRobotJoin();
                        yield return new WaitForSeconds(2.0f);
                    }
                }
            }
            else
            {
                yield return new WaitForSeconds(2.0f);
            }

            yield return null;
        }
    }
    #endregion
    #region  监听玩家进出
    //玩家进入
    void OnNotifyMemberEnterRoom(SC_Protocol.NoticeUserEnterRoom param)
    {
        SDebug.Log("有用户进入房间");
        NetRoomMemberInfo info = NetLogicFunc.GetYourRoomMemberInfo(FishGameApp.Instance.DataCenter.GetSelfGUID());
        // Uses the same seat-to-slot mapping as Start: with the local seat at 0 or 1 the slots
        // match the seats; otherwise seats 0 and 1 move up by two and seats 2 and 3 move down by
        // two.
        if (info.m_Index <= 1)
        {
            m_playList[param.member.m_Index].Initialize(this, param.member);
        }
        else
        {
            //自己是炮台3或者4
            if (param.member.m_Index >= 2)
            {
                m_playList[param.member.m_Index - 2].Initialize(this, param.member);
            }
            else
            {
                m_playList[param.member.m_Index + 2].Initialize(this, param.member);
            }
        }

    }

    //玩家离开
    void OnNotifyMemberLeaveRoom(NetRoomMemberInfo param)
    {
        SDebug.Log("有用户离开");
        SDebug.LogWarning(param.m_Index + "        " + m_playList);
        NetRoomMemberInfo info = NetLogicFunc.GetYourRoomMemberInfo(FishGameApp.Instance.DataCenter.GetSelfGUID());
        // Hides the slot found through the same seat-to-slot mapping as the enter handler, so a
        // leaving member clears the slot their arrival filled.
        if (info.m_Index <= 1)
        {
            m_playList[param.m_Index].Hide();
        }
        else
        {
            if (param.m_Index >= 2)
            {
                m_playList[param.m_Index - 2].Hide();
            }
            else
            {
                m_playList[param.m_Index + 2].Hide();
            }
        }
    }    
    #endregion

    /// <summary>
    /// Checked every frame. Above 5000 the ping label shows, and above 15000 NetPingTip is added
    /// unless it is already set, so it is not shown again while it stays up.
    /// </summary>
    void Update()
    {
        if (NetBox.ClientNetWork.Ping > 5000)        //延迟现实
        {
            PingLable.gameObject.SetActive(true);
        }
        else if (PingLable.gameObject.activeInHierarchy)
        {
            PingLable.gameObject.SetActive(false);
        }

        if (NetBox.ClientNetWork.Ping > 15000)        //网络卡退
        {
            // AddState is called on each frame the ping stays above 15000.
            UIStateManage.AddState(UI_STATE.NetPingTip);
        }
    }
}
#endregion
