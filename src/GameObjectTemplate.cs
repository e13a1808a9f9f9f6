/*
 * Holds the prefabs that the pool manager clones. Bullets and hit effects are found through
 * serialized lists of type and prefab pairs, fish through each FishAttribute's fishType, and the
 * rest are single references. Awake stores the last woken instance in the static Instance, so
 * lookups before any Awake find null.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectTemplate : MonoBehaviour {
    /// <summary>
    /// Pairs a bullet type with its prefab so the list can be edited in the inspector.
    /// </summary>
    [System.Serializable]
    public class BulletTemplate {
        public BulletType type;
        public GameObject bullet;
    }
    [System.Serializable]
    public class HitEffectTemplate {
        public HitEffect type;
        public GameObject hitObj;
    }

    public static GameObjectTemplate Instance;
    [SerializeField]
    private GameObject m_bullet_hit_particle_template;
    [SerializeField]
    private GameObject m_bullet_hit_snow_particle_template;
    
    [SerializeField]
    private FlashLight m_FlashLightObj;
	[SerializeField]
	private List<BulletTemplate> m_bullet_templates;
    [SerializeField]
    private List<HitEffectTemplate> m_hit_effect_templates;
    [SerializeField]
    private List<FishAttribute> m_fish_templates;
    [SerializeField]
    private UIWinScoreObj m_score_templates;
    [SerializeField]
    private CoinScript m_gold_coin_templates;
    [SerializeField]
    private CoinScript m_silver_coin_templates;
    //boom
    [SerializeField]
    private GameObject m_boom_effect_templates;
    [SerializeField]
    private GameObject m_boom_effect1_templates;
    [SerializeField]
    private GameObject m_boom_effect2_templates;
    [SerializeField]
    private GameObject m_boom_effect3_templates;

	void Awake () {
        Instance = this;
    }

    public GameObject GetBulletHitParticle() {
        return m_bullet_hit_particle_template;
    }

    public GameObject GetBulletHitSnowParticle()
    {
        return m_bullet_hit_snow_particle_template;
    }

    public FlashLight FlashLight {
        get { return m_FlashLightObj; }
    }

    public GameObject GetBullet(BulletType type) {
        for (int i = 0;i < m_bullet_templates.Count;i++) {
            if (m_bullet_templates[i].type == type) {
                return m_bullet_templates[i].bullet;
            }
        }
        return null;
    }

    public GameObject GetHitEffect(HitEffect type) {
        for (int i = 0; i < m_hit_effect_templates.Count; i++) {
            if (m_hit_effect_templates[i].type == type) {
                return m_hit_effect_templates[i].hitObj;
            }
        }
        return null;
    }

    public GameObject GetFish(FishType type) {
        for (int i = 0; i < m_fish_templates.Count; i++) {
            if (m_fish_templates[i].fishType == type) {
                // Returns the game object that carries the matching FishAttribute.
                return m_fish_templates[i].gameObject;
            }
        }
        return null;
    }

    public UIWinScoreObj GetScore() {
        return m_score_templates;
    }

    /// <summary>
    /// True returns the gold template and false the silver one.
    /// </summary>
    public CoinScript GetCoin(bool bGold) {
        if (bGold) {
            return m_gold_coin_templates;
        }
        return m_silver_coin_templates;
    }
    public GameObject GetBoomEffect() {
        return m_boom_effect_templates;
    }
    public GameObject GetBoom1Effect() {
        return m_boom_effect1_templates;
    }
    public GameObject GetBoom2Effect() {
        return m_boom_effect2_templates;
    }
    public GameObject GetBoom3Effect() {
        return m_boom_effect3_templates;
    }

    void Update() {
        // frameCount % 100 is zero on frames 100, 200, 300 and so on, so a full garbage collection
        // is forced on every hundredth frame.
        if (Time.frameCount % 100 == 0) {
            System.GC.Collect();
        }
    }
}
