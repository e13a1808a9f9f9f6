/*
 * Lazily creates a single persistent component that starts gift and in-app purchases through
 * BaiduSdkMgr and shows a loading widget while a purchase is pending. Each purchase call sets the
 * buying flag and resets countTime. Update clears the flag and hides the widget once more than 100
 * seconds of scaled game time have passed. The order log is held in m_orderLogList, written as XML
 * encrypted with XXTEA to the kIapLog local file, and read back by reversing those steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class IAPCenter : MonoBehaviour
{
	private static IAPCenter instance = null;
	public static IAPCenter Instance{
		get{
			// The instance is created on first access, on a new GameObject named "ABPay", and is
			// kept across scene loads.
			if (instance == null) {
				GameObject go = new GameObject ("ABPay");
				instance = go.AddComponent<IAPCenter> ();
				DontDestroyOnLoad (instance.gameObject);
			}
			return instance;
		}
	}
	
	private bool m_bIsBuying = false;
	public bool IsBuying{
		get{return m_bIsBuying;}
		set{m_bIsBuying = value;}
	}

	public void GiftBuy (int giftIndex, bool bSMS = false)
	{
		m_bIsBuying = true;
		// Resetting countTime restarts the 100-second timeout that Update checks.
		countTime = 0;
		// giftIndex must be a valid index into iapGiftInfoList, or the list indexer throws.
		IapInfo iapInfo = GameConfigure.Instance.iapGiftInfoList [giftIndex];
		BaiduSdkMgr.Instance.GiftBuy(iapInfo);
        ShowConnect ();
	}

	public void IapBuy (int iapIndex, bool bSMS = false)
	{
		m_bIsBuying = true;
		countTime = 0;
		BaiduSdkMgr.Instance.IapBuy(iapIndex);
        ShowConnect ();
    }

	public class OrderLogInfo
	{
		public string id;
		public float rmb;
		public string state;
		public DateTime dt;
	}

	public List<OrderLogInfo> m_orderLogList = new List<OrderLogInfo> ();

	public bool LoadOrderData()
	{
		m_orderLogList.Clear ();
		string content = string.Empty;
		FileUtils.FileGetString(LocalDataFileMgr.FilePath(LocalDataFileMgr.FileType.kIapLog), ref content);
		// With a missing or empty file, the method returns false and leaves the list empty,
		// because it was cleared above.
		if(string.IsNullOrEmpty(content)){
			return false;
		}

		content = XXTEAUtils.Decrypt(content, FishGameApp.Instance.GetKey);
		XmlDocument doc = new XmlDocument ();
		doc.LoadXml (content);
		XmlNode elem = doc.DocumentElement;
		XmlElement e = (XmlElement)elem;
		string version = e.GetAttribute("Version").Trim();
		foreach (XmlNode node in elem.ChildNodes) {
			XmlElement xe = (XmlElement)node;
			if ("IapLog" == node.Name) {
				OrderLogInfo info = new OrderLogInfo ();
				info.id = xe.GetAttribute ("id");
				// float.Parse and DateTime.Parse use the current culture, as the ToString calls in
				// SaveOrderData do, and throw on malformed attribute text.
				info.rmb = float.Parse( xe.GetAttribute ("rmb"));
				info.state = xe.GetAttribute ("state");
				info.dt = DateTime.Parse (xe.GetAttribute ("dt"));
				m_orderLogList.Add (info);
			}
		}
		return true;
	}

	public void SaveOrderData()
	{
		XmlDocument doc = new XmlDocument ();
		XmlNode declaration = doc.CreateXmlDeclaration ("1.0", "UTF-8", "no");
		doc.AppendChild (declaration);
		XmlElement root = doc.CreateElement ("Game"); //创建根元素

		root.SetAttribute ("Version", FishGameApp.GetVersion().ToString());
		doc.AppendChild(root);


		for (int i = 0; i < m_orderLogList.Count; i++) {
			XmlElement iapLogNode = doc.CreateElement ("IapLog");
			iapLogNode.SetAttribute ("id", m_orderLogList [i].id);
			iapLogNode.SetAttribute ("rmb", m_orderLogList [i].rmb.ToString());
			iapLogNode.SetAttribute ("state", m_orderLogList [i].state);
			iapLogNode.SetAttribute ("dt", m_orderLogList [i].dt.ToString());
			root.AppendChild (iapLogNode);
		}
		System.IO.StringWriter sw = new System.IO.StringWriter ();
		doc.Save (sw);
		string content = XXTEAUtils.Encrypt(sw.ToString(), FishGameApp.Instance.GetKey);
		
		FileUtils.FileSaveString(LocalDataFileMgr.FilePath(LocalDataFileMgr.FileType.kIapLog), content);
	}

	public void ShowConnect()
	{	
		UILoadingWidget.Instance.Show (UICommon.GetString ("UI_Loading"), 0.7f);
	}
	
	public void HideConnect()
	{
		UILoadingWidget.Instance.Hide ();
	}
	
    private void Update ()
    {
        if (m_bIsBuying) {
            countTime += Time.deltaTime;
            if (countTime > 100) {
                m_bIsBuying = false;
                HideConnect ();
                countTime = 0;
            }
        }
    }

    private float countTime = 0;
}
