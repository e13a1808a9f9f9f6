/*
 * Keeps the exchange log in m_exchangeLogList behind a lazily created single instance.
 * LoadExchangeData replaces the list from the encrypted file, and SaveExchangeData writes the
 * whole list back. Entries added to the list therefore persist only once Save is called.
 */
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 话费兑换记录, 与 IAPCenter 的订单记录一样加密存成 XML (每个账号一个文件 kHuaFeiLog)
/// </summary>
public class ExchangeHistory
{
	private static ExchangeHistory instance = null;
	public static ExchangeHistory Instance{
		get{
			if (instance == null) {
				instance = new ExchangeHistory ();
			}
			return instance;
		}
	}

	public class ExchangeLogInfo
	{
		public string id;
		public int huqfei;
		public string tel;
		public DateTime dt;
	}

	public List<ExchangeLogInfo> m_exchangeLogList = new List<ExchangeLogInfo> ();

	public bool LoadExchangeData()
	{
		m_exchangeLogList.Clear ();
		string content = string.Empty;
		FileUtils.FileGetString(LocalDataFileMgr.FilePath(LocalDataFileMgr.FileType.kHuaFeiLog), ref content);
		// A missing or empty file returns false, with the list already cleared.
		if(string.IsNullOrEmpty(content)){
			return false;
		}

		content = XXTEAUtils.Decrypt(content, FishGameApp.Instance.GetKey);
		XmlDocument doc = new XmlDocument ();
		// With no resolver set, the parser loads nothing outside the given text.
		doc.XmlResolver = null;
		doc.LoadXml (content);
		foreach (XmlNode node in doc.DocumentElement.ChildNodes) {
			XmlElement xe = (XmlElement)node;
			if ("HuafeiLog" == node.Name) {
				ExchangeLogInfo info = new ExchangeLogInfo ();
				info.id = xe.GetAttribute ("id");
				// The attribute is "huafei" but the member is huqfei. int.Parse and DateTime.Parse
				// throw on values they cannot read.
				info.huqfei = int.Parse (xe.GetAttribute ("huafei"));
				info.tel = xe.GetAttribute ("tel");
				info.dt = DateTime.Parse (xe.GetAttribute ("dt"));
				m_exchangeLogList.Add (info);
			}
		}
		return true;
	}

	public void SaveExchangeData()
	{
		XmlDocument doc = new XmlDocument ();
		doc.AppendChild (doc.CreateXmlDeclaration ("1.0", "UTF-8", "no"));
		XmlElement root = doc.CreateElement ("Game");
		root.SetAttribute ("Version", FishGameApp.GetVersion().ToString());
		doc.AppendChild(root);

		for (int i = 0; i < m_exchangeLogList.Count; i++) {
			XmlElement logNode = doc.CreateElement ("HuafeiLog");
			logNode.SetAttribute ("id", m_exchangeLogList [i].id);
			logNode.SetAttribute ("huafei", m_exchangeLogList [i].huqfei.ToString());
			logNode.SetAttribute ("tel", m_exchangeLogList [i].tel);
			// Written with DateTime.ToString() and read back with DateTime.Parse, both in the
			// current culture.
			logNode.SetAttribute ("dt", m_exchangeLogList [i].dt.ToString());
			root.AppendChild (logNode);
		}
		System.IO.StringWriter sw = new System.IO.StringWriter ();
		doc.Save (sw);
		string content = XXTEAUtils.Encrypt(sw.ToString(), FishGameApp.Instance.GetKey);
		FileUtils.FileSaveString(LocalDataFileMgr.FilePath(LocalDataFileMgr.FileType.kHuaFeiLog), content);
	}
}
