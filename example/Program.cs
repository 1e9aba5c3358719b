/*
 * Runs one headless session of the game in the console. It registers the scene builders for the
 * chosen weapon, loads scene 0 and steps frames through the loading screen, printing its text, bar
 * and saved flags as they change. If scene 2 arrives within six seconds of game time, it plays a
 * scripted range round (shots, reloads, breath sway, swipes). It then drives the menu's game-mode
 * and reward-video calls, reading results from public fields after the frames run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the host's part: loads scene 0, runs the engine's frames, plays the player's input and
/// prints what came back. Usage: dotnet run --project example [kriss|m40|s556] [delete], where delete
/// asks for the cached pictures to be deleted before the loading screen.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // An environment setting wins; otherwise files come from a fileserver folder beside the
        // built program.
        if (Engine.FileServer == null)
        {
            Engine.FileServer = Path.Combine(AppContext.BaseDirectory, "fileserver");
        }
        Console.WriteLine("data: " + Engine.DataPath + ", file server: " + Engine.FileServer);
        // The first argument that is not delete picks the weapon, so both 'delete m40' and 'm40
        // delete' give m40; with none, kriss is used.
        Scenes.Register(args.FirstOrDefault(arg => arg != "delete") ?? "kriss");
        GameModeSelection.deleteResources = args.Contains("delete");
        Engine.Load(0);
        Loading();
        if (Scenes.current == 2)
        {
            Range();
            Menu();
        }
    }

    static void Loading()
    {
        string text = null, flags = null;
        int bar = -1;
        // Stops at scene 2 or after about 300 frames, as each frame adds 0.02 s to Engine.Now.
        while (Scenes.current != 2 && Engine.Now < 6f)
        {
            Engine.Frame();
            // Prints on new text or a new tenth: 0.37 to 0.39 stays at 3 and prints nothing, while
            // 0.40 gives 4 and prints.
            if (Scenes.loading.beforeLoadingText.text != text || (int)(Scenes.loading.loadingBar.fillAmount * 10) != bar)
            {
                text = Scenes.loading.beforeLoadingText.text;
                bar = (int)(Scenes.loading.loadingBar.fillAmount * 10);
                Console.WriteLine("loading text '" + text + "', bar " + Scenes.loading.loadingBar.fillAmount.ToString("0.00"));
            }
            if (Flags() != flags)
            {
                flags = Flags();
                Console.WriteLine("flags: " + flags);
            }
        }
        Console.WriteLine("weapon sprites set: " + Scenes.loading.weaponRenderers.Count(r => r.sprite != null)
            + ", backgrounds set: " + (GameModeSelection.backgrounds?.Count(b => b != null) ?? 0));
        Console.WriteLine("cached files: " + Directory.GetFiles(Application.persistentDataPath).Length);
        if (GameModeSelection.xmlParsed)
        {
            Console.WriteLine("levels parsed: pistol " + Level(GameModeSelection.pistolLevels) + ", rifle " + Level(GameModeSelection.rifleLevels)
                + ", sniper " + Level(GameModeSelection.sniperLevels));
        }
    }

    static string Flags()
    {
        return string.Join(", ", new[] { "ImagesDownloaded", "ErrorOccured", "PlayerNotNotified", "xmlUpdated" }
            .Select(key => key + " " + PlayerPrefs.GetInt(key))) + ", LastDayOfTheDownload " + PlayerPrefs.GetString("LastDayOfTheDownload");
    }

    static string Level(PrecisionLevel[] levels)
    {
        PrecisionLevel l = levels[0];
        return levels.Length + " (first: distance " + l.targetDistance + ", ammo " + l.numberOfAmmo + ", score " + l.reqScore
            + ", timer " + l.useTimer + " " + l.time + ")";
    }

    static void Range()
    {
        // dynamic lets the same calls reach whichever bullets script the weapon chose, bound by
        // name at run time.
        dynamic counter = Scenes.bullets;
        // GetValue(null) reads max_bullets as a static field of the chosen bullets class.
        int magazine = (int)Scenes.bullets.GetType().GetField("max_bullets").GetValue(null);
        Scenes.spawner.SpawnBalloons();
        Scenes.duckManager.GenerateDucks();
        Engine.Frame();
        int hits = 0, popped = 0;
        for (int second = 1; second <= 24; second++)
        {
            // An empty magazine shows as 0/ at the start of the counter and is refilled before
            // this second's shots.
            if (Text().StartsWith("0/"))
            {
                Console.WriteLine("counter " + Text() + ", reloading " + magazine);
                counter.set_bulets(magazine);
            }
            // Seconds 1, 4, 7, ..., 22 each ask for a cloud, eight in all.
            if (second % 3 == 1)
            {
                Scenes.cloudManager.GenerateCloud();
            }
            // At most two shots a second, at the first active balloon and then the first active
            // duck; an empty pool costs no bullet.
            foreach (GameObject[] pool in new[] { Scenes.spawner.ballons, Scenes.duckManager.ducks })
            {
                GameObject target = pool.FirstOrDefault(t => t.activeSelf);
                if (target != null)
                {
                    target.SendMessage("ReduceHP");
                    counter.dec_bulets();
                    hits++;
                    // Counts only targets that ReduceHP switched off at once, not ones removed in
                    // later frames.
                    popped += target.activeSelf ? 0 : 1;
                }
            }
            Engine.Run(1f);
            if (second % 4 == 0)
            {
                Console.WriteLine("t " + second + "s: score " + LevelManagerScript.Instance.score + ", combo " + LevelManagerScript.Instance.combo
                    + ", hits " + hits + ", targets gone " + popped + ", active clouds " + Scenes.cloudManager.activeClouds + ", counter " + Text());
            }
        }

        Transform gun = LevelManagerScript.Instance.gun.transform;
        Vector3 start = gun.position;
        Scenes.breathBar.SetActive(true);
        Scenes.breathBar.SendMessage("MoveAim");
        Engine.Run(1f);
        Scenes.breathBar.SendMessage("StopCoroutine");
        Vector3 held = gun.position;
        Engine.Run(1f);
        Console.WriteLine("breath sway: gun moved " + (held - start).magnitude.ToString("0.000") + ", after StopCoroutine " + (gun.position - held).magnitude);

        // The first two swipes are each 50 units long from (100,100), in opposite directions; the
        // third repeats the first but stays still before release.
        Swipe(TouchPhase.Moved, 130, 140);
        Swipe(TouchPhase.Moved, 70, 60);
        Swipe(TouchPhase.Stationary, 130, 140);
    }

    static string Text()
    {
        // Find sees only active objects, so this throws if the counter is missing or inactive.
        return GameObject.Find("txt_bullets_num").GetComponent<UnityEngine.UI.Text>().text;
    }

    static void Swipe(TouchPhase beforeRelease, float x, float y)
    {
        // One frame per phase; for (130,140) the Moved step sits at the midpoint (115,120).
        foreach ((TouchPhase phase, Vector2 position) touch in new[] { (TouchPhase.Began, new Vector2(100, 100)),
            (TouchPhase.Moved, new Vector2((100 + x) / 2, (100 + y) / 2)), (beforeRelease, new Vector2(x, y)), (TouchPhase.Ended, new Vector2(x, y)) })
        {
            Input.touches = new[] { new Touch { phase = touch.phase, position = touch.position } };
            Engine.Frame();
        }
        Input.touches = new Touch[0];
        Console.WriteLine("swipe to " + x + "," + y + " (" + beforeRelease + " before release): length " + _swipe.length + ", interstitial " + _swipeInterst.length);
    }

    static void Menu()
    {
        Scenes.menu.SetGameMode(3);
        Scenes.menu.PlayBackAudio();
        Console.WriteLine("game mode " + GameModeSelection.GameMode + ", button clip played: " + Scenes.menu.GetComponent<AudioSource>().isPlaying);
        Console.WriteLine("reward video there: " + GameModeSelection.DaLiImaVideo() + ", level manager has it: " + LevelManagerScript.Instance.hasRewardVideo);
        GameModeSelection.PrikaziRewardVideo();
    }
}
