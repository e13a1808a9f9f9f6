/*
 * Pools bullets, hit effects, fish, score pop-ups, gold and silver coins and flash lights for
 * reuse. Each Get method hands out the oldest pooled item of its kind, or, when none is pooled,
 * clones the prefab from GameObjectTemplate.Instance under this manager. Each Recycling method
 * puts an item back and deactivates it. The keyed pools are created per type on first recycle and
 * grow without a cap. The manager itself is made on first access and parented to the scene's
 * GameSceneUnload object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPoolMgr : MonoBehaviour {
    /// <summary>
    /// Items are taken from index 0 and added at the end, so reuse is first in, first out.
    /// </summary>
    private Dictionary<BulletType, ArrayList> m_bullets_pool = new Dictionary<BulletType, ArrayList>();
    private Dictionary<HitEffect, ArrayList> m_hit_effect_pool = new Dictionary<HitEffect, ArrayList>();
    private Dictionary<FishType, ArrayList> m_fish_pool = new Dictionary<FishType, ArrayList>();
    private List<UIWinScoreObj> m_score_list = new List<UIWinScoreObj>();
    private List<CoinScript> m_gold_coin_list = new List<CoinScript>();
    private List<CoinScript> m_silver_coin_list = new List<CoinScript>();
    private List<FlashLight> m_light_list = new List<FlashLight>();
    private static GameObjectPoolMgr s_instance;

    public static GameObjectPoolMgr Instance {
        get {
            if (s_instance == null) {
                // Needs a GameSceneUnload in the scene on first access, or the parenting line
                // below throws. Pooled children at local zero sit 3000 units left of the world
                // origin.
                GameObject mgr = new GameObject("GameObjectPoolMgr");
                mgr.transform.parent = Object.FindObjectOfType<GameSceneUnload>().transform;
                mgr.transform.position = Vector3.left * 3000.0f;
                s_instance = mgr.AddComponent<GameObjectPoolMgr>();
            }
            return s_instance;
        }
    }

    public void BulletRecycling(BulletType type, GameObject obj) {
        if (!m_bullets_pool.ContainsKey(type)) {
            m_bullets_pool.Add(type, new ArrayList());
        }
        m_bullets_pool[type].Add(obj);
        // Bullets keep their current parent when recycled, unlike fish, coins, scores and lights.
        obj.SetActive(false);
    }

    public GameObject GetBullet(BulletType type) {
        if (m_bullets_pool.ContainsKey(type) && m_bullets_pool[type].Count > 0) {
            GameObject bullet = m_bullets_pool[type][0] as GameObject;
            m_bullets_pool[type].RemoveAt(0);
            // Reused and new bullets both come back inactive, so the caller must activate them.
            bullet.SetActive(false);
            return bullet;
        }

        // A type with no template gives Instantiate a null prefab, and the call fails.
        GameObject obj = Object.Instantiate(GameObjectTemplate.Instance.GetBullet(type)) as GameObject;
        obj.transform.parent = transform;
        obj.SetActive(false);
        return obj;
    }

    public GameObject GetHitEffect(HitEffect type) {
        if (m_hit_effect_pool.ContainsKey(type) && m_hit_effect_pool[type].Count > 0) {
            GameObject effect = m_hit_effect_pool[type][0] as GameObject;
            m_hit_effect_pool[type].RemoveAt(0);
            // Hit effects come back active; a new clone has its FishNetEffect type set, so the
            // prefab must carry that component.
            effect.SetActive(true);
            return effect;
        }

        GameObject obj = Object.Instantiate(GameObjectTemplate.Instance.GetHitEffect(type)) as GameObject;
        obj.GetComponent<FishNetEffect>().effectType = type;
        obj.transform.parent = transform;
        return obj;
    }

    public void HitEffectRecycling(HitEffect type, GameObject obj) {
        if (!m_hit_effect_pool.ContainsKey(type)) {
            m_hit_effect_pool.Add(type, new ArrayList());
        }
        m_hit_effect_pool[type].Add(obj);
        obj.SetActive(false);
    }

    public GameObject GetFish(FishType type) {
        if (m_fish_pool.ContainsKey(type) && m_fish_pool[type].Count > 0) {
            GameObject fish = m_fish_pool[type][0] as GameObject;
            m_fish_pool[type].RemoveAt(0);
            fish.SetActive(true);
            return fish;
        }

        GameObject obj = Object.Instantiate(GameObjectTemplate.Instance.GetFish(type)) as GameObject;
        obj.transform.parent = transform;
        // A new fish is placed at the manager's own position.
        obj.transform.localPosition = Vector3.zero;
        return obj;
    }

    public void FishRecycling(FishType type, GameObject obj) {
        if (!m_fish_pool.ContainsKey(type)) {
            m_fish_pool.Add(type, new ArrayList());
        }
        m_fish_pool[type].Add(obj);
        // Recycled fish are pulled back under the manager and reset to its origin before being
        // hidden.
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.SetActive(false);
    }

    public UIWinScoreObj GetScore() {
        if (m_score_list.Count > 0) {
            UIWinScoreObj score = m_score_list[0];
            m_score_list.RemoveAt(0);
            score.gameObject.SetActive(true);
            return score;
        }

        GameObject obj = Object.Instantiate(GameObjectTemplate.Instance.GetScore().gameObject) as GameObject;
        obj.transform.parent = transform;
        return obj.GetComponent<UIWinScoreObj>();
    }

    public void ScoreRecycling(UIWinScoreObj score) {
        m_score_list.Add(score);
        score.transform.parent = transform;
        // Score pop-ups, like lights, are parked 1000 units above the manager rather than at its
        // origin.
        score.transform.localPosition = Vector3.up * 1000.0f;
        score.gameObject.SetActive(false);
    }

    public CoinScript GetGoldCoin() {
        if (m_gold_coin_list.Count > 0) {
            CoinScript coin = m_gold_coin_list[0];
            m_gold_coin_list.RemoveAt(0);
            coin.gameObject.SetActive(true);
            return coin;
        }

        GameObject obj = Object.Instantiate(GameObjectTemplate.Instance.GetCoin(true).gameObject) as GameObject;
        obj.transform.parent = transform;
        return obj.GetComponent<CoinScript>();
    }
    public CoinScript GetSilverCoin() {
        if (m_silver_coin_list.Count > 0) {
            CoinScript coin = m_silver_coin_list[0];
            m_silver_coin_list.RemoveAt(0);
            coin.gameObject.SetActive(true);
            return coin;
        }

        GameObject obj = Object.Instantiate(GameObjectTemplate.Instance.GetCoin(false).gameObject) as GameObject;
        obj.transform.parent = transform;
        return obj.GetComponent<CoinScript>();
    }

    /// <summary>
    /// bGold chooses the list, so a coin recycled with the wrong flag is later handed out as the
    /// other kind.
    /// </summary>
    public void CoinRecycling(CoinScript coin, bool bGold) {
        if (bGold) {
            m_gold_coin_list.Add(coin);
        }
        else {
            m_silver_coin_list.Add(coin);
        }
        coin.transform.parent = transform;
        coin.transform.localPosition = Vector3.zero;
        coin.gameObject.SetActive(false);
    }
    public FlashLight GetLight() {
        if (m_light_list.Count > 0) {
            FlashLight light = m_light_list[0];
            m_light_list.RemoveAt(0);
            light.gameObject.SetActive(true);
            return light;
        }

        GameObject obj = Object.Instantiate(GameObjectTemplate.Instance.FlashLight.gameObject) as GameObject;
        obj.transform.parent = transform;
        return obj.GetComponent<FlashLight>();
    }

    public void LightRecycling(FlashLight light) {
        m_light_list.Add(light);
        light.transform.parent = transform;
        light.transform.localPosition = Vector3.up * 1000.0f;
        light.gameObject.SetActive(false);
    }
}
