/*
 * Paces fish spawning with a three-state loop driven from Update. NormalState runs the free groups
 * on repeat until its timer runs out. SpeedUpState then speeds them up, stops them refilling,
 * shows the tip object and checks each second whether the free area is empty. BossGroupState runs
 * one of two boss sets once and returns to normal when that set is empty. SetState calls Exit on
 * the old state and Enter on the new one, and the nested states call back into this component's
 * private methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishRefreshTrigger : MonoBehaviour {
    [SerializeField]
    private List<FishGroup> m_FishGroupFreeList = new List<FishGroup>();
    [SerializeField]
    private List<FishGroup> m_FishBoss0ArrayList = new List<FishGroup>();
    [SerializeField]
    private List<FishGroup> m_FishBoss1ArrayList = new List<FishGroup>();
	[SerializeField]
	private GameObject fishGroupTipObj;
    [SerializeField]
    private GameObject freeGroupObj;
    [SerializeField]
    private GameObject bossGroupObj0;
    [SerializeField]
    private GameObject bossGroupObj1;

    /// <summary>
    /// Static, so it outlives the scene; Init sets it true again.
    /// </summary>
    public static bool CanRefeshShip = true;

    /// <summary>
    /// Length in seconds of every normal phase after the first.
    /// </summary>
    public float fSwitchTime = 10.0f;

    public State<FishRefreshTrigger> m_State;
    public NormalState NORMALSTATE = new NormalState();
    public SpeedUpState SPEEDUPSTATE = new SpeedUpState();
    public BossGroupState BOSSGROUPSTATE = new BossGroupState();

    /// <summary>
    /// NORMALSTATE.fSwitchTime is overwritten after SetState because Enter copies fSwitchTime into
    /// it; the first normal phase therefore lasts 30 to 180 s and later ones last fSwitchTime.
    /// </summary>
    void Start () {
        iTweenPathMgr.Instance.Initialize();

        Init();

        SetState(NORMALSTATE);
        NORMALSTATE.fSwitchTime = Random.Range(30.0f, 180.0f);
	}

    /// <summary>
    /// Rebuilds the three lists from the FishGroup components under their parent objects, clearing
    /// any existing entries first.
    /// </summary>
    void Init()
    {
        CanRefeshShip = true;

        m_FishGroupFreeList.Clear();
        m_FishBoss0ArrayList.Clear();
        m_FishBoss1ArrayList.Clear();

        FishGroup[] array = freeGroupObj.GetComponentsInChildren<FishGroup>();
        int count = array.Length;
        for (int i = 0; i < count; i++)
        {
            m_FishGroupFreeList.Add(array[i]);
        }

        array = bossGroupObj0.GetComponentsInChildren<FishGroup>();
        count = array.Length;
        for (int i = 0; i < count; i++)
        {
            m_FishBoss0ArrayList.Add(array[i]);
        }

        array = bossGroupObj1.GetComponentsInChildren<FishGroup>();
        count = array.Length;
        for (int i = 0; i < count; i++)
        {
            m_FishBoss1ArrayList.Add(array[i]);
        }
    }
    
    /// <summary>
    /// Recycles leftover fish before each group runs so a new normal phase starts empty; Run(true)
    /// lets the groups refill after each wave.
    /// </summary>
    void NormalGroupStartRun()
    {
        int count = m_FishGroupFreeList.Count;
        for (int i = 0; i < count; i++)
        {
            m_FishGroupFreeList[i].RecyclingAllFish();

            m_FishGroupFreeList[i].Run(true);
        }
    }

    void FishGroupSpeedUp()
    {
        int count = m_FishGroupFreeList.Count;
        for (int i = 0; i < count; i++)
        {
            // Adds 6 to every swimming fish's speed factor and stops the groups from refilling.
            m_FishGroupFreeList[i].SpeedUpStop(6.0f);
        }
    }

    //boss鱼出现
    void BossGroupStartRun(int index)
    {
        // Index 0 selects the first boss set and any other value the second; boss groups run once,
        // without looping.
        if (index == 0)
        {
            int count = m_FishBoss0ArrayList.Count;
            for (int i = 0; i < count; i++)
            {
                m_FishBoss0ArrayList[i].RecyclingAllFish();

                m_FishBoss0ArrayList[i].Run(false);
            }
        }
        else
        {
            int count = m_FishBoss1ArrayList.Count;
            for (int i = 0; i < count; i++)
            {
                m_FishBoss1ArrayList[i].RecyclingAllFish();

                m_FishBoss1ArrayList[i].Run(false);
            }
        }
    }


    void Update()
    {
        DoLogic(Time.deltaTime);
    }
    
    /// <summary>
    /// Setting the state that is already current does nothing, so Enter is never repeated.
    /// </summary>
    void SetState(State<FishRefreshTrigger> state)
    {
        if (m_State == state)
        {
            return;
        }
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
    /// Unlike SetState, it does not skip the current state and calls Contiune on the new state
    /// instead of Enter.
    /// </summary>
    void ContinueState(State<FishRefreshTrigger> state)
    {

        if (m_State != null)
        {
            m_State.Exit(this);
        }

        m_State = state;

        m_State.Contiune(this);
    }

    void DoLogic(float deltaTime)
    {
        if (m_State != null)
        {
            m_State.Loop(this, deltaTime);
        }
    }

    #region state
    public class NormalState : State<FishRefreshTrigger>
    {
        public float fSwitchTime;
        public override void Enter(FishRefreshTrigger param)
        {
            fSwitchTime = param.fSwitchTime;
            param.NormalGroupStartRun();

            param.fishGroupTipObj.SetActive(false);
        }

        /// <summary>
        /// Counts down the copied time every frame, then switches to the speed-up phase.
        /// </summary>
        public override void Loop(FishRefreshTrigger param, float deltaTime)
        {
            fSwitchTime -= deltaTime;

            if (fSwitchTime <= 0.0f)
            {
                param.SetState(param.SPEEDUPSTATE);
            }
        }
    }

    public class SpeedUpState : State<FishRefreshTrigger>
    {

        public float fSwitchTime;
        public override void Enter(FishRefreshTrigger param)
        {
            fSwitchTime = 1.0f;
            param.FishGroupSpeedUp();
            param.fishGroupTipObj.SetActive(true);
        }

        /// <summary>
        /// Polls once per second rather than every frame. GetComponentInChildren without
        /// includeInactive only finds fish on active objects.
        /// </summary>
        public override void Loop(FishRefreshTrigger param, float deltaTime)
        {
            fSwitchTime -= deltaTime;

            if (fSwitchTime <= 0.0f)
            {
                FishAttribute objScript = param.freeGroupObj.GetComponentInChildren<FishAttribute>();
                if (objScript == null)
                {
                    param.SetState(param.BOSSGROUPSTATE);
                }
                fSwitchTime = 1.0f;
            }
        }
    }

    public class BossGroupState : State<FishRefreshTrigger>
    {
        public float fSwitchTime;
        private GameObject bossObj;
        public override void Enter(FishRefreshTrigger param)
        {
            // Unity's integer Random.Range excludes 2, so this gives 0 or 1 with equal chance.
            int randomArrayIndex = Random.Range(0, 2);

            fSwitchTime = 1.0f;
            param.BossGroupStartRun(randomArrayIndex);
            // Kept so that Loop checks only the boss set that was started.
            bossObj = (randomArrayIndex == 0 ? param.bossGroupObj0 : param.bossGroupObj1);

            param.fishGroupTipObj.SetActive(false);
        }
        
        public override void Loop(FishRefreshTrigger param, float deltaTime)
        {
            fSwitchTime -= deltaTime;

            if (fSwitchTime <= 0.0f)
            {
                // Once no fish is left under the chosen boss set, the phase ends and the next
                // normal phase begins with its own timer.
                FishAttribute objScript = bossObj.GetComponentInChildren<FishAttribute>();
                if (objScript == null)
                {
                    param.SetState(param.NORMALSTATE);
                }

                fSwitchTime = 1.0f;
            }
        }
    }

    #endregion
}
