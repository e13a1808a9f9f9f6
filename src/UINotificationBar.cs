/*
 * Scrolls notification messages across a bar, marquee style, using a small state machine. Messages
 * sit in the static S_MessageList: Idle waits half a second, Check starts a run when the bar state
 * is active and messages remain, and Run slides one message from the start marker past the end
 * marker before returning to Idle. Looping messages go back to the end of the list, others are
 * dropped. Update advances the machine only while the bar is shown, and moves and restyles the bar
 * when the scene enters or leaves the game.
 */
using System.Collections.Generic;
using UnityEngine;

public class UINotificationBar : UIState
{
    [SerializeField]
    UILabel label;
    [SerializeField]
    GameObject startObj;
    [SerializeField]
    GameObject endObj;

    [SerializeField]
    UISprite bgSprite;
    private static UINotificationBar instance;
    /// <summary>
    /// Found lazily on first access with FindObjectOfType and cached; null if no bar exists in the
    /// scene.
    /// </summary>
    public static UINotificationBar Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<UINotificationBar>();
            }
            return instance;
        }
    }
    /// <summary>
    /// m_State is the active state; m_LastState holds the state at the last Hide, for Show to
    /// resume.
    /// </summary>
    State<UINotificationBar> m_State;
    State<UINotificationBar> m_LastState;
    /// <summary>
    /// One instance of each state is reused for the bar's lifetime, so entering a state again
    /// reuses its fields.
    /// </summary>
    RunState RUNSTATE = new RunState();
    CheckState CHECKSTATE = new CheckState();
    IdleState IDLESTATE = new IdleState();

    [SerializeField]
    Transform notificationBarPlane;
    bool isKGame = true;

    /// <summary>
    /// Static and shared: AddMsg and InsertMsg work even before a bar exists, but Start clears the
    /// list first.
    /// </summary>
    public static List<NotificationInfo> S_MessageList = new List<NotificationInfo>();

    // Use this for initialization
    new void Start()
    {
        // State is set before base.Start so the base class registers the bar under
        // NotificationBar.
        State = UI_STATE.NotificationBar;
        base.Start();
        SetState(IDLESTATE);
        // Resets the static queue and loads the configured messages in order.
        S_MessageList.Clear();
        for (int i = 0; i < GameConfigure.Instance.notificationInfoList.Count; i++)
        {
            AddMsg(GameConfigure.Instance.notificationInfoList[i]);
        }
    }

    /// <summary>
    /// Acts only while shown: in game the bar uses a plain "di_VipNew" background, otherwise a
    /// sliced "tzl_1", and its plane moves to height pY.
    /// </summary>
    public void moveNotificationBar(float pY, bool kGame)
    {
        if (bShow)
        {
            if (kGame)
            {
                bgSprite.type = UIBasicSprite.Type.Simple;
                bgSprite.spriteName = "di_VipNew";
            }
            else
            {
                bgSprite.type = UIBasicSprite.Type.Sliced;
                bgSprite.spriteName = "tzl_1";
            }
           
            // Only y changes; x and z stay as they are.
            notificationBarPlane.localPosition = new Vector3(notificationBarPlane.localPosition.x, pY, notificationBarPlane.localPosition.z);
        }
    }

    public static void AddMsg(NotificationInfo info)
    {
        S_MessageList.Add(info);
    }

    /// <summary>
    /// Putting the message at index 0 makes it the next one Run takes.
    /// </summary>
    public static void InsertMsg(NotificationInfo info)
    {
        S_MessageList.Insert(0, info);
    }
    bool bShow = false;
    public override void Show()
    {
        bShow = true;
        base.Show();

        // Resumes the state saved by Hide; on a first Show it starts from Idle.
        if (m_LastState != null)
        {
            ContinueState(m_LastState);
        }
        else
        {
            SetState(IDLESTATE);
        }
        
    }
    public override void Hide()
    {
        // Saves the state so Show can resume it; nothing is exited here.
        m_LastState = m_State;
        bShow = false;
        base.Hide();
    }
    private void SetState(State<UINotificationBar> state)
    {
        // Setting the same state again does nothing, so Enter does not reset its fields.
        if (m_State == state)
        {
            return;
        }
        // The old state exits before the new one enters.
        if (m_State != null)
        {
            m_State.Exit(this);
        }
        m_State = state;
        if (m_State != null)
        {
            m_State.Enter(this);
        }
    }

    /// <summary>
    /// Exits the current state and then calls Contiune on the given one instead of Enter. Unlike
    /// SetState there is no same-state check, so the state being resumed can receive Exit and
    /// Contiune in turn.
    /// </summary>
    private void ContinueState(State<UINotificationBar> state)
    {
        //旧状态内存回收及善后
        if (m_State != null)
        {
            m_State.Exit(this);
        }
        //新状态赋值
        m_State = state;
        //进入新状态, 加载或new出新状态下的资源或动态资源
        m_State.Contiune(this);
    }

    private void DoLogic(float deltaTime)
    {
        if (m_State != null)
        {
            m_State.Loop(this, deltaTime);
        }
    }

    void Update()
    {
        // The state machine only runs while shown, so a hidden bar keeps its current message and
        // timers.
        if (bShow)
        {
            DoLogic(Time.deltaTime);
        }
        // isKGame flips on each scene change, so the bar moves once per transition: to y 180 on
        // entering the game, to y 348 on leaving.
        if (FishGameApp.Instance.GameState.SecneState == GameStateMgr.State.kGame && isKGame)
        {
            moveNotificationBar(180, true);
            isKGame = false;
        }
        else if(FishGameApp.Instance.GameState.SecneState != GameStateMgr.State.kGame && !isKGame)
        {
            moveNotificationBar(348, false);
            isKGame = true;
        }
    }

    //跑马灯中状态
    public class RunState : State<UINotificationBar>
    {
        Vector3 endPos;
        public override void Enter(UINotificationBar param)
        {
            // Takes the head message, starting from the start marker.
            param.label.text = S_MessageList[0].content;
            param.label.transform.localPosition = param.startObj.transform.localPosition;
            endPos = param.endObj.transform.localPosition;
            // The end point is the end marker minus the label width, so the label scrolls until
            // its full width has passed the marker.
            endPos -= new Vector3( param.label.width, 0, 0);

            // Looping messages rotate to the tail and come back after the others; one-time
            // messages are removed once shown.
            if (S_MessageList[0].bLoop == true)
            {
                NotificationInfo info = S_MessageList[0];
                S_MessageList.RemoveAt(0);
                S_MessageList.Add(info);
            }
            else
            {
                S_MessageList.RemoveAt(0);
            }
           
        }
        public override void Loop(UINotificationBar param, float deltaTime)
        {
            // Moves 75 units per second. MoveTowards lands exactly on endPos, so the equality
            // check below does fire.
            param.label.transform.localPosition = Vector3.MoveTowards(param.label.transform.localPosition, endPos, deltaTime * 75);
            if (param.label.transform.localPosition == endPos)
            {
                param.SetState(param.IDLESTATE);
            }
        }
    }
    

    //用于检测是否还有未结束的信息
    public class CheckState : State<UINotificationBar>
    {
        public override void Enter(UINotificationBar param)
        {
        }
        public override void Loop(UINotificationBar param, float deltaTime)
        {
            // Does nothing while NotificationBar is not among the current UI states, so messages
            // wait.
            if (UIStateManage.haveState(UI_STATE.NotificationBar))
            {
                // With messages the background becomes 80 percent opaque and a run starts; with
                // none it turns transparent and the text clears, and the bar stays in Check.
                if (S_MessageList.Count > 0)
                {
                    param.bgSprite.alpha = 0.8f;
                    param.SetState(param.RUNSTATE);
                }
                else
                {
                    param.bgSprite.alpha = 0;
                    param.label.text = string.Empty;
                }
            }
        }
    }

    //闲置状态
    public class IdleState : State<UINotificationBar>
    {
        float fWaitTime;
        public override void Enter(UINotificationBar param)
        {
            // Each Enter resets the wait, giving a half-second pause between messages.
            fWaitTime = 0.5f;
        }
        public override void Loop(UINotificationBar param, float deltaTime)
        {
            fWaitTime -= deltaTime;
            // Below zero, control passes to Check.
            if (fWaitTime < 0)
            {
                param.SetState(param.CHECKSTATE);
            }
        }
    }
}
