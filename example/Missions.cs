// The host example's mission scenes (build index = mission + 1): cameras, UI, audio, input, the
// phase objects, Jim in his moving container with the sensors, the parallax background, streamed
// level parts, signs, random placers and decorations, and MissionController last.
using System.Collections.Generic;
using UnityEngine;
using static Example.Make;

namespace Example
{
    public static class Missions
    {
        public const float Speed = 5f;

        public static void Build(int mission)
        {
            var phase = (Levels)((mission - 1) / 6);
            Transform canvas = Go("Canvas").transform;
            Go("PauseController").Add<PauseController>();
            Scenes.CommonUI(canvas);
            Scenes.Audio();
            Go("AdsVideoController").Add<AdsVideoController>();
            Go("MissionInputContoller").Add<MissionInputContoller>();
            PhaseObjects(phase);

            Transform jimContainer = Go("Container_Jim").transform;
            jimContainer.gameObject.Add<MovementObject>("_startSpeed", Speed);
            Go("Main Camera", jimContainer, 0f, 2f, tag: "MainCamera").Add<Camera>();
            GameObject jim = Go("Jim", jimContainer);
            jim.Add<Rigidbody2D>();
            jim.Add<Jim>();
            jim.Add<JimAligner>("_leftPadding", 3f);

            var activate = Sensor("PartActivate", jimContainer, 6f, Layers.PartSensor);
            var generate = Sensor("PartGenerate", jimContainer, 6.5f, Layers.PartSensor);
            var deactivate = Sensor("PartDeactivate", jimContainer, -14f, Layers.PartSensor);
            var placerActivator = Sensor("PlacerActivator", jimContainer, 6f, Layers.PlacerSensor);
            placerActivator.gameObject.Add<PlacerActivator>("_colliderEventsController", placerActivator);
            var placerDeactivator = Sensor("PlacerDeactivator", jimContainer, -12f, Layers.ItemSensor);
            placerDeactivator.gameObject.Add<PlacerDeactivator>("_colliderEventsController", placerDeactivator);
            RandomActivator<RandomPlacerActivator>("RandomPlacerActivator", jimContainer, Layers.RandomPlacerSensor, 2, 4);
            RandomActivator<RandomSimplePlacerActivator>("RandomSimplePlacerActivator", jimContainer, Layers.DecorSensor, 1, 3);
            Go("RandomCoinsCreator", jimContainer, 7f).Add<RandomCoinsCreatorController>("_minTimeDelayInMs", 300, "_maxTimeDelayInMs", 600,
                "_coinsPrefab", new[] { Parts.Coin });

            Go("Background Camera").Add<Camera>().gameObject.Add<CameraResizeController>();
            Background();

            GameObject environment = Go("LevelEnvironmentParts");
            Parts.Part("PartStart", 20f, t => { }).transform.SetParent(environment.transform, false);
            environment.transform.GetChild(0).localPosition = new Vector3(-10f, 0f, 0f);
            var fields = new List<object>
            {
                "_onActivateNextPart", activate, "_onDeactivatePart", deactivate, "_onGenerateNextPart", generate,
                "_parts", new List<LevelEnvironmentPart>()
            };
            if (mission < 24)
            {
                fields.AddRange(new object[] { "_partsPrefabs", Parts.MissionParts() });
                environment.Add<LevelEnvironmentParts>(fields.ToArray());
            }
            else
            {
                fields.AddRange(new object[]
                {
                    "_partsPrefabs", new List<LevelEnvironmentPart>(),
                    "_onGenerateNextLavel", Sensor("NextLevelSensor", jimContainer, 6.5f, Layers.LevelSensor),
                    "_onChangeLevel", Sensor("ChangeLevelSensor", jimContainer, -3.8f, Layers.LevelSensor),
                    "_prefabTransitionFromSnowToDay", Parts.Transition("TransitionSnowToDay"),
                    "_prefabTransitionFromDayToEvening", Parts.Transition("TransitionDayToEvening"),
                    "_prefabTransitionFromEveningToNight", Parts.Transition("TransitionEveningToNight"),
                    "_prefabTransitionFromNightToSnow", Parts.Transition("TransitionNightToSnow"),
                    "_timeDifficultyInSec", new[] { 20, 40 }
                });
                environment.Add<LevelEnvironmentPartsDynamic>(fields.ToArray());
            }

            Go("SignsDistanceTraveledController").Add<SignsDistanceTraveledController>("_signPrefab", Parts.Sign,
                "_metersBetweenSigns", 10, "_distanceAhead", 8f, "_signHeight", 3f);
            Go("RandomPlacerSkills").Add<RandomPlacerSkills>("_minTimeDelayInSec", 6, "_maxTimeDelayInSec", 10,
                "_prefabObject", new[] { Parts.SkillPlacer });
            Go("RandomPlacerEnemiesFugitives").Add<RandomPlacerEnemiesFugitives>("_minTimeDelayInSec", 8, "_maxTimeDelayInSec", 12,
                "_prefabObject", new[] { Parts.FugitivePlacer, Parts.FugitivePlacer, Parts.FugitivePlacer });
            Transform decorations = Go("Decorations").transform;
            for (int i = 0; i < 8; i++)
            {
                Parts.Placer<BackgroundSimpleDecorationPlacer>(decorations, "DecorationPlacer", Parts.Tree, 8f + 6f * i, 4f, Layers.DecorPlacers)
                    .GetComponent<BackgroundSimpleDecorationPlacer>().ForLevel = (Levels)(i % 4);
            }

            Go("MissionController").Add<MissionController>("_missionIndex", mission);
        }

        private static void RandomActivator<T>(string name, Transform parent, int layer, int min, int max) where T : PlacerActivator
        {
            GameObject go = Sensor(name, parent, 6f, layer).gameObject;
            go.Add<T>("_colliderEventsController", go.GetComponent<Collider2DEvents>(),
                "_generator", go.Add<GeneratorController>("_minTimeDelayInSec", min, "_maxTimeDelayInSec", max));
        }

        private static void PhaseObjects(Levels phase)
        {
            GameObject root = Go("LevelVariableObjects");
            root.Add<LevelVariableObjectsController>("_startLevel", phase);
            foreach (string name in new[] { "Sky", "Hills" })
            {
                LevelVariable<LevelVariableObject>(Go(name, root.transform), name.ToLower(), phase);
            }
            GameObject smoke = Go("Smoke", root.transform);
            smoke.Add<LevelVariableSmokeController>("Animator", smoke.Add<Animator>(), "_startLevel", phase);
            LevelVariable<LevelVariableObject>(smoke, "smoke", phase);
        }

        private static void LevelVariable<T>(GameObject go, string art, Levels phase) where T : LevelVariableObject
        {
            var sprites = new Sprite[4];
            for (int i = 0; i < 4; i++) sprites[i] = Sprite(art + "_" + ((Levels)i).ToString().ToLower());
            go.Add<T>("Animator", go.GetComponent<Animator>() ?? go.Add<Animator>(), "_spriteRenderer", go.GetComponent<SpriteRenderer>() ?? go.Add<SpriteRenderer>(),
                "_sprites", sprites, "_startLevel", phase);
        }

        private static void Background()
        {
            Transform container = Go("Container_Background").transform;
            container.gameObject.Add<MovementObject>("_startSpeed", Speed);
            GameObject mountains = Go("Mountains", container);
            for (int i = 0; i < 3; i++)
            {
                GameObject part = Go("MountainPart" + (i + 1), mountains.transform, -10f * i, 3f, Layers.Parallax);
                Box(part, 0.2f, 1f, 5f, 0f);
                part.Add<ParallaxNestedComponent>();
            }
            // Speeds can't be negative, so the layer drifts ahead of its container and a part that
            // reaches the disabler goes back to the end of the row.
            mountains.Add<ParallaxObject>("_startSpeed", 2f, "partOffset", new Vector3(-10f, 0f, 0f));
            GameObject disabler = Go("LevelDisabler", container, 15f, 3f, Layers.LevelDisabler, "LevelDisabler");
            disabler.Add<Rigidbody2D>();
            Box(disabler, 0.2f, 20f);
        }
    }
}
