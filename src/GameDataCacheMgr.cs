/*
 * Keeps login and sound settings in local files. Each load reads a string through FileUtils under
 * a name from LocalDataFileMgr.FilePath, decrypts it with XXTEA and the app key, and parses XML.
 * Each save writes a Game element stamped with the app version. GameLoginData holds the last login
 * state, the current account, a map of saved accounts and a static LoginTimes counter, which is
 * reset to 3 when the version changes and otherwise counted down on each load. GameSettingData
 * keeps static sound and music volumes and pushes them to AudioController categories when
 * constructed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameLoginData
{
	/// <summary>
	/// Maps account to password. Add2AllAccountDic ignores an account already present, but
	/// LoadLoginData uses Add, so an account repeated in the file throws.
	/// </summary>
	public Dictionary<string, string> m_account_list = new Dictionary<string, string>();

	private LoginState m_lastLoginState;

	private string m_account;

	private string m_password;

	public GameLoginData()
	{
		this.Initialize();
	}

	private void Initialize()
	{
		// Set before loading so LoginTimes stays 3 when no file exists.
		GameLoginData.LoginTimes = 3;
		this.LoadLoginData();
	}

	public static int LoginTimes
	{
		get;
		set;
	}

	public bool IsLogin
	{
		get;
		set;
	}

	public string UserName
	{
		get;
		set;
	}

	public string Account
	{
		get
		{
			return this.m_account;
		}
		set
		{
			this.m_account = value;
		}
	}

	public string Password
	{
		get
		{
			return this.m_password;
		}
		set
		{
			this.m_password = value;
		}
	}

	public string AccountID
	{
		get;
		set;
	}

	public Dictionary<string, string> AllAccountDic
	{
		get
		{
			return this.m_account_list;
		}
	}

	public void Add2AllAccountDic(string account, string psw)
	{
		if (!this.m_account_list.ContainsKey(account))
		{
			this.m_account_list.Add(account, psw);
		}
	}

	public LoginState LastLoginState
	{
		get
		{
			return this.m_lastLoginState;
		}
		set
		{
			this.m_lastLoginState = value;
		}
	}

	public LoginState GetLoginState()
	{
		LoginState result = LoginState.kFirstLogin;
		// Returns kFirstLogin unless the login file exists under SavePath and the last state is
		// kQuickLogin or kAccountLogin.
		bool flag = System.IO.File.Exists(FileUtils.SavePath() + "/" + LocalDataFileMgr.FilePath(LocalDataFileMgr.FileType.kLogin));
		if (flag)
		{
			if (this.m_lastLoginState == LoginState.kQuickLogin)
			{
				result = LoginState.kQuickLogin;
			}
			else if (this.m_lastLoginState == LoginState.kAccountLogin)
			{
				result = LoginState.kAccountLogin;
			}
		}
		return result;
	}

	private bool LoadLoginData()
	{
		string tmpStr = string.Empty;
		FileUtils.FileGetString(LocalDataFileMgr.FilePath(LocalDataFileMgr.FileType.kLogin), ref tmpStr);
		// A missing or empty file returns false and leaves the defaults in place.
		if (string.IsNullOrEmpty(tmpStr))
		{
			return false;
		}
		tmpStr = XXTEAUtils.Decrypt(tmpStr, FishGameApp.Instance.GetKey);
		XmlDocument document = new XmlDocument();
		// A null resolver keeps LoadXml from fetching external entities.
		document.XmlResolver = null;
		document.LoadXml(tmpStr);
		XmlNode gameEle = document.DocumentElement;
		XmlElement ele = (XmlElement)gameEle;
		string version = ele.GetAttribute("Version").Trim();
		foreach (XmlNode rootNode in gameEle.ChildNodes)
		{
			XmlElement tmpEle = (XmlElement)rootNode;
			if ("Login" == rootNode.Name)
			{
				// Enum.Parse throws if the state attribute is not a LoginState name.
				this.m_lastLoginState = (LoginState)Enum.Parse(typeof(LoginState), tmpEle.GetAttribute("state"));
				this.m_account = tmpEle.GetAttribute("account");
				this.m_password = tmpEle.GetAttribute("psw");
				if (tmpEle.HasAttribute("LoginTimes"))
				{
					GameLoginData.LoginTimes = int.Parse(tmpEle.GetAttribute("LoginTimes"));
				}
			}
			XmlElement accEle = (XmlElement)rootNode;
			if ("Account" == rootNode.Name)
			{
				string tmpAccount = tmpEle.GetAttribute("account");
				string tmpPassword = tmpEle.GetAttribute("psw");
				this.m_account_list.Add(tmpAccount, tmpPassword);
			}
		}
		// On a version mismatch the count resets to 3; otherwise it drops by one while it is 0 or
		// more (3, 2, 1, 0, -1, then stays at -1). Both branches rewrite the file.
		if (version != FishGameApp.GetVersion().ToString())
		{
			GameLoginData.LoginTimes = 3;
			this.SaveLoginData();
		}
		else if (GameLoginData.LoginTimes >= 0)
		{
			GameLoginData.LoginTimes = --GameLoginData.LoginTimes;
			this.SaveLoginData();
		}
		return true;
	}

	/// <summary>
	/// Writes the Game/Login/Account layout that LoadLoginData reads, including every saved
	/// account.
	/// </summary>
	public void SaveLoginData()
	{
		StringBuilder strBuilder = new StringBuilder();
		XmlDocument document = new XmlDocument();
		XmlNode head = document.CreateXmlDeclaration("1.0", "UTF-8", "no");
		document.AppendChild(head);

		XmlElement gameEle = document.CreateElement("Game");
		gameEle.SetAttribute("Version", FishGameApp.GetVersion().ToString());
		document.AppendChild(gameEle);

		XmlElement loginEle = document.CreateElement("Login");
		loginEle.SetAttribute("state", this.m_lastLoginState.ToString());
		loginEle.SetAttribute("account", this.m_account);
		loginEle.SetAttribute("psw", this.m_password);
		loginEle.SetAttribute("LoginTimes", GameLoginData.LoginTimes.ToString());
		gameEle.AppendChild(loginEle);

		foreach (string key in m_account_list.Keys)
		{
			XmlElement accEle = document.CreateElement("Account");
			accEle.SetAttribute("account", key);
			accEle.SetAttribute("psw", m_account_list[key]);
			gameEle.AppendChild(accEle);
		}

		using (System.IO.StringWriter writer = new System.IO.StringWriter())
		{
			document.Save(writer);
			string temp = XXTEAUtils.Encrypt(writer.ToString(), FishGameApp.Instance.GetKey);
			strBuilder.Append(temp);
		}

		FileUtils.FileSaveString(LocalDataFileMgr.FilePath(LocalDataFileMgr.FileType.kLogin), strBuilder.ToString());
	}
}

public class GameSettingData
{
	/// <summary>
	/// The defaults of 0.5 stay in effect when no settings file exists.
	/// </summary>
	private static float fSound = 0.5f;

	private static float fMusic = 0.5f;

	public static float SoundVolume
	{
		get
		{
			return GameSettingData.fSound;
		}
		// The setters only store the value; AudioController receives the volumes only in
		// InitGameSound, when an instance is constructed.
		set
		{
			GameSettingData.fSound = value;
		}
	}

	public static float MusicVolume
	{
		get
		{
			return GameSettingData.fMusic;
		}
		set
		{
			GameSettingData.fMusic = value;
		}
	}

	public GameSettingData()
	{
		// The volumes must be loaded before InitGameSound applies them.
		GameSettingData.LoadData();
		this.InitGameSound();
	}

	private void InitGameSound()
	{
		AudioController.SetCategoryVolume("Sound", GameSettingData.fSound);
		AudioController.SetCategoryVolume("BGMusic", GameSettingData.fMusic);
	}

	private static bool LoadData()
	{
		string tmpStr = string.Empty;
		FileUtils.FileGetString(LocalDataFileMgr.FilePath(LocalDataFileMgr.FileType.kSetting), ref tmpStr);
		if (string.IsNullOrEmpty(tmpStr))
		{
			return false;
		}
		tmpStr = XXTEAUtils.Decrypt(tmpStr, FishGameApp.Instance.GetKey);
		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;
		document.LoadXml(tmpStr);
		XmlNode gameEle = document.DocumentElement;
		XmlElement ele = (XmlElement)gameEle;
		string version = ele.GetAttribute("Version").Trim();
		foreach (XmlNode rootNode in gameEle.ChildNodes)
		{
			XmlElement rootEle = (XmlElement)rootNode;
			if ("Setting" == rootNode.Name)
			{
				// Only a Setting child is read; its sound and music attributes must parse as
				// floats or this throws.
				GameSettingData.fSound = float.Parse(rootEle.GetAttribute("sound"));
				GameSettingData.fMusic = float.Parse(rootEle.GetAttribute("music"));
			}
		}
		return true;
	}

	/// <summary>
	/// Writes the volumes in the Setting layout that LoadData reads back.
	/// </summary>
	public static void SaveData()
	{
		StringBuilder strBuilder = new StringBuilder();
		XmlDocument document = new XmlDocument();
		XmlNode head = document.CreateXmlDeclaration("1.0", "UTF-8", "no");
		document.AppendChild(head);

		XmlElement gameEle = document.CreateElement("Game");
		gameEle.SetAttribute("Version", FishGameApp.GetVersion().ToString());
		document.AppendChild(gameEle);

		XmlElement settingEle = document.CreateElement("Setting");
		settingEle.SetAttribute("sound", GameSettingData.fSound.ToString());
		settingEle.SetAttribute("music", GameSettingData.fMusic.ToString());
		gameEle.AppendChild(settingEle);

		using (System.IO.StringWriter writer = new System.IO.StringWriter())
		{
			document.Save(writer);
			string temp = XXTEAUtils.Encrypt(writer.ToString(), FishGameApp.Instance.GetKey);
			strBuilder.Append(temp);
		}

		FileUtils.FileSaveString(LocalDataFileMgr.FilePath(LocalDataFileMgr.FileType.kSetting), strBuilder.ToString());
	}
}

public class LocalDataFileMgr
{
	public enum FileType
	{
		kLogin,
		kSetting,
		kIapLog,
		kHuaFeiLog
	}

	public LocalDataFileMgr()
	{
	}

	public static string FilePath(LocalDataFileMgr.FileType type)
	{
		switch (type)
		{
		case LocalDataFileMgr.FileType.kLogin:
			return "data0";
		case LocalDataFileMgr.FileType.kSetting:
			return "data1";
		case LocalDataFileMgr.FileType.kIapLog:
			return "data2";
		case LocalDataFileMgr.FileType.kHuaFeiLog:
			// The Huafei log name carries the current account ID, so each account gets its own
			// file.
			return "data3" + FishGameApp.Instance.DataLogin.AccountID;
		default:
			return string.Empty;
		}
	}
}
