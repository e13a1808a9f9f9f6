/*
 * Fills one VIP level card from a config record and the player's purchase state, and sends the
 * upgrade request for that level. Initialize spawns the level's cannon prefab at the placeholder's
 * local transform, fills the reward labels, hides rewards marked "-1" and decides which button
 * shows. OnClickActiveBtn then requests the level stored during Initialize.
 */
using UnityEngine;
using static SC_Protocol;

public class UIVIPEachItem : MonoBehaviour 
{	
    public int eachItemIndex;

    [SerializeField]
	private UILabel VIPjl;

	[SerializeField]
	private GameObject paoName;	
	[SerializeField]
	private GameObject Premiums1;
    [SerializeField]
    private GameObject Premiums2;
    [SerializeField]
    private GameObject Premiums3;
    [SerializeField]
    private GameObject Premiums4;
	[SerializeField]
	private GameObject mybutton;
	[SerializeField]
	private GameObject mybuttonOver;
    private int m_VipLv = 0;

    void Start()
    {
        
    }

    // Update is called once per frame
	void Update () 
	{
	
	}
    /// <summary>
    /// VIP每个Item  数据
    /// </summary>
    /// <param name="myVipBaseData"></param>
	public void Initialize(VipBaseData myVipBaseData)
	{
        int _playerCurVIP = FishGameApp.Instance.DataCenter.PlayerCurVIP;
        int _playerMaxVIP = FishGameApp.Instance.DataCenter.PlayerMaxVIP;
        int _totlePurchaseNum = FishGameApp.Instance.DataCenter.TotlePurchaseNum;
        
	    // The shown level is the config level plus one, e.g. m_lv 0 gives level 1, the key
	    // "UI_VIP1Pao" and a request for level 1.
	    m_VipLv = myVipBaseData.m_lv + 1;
        VIPjl.text = myVipBaseData.vipjlIcon + UICommon.LocalizationStringFormat("UI_VIPRewards");
        // Each call instantiates a fresh copy of the prefab and parents it to this card, copying
        // the placeholder's local position, rotation and scale.
        GameObject _viptx = Instantiate(Resources.Load("UI-Prefab/VIP/" + myVipBaseData.paoPrefebName)) as GameObject;
            _viptx.transform.parent = transform;
        _viptx.transform.localPosition = paoName.transform.localPosition;
        _viptx.transform.localRotation = paoName.transform.localRotation;
        _viptx.transform.localScale = paoName.transform.localScale;
        // The copied layer matches this card's, which NGUI cameras use to decide what they draw.
        _viptx.layer = gameObject.layer;
        
        _viptx.GetComponentInChildren<UILabel>().text = UICommon.LocalizationStringFormat("UI_VIP" + m_VipLv + "Pao");

        Premiums1.GetComponentInChildren<UILabel>().text = UICommon.LocalizationStringFormat("UI_VIPRewardsMoney", myVipBaseData.m_extraGoldReward.ToString());
        Premiums2.GetComponentInChildren<UILabel>().text = UICommon.LocalizationStringFormat("UI_VIPRewardsExeMoney", myVipBaseData.m_loginGoldReward.ToString());
        // "-1" marks a reward this level lacks, and its row is hidden instead of filled.
        if ("-1".Equals(myVipBaseData.m_SkillReward))
        {
            Premiums3.SetActive(false);
        }
        else
        {
            // The reward field itself serves as the localization key, formatted with the login
            // gold amount.
            Premiums3.GetComponentInChildren<UILabel>().text = UICommon.LocalizationStringFormat(myVipBaseData.m_SkillReward, myVipBaseData.m_loginGoldReward.ToString());
        }
        if ("-1".Equals(myVipBaseData.m_OtherReward))
        {
            Premiums4.SetActive(false);
        }
        else
        {
            Premiums4.GetComponentInChildren<UILabel>().text = UICommon.LocalizationStringFormat(myVipBaseData.m_OtherReward, myVipBaseData.m_loginGoldReward.ToString());
        }
        
        if (FishGameApp.Instance.DataCenter.PlayerCurVIP > myVipBaseData.m_lv)
        {
            mybutton.SetActive(false);
        }
        // There are three outcomes. If purchases are below the threshold, both buttons are hidden.
        // If the player has paid enough but the claimed maximum is below this level, the activate
        // button shows. Otherwise the "over" marker shows. Example: m_lv 2 (level 3), NeedRMB 100,
        // total 150, max 2 shows the button; max 3 shows the marker.
        if (myVipBaseData.m_NeedRMB <= _totlePurchaseNum)
        {
            if (_playerMaxVIP < m_VipLv)
            {
                mybutton.SetActive(true);
                mybuttonOver.SetActive(false);
            }
            else
            {
                mybutton.SetActive(false);
                mybuttonOver.SetActive(true);
            }
        }
        else
        {
            mybutton.SetActive(false);
            mybuttonOver.SetActive(false);
        }
	}
	
	public void OnClickActiveBtn()
	{
        // The request carries m_VipLv, i.e. the config level plus one.
        NetLogicFunc.RequestUpgradeVIP(m_VipLv);
		AudioController.Play("UIClick");
	}
}
