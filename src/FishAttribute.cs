/*
 * Drives one pooled fish through its life. The owning group calls Init on every reuse: it stops
 * leftover coroutines, configures and starts the iTweenMove path, rolls a score and enters the
 * normal state. A capture calls EnterDiedState, which disables the collider, plays the death clip,
 * sound and blast effects, and may schedule the score and coin display. It then starts a timed
 * fade that returns the object to the pool. Reaching the path's end instead triggers OnComplete,
 * which also recycles it, and both exits call noticeCallback when it is set so the group can track
 * its remaining fish.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class FishAttribute : MonoBehaviour {
    #region Delegate
    /// <summary>
    /// Signature of noticeCallback; the sender passed is the FishAttribute being recycled.
    /// </summary>
    public delegate void RecylingNoticeCall(object sender);
    /// <summary>
    /// Carries capture details into EnterDiedState. A bonusScores above zero triggers the delayed
    /// score and coin display, and coinBornPosition anchors the effects and coins. shotCannon
    /// supplies the reward display and the coin target, and bLightDie suppresses the death sound,
    /// the blasts and the reward display.
    /// </summary>
    public class DieParam {
        public int bonusScores;
        public Vector3 coinBornPosition;
        public Cannon shotCannon;
        public bool bLightDie;
    }
    #endregion

    [SerializeField]
    private bool bActive;
    /// <summary>
    /// Score range loaded once in Awake from the config entry for whatever fish type is serialized
    /// at that moment; setting fishType later does not reload it.
    /// </summary>
    private ObscuredInt[] m_ArrayScores;
    [SerializeField]
    private tk2dSpriteAnimator m_SpriteAnimator;
    [SerializeField]
    private tk2dSprite m_Sprite;
    [SerializeField]
    private FishType m_fishType;
    [SerializeField]
    private iTweenMove m_iTweenMove;
    [SerializeField]
    private tk2dSpriteAlpha m_SpriteAlpha;
    /// <summary>
    /// Score rolled by Init for the current life of the fish and returned by GetScore.
    /// </summary>
    private int m_iScore;
    public RecylingNoticeCall noticeCallback;
    void Awake(){
        m_SpriteAnimator = transform.GetComponentInChildren<tk2dSpriteAnimator>();
        m_SpriteAlpha = transform.GetComponentInChildren<tk2dSpriteAlpha>();
        m_Sprite = transform.GetComponentInChildren<tk2dSprite>();
        m_iTweenMove = transform.GetComponent<iTweenMove>();
        m_ArrayScores = GameConfigure.Instance.fishBaseInfo[m_fishType].m_iScore;
    }

    public FishType fishType{
        get{ return m_fishType; }
        set{ m_fishType = value; }
    }

    public int GetScore(){
        return m_iScore;
    }

    /// <summary>
    /// Must run on every spawn, including reuse from the pool, because it resets coroutines,
    /// movement settings, score and visual state together.
    /// </summary>
    public void Init(int index,FishGroup.TweenMoveInfo moveInfo){
        //在重用的时候先停止所有协同
        StopAllCoroutines();

        //设定属性参数
        m_iTweenMove.SetDelayTime( moveInfo.m_fDelayTime * (index+1));
        m_iTweenMove.SetPositionOffset( new Vector3(moveInfo.m_offsetX,moveInfo.m_offsetY,0));
        m_iTweenMove.SetSpeedRang(moveInfo.m_speedRange);
        m_iTweenMove.SetTweenPathName(moveInfo.m_PathName);
        m_iTweenMove.SetSpeedFactor(moveInfo.m_speed);
        m_iTweenMove.SetSpeedType(moveInfo.m_speedType);
        m_iTweenMove.SetLoopState(moveInfo.m_bLoop);
        // Assigned with = rather than +=, so a reused fish holds exactly this one end handler even
        // after OnComplete removed it.
        m_iTweenMove.endCallback = OnComplete;
        // All settings are applied before Init, and playback is switched on only afterwards.
        m_iTweenMove.Init();
        m_iTweenMove.SetPlayingState(true);

        //随机生成鱼行动的分数
        if (m_ArrayScores.Length > 1){
            m_iScore = Random.Range(m_ArrayScores[0],m_ArrayScores[1]);
        }
        else{
            m_iScore = m_ArrayScores[0];
        }

        //设定正常状态
        EnterNormalState();
    }

    /// <summary>
    /// Undoes the death state by re-enabling the first child collider, replaying the type's base
    /// clip and resetting the sprite to opaque white.
    /// </summary>
    public void EnterNormalState(){
        //重新启用collider组件
        transform.GetComponentInChildren<Collider>().enabled = true;
        string clipName = GetClipName(m_fishType);
        m_SpriteAnimator.Play(clipName);

        m_Sprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
    }

    /// <summary>
    /// The collider is disabled before anything else so the fish cannot be hit again during its
    /// death, and its movement is stopped so it dies in place.
    /// </summary>
    public void EnterDiedState( DieParam param ){
        //禁用碰撞器，防止捕捉后被反复打到
        transform.GetComponentInChildren<Collider>().enabled = false;
        string clipName = GetClipName(m_fishType)+"_die";
        m_SpriteAnimator.Play(clipName);

        //停止当前移动行径
        transform.GetComponent<iTweenMove>().SetPlayingState(false);

        if (!param.bLightDie)
        {
            //根据鱼类型播放相应的死亡音效
            if (fishType <= FishType.Fish08)
            {
                AudioController.Play("SmallDie01");
            }
            else if (fishType == FishType.Fish12 || fishType == FishType.Fish13)
            {
                AudioController.Play("GirlDie");
            }
            else if (fishType == FishType.BigShark20 || fishType == FishType.GlodFrog ||
                    fishType == FishType.Wukong || fishType == FishType.Likui || fishType == FishType.Nezha){
                AudioController.Play("BossDie");
            }
            else{
                AudioController.Play("MediumDie01");
            }

            // The three blast types differ only in their first effect prefab. Each also spawns the
            // shared Boom1 effect and plays the blast sound, all at the capture position with z
            // fixed at -6.
            if (GameConfigure.Instance.fishBaseInfo[fishType].m_EffectType == FishBaseInfo.EffentType.boom)
                   {
                       GameObject boom = Instantiate(GameObjectTemplate.Instance.GetBoomEffect()) as GameObject;
                Vector3 pos = param.coinBornPosition;
                    pos.z = -6.0f;
                    boom.transform.position = pos;
                       GameObject boom1 = Instantiate(GameObjectTemplate.Instance.GetBoom1Effect()) as GameObject;
                Vector3 pos1 = param.coinBornPosition;
                    pos1.z = -6.0f;
                    boom1.transform.position = pos1;
                       AudioController.Play("BoomSound");
                   }
            else if (GameConfigure.Instance.fishBaseInfo[fishType].m_EffectType == FishBaseInfo.EffentType.boom_yellow)
            {
                GameObject boom = Instantiate(GameObjectTemplate.Instance.GetBoom2Effect()) as GameObject;
                Vector3 pos = param.coinBornPosition;
                pos.z = -6.0f;
                boom.transform.position = pos;

                GameObject boom1 = Instantiate(GameObjectTemplate.Instance.GetBoom1Effect()) as GameObject;
                Vector3 pos1 = param.coinBornPosition;
                pos1.z = -6.0f;
                boom1.transform.position = pos1;
                AudioController.Play("BoomSound");
            }
            else if (GameConfigure.Instance.fishBaseInfo[fishType].m_EffectType == FishBaseInfo.EffentType.boom_long)
            {
                GameObject boom = Instantiate(GameObjectTemplate.Instance.GetBoom3Effect()) as GameObject;
                Vector3 pos = param.coinBornPosition;
                pos.z = -6.0f;
                boom.transform.position = pos;

                GameObject boom1 = Instantiate(GameObjectTemplate.Instance.GetBoom1Effect()) as GameObject;
                Vector3 pos1 = param.coinBornPosition;
                pos1.z = -6.0f;
                boom1.transform.position = pos1;
                AudioController.Play("BoomSound");
            }
        }

        // Score and coins appear only when there is a bonus, while the recycle timer below starts
        // in every case.
        if (param.bonusScores > 0){
            StartCoroutine("DelayShowEffect",param);
        }

        //启动回收计数器
        StartCoroutine("DeadRecycling");
    }

    /// <summary>
    /// Runs 1 s after death, before the 1.25 s recycle in DeadRecycling. The cannon's reward
    /// display appears only for boom and boom_yellow fish that did not die a light death. The
    /// floating score and coin flight play for every bonus, with coins going from the capture point
    /// to the cannon's coinFlyPosition.
    /// </summary>
    private IEnumerator DelayShowEffect( DieParam param ){
        yield return new WaitForSeconds(1.0f);

        FishBaseInfo baseInfo = GameConfigure.Instance.fishBaseInfo[fishType];
        if (!param.bLightDie)
        {
            if (baseInfo.m_EffectType == FishBaseInfo.EffentType.boom || baseInfo.m_EffectType == FishBaseInfo.EffentType.boom_yellow)
            {
                param.shotCannon.rewardShowTarget.Show(fishType, param.bonusScores);
            }
        }
        
        UIWinScoreObj scoreObj = GameObjectPoolMgr.Instance.GetScore();
        scoreObj.Play(param.coinBornPosition,param.bonusScores);

        //硬币
        //再显示金币
        CoinScript.PlayCoinEffect( baseInfo.m_iCoinNum,baseInfo.m_bSilverCoin,param.coinBornPosition,param.shotCannon.coinFlyPosition);
    }

    /// <summary>
    /// Waits 0.5 s and starts the fade, then after another 0.75 s returns the object to the pool
    /// and notifies the group, 1.25 s after death in total.
    /// </summary>
    private IEnumerator DeadRecycling(){
        yield return new WaitForSeconds(0.5f);

        m_SpriteAlpha.Play();
        yield return new WaitForSeconds(0.75f);

        GameObjectPoolMgr.Instance.FishRecycling( fishType, gameObject );

        if (noticeCallback != null){
            noticeCallback(this);
        }
    }

    /// <summary>
    /// Path-end exit: recycles the fish as a death would, but with no fade or effects, then
    /// detaches itself; Init hooks it up again on the next spawn.
    /// </summary>
    private void OnComplete( iTweenMove tweenMove ){
        GameObjectPoolMgr.Instance.FishRecycling(fishType,gameObject);

        if (noticeCallback != null){
            noticeCallback(this);
        }

        m_iTweenMove.endCallback -= OnComplete;
    }

    
    /// <summary>
    /// Maps a type to its animation clip name, and EnterDiedState appends _die to the same name.
    /// Any type without a case, such as Boss, falls back to fish_01.
    /// </summary>
    private string GetClipName(FishType type){
        switch( type ){
            case FishType.Fish01:   return "fish_01";
            case FishType.Fish02:   return "fish_02";
            case FishType.Fish03:   return "fish_03";
            case FishType.Fish04:   return "fish_04";
            case FishType.Fish05:   return "fish_05";
            case FishType.Fish06:   return "fish_06";
            case FishType.Fish07:   return "fish_07";
            case FishType.Fish08:   return "fish_08";
            case FishType.Fish09:   return "fish_09";
            case FishType.Fish10:   return "fish_10";
            case FishType.Fish11:   return "fish_11";
            case FishType.Fish12:   return "fish_12";
            case FishType.Fish13:   return "fish_13";
            case FishType.Fish14:   return "fish_14";
            case FishType.Fish15:   return "fish_15";
            case FishType.SilverShark16:     return "shark_silver";
            case FishType.GoldShark17:       return "shark_gold";
            case FishType.HaiTun18:          return "fish_18";
            case FishType.Long19:            return "fish_19";
            case FishType.BigShark20:        return "fish_20";
            case FishType.GlodFrog:          return "jinchan";
            case FishType.Wukong:            return "wukong";
            case FishType.Likui:             return "likui";
            case FishType.HuaFeiFish:        return "huafei";
            case FishType.FullScreenFish:    return "_fullscreenkill";
            case FishType.HalfScreenFish:    return "_halfscreenkill";
            case FishType.Nezha:             return "nezha";
            case FishType.Moon:              return "moon";
            case FishType.Monster:           return "monster";
            case FishType.Longwang:          return "longwang";
            case FishType.Ship:              return "ship";
        }
        
        return "fish_01";
    }
}
