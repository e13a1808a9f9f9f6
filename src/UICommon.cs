using System;
using UnityEngine;

/// <summary>
/// 界面公共函数: 本地化文本 (NGUI Localization 表) 和时间格式
/// </summary>
public class UICommon
{
    public static string GetString(string key)
    {
        return Localization.Get(key);
    }

    public static string LocalizationStringFormat(string key, params object[] args)
    {
        return string.Format(GetString(key), args);
    }

    /// <summary>
    /// 剩余时间: bShowDay 为 true 时 (VIP 到期) 按 "天时分", 否则 (奖励倒计时) 按 "时:分:秒"
    /// </summary>
    public static string GetRemainTimeFromSecond(int seconds, bool bShowDay)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        TimeSpan span = TimeSpan.FromSeconds(seconds);
        if (bShowDay)
        {
            return LocalizationStringFormat("UI_TimeDayHourMinute", span.Days, span.Hours, span.Minutes);
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
    }
}
