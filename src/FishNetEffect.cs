/*
 * Net hit effect that replays its scale tween from the beginning and tints every listed sprite on
 * each use, and returns itself to the pool under its effectType.
 */
using UnityEngine;

public class FishNetEffect : MonoBehaviour {
    public HitEffect effectType;
    [SerializeField]
    private TweenScale tween;
    [SerializeField]
    private tk2dSprite[] sprites;


    public void Play( Color color ){
        if (tween == null){
            tween = transform.GetComponent<TweenScale>();
        }

        tween.ResetToBeginning();
        tween.PlayForward();
           
        for (int i = 0; i < sprites.Length; i++){
            sprites[i].color = color;
        }
    }

    public void HitEffectRecycling(){
        GameObjectPoolMgr.Instance.HitEffectRecycling(effectType,gameObject);
    }
}
