/*
 * The rest of the game reads the statics that Awake fills (instance, Def, style, gameSettings,
 * mainCamera), so they stay unset until this behaviour has woken. Every coroutine started through
 * Run, DelayedFunction or Extensions.Pop lives on this one object. Start then drives the load
 * screen: first a language choice if none was saved, then a list of load steps, one per frame. The
 * static helpers below are shared utilities for settings, tips, spawning and resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// The one MonoBehaviour of the boot scene. Awake loads the defs, the UI style and the saved
    /// settings; Start runs the loading screen through the start's load steps.
    /// </summary>
    public class Game : MonoBehaviour
    {
        const string SETTINGS_FILE = "GameSettings.json";

        public static Game instance;
        public static GameDefs Def;
        public static UIStyle style;
        public static GameSettings gameSettings;
        public static Player player;
        public static GameState state;
        public static Camera mainCamera;

        /// <summary>
        /// The frame's delta time.
        /// </summary>
        public static float dt
        {
            get { return Time.deltaTime; }
        }

        /// <summary>
        /// Awake reads this file and SaveGameSettingsToDisk writes it, both under
        /// Application.persistentDataPath.
        /// </summary>
        static string SettingsPath
        {
            get { return Path.Combine(Application.persistentDataPath, SETTINGS_FILE); }
        }

        void Awake()
        {
            instance = this;
            mainCamera = Camera.main;
            Def = LoadRes<GameDefs>("Defs/GameDefs");
            style = LoadRes<UIStyle>("UIStyle");

            string path = SettingsPath;
            // Without a saved file, as on a first run, a new GameSettings with its own defaults is
            // used.
            gameSettings = File.Exists(path) ? JsonUtility.FromJson<GameSettings>(File.ReadAllText(path)) : new GameSettings();
        }

        IEnumerator Start()
        {
            ScreenLoad screen = ScreenLoad.instance;
            screen.Open(null);

            if (!gameSettings.initialLanguageSet)
            {
                screen.DetectLanguage();
                // Polls once a frame until the screen reports a choice; there is no timeout.
                while (!screen.languageSelected)
                {
                    yield return null;
                }
            }
            else
            {
                LocalizationManager.LoadLanguage(gameSettings.language, false);
                screen.ShowLoadingContent(true);
            }

            screen.SetPlayerIdLabel();

            // Steps run in list order: style, then defs, then one GetAnims per monster. Each
            // lambda captures that pass's own foreach variable. Example: 30 monster defs give 32
            // steps.
            List<Action> steps = new List<Action> { style.Init, () => DefManager.Init(Def) };
            foreach (MonsterDef monster in Def.MonsterDefs.monsterDefs)
            {
                steps.Add(() => monster.GetAnims());
            }

            // The total goes to the screen first. Each step is followed by a one-frame yield and
            // then ItemLoaded, so progress redraws after every step. A step that throws ends the
            // coroutine before EndLoading.
            screen.StartLoading(steps.Count);
            for (int i = 0; i < steps.Count; i++)
            {
                steps[i]();
                yield return null;
                screen.ItemLoaded();
            }
            screen.EndLoading();
        }

        public static void SaveGameSettingsToDisk()
        {
            // Makes sure the folder exists; WriteAllText then replaces the whole file.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(SettingsPath, JsonUtility.ToJson(gameSettings));
        }

        /// <summary>
        /// Tips are the string table's tip_title_N / tip_desc_N pairs, N counting from 0.
        /// </summary>
        public static void SetRandomTip(UILabel title, UILabel desc)
        {
            // Counts tips by probing keys upward until GetText returns the key itself, which it
            // must do for a missing key. Example: with tip_title_0 to 2 present and 3 missing,
            // count is 3, and the int Random.Range, which excludes its upper bound, picks a tip
            // from 0 to 2.
            int count = 0;
            while (LocalizationManager.GetText("tip_title_" + count) != "tip_title_" + count)
            {
                count++;
            }

            int tip = UnityEngine.Random.Range(0, count);
            title.text = LocalizationManager.GetText("tip_title_" + tip);
            desc.text = LocalizationManager.GetText("tip_desc_" + tip);
        }

        /// <summary>
        /// Logs when the condition fails, and hands it back.
        /// </summary>
        public static bool SanityCheck(bool condition)
        {
            if (!condition)
            {
                Debug.Log("Sanity check failed: " + Environment.StackTrace);
            }
            return condition;
        }

        public static void DelayedFunction(Action fn, float delay)
        {
            Run(DelayedFunctionCR(fn, delay));
        }

        static IEnumerator DelayedFunctionCR(Action fn, float delay)
        {
            // Uses scaled time, so a lower timeScale delays fn. Disabling or destroying the Game
            // object stops the coroutine, and fn never runs.
            yield return new WaitForSeconds(delay);
            fn();
        }

        /// <summary>
        /// True when circle B lies wholly inside circle A.
        /// </summary>
        public static bool CircleWithinCircle(Vector2 centerA, Vector2 centerB, float radiusA, float radiusB)
        {
            // Example: A at the origin with radius 5 and B at (3, 0) with radius 2 give 3 + 2 <=
            // 5, so B is inside; touching edges count.
            return Vector2.Distance(centerA, centerB) + radiusB <= radiusA;
        }

        public static Component CreateBreakable(Vector2 pos, BreakableNC nc) { return CreateEntity("Breakable", pos, nc); }
        public static Component CreateSwitch(Vector2 pos, SwitchNC nc) { return CreateEntity("Switch", pos, nc); }
        public static Component CreateObstacle(Vector2 pos, ObstacleNC nc) { return CreateEntity("Obstacle", pos, nc); }
        public static Component CreateMerchant(Vector2 pos, MerchantNC nc) { return CreateEntity("Merchant", pos, nc); }
        public static Component CreateEmberprint(Vector2 pos, EmberprintNC nc) { return CreateEntity("Emberprint", pos, nc); }
        public static Component CreateTrunk(Vector2 pos, TrunkNC nc) { return CreateEntity("Trunk", pos, nc); }
        public static Component CreatePickup(Vector2 pos, PickupNC nc) { return CreateEntity("Pickup", pos, nc); }
        public static Component CreateProp(Vector2 pos, PropNC nc) { return CreateEntity("Prop", pos, nc); }

        /// <summary>
        /// Puts an entity of that kind into the world at pos, carrying its node component.
        /// </summary>
        static Component CreateEntity(string kind, Vector2 pos, NodeComponent nc)
        {
            // Unity runs Awake inside AddComponent on an active object, so the Awake of MapEntity
            // sees nodeComponent still unset.
            MapEntity entity = PutInWorld(kind, pos).AddComponent<MapEntity>();
            entity.nodeComponent = nc;
            return entity;
        }

        static GameObject PutInWorld(string name, Vector3 pos)
        {
            GameObject go = new GameObject(name);
            go.transform.position = pos;
            return go;
        }

        public static void SpawnEnemy(MonsterDef def, Vector3 pos, int level, int areaId, MonsterStateDef alternateStateDef, bool fromSpawner, bool disableRewards, int alternatePalette)
        {
            // Likewise, the Awake of Enemy runs before def, level and the rest are assigned below.
            Enemy enemy = PutInWorld("Enemy_" + def.id, pos).AddComponent<Enemy>();
            enemy.def = def;
            enemy.level = level;
            enemy.areaId = areaId;
            enemy.stateDef = alternateStateDef;
            enemy.fromSpawner = fromSpawner;
            enemy.disableRewards = disableRewards;
            enemy.palette = alternatePalette;
        }

        public static Coroutine Run(IEnumerator routine)
        {
            return instance.StartCoroutine(routine);
        }

        public static void StartCR(IEnumerator routine)
        {
            Run(routine);
        }

        public static T LoadRes<T>(string path) where T : Object
        {
            // The path is relative to a Resources folder and has no extension; a missing asset, or
            // one of another type, gives null.
            return Resources.Load<T>(path);
        }

        public static void UnloadRes(Object obj)
        {
            Resources.UnloadAsset(obj);
        }
    }
}
