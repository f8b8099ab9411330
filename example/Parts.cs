// Level parts and the pooled objects they hold, built as the host example's engine assets: ground,
// placers of coins, water drops, enemies and the skill, a gap over a deactivator, the level
// changer, the finish, and mission 24's random parts per phase with their transitions.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using static Example.Make;

namespace Example
{
    public static class Parts
    {
        public const float Width = 16f;
        private static readonly Dictionary<string, GameObject> Assets = new Dictionary<string, GameObject>();

        public static GameObject Asset(string name, Func<GameObject> build)
        {
            if (!Assets.TryGetValue(name, out GameObject asset)) Assets[name] = asset = Host.AsAsset(build);
            return asset;
        }

        public static void Register()
        {
            foreach (string phase in Scenes.Phases)
            {
                // Difficulty 0 holds parts 1 and 2; difficulty 1 holds the harder parts 3 and 4,
                // with a second enemy.
                for (int i = 1; i <= 4; i++)
                {
                    string name = phase + "Part" + i;
                    bool hard = i > 2;
                    Host.RegisterPrefab("EnvironmentParts/" + phase + "/" + (hard ? 1 : 0) + "/" + name, () => Part(name, Width, t =>
                    {
                        Placer<CoinPlacer>(t, "CoinPlacer", Coin, 5f, 0.8f);
                        Placer(t, "EnemyPlacer", Enemy, 11f, 0.8f);
                        if (hard) Placer(t, "EnemyPlacer", Enemy, 14f, 0.8f);
                    }));
                }
            }
        }

        #region Pooled objects

        private static GameObject Item(string name, string tag, float size = 0.5f)
        {
            GameObject go = Go(name, layer: Layers.Items, tag: tag);
            Box(go, size, size);
            return go;
        }

        public static GameObject Coin => Asset("Coin", () => CoinObject("Coin", 1, false));
        public static GameObject DisposableCoin => Asset("DisposableCoin", () => CoinObject("DisposableCoin", 5, true));
        public static GameObject WaterDrop => Asset("WaterDrop", () => Collecting("WaterDrop", "WaterDrop", 20f));
        public static GameObject Enemy => Asset("Enemy", () => Collecting("Enemy", "Enemy", -40f));
        public static GameObject FugitiveEnemy => Asset("FugitiveEnemy", () => Collecting("FugitiveEnemy", "Enemy", -20f));
        public static GameObject Effect => Asset("CollectedEffect", () => Item("CollectedEffect", null));
        public static GameObject Tree => Asset("Tree", () => { GameObject go = Go("Tree"); go.Add<SpriteRenderer>("_sprite", Sprite("tree")); return go; });

        public static GameObject Skill => Asset("Skill", () =>
        {
            GameObject go = Item("Skill", "Skill");
            go.Add<SkillInvisibleObject>("_bodyCollider", go.Add<Collider2DEvents>());
            return go;
        });

        public static GameObject Sign => Asset("Sign", () =>
        {
            GameObject go = Item("Sign", null);
            Tmp("SignText", go.transform);
            return go;
        });

        public static GameObject SkillPlacer => Asset("SkillPlacer", () => Placer(null, "SkillPlacer", Skill, 0f, 0f));
        public static GameObject FugitivePlacer => Asset("FugitivePlacer", () => Placer(null, "FugitivePlacer", FugitiveEnemy, 0f, 0.8f));

        private static GameObject CoinObject(string name, int coins, bool disposable)
        {
            GameObject go = Item(name, "Coin");
            go.Add<CoinsObject>("_coins", coins, "_disposable", disposable, "_bodyCollider", go.Add<Collider2DEvents>());
            return go;
        }

        private static GameObject Collecting(string name, string tag, float interaction)
        {
            GameObject go = Item(name, tag);
            go.Add<CollectingObject>("_bodyCollider", go.Add<Collider2DEvents>(), "_maxHealth", 1f, "_health", 1f,
                "_healthInteractionValue", interaction, "_collectedEffectPrefab", Effect);
            return go;
        }

        #endregion Pooled objects

        #region Parts

        public static GameObject Placer(Transform parent, string name, GameObject prefab, float x, float y, int layer = Layers.Placers)
        {
            return Placer<Placer>(parent, name, prefab, x, y, layer);
        }

        public static GameObject Placer<T>(Transform parent, string name, GameObject prefab, float x, float y, int layer = Layers.Placers) where T : Placer
        {
            GameObject go = Go(name, parent, x, y, layer);
            Box(go, 0.5f, 0.5f);
            go.Add<T>("Prefab", prefab);
            return go;
        }

        public static void Ground(Transform part, float from, float to)
        {
            Box(Go("Ground", part, (from + to) / 2f, -0.5f, Layers.Ground), to - from, 1f, trigger: false);
        }

        /// <summary>A part: its marker at the right end (what the part sensors meet) and, unless
        /// the content says otherwise, ground over its whole width.</summary>
        public static GameObject Part(string name, float width, Action<Transform> content, bool ground = true)
        {
            GameObject root = Go(name, layer: Layers.PartMarker);
            root.Add<LevelEnvironmentPart>("_width", width);
            Box(root, 0.2f, 20f, width, 0f);
            if (ground) Ground(root.transform, 0f, width);
            content(root.transform);
            return root;
        }

        public static GameObject Trigger(Transform parent, string name, float x, float y, float width, float height, int layer = Layers.Triggers, string tag = null)
        {
            GameObject go = Go(name, parent, x, y, layer, tag);
            Box(go, width, height);
            return go;
        }

        /// <summary>The parts a mission 1 to 23 streams after its first part, in order.</summary>
        public static List<LevelEnvironmentPart> MissionParts()
        {
            var parts = new List<GameObject>
            {
                Asset("PartCoins", () => Part("PartCoins", Width, t =>
                {
                    for (int i = 0; i < 3; i++) Placer<CoinPlacer>(t, "CoinPlacer", Coin, 4f + 2f * i, 0.8f);
                    GameObject disposable = Placer<CoinPlacer>(t, "DisposableCoinPlacer", DisposableCoin, 11f, 0.8f);
                    Set(disposable.GetComponent<CoinPlacer>(), "_disposableId", "part_coins_disposable");
                    Placer(t, "BonusCoinPlacer", Coin, 13f, 0.8f, Layers.RandomPlacers);
                })),
                Asset("PartHazards", () => Part("PartHazards", Width, t =>
                {
                    Placer(t, "WaterDropPlacer", WaterDrop, 4f, 0.8f);
                    Placer(t, "EnemyPlacer", Enemy, 10f, 0.8f);
                })),
                Asset("PartSkill", () => Part("PartSkill", Width, t =>
                {
                    Placer(t, "SkillPlacer", Skill, 5f, 0.8f);
                    GameObject changer = Trigger(t, "LevelChanger", 12f, 2f, 0.5f, 6f);
                    changer.Add<LevelChanger>("_collider", changer.Add<Collider2DEvents>());
                })),
                Asset("PartGap", () => Part("PartGap", Width, t =>
                {
                    Ground(t, 0f, 6f);
                    Ground(t, 9f, Width);
                    Trigger(t, "Platform", 7.5f, -1.5f, 3f, 0.5f, Layers.PlatformEdge, "Platform");
                    GameObject deactivator = Trigger(t, "JimDeactivator", 7.5f, -4f, 3f, 1f);
                    deactivator.Add<JimDeactivator>("_bodyCollider", deactivator.Add<Collider2DEvents>(), "_immortal", true);
                }, ground: false)),
                Asset("PartFinish", () => Part("PartFinish", Width, t =>
                {
                    GameObject finish = Trigger(t, "MissionFinish", 8f, 2f, 0.5f, 6f);
                    finish.Add<MissionFinish>("_collider", finish.Add<Collider2DEvents>());
                })),
                Asset("PartEnd", () => Part("PartEnd", 3f * Width, t => { }))
            };
            return parts.ConvertAll(p => p.GetComponent<LevelEnvironmentPart>());
        }

        /// <summary>Mission 24's transition from one phase to the next: the marker the level sensors meet.</summary>
        public static LevelEnvironmentPart Transition(string name)
        {
            return Asset(name, () => Part(name, Width, t => Trigger(t, "TransitionMarker", 8f, 0f, 0.2f, 20f, Layers.TransitionMarker)))
                .GetComponent<LevelEnvironmentPart>();
        }

        #endregion Parts
    }
}
