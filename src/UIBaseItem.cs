/*
 * Generic button item whose only job is to set the text of its one serialized label.
 */
using System;
using UnityEngine;

/// <summary>
/// 基本按钮item
/// </summary>
public class UIBaseItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_label;
    public void SetLabel(String content)
    {
        m_label.text = content;
    }
}
