/*
 * Lazily created singleton that rolls whether a hit fish dies. Huafei fish and ships use a
 * one-shot chance from their manager's data, which is cleared on success. Fish in the big-fish
 * pump table die with a stored percentage and leave the table when they do. Every other fish
 * compares a uniform roll with a threshold built from its score and a pump value, which is
 * adjusted by VIP level or replaced for non-own players.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FishDieJudge
{
	public FishDieJudge()
	{
	}

	public static FishDieJudge Instance
	{
		get
		{
			if (FishDieJudge._instance == null)
			{
				FishDieJudge._instance = new FishDieJudge();
			}
			return FishDieJudge._instance;
		}
	}

	private bool JudgeHuafeiDeath(int bulletIndex)
	{
		if (GameHuafeiFishMgr.s_HuafeiData != null)
		{
			if (!GameHuafeiFishMgr.s_HuafeiData.m_bCanDie)
			{
				return false;
			}
			// The chance is split across the room's cannon count and scaled by bulletIndex + 1.
			// For probability 100, 5 cannons and index 2: 20 × 3 = 60, so the threshold is (1000 -
			// 60) × 0.001 = 0.94, about a 6% kill chance.
			int num = GameConfigure.Instance.roomCannonInfoDic[(int)FishGameApp.Instance.GameState.CurRoomIndex].Count;
			double num2 = (double)((byte)GameHuafeiFishMgr.s_HuafeiData.m_Probability) / (double)num;
			num2 *= (double)(bulletIndex + 1);
			SDebug.Log(num2);
			float num3 = UnityEngine.Random.Range(0f, 1f);
			if ((double)num3 > (1000.0 - num2) * 0.01 / 10.0)
			{
				// Success clears the flag and the probability, so later hits fail while m_bCanDie
				// stays false.
				GameHuafeiFishMgr.s_HuafeiData.m_bCanDie = false;
				GameHuafeiFishMgr.s_HuafeiData.m_Probability = (byte)0;
				return true;
			}
		}
		return false;
	}

	private bool JudgeSpecialDeath(int bulletIndex, SpecialFishData data)
	{
		if (data != null)
		{
			if (!data.m_bCanDie)
			{
				return false;
			}
			double num = (double)((byte)data.m_Probability);
			Debug.Log(num);
			float num2 = UnityEngine.Random.Range(0f, 1f);
			Debug.Log(num2 + "     " + ((1000.0 - num) * 0.01 / 10.0));
			// Probability 50 gives a threshold of 0.95, about a 5% chance; success disarms the
			// data as in the Huafei case.
			if ((double)num2 > (1000.0 - num) * 0.01 / 10.0)
			{
				data.m_bCanDie = false;
				data.m_Probability = (byte)0;
				return true;
			}
		}
		return false;
	}

	public bool JudgeDeath(int fishScore, FishType fishType, bool bRobot, int bulletIndex, FishBasePlayer player)
	{
		if (fishType == FishType.HuaFeiFish)
		{
			return this.JudgeHuafeiDeath(bulletIndex);
		}
		if (fishType == FishType.Ship)
		{
			return this.JudgeSpecialDeath(bulletIndex, GameGoldShipFishMgr.s_GoldShipData);
		}
		bool result = false;
		// A score of zero or less never dies, which also keeps the division by fishScore below
		// away from zero.
		if (fishScore <= 0)
		{
			return false;
		}
		if (fishType == FishType.None)
		{
			return false;
		}
		if (FishGameApp.Instance.DataCenter.m_bigFishPump.ContainsKey(fishType))
		{
			float num = UnityEngine.Random.Range(0f, 100f);
			// The pump entry is a percentage, compared with a roll from 0 to 100.
			if (num < FishGameApp.Instance.DataCenter.m_bigFishPump[fishType])
			{
				FishGameApp.Instance.DataCenter.m_bigFishPump.Remove(fishType);
				return true;
			}
			return false;
		}
		else
		{
			float num2 = UnityEngine.Random.Range(0f, 10000f);
			double num3 = (double)num2 * 0.0001;
            double pumpValue = FishGameApp.Instance.DataCenter.m_PumpValue;
			// VIP 3 lowers the pump by 0.0005 and VIP 4 or higher lowers it by 0.001, which lowers
			// the threshold and raises the odds.
			if (FishGameApp.Instance.DataCenter.PlayerCurVIP == 3)
			{
				pumpValue -= 0.0005;
			}
			else if (FishGameApp.Instance.DataCenter.PlayerCurVIP >= 4)
			{
				pumpValue -= 0.001;
			}
			if (bRobot)
			{
				NetRoomMemberInfo yourRoomMemberInfo = NetLogicFunc.GetYourRoomMemberInfo(player.net_guid);
				if (yourRoomMemberInfo == null)
				{
					// A non-own player with no member info never kills.
					return false;
				}
				// Coin floor per room: 200 × (1 + 10 × room) + 30^room, giving 201 for room 0 and
				// 2230 for room 1. An Other player below the floor gets a pump from -0.3 to -0.1;
				// everyone else gets -0.016 to 0.032.
				float num4 = (float)(200 * (1 + 10 * (int)FishGameApp.Instance.GameState.CurRoomIndex) + (int)Mathf.Pow(30f, (float)((int)FishGameApp.Instance.GameState.CurRoomIndex)));
				if (player.m_BelongType == BelongType.Other && (float)(ulong)yourRoomMemberInfo.m_iGoldCoin < num4)
				{
					pumpValue = (double)UnityEngine.Random.Range(-0.3f, -0.1f);
				}
				else
				{
					pumpValue = (double)UnityEngine.Random.Range(-0.016f, 0.032f);
				}
			}
			else
			{
				SDebug.Log(pumpValue + "  fishScore :" + fishScore);
			}
			// Threshold = 1 - (1 - pump) / fishScore. With pump 0.02 and score 10 it is 0.902,
			// about a 9.8% chance; with pump -0.2 it is 0.88, a 12% chance.
			double num5 = 1.0 - (1.0 - pumpValue) * 0.01 / (fishScore * 0.01);
			if (!bRobot)
			{
				SDebug.Log(string.Concat(new object[]
				{
					"d: ",
					num3,
					"   p: ",
					num5
				}));
			}
			if (num3 >= num5)
			{
				result = true;
			}
			return result;
		}
	}

	private static FishDieJudge _instance;
}
