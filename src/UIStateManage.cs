/*
 * Singleton holding the current UI_STATE as bit flags and a registry of one screen per state.
 * SetState replaces the whole value, while AddState and RemoveState set or clear bits. Any change
 * calls Notify, which shows each registered screen whose bits are all present in the current state
 * and hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ui menager class
/// </summary>
public class UIStateManage
{
    private UI_STATE m_nCurState;

    private UIStateManage()
    {
        m_nCurState = UI_STATE.Ready;
    }

    private static UIStateManage m_Instance = null;
    private Dictionary<UI_STATE, UIState> m_UIList = new Dictionary<UI_STATE, UIState>();

    public UI_STATE CurState
    {
        get
        {
            return m_nCurState;
        }
    }

    public static UIStateManage Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new UIStateManage();
            }
            return m_Instance;
        }
    }

    public void Initialize()
    {
        m_nCurState = UI_STATE.Ready;
        Instance.m_UIList.Clear();
    }

    public static void Register(UI_STATE nState, UIState instance)
    {
        Instance.doRegister(nState, instance);
    }

    private void doRegister(UI_STATE nState, UIState instance)
    {
        if (m_UIList == null)
        {
            m_UIList = new Dictionary<UI_STATE, UIState>();
        }
        if (!m_UIList.ContainsKey(nState))
        {
            m_UIList.Add(nState, instance);
        }
        else
        {
            // A later registration for the same state replaces the earlier screen.
            m_UIList[nState] = instance;
        }
    }

    public static void UnRegister(UI_STATE nState)
    {
        Instance.doUnRegister(nState);
    }

    private void doUnRegister(UI_STATE nState)
    {
        if (m_UIList != null && m_UIList.ContainsKey(nState))
            m_UIList.Remove(nState);
    }

    /// <summary>
    /// 检查状态
    /// </summary>
    public static bool haveState(UI_STATE nCheckState)
    {
        // True when every bit of nCheckState is set: with current A|B, A passes and A|C fails. A
        // zero-valued state always passes.
        return nCheckState == (nCheckState & Instance.m_nCurState);
    }

    /// <summary>
    /// 改变状态
    /// </summary>
    public static void SetState(UI_STATE state)
    {
        if (Instance.m_nCurState != state)
        {
            Instance.m_nCurState = state;
            Instance.Notify();
        }
    }

    public static void AddState(UI_STATE state)
    {
        if (!haveState(state))
        {
            // Bits are OR-ed in, so other screens already showing stay shown.
            Instance.m_nCurState = (state)| Instance.m_nCurState;
            Instance.Notify();
        }
    }

    public static void RemoveState(UI_STATE state)
    {
        if (haveState(state))
        {
            // Clears only the given bits and leaves the rest of the state.
            Instance.m_nCurState = (UI_STATE)(~state & Instance.m_nCurState);
            Instance.Notify();
        }
    }

    private void Notify()
    {
        foreach (UI_STATE nState in m_UIList.Keys)
        {
            if (haveState(nState))
            {
                m_UIList[nState].Show();
            }
            else
            {
                m_UIList[nState].Hide();
            }
        }
    }

    /// <summary>
    /// Clears the registry but keeps the current state; Initialize resets both.
    /// </summary>
    public static void Reset()
    {
        Instance.m_UIList.Clear();
    }
}
