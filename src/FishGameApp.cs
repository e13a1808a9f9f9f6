/*
 * Process-wide game facade, created lazily on first access to Instance. Initialize starts the
 * network, UI-state and configuration singletons, then creates the data holders, state manager and
 * UI center. Until Initialize has run, the accessors at the bottom return null. Server addresses,
 * version and channel tags are exposed as properties.
 */
using NetBox;

// 游戏逻辑的框架类
class FishGameApp
{
    //更新与否 只调用一次平台的更新方法
    public bool NewVersion = false;

    // 声明一个静态变量用于保存本类的唯一实例
    private static FishGameApp instance = null;
    private GameStateMgr m_StateMgr;
    private GameDataCenter m_DataCenter;
    private GameLoginData m_DataLogin;
    private GameSettingData m_DataSetting;
    private UICenter m_UICenter;

    /// <summary>
    /// Private so that Instance is the only way to obtain the object.
    /// </summary>
    private FishGameApp()
    {
     
    }
    public static FishGameApp Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FishGameApp();
            }
            return instance;
        }
    }

    public void Initialize()
    {
        UIStateManage.Instance.Initialize();
        ClientNetWork.Instance.Initialize();
        NetIf.Instance.Initialize();
        NetGameDelegate.Instance.Initialize();
        GameConfigure.Instance.Initialize();

        m_DataCenter = new GameDataCenter();
        m_DataLogin = new GameLoginData();
        m_DataSetting = new GameSettingData();

        m_StateMgr = new GameStateMgr();
        m_UICenter = new UICenter();
    }

    public static string AccountServer
    {
        get { return "http://android.gamehost.example/android/cfg/"; }
    }

    public static string NewYearUrl
    {
        get { return "http://ios.gamehost.example:8080/fishNetCfg/NewYearUrl.php"; }
    }

    public static string KeFuTelephoneUrl
    {
        get { return "http://base.gamehost.example/PhoneNum.php"; }
    }

    /// <summary>
    /// Holds no value until something assigns it; the same holds for GamePort and FeedbackServer.
    /// </summary>
    public static string GameServer
    {
        get;set;
    }

    public static int GamePort
    {
        get;set;
    }

    public static string FeedbackServer
    {
        get;set;
    }

    public static float GetVersion()
    {
        return 3f;
    }

    public string GetKey
    {
        get
        {
            return "YOUR_NET_KEY";
        }
    }

    /// <summary>
    /// Builds a new byte array on every read, sized by NetFunction.GetStringBytesLength and filled
    /// by Convert2Bytes from GetKey.
    /// </summary>
    public byte[] GetKeyByte
    {
        get
        {
            byte[] buff = new byte[NetFunction.GetStringBytesLength(GetKey)];
            NetFunction.Convert2Bytes(GetKey, ref buff);
            return buff;
        }
    }

    public string NetSecretKey
    {
        get;set;
    }

    public string KeFuTelephone
    {
        get;set;
    }

	public static string GetChannel
	{
		get{return "baidu";}
	}

	public static string TgCode
	{
		get;set;
	}

	/// <summary>
	/// Returns the channel name, with an underscore and TgCode appended when one is set: a TgCode
	/// of 42 gives the channel followed by _42, while null or empty leaves the channel alone.
	/// </summary>
	public static string GetTgChannel{
		get{
			string retStr = GetChannel;
			if (!string.IsNullOrEmpty(TgCode)){
				retStr += "_" + TgCode;
			}
			return retStr;
		}
	}

    public GameStateMgr GameState { get { return m_StateMgr; } }
    public GameDataCenter DataCenter { get { return m_DataCenter; } }
    public GameLoginData DataLogin { get { return m_DataLogin; } }
    public UICenter UI_Center { get { return m_UICenter; } }
}
