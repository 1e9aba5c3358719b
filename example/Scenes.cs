/*
 * Builds the objects each scene starts with and keeps the built scripts in static fields for
 * Program to drive. Register maps scene 0 to the menu plus a loading screen, scene 1 to a loading
 * screen alone, and scene 2 to the range for the given weapon. Each builder runs inside
 * Engine.Load while Engine.building is set, so scripts are added and objects switched off without
 * waking until the scene is complete. Fields filled by a later load replace earlier ones, and
 * current holds the last scene built.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds each scene as its scene file would hold it, with the fields the inspector
/// fills, and registers the builders by scene index.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// -1 until the first load; Program checks for 2.
    /// </summary>
    public static int current = -1;
    public static GameModeSelection menu;
    public static LevelAsyncLoading loading;
    public static BalloonSpawner spawner;
    public static DuckManager duckManager;
    public static CloudManagerScript cloudManager;
    public static GameObject breathBar;
    /// <summary>
    /// Typed as MonoBehaviour so any of the three bullets scripts fits; Program reaches their
    /// methods through dynamic.
    /// </summary>
    public static MonoBehaviour bullets;

    public static void Register(string weapon)
    {
        Engine.Scenes[0] = () => { Loaded(0); Menu(); LoadingScreen(); };
        Engine.Scenes[1] = () => { Loaded(1); LoadingScreen(); };
        Engine.Scenes[2] = () => { Loaded(2); Range(weapon); };
    }

    static void Loaded(int scene)
    {
        current = scene;
        Console.WriteLine("-- scene " + scene + " loaded");
    }

    static void Menu()
    {
        GameObject menuObj = new GameObject("GameModeSelection");
        menuObj.AddComponent<AudioSource>();
        menu = menuObj.AddComponent<GameModeSelection>();
        // Set after AddComponent without harm, since during a load Awake waits until the scene is
        // built.
        menu.aclip = new AudioClip { name = "button" };
    }

    static void LoadingScreen()
    {
        loading = new GameObject("LevelAsyncLoading").AddComponent<LevelAsyncLoading>();
        loading.splash = Inactive(new GameObject("splash"));
        loading.loadingBar = new GameObject("loadingBar").AddComponent<Image>();
        loading.beforeLoadingText = new GameObject("beforeLoadingText").AddComponent<Text>();
        loading.loadingTextObj = new GameObject("loadingText");
        loading.loadingTextObj.AddComponent<RectTransform>();
        loading.weaponRenderers = Enumerable.Range(0, 20).Select(i => new GameObject("weapon" + i).AddComponent<SpriteRenderer>()).ToArray();
    }

    static void Range(string weapon)
    {
        LevelManagerScript level = new GameObject("LevelManager").AddComponent<LevelManagerScript>();
        level.particles = Inactive(new GameObject("particles"));
        level.aim = Inactive(new GameObject("aim"));
        level.aimPos = new GameObject("aimPos").transform;
        level.gun = new GameObject("gun");
        // Only m40 tags the gun Sniper; any other weapon gets Gun.
        level.gun.tag = weapon == "m40" ? "Sniper" : "Gun";
        level.gunScript = level.gun.AddComponent<GunScript>();
        level.afterRewardVideo = Inactive(new GameObject("afterRewardVideo"));

        spawner = new GameObject("BalloonSpawner").AddComponent<BalloonSpawner>();
        // Eight falling balloons start inactive; the 16 spawn points run from x = -7.5 to 7.5, one
        // unit apart, at y = -6.
        spawner.ballons = Enumerable.Range(0, 8).Select(i => Target<BallonTargetScript>("balloon" + i, 1f)).ToArray();
        spawner.ballooonSpawnPositions = Enumerable.Range(0, 16).Select(i => At("spawn" + i, i - 7.5f, -6f, null)).ToArray();

        duckManager = new GameObject("DuckManager").AddComponent<DuckManager>();
        // Three lanes start at x = -10 with y = 0, 2 and 4, each given an end point at x = 10 on
        // the same y, made its child.
        duckManager.duckPos = Enumerable.Range(0, 3).Select(i => At("lane" + i, -10f, i * 2f, null)).ToArray();
        foreach (Transform lane in duckManager.duckPos)
        {
            At(lane.gameObject.name + "end", 10f, lane.position.y, lane);
        }
        // gravityScale 0 keeps the frame loop from pulling ducks down.
        duckManager.ducks = Enumerable.Range(0, 4).Select(i => Target<DuckScript>("duck" + i, 0f)).ToArray();
        duckManager.spawnTime = 2f;

        cloudManager = new GameObject("CloudManager").AddComponent<CloudManagerScript>();
        cloudManager.leftPosition = At("cloudsLeft", -5f, 4f, null).gameObject;
        cloudManager.rightPosition = At("cloudsRight", 5f, 4f, null).gameObject;
        // Clouds must be children of the cloud manager, because CloudsScript finds it through its
        // parent to lower activeClouds.
        cloudManager.clouds = Enumerable.Range(0, 4).Select(i => Inactive(At("cloud" + i, -5f, 4f, cloudManager.transform).gameObject)).ToArray();
        foreach (GameObject cloud in cloudManager.clouds)
        {
            cloud.AddComponent<CloudsScript>();
        }

        breathBar = Inactive(new GameObject("BreathBar"));
        breathBar.AddComponent<BreathBarScript>();

        GameObject counter = new GameObject("txt_bullets_num");
        counter.AddComponent<Text>();
        // Any weapon but m40 or s556 gets bullets_kriss.
        bullets = weapon == "m40" ? counter.AddComponent<bullets_m40>()
            : weapon == "s556" ? counter.AddComponent<bullets_s556>() : counter.AddComponent<bullets_kriss>();

        GameObject swipe = new GameObject("Swipe");
        swipe.AddComponent<_swipe>();
        swipe.AddComponent<_swipeInterst>();
    }

    /// <summary>
    /// Meant for building: during a load, switching off calls no OnDisable and stops nothing.
    /// </summary>
    static GameObject Inactive(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    static Transform At(string name, float x, float y, Transform parent)
    {
        Transform t = new GameObject(name).transform;
        t.position = new Vector3(x, y, 0f);
        t.parent = parent;
        return t;
    }

    static GameObject Target<T>(string name, float gravity) where T : MonoBehaviour, new()
    {
        GameObject target = Inactive(new GameObject(name));
        target.AddComponent<SpriteRenderer>();
        target.AddComponent<Rigidbody2D>().gravityScale = gravity;
        target.AddComponent<T>();
        return target;
    }
}
