using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part: loads the game's data, builds what the scenes and the inspector would hold, in
/// build order (MainMenu, Loading, then one scene a level), and opens the main menu.
/// </summary>
public static class Scenes
{
    public static LevelData levelData;
    public static PlayerData playerData;

    /// <summary>Starts the game; prefsPath names the PlayerPrefs file, else the default one is kept.</summary>
    public static void Start(string prefsPath = null)
    {
        Host.Reset(prefsPath);
        levelData = Load<LevelData>("LevelData.json");
        playerData = Load<PlayerData>("PlayerData.json");
        Host.AddScene("MainMenu", MainMenu);
        Host.AddScene("Loading", Loading);
        for (int i = 0; i < levelData.levelNames.Length; i++)
        {
            int level = i;
            Host.AddScene(levelData.levelNames[i], () => Level(level));
        }
        SceneManager.LoadScene(0);
        Host.Frame();
        Host.Frame();
    }

    static T Load<T>(string file) =>
        JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file)), new JsonSerializerOptions { IncludeFields = true });

    /// <summary>The first object of that name in the scene, active or not.</summary>
    public static GameObject Named(string name) => Host.All().FirstOrDefault(g => g.name == name);

    static void MainMenu()
    {
        var menu = Add<Menu_Manager>("Menu_Manager");
        menu.playerData = playerData;
        menu.levelData = levelData;
        int subLevels = levelData.subLevelData[0].subLevelUnlocked.Length;
        Fill(menu, new Dictionary<string, int>
        {
            ["weaponsModels"] = playerData.weaponNames.Length,
            ["levelImages"] = levelData.levelNames.Length,
            ["subLevelButtonsParent"] = levelData.subLevelData.Length,
            ["subLevelUnlockButtons"] = subLevels,
            ["subLevelLocks"] = subLevels,
        }, "m_NoAdVideo", "m_NotEnoughCash", "m_NoEnergyPanel", "m_LoadingPanel", "m_UnlockWeaponConfirmWindow",
            "m_UnlockLevelConfirmWindow", "m_WeaponBuyConfirmWindow", "m_WeaponUpgradesConfirmWindow", "m_PlayerUpgradesConfirmWindow");
        Named("subLevelButtonsParent0").SetActive(true);

        var loading = menu.m_LoadingPanel.AddComponent<Loading>();
        loading.levelData = levelData;
        Fill(loading, null);
        menu.m_LoadingPanel.AddComponent<LoadScene>();
        menu.m_LoadingPanel.AddComponent<TimeScale>();

        var settings = Add<SettingsManager>("SettingsManager");
        Fill(settings, null);
        settings.audioDropdown.onValueChanged.AddListener(value => settings.UpdateAudio());
        settings.joyStickDropdown.onValueChanged.AddListener(value => settings.UpdateJoystick());
    }

    static void Loading()
    {
        var loading = Add<Loading>("Loading");
        loading.levelData = levelData;
        Fill(loading, null);
    }

    static void Level(int level)
    {
        var ui = Add<InGameMenu>("InGameMenu");
        Fill(ui, null, "pauseMenuPanel", "optionsMenu", "noEnergy", "losePanel", "winPanel", "cutScenePanel");
        ui.pauseMenu.transform.SetParent(ui.pauseMenuPanel.transform);
        ui.optionsMenu.transform.SetParent(ui.pauseMenuPanel.transform);
        ui.joyStickOption.AddComponent<ControlFreak2.DynamicRegion>();
        ui.joyStickDropdown.onValueChanged.AddListener(value => ui.UpdateJoystick());
        ui.joyStickDropdown.onValueChanged.AddListener(ui.JoystickDropdown);
        Fill(Add<InfoPopup>("InfoPopup"), null, "infoText");

        var player = Add<FPSPlayer>("Player").gameObject;
        var mainCamera = Add<Camera>("MainCamera");
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0, 3, -6);
        mainCamera.gameObject.AddComponent<LookAt>().target = player.transform;
        var cutSceneCam = Add<Camera>("CutSceneCam").gameObject;
        cutSceneCam.AddComponent<SmoothFollowC>();

        var gm = Add<GameManager>("GameManager");
        gm.levelData = levelData;
        gm.playerData = playerData;
        gm.inGameMenu = ui;
        gm.targetText = ui.targetText;
        ui.gameManager = gm;
        gm.levelLoadFadeObj = Host.Prefab(Add<LevelLoadFade>("LevelLoadFade").gameObject);
        Set(gm, "m_GameLostPanel", ui.losePanel);
        Set(gm, "m_GameWonPanel", ui.winPanel);
        Set(gm, "m_CutSceneCam", cutSceneCam);
        Set(gm, "m_PlayerGameObject", player);
        Set(gm, "m_AnimalSpawnPoints", Points("AnimalSpawn", gm, 30));
        Set(gm, "m_PlayerSpawnPoints", Points("PlayerSpawn", gm, 0));
        // Loading plays level 1 as Survive, where the GameManager counts the kills itself: its
        // animals carry no Target, which would count each kill a second time.
        Target.target? kind = level == 1 ? null : Target.target.Kill;
        Set(gm, "m_AnimalsPrefabs", new[] { Host.Prefab(Animal("Deer", kind)), Host.Prefab(Animal("Boar", kind)) });
        int subLevels = levelData.subLevelData[level].subLevelUnlocked.Length;
        var groups = new GameObject[subLevels];
        var groupCams = new Transform[subLevels];
        for (int i = 0; i < subLevels; i++)
        {
            groups[i] = new GameObject("CampignSubLevel" + i);
            foreach (var animal in new[] { Animal("Deer", Target.target.Kill), Animal("Boar", Target.target.Kill), Animal("Fawn", Target.target.DontKill) })
                animal.transform.SetParent(groups[i].transform);
            groups[i].SetActive(false);
            groupCams[i] = new GameObject("CampignCam" + i).transform;
            groupCams[i].SetParent(groups[i].transform);
        }
        Set(gm, "m_CampignSubLevels", groups);
        Set(gm, "m_CampignSubLevelsCam", groupCams);
        Set(gm, "m_SceneAnimalsPrefabs", new GameObject[0]);
        Set(gm, "m_CampignWeaponPrefabs", new GameObject[0]);

        Add<GameOverScript>("GameOverTrigger");
        var npc = Add<CharacterDamage>("NPC");
        var death = npc.gameObject.AddComponent<NPCDeath>();
        death.npcName = "Ranger";
        death.characterDamage = npc;
        Add<TimeScale>("TimeScale");
        Add<Menu_Manager>("PauseButton").gameObject.SetActive(false);
    }

    static GameObject Animal(string name, Target.target? kind)
    {
        var ai = Add<Emerald_Animal_AI>(name);
        if (kind != null) ai.gameObject.AddComponent<Target>().targt = kind.Value;
        var head = Add<LocationDamageMod>("Head");
        head.transform.SetParent(ai.transform);
        head.AIComponent = ai;
        head.damageMultiplier = 2;
        head.headShot = new AudioClip { name = "HeadShot" };
        return ai.gameObject;
    }

    static Transform[] Points(string name, GameManager gm, float z) => Enumerable.Range(0, 3).Select(i =>
    {
        var point = new GameObject(name + i).transform;
        point.SetParent(gm.transform);
        point.position = new Vector3(i * 20, 0, z);
        return point;
    }).ToArray();

    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static void Set(object owner, string field, object value) =>
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);

    /// <summary>
    /// As the inspector would: each empty UI field (GameObject, Text, Image, Slider, Dropdown) gets a
    /// child object named after it, and each array named in sizes that many, inactive.
    /// </summary>
    static void Fill(Component owner, Dictionary<string, int> sizes, params string[] inactive)
    {
        for (var t = owner.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.GetValue(owner) != null || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (!f.FieldType.IsArray) f.SetValue(owner, Make(f.FieldType, f.Name, owner, !inactive.Contains(f.Name)));
                else if (sizes != null && sizes.TryGetValue(f.Name, out int n))
                {
                    var items = Array.CreateInstance(f.FieldType.GetElementType(), n);
                    for (int i = 0; i < n; i++) items.SetValue(Make(f.FieldType.GetElementType(), f.Name + i, owner, false), i);
                    f.SetValue(owner, items);
                }
            }
    }

    static object Make(Type type, string name, Component owner, bool active)
    {
        if (type != typeof(GameObject) && type.Namespace != "UnityEngine.UI") return null;
        var g = new GameObject(name);
        g.transform.SetParent(owner.transform);
        g.SetActive(active);
        return type == typeof(GameObject) ? g : g.AddComponent(type);
    }
}
