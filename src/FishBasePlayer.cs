/*
 * Drives one player seat at the table. Initialize fills the seat's UI from a room member record,
 * picks an icon, sets up the cannon and, for robot members, starts a delayed robot-cancel request.
 * While enabled, the seat listens for gold-coin sync events and updates its score only when the
 * event's GUID matches its own net_guid. Show and Hide swap the two serialized objects, and Hide
 * also stops the pending coroutine.
 */
using UnityEngine;

public class FishBasePlayer : MonoBehaviour
{
	public Camera CurCamera;

	public Cannon cannon;

	public UIUserInfo userInfo;

	public string userName;

	[SerializeField]
	private PlayerPosition m_CannonPositon = PlayerPosition.kBottom;

	[SerializeField]
	private GameObject showObj;

	[SerializeField]
	private GameObject hideObj;

	public GamePlayerMgr playerMgr;

	public System.Guid net_guid;

	public BelongType m_BelongType;

	/// <summary>
	/// The handler is tied to enable and disable, so a disabled seat gets no score updates and the
	/// static event drops the handler.
	/// </summary>
	private void OnEnable()
	{
		NetGameDelegate.OnSynPlayerGoldCoinEvent += RefeshScore;
	}

	private void OnDisable()
	{
		NetGameDelegate.OnSynPlayerGoldCoinEvent -= RefeshScore;
	}

	private void RefeshScore(SC_Protocol.SynPlayerGoldCoin param)
	{
		// The event goes to every seat, and this GUID check limits each seat to its own player's
		// score.
		if (net_guid == param.m_InstanceGUID)
		{
			userInfo.SetScore(param.m_iGoldCoin);
		}
	}

	public void Initialize(GamePlayerMgr playerMgr, NetRoomMemberInfo memberInfo)
	{
		this.playerMgr = playerMgr;
		Show();
		net_guid = memberInfo.net_guid;
		m_BelongType = memberInfo.m_BelongType;
		// A camera is looked up only when none was assigned in the Inspector.
		if (CurCamera == null)
		{
			CurCamera = NGUITools.FindInParents<Camera>(base.gameObject);
		}
		userInfo.SetScore((ulong)memberInfo.m_iGoldCoin);
		userInfo.SetUserName(memberInfo.m_name);
		userName = memberInfo.m_name;
		if (m_BelongType == BelongType.Own)
		{
			// The local player's icon comes from the icon index stored in the data center.
			userInfo.SetIcon(GameConfigure.Instance.icons[FishGameApp.Instance.DataCenter.GetIcon()].m_iconName);
		}
		else
		{
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			// Other players get a random icon whose VIP requirement is at most their VIP level.
			// For example, if icons require VIP 0, 2 and 5 and the member is level 2, the pick is
			// between the first two.
			for (int i = 0; i < GameConfigure.Instance.icons.Count; i++)
			{
				if (GameConfigure.Instance.icons[i].m_VIP <= memberInfo.m_VipLv)
				{
					list.Add(GameConfigure.Instance.icons[i].m_iconName);
				}
			}
			userInfo.SetIcon(list[Random.Range(0, list.Count)]);
		}
		userInfo.SetVIP(memberInfo.m_VipLv);
		cannon.Initialize(this, (byte)memberInfo.m_iCannonIndex, m_CannonPositon);
		if (memberInfo.m_BelongType == BelongType.Robot)
		{
			// If Hide runs before the delay ends, its StopAllCoroutines cancels this request.
			StartCoroutine("RequestRobotCancel");
		}
	}

	private System.Collections.IEnumerator RequestRobotCancel()
	{
		// The float overload of Random.Range includes both ends, so the wait is between 30 and 240
		// seconds.
		yield return new WaitForSeconds(Random.Range(30f, 240f));
		NetLogicFunc.RequestRobotCancel(CS_Protocol.RequestRobotCancel.Type.Random, default(System.Guid));
	}

	public void Show()
	{
		hideObj.SetActive(false);
		showObj.SetActive(true);
	}

	public void Hide()
	{
		hideObj.SetActive(true);
		showObj.SetActive(false);
		StopAllCoroutines();
	}
}
