/*
 * Base for each screen. Start registers it under State with UIStateManage and looks up a child
 * named "child" if none is assigned. It then shows or hides by bFirstShow, and shows again if the
 * manager's current state already includes State. Show and Hide toggle only that child, so this
 * component stays active and keeps receiving notifications. Subclasses set State before calling
 * base.Start.
 */
using UnityEngine;

/// <summary>
/// UI 状态基类
/// </summary>
public class UIState : MonoBehaviour
{
    public UI_STATE State;
    public Transform m_child;

    //第一次是否显示
    public bool bFirstShow = false;

    public void Start()
    {
        UIStateManage.Register(State, this);
        if (m_child==null)
        {
            m_child = this.transform.FindChild("child");
        }

        if (bFirstShow)
        {
            Show();
        }
        else
        {
            Hide();
        }
        
        // Covers a screen created after its state was already set, which Notify could not reach
        // then.
        if (UIStateManage.haveState(State))
        {
            Show();
        }
    }

    /// <summary>
    /// Unregistering keeps Notify from calling Show or Hide on a destroyed screen.
    /// </summary>
    public void OnDestroy()
    {
        UIStateManage.UnRegister(State);
    }

    protected virtual void Initialize()
    {
    }

    public virtual void Show()
    {
        if (m_child!=null)
        {
            m_child.gameObject.SetActive(true);
        }
        
    }

    public virtual void Hide()
    {
        if (m_child != null)
        {
            m_child.gameObject.SetActive(false);
        }
    }

    public virtual void Destroy()
    {
        Destroy(gameObject);
    }
}
