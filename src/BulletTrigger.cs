/*
 * Handles a bullet touching a collider on the FISH layer. It recycles the bullet, shows a tinted
 * net effect and a hit particle, and for single-target bullets asks FishDieJudge whether the fish
 * dies. On a kill, the local player's hits are reported through NetLogicFunc, while a rival's
 * coins are raised locally and big kills are announced. The fish then gets a DieParam carrying
 * score times multiple. Full- and half-screen fish call MakeLight instead, which kills the
 * ordinary fish in an area and returns the total used as the bonus.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BulletTrigger : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		// An inactive bullet touching a fish is ignored.
		if (other.gameObject.layer == LayerMask.NameToLayer("FISH") && this.bullet.gameObject.activeInHierarchy)
		{
			// The steps after this still read the bullet's position, cannon, multiple and type
			// after it has been handed back to the pool.
			GameObjectPoolMgr.Instance.BulletRecycling(this.bullet.m_bulletType, this.bullet.gameObject);
			GameObject hitEffect = GameObjectPoolMgr.Instance.GetHitEffect(this.bullet.m_hitEffectType);
			hitEffect.transform.position = this.bullet.transform.position;
			// Jitters the effect by up to ±0.2 on x and ±0.3 on y, and moves it -5 on z.
			hitEffect.transform.position += new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(-0.3f, 0.3f), -5f);
			if (this.bullet.cannon.m_Player.m_BelongType == BelongType.Own)
			{
				// Only the local player's cannon has its bullet count decremented when one of its
				// bullets lands.
				this.bullet.cannon.curBulletNum--;
				NetRoomMemberInfo yourRoomMemberInfo = NetLogicFunc.GetYourRoomMemberInfo(this.bullet.cannon.m_Player.net_guid);
				// The local player's net is orange at VIP level 1 and white otherwise; a rival's
				// net is cyan at VIP level 1 or below and white otherwise, including when no
				// member info is found.
				if (yourRoomMemberInfo != null && yourRoomMemberInfo.m_VipLv == 1)
				{
					hitEffect.GetComponent<FishNetEffect>().Play(new Color(1f, 0.6f, 0f, 1f));
				}
				else
				{
					hitEffect.GetComponent<FishNetEffect>().Play(new Color(1f, 1f, 1f, 1f));
				}
				AudioController.Play("NetAudio");
			}
			else
			{
				NetRoomMemberInfo yourRoomMemberInfo2 = NetLogicFunc.GetYourRoomMemberInfo(this.bullet.cannon.m_Player.net_guid);
				if (yourRoomMemberInfo2 != null && yourRoomMemberInfo2.m_VipLv <= 1)
				{
					hitEffect.GetComponent<FishNetEffect>().Play(new Color(0f, 1f, 1f, 1f));
				}
				else
				{
					hitEffect.GetComponent<FishNetEffect>().Play(new Color(1f, 1f, 1f, 1f));
				}
			}
			GameObject gameObject;
			// The three kVip5 bullet types get the snow particle; every other type gets the
			// ordinary hit particle.
			if (this.bullet.m_bulletType == BulletType.kVip5_01 || this.bullet.m_bulletType == BulletType.kVip5_02 || this.bullet.m_bulletType == BulletType.kVip5_03)
			{
				// The particle is a fresh Instantiate of the template, not a pooled object.
				gameObject = (UnityEngine.Object.Instantiate(GameObjectTemplate.Instance.GetBulletHitSnowParticle()) as GameObject);
			}
			else
			{
				gameObject = (UnityEngine.Object.Instantiate(GameObjectTemplate.Instance.GetBulletHitParticle()) as GameObject);
			}
			Vector3 position = this.bullet.transform.position;
			position.z = -6f;
			gameObject.transform.position = position;
			// Bullets with a positive damageRange stop here after their effects, with no kill
			// roll.
			if (this.bullet.damageRange <= 0f)
			{
				// The fish data sits on the parent of the collider that was hit.
				FishAttribute component = other.transform.parent.GetComponent<FishAttribute>();
				if ((UnityEngine.Object)other.transform.GetComponent<tk2dSpriteTweenColor>() != (UnityEngine.Object)null)
				{
					other.transform.GetComponent<tk2dSpriteTweenColor>().Play();
				}
				bool flag = true;
				// In the newbie room a rival's kill is dropped if it would push that rival's
				// coins past room 1's limit; e.g. 900 coins plus score 10 times multiple 20 gives
				// 1100, over a limit of 1000.
				if (this.bullet.cannon.m_Player.m_BelongType == BelongType.Other && FishGameApp.Instance.GameState.CurRoomIndex == RoomType.NEWBIE_ROOM)
				{
					int count = FishGameApp.Instance.DataCenter.RoomMemberInfo.Count;
					for (int i = 0; i < count; i++)
					{
						// The sum is compared as unsigned: coins plus score times multiple,
						// against room 1's limit.
						if (FishGameApp.Instance.DataCenter.RoomMemberInfo[i].net_guid == this.bullet.cannon.m_Player.net_guid && (ulong)((long)(ulong)FishGameApp.Instance.DataCenter.RoomMemberInfo[i].m_iGoldCoin + component.GetScore() * (long)this.bullet.Multiple) > (ulong)GameConfigure.Instance.roomInfoDic[1].limit)
						{
							flag = false;
							break;
						}
					}
				}
				// Any non-own player is passed as the robot case. The random roll happens even
				// when the newbie-room check has already blocked the kill.
				if (FishDieJudge.Instance.JudgeDeath(component.GetScore(), component.fishType, this.bullet.cannon.m_Player.m_BelongType != BelongType.Own, this.bullet.CannonIndex, this.bullet.cannon.m_Player) && flag)
				{
					if (this.bullet.cannon.m_Player.m_BelongType == BelongType.Own)
					{
						// Full- and half-screen fish are reported from MakeLight with the combined
						// score, so they are skipped here.
						if (component.fishType != FishType.FullScreenFish && component.fishType != FishType.HalfScreenFish)
						{
							NetLogicFunc.OnHitFish(component.fishType, component.GetScore(), this.bullet.CannonIndex);
							SDebug.LogWarning(this.bullet.CannonIndex + "    " + this.bullet.Multiple);
						}
					}
					else
					{
						// Only these big fish types raise a notification when a rival kills them.
						if (component.fishType == FishType.FullScreenFish || component.fishType == FishType.GlodFrog || component.fishType == FishType.Likui || component.fishType == FishType.Wukong || component.fishType == FishType.Long19 || component.fishType == FishType.HalfScreenFish)
						{
							NotificationInfo notificationInfo = new NotificationInfo();
							notificationInfo.bLoop = false;
							string key = GameConfigure.Instance.fishBaseInfo[component.fishType].m_strFishName;
							key = UICommon.GetString(key);
							int curRoomIndex = FishGameApp.Instance.GameState.CurRoomIndex;
							string str = UICommon.GetString(GameConfigure.Instance.roomInfoDic[(int)curRoomIndex].name);
							notificationInfo.content = UICommon.LocalizationStringFormat("LocalNotificaiton_3", new object[]
							{
								this.bullet.cannon.m_Player.userName,
								str,
								key
							});
							UINotificationBar.InsertMsg(notificationInfo);
						}
						int count2 = FishGameApp.Instance.DataCenter.RoomMemberInfo.Count;
						for (int j = 0; j < count2; j++)
						{
							if (FishGameApp.Instance.DataCenter.RoomMemberInfo[j].net_guid == this.bullet.cannon.m_Player.net_guid)
							{
								NetRoomMemberInfo netRoomMemberInfo = FishGameApp.Instance.DataCenter.RoomMemberInfo[j];
								// The rival's stored coins rise by score times multiple, for
								// example 10 × 20 = 200, and the player display is synced to the
								// new total.
								netRoomMemberInfo.m_iGoldCoin = (ObscuredULong)(netRoomMemberInfo.m_iGoldCoin + (ulong)component.GetScore() * (ulong)((long)this.bullet.Multiple));
								this.bullet.cannon.m_Player.userInfo.SetScore((ulong)FishGameApp.Instance.DataCenter.RoomMemberInfo[j].m_iGoldCoin);
								break;
							}
						}
					}
					FishAttribute.DieParam dieParam = new FishAttribute.DieParam();
					// For screen-clearing fish this bonus is replaced by MakeLight's total times
					// the multiple; for example, a total of 120 with multiple 5 gives 600.
					dieParam.bonusScores = component.GetScore() * this.bullet.Multiple;
					dieParam.coinBornPosition = this.bullet.transform.position;
					dieParam.shotCannon = this.bullet.cannon;
					if (component.fishType == FishType.FullScreenFish || component.fishType == FishType.HalfScreenFish)
					{
						int num = this.MakeLight(this.bullet.transform.position, component.fishType == FishType.FullScreenFish);
						dieParam.bonusScores = num * this.bullet.Multiple;
					}
					component.EnterDiedState(dieParam);
				}
				else if (this.bullet.cannon.m_Player.m_BelongType == BelongType.Own)
				{
					if (component.fishType == FishType.Ship)
					{
						NetLogicFunc.OnHitFish(FishType.Ship, 0, this.bullet.CannonIndex);
					}
					else
					{
						NetLogicFunc.OnHitFish(FishType.None, 0, this.bullet.CannonIndex);
					}
				}
			}
		}
	}

	/// <summary>
	/// Kills every ordinary fish inside an area and returns the summed score. With bFull the area
	/// is the camera's view at screen z 0. Otherwise it is a box the size of that view centred on
	/// startPos: with a view 16 units wide and a hit at x = 3, x runs from -5 to 11.
	/// </summary>
	private int MakeLight(Vector3 startPos, bool bFull = true)
	{
		FishAttribute[] fishes = UnityEngine.Object.FindObjectsOfType<FishAttribute>();
		Vector3 areaMin = Camera.main.ScreenToWorldPoint(Vector3.zero);
		Vector3 areaMax = Camera.main.ScreenToWorldPoint(new Vector3((float)Screen.width, (float)Screen.height, 0f));
		if (!bFull)
		{
			float halfWidth = (areaMax.x - areaMin.x) / 2f;
			float halfHeight = (areaMax.y - areaMin.y) / 2f;
			areaMin = new Vector3(startPos.x - halfWidth, startPos.y - halfHeight);
			areaMax = new Vector3(startPos.x + halfWidth, startPos.y + halfHeight);
		}
		int totalScore = 0;
		foreach (FishAttribute fish in fishes)
		{
			Vector3 fishPos = fish.transform.position;
			bool inArea = fishPos.x >= areaMin.x && fishPos.x <= areaMax.x && fishPos.y >= areaMin.y && fishPos.y <= areaMax.y;
			if (!inArea)
			{
				continue;
			}
			// Other full- and half-screen fish, including the one just hit, are left out, so they
			// are not killed again and cannot chain.
			if (fish.fishType == FishType.FullScreenFish || fish.fishType == FishType.HalfScreenFish)
			{
				continue;
			}
			// The total sums raw scores. Each fish still dies with its own score times multiple,
			// marked bLightDie, with a 1.5 lightning effect from the hit point.
			totalScore += fish.GetScore();
			FlashLight flashLight = GameObjectPoolMgr.Instance.GetLight();
			flashLight.Play(1.5f, startPos, fishPos);
			FishAttribute.DieParam dieParam = new FishAttribute.DieParam();
			dieParam.bonusScores = fish.GetScore() * this.bullet.Multiple;
			dieParam.coinBornPosition = fishPos;
			dieParam.shotCannon = this.bullet.cannon;
			dieParam.bLightDie = true;
			fish.EnterDiedState(dieParam);
		}
		// Adds a base of 20 (full) or 10 (half) and caps the total at 3000; for example, fish
		// scoring 2, 5 and 40 on a full screen give 67.
		totalScore += bFull ? 20 : 10;
		if (totalScore > 3000)
		{
			totalScore = 3000;
		}
		// Only the local player's hit is reported, using the screen fish type and the capped
		// total.
		if (this.bullet.cannon.m_Player.m_BelongType == BelongType.Own)
		{
			FishType lightFishType = bFull ? FishType.FullScreenFish : FishType.HalfScreenFish;
			NetLogicFunc.OnHitFish(lightFishType, totalScore, this.bullet.CannonIndex);
		}
		return totalScore;
	}

	public Bullet bullet;
}
