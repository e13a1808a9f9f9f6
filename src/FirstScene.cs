/*
 * Start-up scene: it starts Umeng analytics with the app channel, stops the screen from sleeping,
 * waits 1.2 seconds, then loads GameInitStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Umeng;

public class FirstScene : MonoBehaviour
{
	private IEnumerator Start()
	{
		InitUmeng();
		Screen.sleepTimeout = -1;
		yield return new WaitForSeconds(1.2f);
		Application.LoadLevel("GameInitStart");
	}

	private void InitUmeng()
	{
		Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", FishGameApp.GetTgChannel);
	}
}
