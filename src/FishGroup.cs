/*
 * Spawns and recycles waves of fish along a tween path. Run waits m_sleepTime, reserves a path
 * name from the shared iTweenPathMgr pool according to pathType, and spawns m_fish_num fish of one
 * randomly chosen type, each wired back to OnComplete. When the last child is gone, the path
 * returns to the pool and, if looping is still allowed, the group runs again. SpeedUpStop and
 * StopImmediately end that cycle.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class FishGroup : MonoBehaviour {
    /// <summary>
    /// Movement settings shared by every fish the group spawns; m_PathName is overwritten on each
    /// run when the group draws its path from a pool.
    /// </summary>
    [System.Serializable]
    public class TweenMoveInfo{
        public string m_PathName;
        public FishType[] fish_type;
        public float m_offsetX; 
        public float m_offsetY;
        public float m_speedRange;
        public bool m_bLoop;
        public float m_fDelayTime = 0.5f;
        public float m_speed = 1.0f;
        public iTweenMove.SpeedType m_speedType = iTweenMove.SpeedType.Other;
    }

    /// <summary>
    /// Type substituted for JirRiFish entries; because it is static, one value applies to every
    /// group.
    /// </summary>
    public static FishType JieRiFish = FishType.Fish10;

	[SerializeField]
	private float m_sleepTime;
    [SerializeField]
    private string pathType;
	[SerializeField]
	private int m_fish_num;
	[SerializeField]
	private FishGroup.TweenMoveInfo m_TweenMoveInfo;
    [SerializeField]
    private bool bCanLoop = true;

    /// <summary>
    /// The coroutine is started by name, and StopAllCoroutines in the stop methods cancels a wave
    /// that is still waiting.
    /// </summary>
    public void Run( bool bLoop = true ){
        bCanLoop = bLoop;
        StartCoroutine( "DelayInit" , m_sleepTime );
    }

    /// <summary>
    /// Clears looping, adds addedVaule to the speed of every fish still swimming and cancels any
    /// pending wave, so the group empties without refilling.
    /// </summary>
    public void SpeedUpStop(float addedVaule)
    {
        bCanLoop = false;
        for (int i = 0, count = transform.childCount; i < count; i++)
        {
            iTweenMove iTween = transform.GetChild(i).GetComponent<iTweenMove>();
            iTween.AddSpeedFactor(addedVaule);
        }

        StopAllCoroutines();
    }

    public void StopImmediately()
    {
        RecyclingAllFish();

        //重新将取过的数据放回可选区
        if (pathType == "small_"){
            if (iTweenPath.paths.ContainsKey(m_TweenMoveInfo.m_PathName)
                && !iTweenPathMgr.Instance.m_CanUseSmallPath.Contains(m_TweenMoveInfo.m_PathName)){
                iTweenPathMgr.Instance.m_CanUseSmallPath.Add(m_TweenMoveInfo.m_PathName);
            }
        }
        else if (pathType == "line_" ){
            if (iTweenPath.paths.ContainsKey(m_TweenMoveInfo.m_PathName)
                && !iTweenPathMgr.Instance.m_CanUserLinePath.Contains(m_TweenMoveInfo.m_PathName)){
                iTweenPathMgr.Instance.m_CanUserLinePath.Add(m_TweenMoveInfo.m_PathName);
            }
        }
        
        StopAllCoroutines();
    }

	private IEnumerator DelayInit(float sleepTime){

        // Special types are checked before the wait: HuaFeiFish and Ship never spawn in room 0,
        // and Ship also needs CanRefeshShip. A skipped run does not reschedule itself.
        if (m_TweenMoveInfo.fish_type[0] == FishType.HuaFeiFish || m_TweenMoveInfo.fish_type[0] == FishType.Ship)
        {
            if (FishGameApp.Instance.GameState.CurRoomIndex == 0){
                yield break;
            }
        }

        if( m_TweenMoveInfo.fish_type[0] == FishType.Ship && !FishRefreshTrigger.CanRefeshShip){
            yield break;
        }

        yield return new WaitForSeconds(sleepTime);

        //随机出路径
        int range = 0;
        // Removing the drawn name keeps two groups from sharing one path at the same time; the
        // name goes back in OnComplete or StopImmediately.
        if (pathType == "small_" ){ 
            range = Random.Range(0,iTweenPathMgr.Instance.m_CanUseSmallPath.Count);
            m_TweenMoveInfo.m_PathName = iTweenPathMgr.Instance.m_CanUseSmallPath[range];
            iTweenPathMgr.Instance.m_CanUseSmallPath.RemoveAt(range);
        }
        else if (pathType == "line_" ){
            range = Random.Range(0,iTweenPathMgr.Instance.m_CanUserLinePath.Count);
            m_TweenMoveInfo.m_PathName = iTweenPathMgr.Instance.m_CanUserLinePath[range];
            iTweenPathMgr.Instance.m_CanUserLinePath.RemoveAt(range);
        }

		Init();
	}

	private void Init(){
		if( m_TweenMoveInfo == null ){
			return;
		}

        // Chosen once, so every fish in a wave has the same type.
        int type = Random.Range(0,m_TweenMoveInfo.fish_type.Length);

		for( int i = 0; i < m_fish_num; i++ ){
            FishType fishType = m_TweenMoveInfo.fish_type[type];

            // Placeholder types are resolved per fish: Boss becomes the current room's boss type
            // and JirRiFish becomes JieRiFish, while HuaFeiFish and Ship notify their managers
            // before spawning.
            if (fishType == FishType.Boss)
            {
                fishType = GameConfigure.Instance.roomInfoDic[FishGameApp.Instance.GameState.CurRoomIndex].
                    m_bossType;
            }
            else if (fishType == FishType.HuaFeiFish)
            {
                GameHuafeiFishMgr.InitHuafeiFish();
            }
            else if (fishType == FishType.JirRiFish){
                fishType = JieRiFish;
            }
            else if (fishType == FishType.Ship)
            {
                GameGoldShipFishMgr.InitGoldShipFish(fishType);
            }

            GameObject fish = GameObjectPoolMgr.Instance.GetFish(fishType);

			fish.transform.parent = transform;
			fish.transform.localPosition = Vector3.up * 3000.0f;
			fish.transform.localScale = Vector3.one;
			FishAttribute attribute = fish.GetComponent<FishAttribute>();
            // Each fish reports back here when it is recycled, whether it was caught or reached
            // the end of its path.
            attribute.noticeCallback = OnComplete;
			attribute.Init(i,m_TweenMoveInfo);
		}
	}

    /// <summary>
    /// Acts only once the group has no children left, so a new wave starts only after the last fish
    /// of the previous one is gone.
    /// </summary>
    void OnComplete(object sender){
        if (transform.childCount <= 0){
            //重新将取过的数据放回可选区
            if (pathType == "small_"){
                if (iTweenPath.paths.ContainsKey(m_TweenMoveInfo.m_PathName)
                    && !iTweenPathMgr.Instance.m_CanUseSmallPath.Contains(m_TweenMoveInfo.m_PathName)){
                    iTweenPathMgr.Instance.m_CanUseSmallPath.Add(m_TweenMoveInfo.m_PathName);
                }
            }
            else if (pathType == "line_"){
                if (iTweenPath.paths.ContainsKey(m_TweenMoveInfo.m_PathName)
                    && !iTweenPathMgr.Instance.m_CanUserLinePath.Contains(m_TweenMoveInfo.m_PathName)){
                    iTweenPathMgr.Instance.m_CanUserLinePath.Add(m_TweenMoveInfo.m_PathName);
                }
            }
            
            if (bCanLoop){
                Run();
            }
        }
    }

    /// <summary>
    /// Reads child 0 on every pass; the count is fixed before the loop, so it makes one recycle
    /// call per child present at the start.
    /// </summary>
    public void RecyclingAllFish(){
        //处理滞留子对象
        for ( int i = 0,count = transform.childCount; i < count; i ++ ){
            Transform child = transform.GetChild(0);
            FishAttribute attribute = child.GetComponent<FishAttribute>();
            GameObjectPoolMgr.Instance.FishRecycling(attribute.fishType,child.gameObject);
        }
    }
}
