// The prefabs the game loads from Resources, built as the host example's engine assets: popups,
// sub-forms and the store, Jim's transforms and behaviours, pooled objects and level parts.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Make;

namespace Example
{
    public static class Prefabs
    {
        public static void Register()
        {
            Host.RegisterPrefab(LoadingPopup.PREFAB_NAME, () => Window<LoadingPopupPopupUIController>(LoadingPopup.PREFAB_NAME, w => Text("LoadingText", w, "Loading...")));
            Host.RegisterPrefab(MessageBoxPopup.PREFAB_NAME, MessageBox);
            Host.RegisterPrefab(StoreSubForm.PREFAB_NAME, Store);
            Host.RegisterPrefab(GamePlayMenuSubForm.PREFAB_NAME, GamePlayMenu);
            Host.RegisterPrefab(GamePausePopup.PREFAB_NAME, PausePopup);
            Host.RegisterPrefab(GameLosePopup.PREFAB_NAME, LosePopup);
            Host.RegisterPrefab(GameWinPopup.PREFAB_NAME, () => WinPopup(GameWinPopup.PREFAB_NAME, "Win", "WinNext"));
            Host.RegisterPrefab(GameWinPopupNightLevel.PREFAB_NAME, () => WinPopup(GameWinPopupNightLevel.PREFAB_NAME, "Night", "NightRevive"));
            Host.RegisterPrefab(CartoonSubForm.PREFAB_NAME, () => Window<CartoonSubFormUIController>(CartoonSubForm.PREFAB_NAME, w =>
            {
                Image("Cartoon", w, "cartoon");
                SetClose(w, "CartoonClose");
            }));
            foreach (string look in new[] { "Base", "Rollers", "Skate" })
            {
                Host.RegisterPrefab("JimTransform~" + look, () => JimTransform(look));
            }
            Host.RegisterPrefab("JimImmortalBehavior", () => Immortal("JimImmortalBehavior", 3f));
            Host.RegisterPrefab("JimImmortalAterRevivalBehavior", () => Immortal("JimImmortalAterRevivalBehavior", 2f));
            Parts.Register();
        }

        #region Windows

        private static GameObject Window<T>(string name, System.Action<Transform> content) where T : ModalWindowUIController
        {
            GameObject root = Go(name);
            root.Add<T>();
            content(root.transform);
            return root;
        }

        private static void SetClose(Transform window, string buttonName)
        {
            Set(window.GetComponent<ModalWindowUIController>(), "_buttonClose", Button(buttonName, window));
        }

        private static GameObject MessageBox()
        {
            return Window<MessageBoxPopupUIController>(MessageBoxPopup.PREFAB_NAME, w => { })
                .Configure<MessageBoxPopupUIController>(w => new object[]
                {
                    "_title", Tmp("MessageTitle", w), "_description", Tmp("MessageDescription", w),
                    "_buttonContinue", Button("MessageBoxContinue", w)
                });
        }

        private static GameObject Configure<T>(this GameObject root, System.Func<Transform, object[]> fields) where T : Component
        {
            SetFields(root.GetComponent<T>(), fields(root.transform));
            return root;
        }

        private static GameObject StoreItem(bool ability)
        {
            GameObject root = Go(ability ? "StoreAbilityItem" : "StoreItem");
            Transform t = root.transform;
            GameObject price = Go("PanelPrice", t);
            var fields = new object[]
            {
                "Icon", Image("Icon", t), "Title", Tmp("Title", t), "Description", Tmp("Description", t),
                "PanelPrice", price, "Price", Tmp("Price", price.transform), "ButtonBuy", Button("Buy", t).gameObject
            };
            if (ability)
            {
                root.Add<StoreAbilityItemUI>(fields);
                root.Configure<StoreAbilityItemUI>(x => new object[]
                {
                    "ButtonEquip", Button("Equip", x).gameObject, "ButtonUnequip", Button("Unequip", x).gameObject,
                    "EquiptIndicator", Image("Equipped", x, "equipped").gameObject
                });
            }
            else
            {
                root.Add<StoreItemUI>(fields);
            }
            return root;
        }

        private static GameObject Store()
        {
            GameObject itemPrefab = Host.AsAsset(() => StoreItem(false));
            GameObject abilityPrefab = Host.AsAsset(() => StoreItem(true));
            GameObject root = Go(StoreSubForm.PREFAB_NAME);
            Transform t = root.transform;
            var ui = root.Add<StoreSubFormUIController>("_storeItemPrefab", itemPrefab, "_storeAbilityItemPrefab", abilityPrefab);
            string[] containers = { "_clothersContainer", "_abilitiesContainer", "_coinsContainer" };
            for (int i = 0; i < 3; i++)
            {
                GameObject tab = Go("PanelTab" + (i + 1), t);
                Set(ui, "_panelTab" + (i + 1), tab);
                Set(ui, containers[i], Go("Items", tab.transform));
                Button("StoreTab" + (i + 1), t).onClick.AddPersistentListener(ui, "SetActiveTab", i);
            }
            SetClose(t, "StoreClose");
            return root;
        }

        private static GameObject GamePlayMenu()
        {
            GameObject root = Go(GamePlayMenuSubForm.PREFAB_NAME);
            Transform t = root.transform;
            GameObject countdown = Inactive(Go("PanelCountdown", t));
            GameObject logo = Go("MissionStartLogo", t);
            var logoFields = new object[8];
            for (int i = 0; i < 4; i++)
            {
                string phase = Scenes.Phases[i];
                logoFields[i * 2] = "_logoLevel" + phase;
                logoFields[i * 2 + 1] = Inactive(Image("Logo" + phase, logo.transform, "logo_" + phase.ToLower()).gameObject);
            }
            root.Add<GamePlayMenuSubFormUIController>(
                "_buttonPause", Button("PauseButton", t, new Rect(1800, 960, 100, 100)),
                "_panelCountdown", countdown,
                "_textCountdown", Tmp("Countdown", countdown.transform),
                "_waterIndicator", Indicator("Water", t),
                "_missionStartLogo", logo.Add<MissionStartLogo>(logoFields),
                "_coinsIndicator", Tmp("CoinsIndicator", t),
                "_experienceIndicator", Indicator("Experience", t),
                "_upLevelAnimation", Go("LevelUp", t).Add<Animator>());
            return root;
        }

        private static ScoreIndicator Indicator(string name, Transform parent)
        {
            GameObject go = Go(name + "Indicator", parent);
            Go("Bar", go.transform).Add<Scrollbar>();
            return go.Add<ScoreIndicator>("_scoreText", Tmp(name + "Text", go.transform), "_indicatorText", Tmp(name + "Level", go.transform));
        }

        private static GameObject PausePopup()
        {
            return Window<GamePausePopupUIController>(GamePausePopup.PREFAB_NAME, w => SetClose(w, "PauseClose"))
                .Configure<GamePausePopupUIController>(w => new object[]
                {
                    "_buttonBack", Button("PauseHome", w), "_buttonReplay", Button("PauseReplay", w)
                });
        }

        private static GameObject LosePopup()
        {
            return Window<GameLosePopupUIController>(GameLosePopup.PREFAB_NAME, w => Text("ReviveTriesLeft", w))
                .Configure<GameLosePopupUIController>(w => new object[]
                {
                    "_buttonBack", Button("LoseHome", w), "_buttonReclame", Button("LoseRevive", w), "_buttonReplay", Button("LoseReplay", w)
                });
        }

        private static GameObject WinPopup(string name, string prefix, string thirdButton)
        {
            return Window<GameWinPopupUIController>(name, w => { })
                .Configure<GameWinPopupUIController>(w => new object[]
                {
                    "_starGold", Sprite("star_gold"), "_missionNumber", Tmp(prefix + "Mission", w), "_score", Tmp(prefix + "Score", w),
                    "_stars", new[] { Image("Star1", w, "star_empty"), Image("Star2", w, "star_empty"), Image("Star3", w, "star_empty") },
                    "_buttonBack", Button(prefix + "Home", w), "_buttonReplay", Button(prefix + "Replay", w), "_buttonNext", Button(thirdButton, w)
                });
        }

        #endregion Windows

        #region Jim

        private static GameObject JimTransform(string look)
        {
            GameObject root = Go("JimTransform~" + look, layer: Layers.JimBox);
            Transform t = root.transform;
            root.Add<SpriteRenderer>("_sprite", Sprite("jim_" + look.ToLowerInvariant()));
            var animator = root.Add<Animator>();
            animator.BindEvent("revive", "OnWasRevivedAnimHandler");
            root.Add<JimTransformCollider>("Collider2D", Box(root, 0.8f, 1.6f, 0f, 0.8f, false));

            GameObject body = Go("Body", t, layer: Layers.Jim, tag: "Player");
            Box(body, 0.8f, 1.6f, 0f, 0.8f);
            var creature = body.Add<CreatureObject>("_bodyCollider", body.Add<Collider2DEvents>(), "_maxHealth", 100f, "_health", 100f,
                "_maxScore", 1000f, "_healthInteractionValue", -1000f, "_startSpeed", 4f);

            GameObject checker = Go("GroundChecker", t);
            var points = new[] { Go("RayPoint1", checker.transform, -0.3f, 0.05f).Add<RayPoint>(), Go("RayPoint2", checker.transform, 0.3f, 0.05f).Add<RayPoint>() };
            var ground = checker.Add<PlayerGroundChecker>("BottomRayPoints", points, "RayDistance", 0.1f, "GroundedLayer", (LayerMask)(1 << Layers.Ground));

            GameObject feet = Go("FallingChecker", t, layer: Layers.JimFeet);
            Box(feet, 0.6f, 0.2f, 0f, -0.1f);
            var falling = feet.Add<PlayerFallingChecker>();

            GameObject behaviours = Go("Behaviours", t);
            var baseBehavior = Go("JimBaseBehavior", behaviours.transform).Add<JimBaseBehavior>("_jumpForce", 2f, "_reviveHeight", 6f, "_fallingChecker", falling);

            root.Add<JimCtrl>("_behaviorsContainer", behaviours.transform, "_baseBehavior", baseBehavior, "_creatureObject", creature,
                "_animator", animator, "_standingOnGroundChecker", ground, "_onDiedEvent", root.Add<JimDeathEvent>());
            return root;
        }

        private static GameObject Immortal(string name, float seconds)
        {
            GameObject root = Go(name);
            root.Add<JimImmortalBehavior>("_durationInSec", seconds);
            return root;
        }

        #endregion Jim
    }
}
