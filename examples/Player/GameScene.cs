// The asset table's "GameScene": the room, everything under one GameSceneUnload that leaving the room
// destroys. The four seats, the templates the pools copy, the fish groups and the paths they swim.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class AssetTable
{
    static void GameScene()
    {
        // Bullet.cannon is added to PlayerLoop.SetByCode before Templates creates any bullet
        // template below.
        PlayerLoop.SetByCode.Add(typeof(Bullet).GetField("cannon"));
        GameSceneUnload root = PlayerLoop.Spawn("GameScene", typeof(GameSceneUnload)).GetComponent<GameSceneUnload>();
        GamePlayerMgr mgr = (GamePlayerMgr)Child(root, "GamePlayerMgr", typeof(GamePlayerMgr));
        Child(mgr, "huafeiTip", typeof(UIBaseItem), typeof(Animation));
        List<FishBasePlayer> seats = new List<FishBasePlayer>();
        for (int i = 0; i < 4; i++)
        {
            FishBasePlayer seat = (FishBasePlayer)Child(mgr, "Player" + i, typeof(FishBasePlayer));
            // Seats 0 and 1 are on the bottom row and 2 and 3 on the top, with even indices on the
            // left: seat 0 at (-3,-3), 1 at (3,-3), 2 at (-3,3) and 3 at (3,3).
            seat.transform.localPosition = new Vector3(i % 2 == 0 ? -3f : 3f, i < 2 ? -3f : 3f, 0f);
            // The cannon position follows the same i < 2 split. If the positions change, seat
            // index and row must stay in step.
            Set(seat, "m_CannonPositon", i < 2 ? PlayerPosition.kBottom : PlayerPosition.kTop);
            // The cannon is part of what a taken seat shows, so hiding the seat stops its fire loop.
            Cannon cannon = (Cannon)Child(Child(seat, "showObj", typeof(Transform)), "cannon", typeof(Cannon));
            // Set explicitly because the cannon's owner in Child is the showObj Transform, so
            // Child put it in no FishBasePlayer field.
            seat.cannon = cannon;
            Child(cannon, "fireAnimation", typeof(UISpriteAlphaAnimation), typeof(UISprite));
            Child(cannon, "speedSkill", typeof(GameSkillSpeed), typeof(UIButton));
            seats.Add(seat);
        }
        Set(mgr, "m_playList", seats);
        Child(root, "UserInputCapture", typeof(UserInputCapture));
        Child(root, "Wave", typeof(WaveMaterialCtrl));
        FishGameBgMgr bg = (FishGameBgMgr)Child(root, "FishGameBgMgr", typeof(FishGameBgMgr));
        Set(bg, "bg", new[] { new Texture2D(1280, 720) });
        Templates((GameObjectTemplate)Child(root, "GameObjectTemplate", typeof(GameObjectTemplate)));
        // Paths builds objects named small_0 to small_3 and line_0 to line_7. These are the
        // prefixes FishGroups gives each group as its pathType.
        Paths(Child(root, "Paths", typeof(Transform)).transform);
        FishGroups((FishRefreshTrigger)Child(root, "FishRefreshTrigger", typeof(FishRefreshTrigger)));
    }

    /// <summary>The prefabs the pools copy: a bullet of each type, a net of each kind, a fish of each
    /// configured type, the score label, the coins and the flash.</summary>
    static void Templates(GameObjectTemplate t)
    {
        // The layer index of "FISH" is read once and given to every fish body.
        int fishLayer = LayerMask.NameToLayer("FISH");
        List<GameObjectTemplate.BulletTemplate> bullets = new List<GameObjectTemplate.BulletTemplate>();
        foreach (BulletType type in Enum.GetValues(typeof(BulletType)))
        {
            // Each bullet asset gets a trigger child. Its BulletTrigger points back at the root's
            // Bullet, and its BoxCollider is a trigger.
            GameObject b = PlayerLoop.Asset("Bullet_" + type, go =>
            {
                BulletTrigger trigger = (BulletTrigger)Child(go.transform, "trigger", typeof(BulletTrigger), typeof(BoxCollider));
                trigger.bullet = go.GetComponent<Bullet>();
                trigger.GetComponent<BoxCollider>().isTrigger = true;
            }, typeof(Bullet));
            Bullet bullet = b.GetComponent<Bullet>();
            bullet.m_bulletType = type;
            // Hit effect and sprite cycle with the bullet's enum value. Value 17 gives
            // (HitEffect)2 and "bullet3" (17 % 3 + 1). Value 4 gives (HitEffect)4 and "bullet2".
            bullet.m_hitEffectType = (HitEffect)((int)type % 15);
            bullet.speed = 8f;
            Set(bullet, "m_bulletMoveType", BulletMoveType.bLoop);
            Set(bullet, "spriteName", "bullet" + ((int)type % 3 + 1));
            bullets.Add(new GameObjectTemplate.BulletTemplate { type = type, bullet = b });
        }
        Set(t, "m_bullet_templates", bullets);
        List<GameObjectTemplate.HitEffectTemplate> nets = new List<GameObjectTemplate.HitEffectTemplate>();
        foreach (HitEffect type in Enum.GetValues(typeof(HitEffect)))
        {
            GameObject net = PlayerLoop.Asset("Net_" + type, typeof(FishNetEffect), typeof(TweenScale));
            net.GetComponent<FishNetEffect>().effectType = type;
            nets.Add(new GameObjectTemplate.HitEffectTemplate { type = type, hitObj = net });
        }
        Set(t, "m_hit_effect_templates", nets);
        List<FishAttribute> fish = new List<FishAttribute>();
        // Makes one fish template per key of GameConfigure's fishBaseInfo, so that configuration
        // must be loaded before this scene is built.
        foreach (FishType type in GameConfigure.Instance.fishBaseInfo.Keys)
        {
            // The root holds FishAttribute and iTweenMove. The sprite parts and the collider sit
            // on a body child that is put on the FISH layer.
            GameObject f = PlayerLoop.Asset("Fish_" + type, go => Child(go.transform, "body", typeof(tk2dSprite), typeof(tk2dSpriteAnimator),
                typeof(tk2dSpriteAlpha), typeof(tk2dSpriteTweenColor), typeof(BoxCollider)).gameObject.layer = fishLayer, typeof(FishAttribute), typeof(iTweenMove));
            Set(f.GetComponent<FishAttribute>(), "m_fishType", type);
            Set(f.GetComponent<iTweenMove>(), "speedCurve", new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f)));
            fish.Add(f.GetComponent<FishAttribute>());
        }
        Set(t, "m_fish_templates", fish);
        Set(t, "m_score_templates", PlayerLoop.Asset("Score", typeof(UIWinScoreObj)).GetComponent<UIWinScoreObj>());
        // The field names double as asset names. Each coin gets a child "coin" with an Animation;
        // no field holds it, because its owner is a Transform.
        foreach (string coin in new[] { "m_gold_coin_templates", "m_silver_coin_templates" })
        {
            GameObject c = PlayerLoop.Asset(coin, typeof(CoinScript));
            Child(c.transform, "coin", typeof(Animation));
            Set(t, coin, c.GetComponent<CoinScript>());
        }
        Set(t, "m_FlashLightObj", PlayerLoop.Asset("FlashLight", typeof(FlashLight)).GetComponent<FlashLight>());
    }

    /// <summary>The paths fish swim: "small_" ones that wind across the screen and "line_" ones straight across.</summary>
    static void Paths(Transform parent)
    {
        for (int i = 0; i < 4; i++)
        {
            // For i = 0 to 3, y is -2.5, -0.9, 0.7 and 2.3.
            float y = -2.5f + i * 1.6f;
            // A winding path of five nodes. For i = 0 it runs (-8,-2.5), (-3,-1), (0,-3.5),
            // (3,-1), (8,-2.5).
            Path(parent, "small_" + i, new Vector3(-8f, y), new Vector3(-3f, y + 1.5f), new Vector3(0f, y - 1f), new Vector3(3f, y + 1.5f), new Vector3(8f, y));
            // line_0 to line_3 run right to left at the mirrored height, e.g. from (8,2.5) to
            // (-8,3) for i = 0. line_4 to line_7 run left to right, e.g. from (-8,-1.7) to
            // (8,-2.2) for i = 0.
            Path(parent, "line_" + i, new Vector3(8f, -y), new Vector3(-8f, -y + 0.5f));
            Path(parent, "line_" + (i + 4), new Vector3(-8f, y + 0.8f), new Vector3(8f, y + 0.3f));
        }
    }

    static void Path(Transform parent, string name, params Vector3[] nodes)
    {
        iTweenPath path = (iTweenPath)Child(parent, name, typeof(iTweenPath));
        path.pathName = name;
        path.nodes = nodes.ToList();
    }

    /// <summary>The waves: free groups of small fish on the winding paths, big and light ones on the
    /// straight paths, and the two boss groups. A normal wave outlasts the longest sleep, and a boss
    /// group spawns before the boss wave's first check.</summary>
    static void FishGroups(FishRefreshTrigger trigger)
    {
        trigger.fSwitchTime = 60f;
        Transform free = Child(trigger, "freeGroupObj", typeof(Transform)).transform;
        // Seven free groups, with sleeps from 1.5 to 40 seconds and fish counts of 5, 4, 2 and
        // then 1. The first two use small_ paths and the rest use line_ paths.
        Group(free, "small_", 5, 1.5f, FishType.Fish01, FishType.Fish02, FishType.Fish03, FishType.Fish04);
        Group(free, "small_", 4, 4f, FishType.Fish05, FishType.Fish06, FishType.Fish07, FishType.Fish08);
        Group(free, "line_", 2, 8f, FishType.Fish09, FishType.Fish10, FishType.Fish11, FishType.Fish12);
        Group(free, "line_", 1, 15f, FishType.Fish13, FishType.Fish14, FishType.Fish15, FishType.HaiTun18);
        Group(free, "line_", 1, 20f, FishType.HalfScreenFish, FishType.FullScreenFish);
        Group(free, "line_", 1, 30f, FishType.HuaFeiFish);
        Group(free, "line_", 1, 40f, FishType.Ship);
        // Each boss container holds one group of one fish with a 0.5 second sleep.
        Group(Child(trigger, "bossGroupObj0", typeof(Transform)).transform, "line_", 1, 0.5f, FishType.Boss);
        Group(Child(trigger, "bossGroupObj1", typeof(Transform)).transform, "line_", 1, 0.5f, FishType.GlodFrog, FishType.Likui, FishType.Wukong);
        Child(trigger, "fishGroupTipObj", typeof(Transform));
    }

    static void Group(Transform parent, string pathType, int count, float sleep, params FishType[] types)
    {
        // The name comes from the parent's child count before the group is added. The free groups
        // become FishGroup0 to FishGroup6, and each boss container's single group is FishGroup0.
        // The owner is a Transform, so no trigger field receives the group.
        FishGroup group = (FishGroup)Child(parent, "FishGroup" + parent.childCount, typeof(FishGroup));
        Set(group, "pathType", pathType);
        Set(group, "m_fish_num", count);
        Set(group, "m_sleepTime", sleep);
        // Every group gets the same movement settings; only the fish types differ.
        Set(group, "m_TweenMoveInfo", new FishGroup.TweenMoveInfo { fish_type = types, m_speed = 1.5f, m_speedRange = 0.3f, m_offsetY = 0.3f });
    }
}
