/*
 * Runs one player's cannon at the fish table: it aims, checks and spends coins, fires pooled
 * bullets and swaps the cannon art by VIP level and cannon type. Initialize must run first; it
 * stores the player, cannon index and seat, then either hooks ManualFireMode to the input capture
 * callback for the own player or starts AutoFireLoop for every other belong type. All firing paths
 * go through CheckMoney, ReSetFireEnable and Fire, which share the bCanFire cooldown flag and the
 * fireIntervalTime that RefreshCannon reads from the room's cannon table. Cannon-change and
 * fish-hit notices arrive through NetGameDelegate events held between OnEnable and OnDisable.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections;
using static CS_Protocol;
using System.Collections.Generic;
using static SC_Protocol;
using CodeStage.AntiCheat.ObscuredTypes;

public class Cannon : MonoBehaviour {


	/// <summary>
	/// World position in Camera.main space, computed once in Initialize by projecting coinFlyTarget
	/// through the player's camera to screen space and back through the main camera.
	/// </summary>
	public Vector3 coinFlyPosition;

	public FishBasePlayer m_Player;
	private PlayerPosition m_CannonPosition;

	public UIFishDieReward rewardShowTarget;
	[SerializeField] private GameObject cannonObj;
	[SerializeField] private GameObject coinFlyTarget;
	[SerializeField] private GameObject arrowObj;
	[SerializeField] private UISprite cannonSprite;
	[SerializeField] private UISpriteAlphaAnimation fireAnimation;
	[SerializeField] private Animation cannonAnimation;
	[SerializeField] private UILabel cannonIndexLabel;
	[SerializeField] private UIButton btn_add;
	[SerializeField] private UIButton btn_reduce;

	[SerializeField] private UISprite cannonbgSprite;
	[SerializeField] private UISprite scoreBgSprite;
	[SerializeField] private UISprite addbgSprite;
	[SerializeField] private UISprite reducebgSprite;
	[SerializeField] private UISprite scorebgSprite;

	[SerializeField] private GameSkillSpeed speedSkill;

	/// <summary>
	/// Index into the current room's cannon list; the wrap logic in OnClickRightBtn, OnClickLeftBtn
	/// and AutoFireLoop keeps it between 0 and Count - 1, which RefreshCannon, CheckMoney and Fire
	/// rely on when they index that list.
	/// </summary>
	private int m_iCurCannonIndex;
	private Vector3 curCannonDir;
	/// <summary>
	/// Seconds between shots, 0.3 until RefreshCannon copies the cannon's fShotTime here; every
	/// wait multiplies it by speedSkill.SpeedFactor.
	/// </summary>
	private float fireIntervalTime = 0.3f;
	/// <summary>
	/// Cooldown flag, cleared by ReSetFireEnable for one interval; CheckMoney also returns false
	/// while it is cleared, so a shot needs it set at both checks.
	/// </summary>
	private bool bCanFire = true;

	/// <summary>
	/// This class only resets it in Initialize and increments it per manual shot; ManualFireMode
	/// refuses to fire while it is 20 or more.
	/// </summary>
	public int curBulletNum;

	void OnEnable() {

		// StopAllCoroutines in OnDisable can end ReSetFireEnable in the middle of its wait, which
		// would leave bCanFire false, so enabling sets it back.
		bCanFire = true;
		NetGameDelegate.OnNoticeUserChgCannon	+= OnNoticeCannonChg;
		NetGameDelegate.OnNoticeUserHitFish		+= OnMemberHitFish;
	}

	void OnDisable() {

		// The input callback is only added for the own player in Initialize, so it is only removed
		// for that player.
		if (m_Player != null && m_Player.m_BelongType == BelongType.Own) {
			UserInputCapture.Instance.CaptureCallback -= ManualFireMode;
		}
			
		NetGameDelegate.OnNoticeUserChgCannon	-= OnNoticeCannonChg;
		NetGameDelegate.OnNoticeUserHitFish		-= OnMemberHitFish;
		// Ends the auto-fire loops, the arrow timer and any running cooldown together.
		StopAllCoroutines ();
	}

	public void Initialize(FishBasePlayer player, int cannonIndex, PlayerPosition pos) {

		m_Player = player;
		m_iCurCannonIndex = cannonIndex;
		m_CannonPosition = pos;
		curBulletNum=0;
		// Converts from the player's camera to the main camera's world space, the same conversion
		// Fire uses for the muzzle position.
		coinFlyPosition =m_Player.CurCamera.WorldToScreenPoint(coinFlyTarget.transform.position);
		coinFlyPosition = Camera.main.ScreenToWorldPoint(coinFlyPosition);

		//炮台技能icon显示 锁住的显示
		if (GetVipLv() < 4) {
			// Below VIP 4 the speed skill icon is hidden; from VIP 4 on it is shown, but its
			// button can only be pressed on the own player's cannon.
			speedSkill.gameObject.SetActive(false);
		} else {
			speedSkill.gameObject.SetActive(true);
			if (m_Player.m_BelongType != BelongType.Own) {
				speedSkill.GetComponent<UIButton>().isEnabled = false;
			}
			else {
				speedSkill.GetComponent<UIButton>().isEnabled=true;
			}
		}


		// Needs m_Player and m_iCurCannonIndex set above, because it reads the cannon table and
		// the VIP level through them.
		RefreshCannon();

		btn_add.gameObject.SetActive(player.m_BelongType == BelongType.Own);
		btn_reduce.gameObject.SetActive(player.m_BelongType == BelongType.Own);


		if (m_Player.m_BelongType == BelongType.Own) {
			UserInputCapture.Instance.CaptureCallback += ManualFireMode;
			StartCoroutine("ShowArrow");
		} else if (m_Player.m_BelongType == BelongType.Robot) {
            // Robot and any other non-own player both get the same automatic loop.
            RobotFireModel();
		} else {
            RobotFireModel();
        }

	}



	IEnumerator ShowArrow() {
		// Shows the arrow for three seconds after Initialize; a disable during the wait stops the
		// coroutine and leaves the arrow on.
		arrowObj.SetActive(true);
		yield return new WaitForSeconds(3f);
		arrowObj.SetActive(false);
	}


	private void ManualFireMode(Vector3 touch_Screen_Pos) {

		// The cannon is projected through the player's camera and compared with the touch in
		// screen space; the normalized difference is the aim direction.
		Vector3 cannon_screen_Pos = m_Player.CurCamera.WorldToScreenPoint(cannonObj.transform.position);
		Vector3 dir = (touch_Screen_Pos - cannon_screen_Pos).normalized;

		// Any failed condition still rotates the cannon toward the touch, so the barrel follows
		// input even when no shot goes out. CheckMoney may also show the out-of-coins dialog here.
		if (bCanFire && CheckMoney() && NetBox.ClientNetWork.Instance.IsConnected 
            && curBulletNum<20 && !UIStateManage.haveState(UI_STATE.NetPingTip)) {
			// The fire request is sent before the local shot, and the cooldown starts before Fire
			// so a second touch in the same frame is refused.
			NetLogicFunc.RequestFire();
			StartCoroutine("ReSetFireEnable");
			Fire(dir, m_iCurCannonIndex, GetVipLv());
			curBulletNum++;
		} else {
			SetCannonDirection(dir);
		}
	}


	private int GetVipLv() {
		// For the local player an expired VIP (VipExpireTSeconds at or below 0) counts as level 0;
		// other players use the level stored in their room member info.
		if(FishGameApp.Instance.DataCenter.IsMe(m_Player.net_guid)) {
			if(FishGameApp.Instance.DataCenter.VipExpireTSeconds <= 0)
				return 0;
			else
				return FishGameApp.Instance.DataCenter.PlayerCurVIP;
		}
		else {
			NetRoomMemberInfo info = NetLogicFunc.GetYourRoomMemberInfo(m_Player.net_guid);

			return info.m_VipLv;
		}
	}

	/// <summary>
	/// Auto-fire for the own player, started by OnClickAuto. After a random 1 to 5 second delay it
	/// keeps a target, refreshing it whenever TargetEnable fails, which skips the shot for that
	/// pass. The loop ends when the component is disabled or when the player can no longer pay for
	/// a shot.
	/// </summary>
	IEnumerator OwnAutoFireLoop() {

		yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 5f));

		GameObject target = SearchTarget();

		while (true) {

			if (!enabled) {
				yield break;
			}

			if (TargetEnable(target)) {

				Vector3 target_Screen_Pos = Camera.main.WorldToScreenPoint(target.transform.position);
				Vector3 cannon_screen_Pos = m_Player.CurCamera.WorldToScreenPoint(cannonObj.transform.position);
				Vector3 dir = (target_Screen_Pos - cannon_screen_Pos).normalized;
				// The target is projected through Camera.main while the cannon goes through the
				// player's camera, so both are compared in screen space.
				if (bCanFire && NetBox.ClientNetWork.Instance.IsConnected && !UILoadingWidget.Instance.HaveShow) {
					if (CheckMoney()) {
						StartCoroutine("ReSetFireEnable");
						Fire(dir, m_iCurCannonIndex, GetVipLv());

						// Unlike ManualFireMode, the request goes out after the local shot.
						if (m_Player.m_BelongType == BelongType.Own) {
							NetLogicFunc.RequestFire();
						}
					}
					else{
						yield break;
					}
				}
			} else {
				target = SearchTarget();
			}
			// For example an fShotTime of 0.3 with a SpeedFactor of 0.5 gives a 0.15 second pass.
			yield return new WaitForSeconds(fireIntervalTime * speedSkill.SpeedFactor);
		}
	}

    void RobotFireModel() {

        StartCoroutine("AutoFireLoop");

    }

    /// <summary>
    /// Automatic play for non-own cannons. Each pass shoots at a valid target, or re-searches when
    /// it is not valid. It may also start the speed skill and, now and then, move the cannon one
    /// level up or down. When coins run out it either refills this member's coins after a delay or
    /// steps the cannon down, asking to cancel a robot that is already at level 0.
    /// </summary>
    IEnumerator AutoFireLoop() {

        yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 5f));

        GameObject target = SearchTarget();

        while (true) {

            if (TargetEnable(target)) {

                Vector3 target_Screen_Pos = Camera.main.WorldToScreenPoint(target.transform.position);
                Vector3 cannon_screen_Pos = m_Player.CurCamera.WorldToScreenPoint(cannonObj.transform.position);
                Vector3 dir = (target_Screen_Pos - cannon_screen_Pos).normalized;
                if (bCanFire && NetBox.ClientNetWork.Instance.IsConnected && !UILoadingWidget.Instance.HaveShow && !UIStateManage.haveState(UI_STATE.NetPingTip)) {


					// In the newbie room a non-own member whose gold is above the limit of room
					// entry 1 does not fire; a robot in that state also sends an Appoint cancel
					// request for itself.
					bool bCancel=false;
					//解决新手房 机器人 只提供话费鱼
					if((int)FishGameApp.Instance.GameState.CurRoomIndex==(int)RoomType.NEWBIE_ROOM&&m_Player.m_BelongType!=BelongType.Own)
					{
						NetRoomMemberInfo TestInfo = NetLogicFunc.GetYourRoomMemberInfo(m_Player.net_guid);
						// A missing member info counts as zero gold and, because of the null check
						// below, never triggers the cancel.
						ulong TestGold=TestInfo!=null ? (ulong)TestInfo.m_iGoldCoin : 0;
						if(TestInfo!=null &&TestGold>(ulong)GameConfigure.Instance.roomInfoDic[1].limit)
						{
							if (m_Player.m_BelongType == BelongType.Robot)
							{
								NetLogicFunc.RequestRobotCancel(CS_Protocol.RequestRobotCancel.Type.Appoint, m_Player.net_guid);
							}
							bCancel=true;
						}
					}
					if(!bCancel)
					{
	                    if (CheckMoney()) {
							StartCoroutine("ReSetFireEnable");
							Fire(dir, m_iCurCannonIndex, GetVipLv());

	                    } else {
	                        //奖一下，随机加钱,或者离开房间
	                        float rewardRange=UnityEngine.Random.Range(0f, 1f);
							if(rewardRange<0.2f||m_Player.m_BelongType==BelongType.Other)
	                        {
	                            //提前放在外面，这时候让这个炮的钱变化
	                            yield return new WaitForSeconds(UnityEngine.Random.Range(10f, 20f));
	                            //发财了，让玩家增加一点金币
	                            int jjj = FishGameApp.Instance.DataCenter.RoomMemberInfo.Count;
	                            for (int j = 0; j < jjj; j++)
	                            {
	                                if (FishGameApp.Instance.DataCenter.RoomMemberInfo[j].net_guid == m_Player.net_guid)
	                                {
										if((int)FishGameApp.Instance.GameState.CurRoomIndex==(int)RoomType.NEWBIE_ROOM&&m_Player.m_BelongType==BelongType.Other)
										{
											// The integer Random.Range excludes its upper bound,
											// so the rewardInfoDic key lies between 0 and the
											// member count minus 1; with 4 members the key is 0 to
											// 3.
											int rewardMoney= GameConfigure.Instance.rewardInfoDic[UnityEngine.Random.Range(0, FishGameApp.Instance.DataCenter.RoomMemberInfo.Count)].num;
											FishGameApp.Instance.DataCenter.RoomMemberInfo[j].m_iGoldCoin+=(ulong)rewardMoney;
											// The new total is written to the member entry and
											// shown on this player's score label.
											m_Player.userInfo.SetScore((ulong)FishGameApp.Instance.DataCenter.RoomMemberInfo[j].m_iGoldCoin);
										}
										else
										{
											// Other members and rooms get the rewardCoin of the
											// first iap entry instead.
											int rewardMoney=(int)GameConfigure.Instance.iapInfoList[0].rewardCoin;
											FishGameApp.Instance.DataCenter.RoomMemberInfo[j].m_iGoldCoin+=(ulong)rewardMoney;
											m_Player.userInfo.SetScore((ulong)FishGameApp.Instance.DataCenter.RoomMemberInfo[j].m_iGoldCoin);
										}

	                                    break;
	                                }
	                            }
							}

							else 
	                        {
	                            yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 1f));
	                            if (m_iCurCannonIndex > 0)
	                            {
	                                m_iCurCannonIndex -= 1;
	                                RefreshCannon();
	                            }
	                            else if (m_Player.m_BelongType == BelongType.Robot)
	                            {
	                                NetLogicFunc.RequestRobotCancel(CS_Protocol.RequestRobotCancel.Type.Random, new Guid());
	                            }
	                        }
	                    }
					}
                }

            } else {
                target = SearchTarget();
            }
			//开启加速
			if(GetVipLv()==4&&speedSkill.SpeedFactor==1f&&UnityEngine.Random.Range(0, 1000)<25)
			{
				// Only at VIP level exactly 4 and while no speed-up is running, with a 25 in 1000
				// (2.5%) chance per pass.
				speedSkill.StartSpeedUp();
			}

				//先进行升级的概率事件，再在其中补充降级事件
			float range = UnityEngine.Random.Range(0f, 1f);
			// On 1% of passes the usual fire wait is replaced by a 2 to 7 second pause, followed
			// by a level change if the player can still pay for the current cannon: half the time
			// up, otherwise down when above 0.
			if (range < 0.01f ) {
				yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 7f));
				range = UnityEngine.Random.Range(0f, 1f);
				if (CheckMoney()) {
					if (range < 0.5f) {
						m_iCurCannonIndex++;
						// Stepping up past the last cannon wraps around; with 5 cannons, index 4
						// goes to 5 and is reset to 0.
						if (m_iCurCannonIndex >= GameConfigure.Instance.roomCannonInfoDic[(int)FishGameApp.Instance.GameState.CurRoomIndex].Count) {
							m_iCurCannonIndex = 0;
						}
						RefreshCannon();
					} else if (m_iCurCannonIndex > 0) {
						m_iCurCannonIndex -= 1;
						RefreshCannon();
					}
				}
			} else {
				yield return new WaitForSeconds(fireIntervalTime*speedSkill.SpeedFactor);
			}
		}
	}

	private GameObject SearchTarget() {
		// Random point in the middle 80% of the screen on each axis; with a width of 1280, x lies
		// between 128 and 1152.
		int layerMask = 1 << LayerMask.NameToLayer("FISH");
        //随机出碰撞范围内的鱼
        float randomX = UnityEngine.Random.Range(Screen.width / 10f, Screen.width * 0.9f);
        float randomY = UnityEngine.Random.Range(Screen.height / 10f, Screen.height * 0.9f);
        Vector3 vector = Camera.main.ScreenToWorldPoint(new Vector3(randomX, randomY));
        // A radius-3 sphere is cast 50 units along Vector3.back from that point, hitting only
        // colliders on the FISH layer.
        RaycastHit[] hit_RaycastHits = Physics.SphereCastAll(vector, 3, Vector3.back, 50f, layerMask);
		if (hit_RaycastHits.Length > 0) {
			int idx = UnityEngine.Random.Range(0, hit_RaycastHits.Length);
			// The collider's parent object is returned as the fish, so fish colliders are expected
			// on a child object. The method returns null when nothing is hit.
			return hit_RaycastHits[idx].collider.transform.parent.gameObject;
		} 

		return null;
	}


	private bool TargetEnable(GameObject target) {

		// Unity's overloaded null check is also true for a destroyed object, so a fish destroyed
		// since the search is rejected here.
		if (target == null) {
			return false;
		}

		if (!target.activeInHierarchy) {
			return false;
		}

		Vector3 target_Screen_Pos = Camera.main.WorldToScreenPoint(target.transform.position);
		// Only a fish whose centre is inside the screen bounds, edges included, counts; a fish
		// that has swum off screen forces a new search.
		if (target_Screen_Pos.x < 0 || target_Screen_Pos.x > Screen.width) {
			
			return false;
		}
		if (target_Screen_Pos.y < 0 || target_Screen_Pos.y > Screen.height) {

			return false;
		}

		return true;
	}

	private void MemberFireModel(Vector3 touch_Screen_Pos) {

	}



	//刷新炮筒
	private void RefreshCannon() {
		// Every cannon change goes through here. The entry's type selects the art, its score is
		// shown on the label as the cost per shot, and its fShotTime becomes the fire interval.
		CannonInfo curCannonInfo = GameConfigure.Instance.roomCannonInfoDic[(int)FishGameApp.Instance.GameState.CurRoomIndex][m_iCurCannonIndex];

		ResetCannonSpriteName(curCannonInfo.type);
		cannonIndexLabel.text = curCannonInfo.score.ToString();
		fireIntervalTime = curCannonInfo.fShotTime;
		AudioController.Play("ChgCannon");
	}

	private void OnNoticeCannonChg(NoticeUserChgCannon param)
	{
		// Every Cannon instance receives each notice, so each one only applies notices for its own
		// player.
		if(m_Player.net_guid==param.net_guid)
		{
			if(m_Player.m_BelongType==BelongType.Own)
			{
				// The own player's choice is also stored in the game state.
				FishGameApp.Instance.GameState.CurCannonIndex=(int)param.m_iCannonIndex;
            }
            // The level buttons only send a request, so the index actually changes here when the
            // server confirms it, and the waiting widget they opened is closed.
            m_iCurCannonIndex = param.m_iCannonIndex;
			RefreshCannon();
			UILoadingWidget.Instance.Hide ();


		}
	}

	private void OnMemberHitFish(NoticeUserHitFish param)
	{
		//刷新分数
		if(m_Player.m_BelongType==BelongType.Own)
		{
			// Each own cannon reloads its score from the data center on any hit notice, whoever
			// hit the fish.
			m_Player.userInfo.SetScore((ulong)FishGameApp.Instance.DataCenter.GetPlayerGoldCoin());
		}
		if(param.m_type==FishType.HuaFeiFish)
		{
			//播放话费奖动画
			if(m_Player.m_BelongType==BelongType.Own && m_Player.net_guid==param.net_guid)
			{
				m_Player.playerMgr.huafeiTip.gameObject.GetComponent<Animation>().Play();
				AudioController.Play("RewardSound");
				m_Player.playerMgr.huafeiTip.SetLabel(UICommon.LocalizationStringFormat("UI_HuafeiNum",param.m_iScore));
			}

		}
	}
			
	private void ResetCannonSpriteName(int type) {
		// The VIP level picks a sprite set for levels 0 to 5, and cannon types other than 0 to 2
		// get the type 0 look. Levels 3 and 4 use the same names, and a level outside 0 to 5 keeps
		// the previous names.
		int vipLv = GetVipLv();


		if (vipLv == 0) {
			switch (type) {
			case 0:
				// Own and other cannons use different sprite names only at VIP level 0.
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao1" : "pao1_1_0";
				break;
			case 1:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao1_1" : "pao1_2_1";
				break;
			case 2:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao1_2" : "pao1_3_1";
				break;
			default:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao1" : "pao1_1_0";
				break;
			}
			cannonbgSprite.spriteName = "pao1_6";
			scoreBgSprite.spriteName = "pao1_7";
			addbgSprite.spriteName = "pao1_5";
			reducebgSprite.spriteName = "pao1_5";
			btn_add.normalSprite = "pao1_4";
			btn_add.hoverSprite = "pao1_4";
			btn_add.pressedSprite = "pao1_4";
			btn_add.disabledSprite = "pao1_4";
			btn_reduce.normalSprite = "pao1_3";
			btn_reduce.hoverSprite = "pao1_3";
			btn_reduce.pressedSprite = "pao1_3";
			btn_reduce.disabledSprite = "pao1_3";
		} else if (vipLv == 1) {
			switch (type) {
			case 0:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao2" : "pao2";
				break;
			case 1:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao2_1" : "pao2_1";
				break;
			case 2:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao2_2" : "pao2_2";
				break;
			default:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao2" : "pao2";
				break;
			}
            fireAnimation.transform.GetComponent<UISprite>().spriteName = m_Player.m_BelongType == BelongType.Own ? "paohuo" : "paohuo1";
			cannonbgSprite.spriteName = "pao2_6";
			scoreBgSprite.spriteName = "pao2_7";
			addbgSprite.spriteName = "pao2_5";
			reducebgSprite.spriteName = "pao2_5";
			btn_add.normalSprite = "pao2_4";
			btn_add.hoverSprite = "pao2_4";
			btn_add.pressedSprite = "pao2_4";
			btn_add.disabledSprite = "pao2_4";
			btn_reduce.normalSprite = "pao2_3";
			btn_reduce.hoverSprite = "pao2_3";
			btn_reduce.pressedSprite = "pao2_3";
			btn_reduce.disabledSprite = "pao2_3";
		} else if (vipLv == 2) {
			switch (type) {
			case 0:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao3" : "pao3";
				break;
			case 1:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao3_1" : "pao3_1";
				break;
			case 2:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao3_2" : "pao3_2";
				break;
			default:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao3" : "pao3";
				break;
			}
            fireAnimation.transform.GetComponent<UISprite>().spriteName = m_Player.m_BelongType == BelongType.Own ? "paohuo1" : "paohuo1";
			cannonbgSprite.spriteName = "pao3_6";
			scoreBgSprite.spriteName = "pao3_7";
			addbgSprite.spriteName = "pao3_5";
			reducebgSprite.spriteName = "pao3_5";
			btn_add.normalSprite = "pao3_4";
			btn_add.hoverSprite = "pao3_4";
			btn_add.pressedSprite = "pao3_4";
			btn_add.disabledSprite = "pao3_4";
			btn_reduce.normalSprite = "pao3_3";
			btn_reduce.hoverSprite = "pao3_3";
			btn_reduce.pressedSprite = "pao3_3";
			btn_reduce.disabledSprite = "pao3_3";
		} else if (vipLv == 3) {
			switch (type) {
			case 0:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao4" : "pao4";
				break;
			case 1:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao4_1" : "pao4_1";
				break;
			case 2:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao4_2" : "pao4_2";
				break;
			default:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao4" : "pao4";
				break;
			}
			cannonbgSprite.spriteName = "pao4_6";
			scoreBgSprite.spriteName = "pao4_7";
			addbgSprite.spriteName = "pao4_5";
			reducebgSprite.spriteName = "pao4_5";
			btn_add.normalSprite = "pao4_4";
			btn_add.hoverSprite = "pao4_4";
			btn_add.pressedSprite = "pao4_4";
			btn_add.disabledSprite = "pao4_4";
			btn_reduce.normalSprite = "pao4_3";
			btn_reduce.hoverSprite = "pao4_3";
			btn_reduce.pressedSprite = "pao4_3";
			btn_reduce.disabledSprite = "pao4_3";
		} else if (vipLv == 4) {
			switch (type) {
			case 0:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao4" : "pao4";
				break;
			case 1:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao4_1" : "pao4_1";
				break;
			case 2:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao4_2" : "pao4_2";
				break;
			default:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao4" : "pao4";
				break;
			}
			cannonbgSprite.spriteName = "pao4_6";
			scoreBgSprite.spriteName = "pao4_7";
			addbgSprite.spriteName = "pao4_5";
			reducebgSprite.spriteName = "pao4_5";
			btn_add.normalSprite = "pao4_4";
			btn_add.hoverSprite = "pao4_4";
			btn_add.pressedSprite = "pao4_4";
			btn_add.disabledSprite = "pao4_4";
			btn_reduce.normalSprite = "pao4_3";
			btn_reduce.hoverSprite = "pao4_3";
			btn_reduce.pressedSprite = "pao4_3";
			btn_reduce.disabledSprite = "pao4_3";
		}else if (vipLv == 5) {
			switch (type) {
			case 0:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao5" : "pao5";
				break;
			case 1:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao5_1" : "pao5_1";
				break;
			case 2:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao5_2" : "pao5_2";
				break;
			default:
				cannonSprite.spriteName = m_Player.m_BelongType == BelongType.Own ? "pao5" : "pao5";
				break;
			}
			cannonbgSprite.spriteName = "pao5_6";
			scoreBgSprite.spriteName = "pao5_7";
			addbgSprite.spriteName = "pao5_5";
			reducebgSprite.spriteName = "pao5_5";
			btn_add.normalSprite = "pao5_4";
			btn_add.hoverSprite = "pao5_4";
			btn_add.pressedSprite = "pao5_4";
			btn_add.disabledSprite = "pao5_4";
			btn_reduce.normalSprite = "pao5_3";
			btn_reduce.hoverSprite = "pao5_3";
			btn_reduce.pressedSprite = "pao5_3";
			btn_reduce.disabledSprite = "pao5_3";
		}

		// The extra score background is hidden on the own player's cannon and shown on everyone
		// else's.
		if(m_Player.m_BelongType==BelongType.Own)
			scorebgSprite.enabled = false;
		else
			scorebgSprite.enabled = true;

		// This switch sets the fire flash sprite from the cannon type and owner for every VIP
		// level, after the level blocks above have run.
		switch (type) {
		case 0:
			fireAnimation.transform.GetComponent<UISprite>().spriteName = m_Player.m_BelongType == BelongType.Own ? "paohuo_1" : "paohuo1_1";
			break;
		case 1:
			fireAnimation.transform.GetComponent<UISprite>().spriteName = m_Player.m_BelongType == BelongType.Own ? "paohuo_2" : "paohuo1_2";
			break;
		case 2:
			fireAnimation.transform.GetComponent<UISprite>().spriteName = m_Player.m_BelongType == BelongType.Own ? "paohuo_3" : "paohuo1_3";
			break;
		default:
			fireAnimation.transform.GetComponent<UISprite>().spriteName = m_Player.m_BelongType == BelongType.Own ? "paohuo_1" : "paohuo1_1";
			break;
		}
        // NGUI's MakePixelPerfect resizes each widget to its new sprite's native size, which is
        // needed because sprite sizes differ between sets.
        fireAnimation.transform.GetComponent<UISprite>().MakePixelPerfect();
		cannonSprite.MakePixelPerfect();
		cannonbgSprite.MakePixelPerfect();
		scoreBgSprite.MakePixelPerfect();
		addbgSprite.MakePixelPerfect();
		reducebgSprite.MakePixelPerfect();
	}

	private static UISmallDialog.EventCallback ee=null;

	private bool CheckMoney() {
		// It returns false during the cooldown, outside a valid room, and when the player or
		// member info is missing, so a false result does not always mean the player is short of
		// coins.
		if (bCanFire && FishGameApp.Instance.GameState.CurRoomIndex != RoomType.INVALID_ROOM_INDEX) {
			CannonInfo curCannonInfo = GameConfigure.Instance.roomCannonInfoDic[(int)FishGameApp.Instance.GameState.CurRoomIndex][m_iCurCannonIndex];

			if (m_Player == null) {
				return false;
			}
			int curScore = (int)curCannonInfo.score;
			NetRoomMemberInfo info = NetLogicFunc.GetYourRoomMemberInfo(m_Player.net_guid);
			if (info == null) {
				return false;
			}
			// The cost may equal the balance; a cost of 50 with 50 gold passes, while a cost of
			// 100 with 90 gold fails.
			if ((uint)curScore <= (ulong)info.m_iGoldCoin) {
				return true;
			} else {
				// Only the local player sees the out-of-coins dialog. Its button opens the shop.
				if (m_Player.m_BelongType == BelongType.Own) {
					UISmallDialog.Instance.ShowDialog(UICommon.GetString("UI_NeedMoney"), delegate {

						// The current UI state is saved before switching, and the shop is then
						// opened as IapWindow from the UI scene state or as IAP otherwise.
						UIIap.S_CLOSE_STATE = UIStateManage.Instance.CurState;
						if (FishGameApp.Instance.GameState.SecneState == GameStateMgr.State.kUI) {
							UIStateManage.SetState(UI_STATE.IapWindow);
						}
						else {
							UIStateManage.SetState(UI_STATE.IAP);
						}
					});
				}

				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// 发射子弹
	/// </summary>
	/// <param name="dir"></param>
	/// <param name="curCannonIndex">当前炮台索引</param>
	private void Fire(Vector3 dir, int curCannonIndex, int VipLv) {

		// Aiming comes first because it stores the clamped direction in curCannonDir, which the
		// bullet is launched along.
		SetCannonDirection(dir);
		PlayFireLightAnimaiton();
		PlayCannonAnimaiton();

		CannonInfo curCannonInfo = GameConfigure.Instance.roomCannonInfoDic[(int)FishGameApp.Instance.GameState.CurRoomIndex][m_iCurCannonIndex];

		// The bullet type is the cannon type plus three per VIP level, parsed from its number;
		// type 2 at VIP 1 gives 5.
		GameObject bullet_GameObject = GameObjectPoolMgr.Instance.GetBullet((BulletType)Enum.Parse(typeof(BulletType), (curCannonInfo.type + VipLv * 3).ToString()));
		Vector3 fireAnimation_Position = m_Player.CurCamera.WorldToScreenPoint(fireAnimation.transform.position);
		fireAnimation_Position = Camera.main.ScreenToWorldPoint(fireAnimation_Position);
		// The muzzle is converted from the player's camera into main camera space and moved to z =
		// -1.
		fireAnimation_Position.z = -1f;
		bullet_GameObject.transform.position = fireAnimation_Position;
		Bullet bullet = bullet_GameObject.GetComponent<Bullet>();
		// The bullet takes the cost per shot and the index passed in, while the cannon info comes
		// from the field; every caller here passes that same field.
		bullet.Init((int)curCannonInfo.score,curCannonIndex);
		bullet.Play(this, fireAnimation_Position, curCannonDir);
        if (m_Player.m_BelongType == BelongType.Own)
        {
			if (GetVipLv() < 2) {
				AudioController.Play ("Fire01");
			} else {
				AudioController.Play ("Fire02");
			}
            // For the own player the cost is taken from the data center's gold and the label is
            // updated from it.
            FishGameApp.Instance.DataCenter.AddGoldCoin(-(int)curCannonInfo.score);
			m_Player.userInfo.SetScore((ulong)FishGameApp.Instance.DataCenter.GetPlayerGoldCoin());

			
        }
		int len=FishGameApp.Instance.DataCenter.RoomMemberInfo.Count;
		for (int i = 0; i < len; ++i) {
			if (FishGameApp.Instance.DataCenter.RoomMemberInfo [i].net_guid == m_Player.net_guid) {
				int money=(int)curCannonInfo.score;
				// The member entry is only reduced when it covers the cost, so the unsigned gold
				// cannot wrap below zero; 30 gold with a cost of 50 stays at 30.
				if (FishGameApp.Instance.DataCenter.RoomMemberInfo [i].m_iGoldCoin >= (ulong)money) {
					FishGameApp.Instance.DataCenter.RoomMemberInfo [i].m_iGoldCoin -=(ulong)money;
				
				}
				m_Player.userInfo.SetScore((ulong)FishGameApp.Instance.DataCenter.RoomMemberInfo [i].m_iGoldCoin);
				break;
			}
		}
	}

	IEnumerator ReSetFireEnable() {

		// The wait length is read once when it starts, so a speed change during the wait only
		// affects the next shot.
		bCanFire = false;
		yield return new WaitForSeconds(fireIntervalTime*speedSkill.SpeedFactor);
		bCanFire = true;
	}

	/// <summary>
	/// 设置炮口的指向
	/// </summary>
	/// <param name="dir"></param>
	private void SetCannonDirection(Vector3 dir) {

		// At the bottom seat any downward part of the aim is removed, so the barrel cannot point
		// down. The angle is measured from up and is negative toward the right. For example (0.6,
		// 0.8) gives about 36.87 degrees from up, which becomes -36.87.
		if (m_CannonPosition == PlayerPosition.kBottom) {
			if (dir.y < 0) {
				dir.y = 0;
			}
			float angle = Vector3.Angle(Vector3.up, dir);
			if (dir.x > 0) {
				angle *= -1;
			}
			if (angle > 90) {
				angle = 90;
			}
			if (angle < -90) {
				angle = -90;
			}
			cannonObj.transform.localEulerAngles = new Vector3(0, 0, angle);
		} else if (m_CannonPosition == PlayerPosition.kTop) {
			// The top seat mirrors the bottom one: upward aim is removed and the angle is measured
			// from down. Other seat values leave the rotation unchanged.
			if (dir.y > 0) {
				dir.y = 0;
			}
			float angle = Vector3.Angle(Vector3.down, dir);
			if (dir.x <= 0) {
				angle *= -1;
			}
			if (angle > 90) {
				angle = 90;
			}
			if (angle < -90) {
				angle = -90;
			}
			cannonObj.transform.localEulerAngles = new Vector3(0, 0, angle);
		}

		// The stored direction is the one after the vertical clamp, not the direction passed in.
		curCannonDir = dir;
	}

	/// <summary>
	/// 播放开炮火光图标动画
	/// </summary>
	private void PlayFireLightAnimaiton() {

		fireAnimation.Play();
	}

	private void PlayCannonAnimaiton() {

		cannonAnimation.Play();
	}

	/******************************打枪外系统发送消息*******************************/

	public void OnClickRightBtn() {

		// The next level wraps to 0 past the last; with 6 cannons, index 5 requests 0. Nothing
		// changes locally until OnNoticeCannonChg runs.
		int curCannonIndex = m_iCurCannonIndex + 1;
		//炮等级循环
		if (curCannonIndex >= GameConfigure.Instance.roomCannonInfoDic[(int)FishGameApp.Instance.GameState.CurRoomIndex].Count) {
			curCannonIndex = 0;
		}
		NetLogicFunc.RequestChgCannon (curCannonIndex);
		UILoadingWidget.Instance.Show (UICommon.GetString ("UI_Request_Waiting"), 0f);
	}

	public void OnClickLeftBtn() {

		// Stepping down from level 0 wraps around to the last cannon in the room.
		int curCannonIndex = m_iCurCannonIndex - 1;
		if (curCannonIndex < 0) {
			curCannonIndex = GameConfigure.Instance.roomCannonInfoDic [(int)FishGameApp.Instance.GameState.CurRoomIndex].Count - 1;
		}
		NetLogicFunc.RequestChgCannon(curCannonIndex);
		UILoadingWidget.Instance.Show (UICommon.GetString ("UI_Request_Waiting"), 0f);
	}

	/// <summary>
	/// Set by OnClickAuto for the own player to switch between the auto-fire loop and touch firing;
	/// only one of the two is active at a time.
	/// </summary>
	private bool bAuto = false;
	public void OnClickAuto () {

		if (m_Player.m_BelongType == BelongType.Own) {
			bAuto = !bAuto;
			if (bAuto) {
				StartCoroutine("OwnAutoFireLoop");
				// The touch callback is removed so that taps do not also fire while the auto loop
				// is running.
				UserInputCapture.Instance.CaptureCallback -= ManualFireMode;
			}
			else {
				UserInputCapture.Instance.CaptureCallback += ManualFireMode;
				// Stopping by name works because the loop was started by its name string.
				StopCoroutine("OwnAutoFireLoop");
			}
		}
	}

}
