/*
 * Shows one email's text, title and attachment amount, and sends read and claim requests for it.
 * ShowDetail must run first: it stores the email and its index into DataCenter's EmailList. For an
 * unread mail it sends a read request and marks the list entry Read at once. OnClickGetBtn relies
 * on the stored info and calls GetReward, which sends the claim request and marks the list entry
 * Get.
 */
using System;
using static CS_Protocol;
using UnityEngine;

/// <summary>
/// 普通邮件详情
/// </summary>
public class EmailDetail : MonoBehaviour 
{
    /// <summary>
    /// 按钮名称
    /// </summary>
    [SerializeField]
    private UILabel btnLabel;

    /// <summary>
    /// 内容
    /// </summary>
    [SerializeField]
    private UILabel contentLabel;

    /// <summary>
    /// 奖励数量
    /// </summary>
    [SerializeField]
    private UILabel countLabel;

    /// <summary>
    /// 标题
    /// </summary>
    [SerializeField]
    private UILabel titleLabel;

    /// <summary>
    /// 附件
    /// </summary>
    [SerializeField]
    private GameObject fujian;

    /// <summary>
    /// 信息
    /// </summary>
    private PersonalEmailInfo m_Info;

    /// <summary>
    /// 索引
    /// </summary>
    private int m_Index;

    /// <summary>
    /// 邮件详情
    /// </summary>
    public void ShowDetail(int index, PersonalEmailInfo info)
    {
        // The index must point at this same email in EmailList, because both ShowDetail and
        // GetReward write its state there.
        m_Index = index;
        if (info.mailState == EmailState.UnRead)
        {
            RequestOpenEmail request = new RequestOpenEmail();
            request.m_EmailID = info.EmailID;
            request.m_Type = RequestOpenEmail.Type.Read;
            NetLogicFunc.RequestOpenEmail(request);
            // The local list is updated as soon as the request is sent, without waiting for a
            // reply.
            FishGameApp.Instance.DataCenter.EmailList[index].mailState = EmailState.Read;
        }
        m_Info = info;
        // Three cases: an unclaimed attachment shows the get label and the amount; a claimed one
        // shows the close label but keeps the amount visible; no attachment value shows close and
        // hides the attachment.
        if (info.value != 0 && info.mailState != EmailState.Get)
        {
            btnLabel.text = UICommon.GetString("UI_Email_Get");
            fujian.SetActive(true);
            countLabel.text = UICommon.LocalizationStringFormat("UI_Email_Reward", info.value);
        }
        else if (info.value != 0 && info.mailState == EmailState.Get)
        {
            btnLabel.text = UICommon.GetString("UI_Email_Close");
            fujian.SetActive(true);
            countLabel.text = UICommon.LocalizationStringFormat("UI_Email_Reward", info.value);
        }
        else
        {
            btnLabel.text = UICommon.GetString("UI_Email_Close");
            fujian.SetActive(false);
        }
        // Content is split on '|': the first part is the body and the second is the title.
        // "Hello|Notice" gives body Hello and title Notice, "Hello" hides the title, and any
        // further parts are ignored.
        string[] content = info.content.Split('|');
        contentLabel.text = UICommon.LocalizationStringFormat("UI_Email_Content", content[0]);
        if (content.Length >= 2)
        {
            titleLabel.enabled = true;
            titleLabel.text = content[1];
        }
        else
        {
            titleLabel.enabled = false;
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void GetReward()
    {
        RequestOpenEmail request = new RequestOpenEmail();
        request.m_EmailID = m_Info.EmailID;
        request.m_Type = RequestOpenEmail.Type.GetAttachments;
        NetLogicFunc.RequestOpenEmail(request);
        FishGameApp.Instance.DataCenter.EmailList[m_Index].mailState = EmailState.Get;
    }

    /// <summary>
    /// 操作
    /// </summary>
    public void OnClickGetBtn()
    {
        // Claims only when there is an attachment value that has not been claimed; otherwise this
        // method does nothing.
        if (m_Info.value != 0 && m_Info.mailState != EmailState.Get)
        {
            GetReward();
        }
    }
}
