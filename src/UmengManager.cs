/*
 * Keeps its object across scene loads and reports Umeng analytics sessions: resume on Awake, pause
 * or resume on app pause events, kill on quit.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour
{
	void Awake()
	{
		//初始化友盟
		DontDestroyOnLoad(transform.gameObject);
		Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
	}

	private bool isPause = true;
	void OnApplicationPause()
	{
		//ANDROID的isPause状态与IOS的是相反的
		if(isPause)
		{
			//离开游戏
			Umeng.Analytics.onPause();
		}
		else
		{
			//回到游戏中
			Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
		}
		// Flipped on each call, so the first event pauses and the next one resumes.
		isPause = !isPause;
	}

	void OnApplicationQuit()
	{
		//应用退出
		Umeng.Analytics.onKillProcess();
	}
}
