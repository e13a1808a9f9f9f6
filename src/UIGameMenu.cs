/*
 * Runs the in-game menu panel: a slide-out button bar plus a label that counts down to the next
 * reward. While the panel is shown, the Timing coroutine polls the player data each second and
 * switches the label between a countdown, a claim prompt and a come-back-tomorrow message. It
 * shows a tip badge when a reward is ready and the bar is closed. The reward and gift buttons
 * record the current UI state so those panels can return to it, then add their panel to the
 * current window state.
 */
using UnityEngine;
using System.Collections;

public class UIGameMenu : UIState
{
    /// <summary>
    /// State the UI returns to when this menu closes; Ready by default.
    /// </summary>
    public static UI_STATE S_CLOSE_STATE = UI_STATE.Ready;
    public TweenPosition tween;
    bool bShow;
    [SerializeField]
    UILabel timeLabel;
    [SerializeField]
    GameObject tipObj;
    /// <summary>
    /// True once the player has opened the bar or claimed the reward, so the badge does not
    /// reappear until the next countdown starts.
    /// </summary>
    bool bTipHaveShow = false;

	// Use this for initialization
	new void Start () 
    {
        // State has to be set before base.Start so the base class registers this panel under
        // GameMenu.
        State = UI_STATE.GameMenu;
        base.Start();

        // The badge starts hidden; only Timing turns it on.
        tipObj.SetActive(false);
	}

    public override void Show()
    {
        base.Show();

        timeLabel.text = string.Empty;
        // Timing is started and stopped by name so Hide can stop it.
        StartCoroutine("Timing");
    }
    public override void Hide()
    {
        base.Hide();
        // Stops the polling so a hidden menu does not keep updating its label.
        StopCoroutine("Timing");
    }
	
    IEnumerator Timing()
    {
        while (true)
        {
            // While offline or logged out it only waits a second and checks again, leaving the
            // label as it was.
            if (NetBox.ClientNetWork.Instance.IsConnected && FishGameApp.Instance.DataLogin.IsLogin)
            {
                // After five claimed rewards the coroutine ends for good; it only runs again on
                // the next Show.
                if (FishGameApp.Instance.DataCenter.PlayerAwardNum >= 5)
                {
                    tipObj.SetActive(false); 
                    timeLabel.text = UICommon.GetString("UI_TomorrowDialog");
                    yield break;
                }
                // Zero or negative seconds means a reward can be claimed now.
                if( FishGameApp.Instance.DataCenter.AwardTotleSeconds <= 0)
                {
                    timeLabel.text = UICommon.GetString("UI_Reward");
                    // The badge appears only if the player has not already seen it this cycle and
                    // the bar is closed.
                    if( !bTipHaveShow && !bShow )
                    {
                        tipObj.SetActive(true);
                    }
                }
                else
                {
                    timeLabel.text = UICommon.GetRemainTimeFromSecond( (int)FishGameApp.Instance.DataCenter.AwardTotleSeconds, false );
                    // Clears the seen flag during a countdown so the badge can appear again when
                    // the next reward is ready.
                    bTipHaveShow = false;
                    if( tipObj.activeInHierarchy )
                    {
                        tipObj.SetActive(false);
                    }
                }
                yield return new WaitForSeconds(1);
            }
            else
            {
                yield return new WaitForSeconds(1);
            }
        }
    }
    public void OnClickShowBtn()
    {
        SDebug.Log(bShow);
		// bShow is the bar state before this click: open plays the tween back to close it, closed
		// plays it forward.
		if( bShow )
		{
            tween.duration = 0.25f;
			tween.PlayReverse();
		}
		else
		{
            tween.duration = 0.25f;
			tween.PlayForward();
		}

		// After the flip, opening the bar counts as seeing the badge.
		bShow = !bShow;
        if (bShow)
        {
            tipObj.SetActive(false);
            bTipHaveShow = true;
        }
        AudioController.Play("UIClick");
    }
	
    //领奖按钮 点击
	public void OnClickRewardBtn()
	{
        tipObj.SetActive(false);
        bTipHaveShow = true;
		// Stores the current state so the reward panel can go back to it when closed.
		UIReward.S_CLOSE_STATE = UIStateManage.Instance.CurState;
        if (UIStateManage.haveState(UI_STATE.RoomWindow))
        {
            // Adds Reward to the window state as a flag combination. If neither RoomWindow nor
            // GamingWindow is active, the state does not change and only the click sound plays.
            UIStateManage.SetState( UI_STATE.RoomWindow|UI_STATE.Reward );
        }
        else if (UIStateManage.haveState(UI_STATE.GamingWindow))
        {
            UIStateManage.SetState(UI_STATE.GamingWindow | UI_STATE.Reward);
        }
        AudioController.Play("UIClick");
	}
    //兑换码按钮点击
    public void OnClickGiftBtn()
    {
        UIGift.S_CLOSE_STATE = UIStateManage.Instance.CurState;
        // This branch checks for Room and then sets RoomWindow together with Gift. UIGift returns
        // to the stored state through S_CLOSE_STATE.
        if (UIStateManage.haveState(UI_STATE.Room))
        {
            UIStateManage.SetState(UI_STATE.RoomWindow | UI_STATE.Gift);
        }
        else if (UIStateManage.haveState(UI_STATE.GamingWindow))
        {
            UIStateManage.SetState(UI_STATE.GamingWindow | UI_STATE.Gift);
        }
        AudioController.Play("UIClick");
    }
}
