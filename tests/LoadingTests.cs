/*
 * Tests the loading scene against a file-server folder. A first launch downloads the pictures and
 * level XML into a new temp data folder and PlayerPrefs. Later launches read that cache and fetch
 * the XML only on a new day. Servers with one file removed make a download fail. Each test starts
 * from its own folder via Host.Launch and steps frames until the range scene loads or a time limit
 * passes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    /// <summary>
    /// A full download leaves 23 .png pictures in the data folder.
    /// </summary>
    static int Cached(string data)
    {
        return Directory.GetFiles(data, "*.png").Length;
    }

    /// <summary>
    /// The first launch fills the cache and PlayerPrefs. The second launch is left unstepped, so
    /// the caller runs the launch that finds that cache.
    /// </summary>
    static void LaunchAgain(string data)
    {
        Host.Launch(data, Host.Server);
        Host.RunUntilRange();
        Host.Launch(data, Host.Server);
    }

    [Fact]
    public void FirstLaunchDownloadsCachesAndParses()
    {
        string data = Host.NewFolder();
        Host.Launch(data, Host.Server);
        Host.RunUntilRange();

        Assert.Equal(2, Scenes.current);
        // "DOWN" marks the downloading path, while "RE" in the next test marks the path that reads
        // the cache.
        Assert.Equal("DOWN", Scenes.loading.beforeLoadingText.text);
        // The renderers hold the downloaded textures, recognised by their width of 8.
        Assert.All(Scenes.loading.weaponRenderers, r => Assert.Equal(8, r.sprite.texture.width));
        Assert.All(GameModeSelection.backgrounds, b => Assert.NotNull(b));
        Assert.Equal(23, Cached(data));
        Assert.Equal(File.ReadAllText(Path.Combine(Host.Server, "LevelInfo50LVLS.xml")), PlayerPrefs.GetString("levelsxml"));
        // The one XML file gives 50 pistol, 50 rifle and 30 sniper levels.
        Assert.Equal(new[] { 50, 50, 30 }, new[] { GameModeSelection.pistolLevels.Length, GameModeSelection.rifleLevels.Length, GameModeSelection.sniperLevels.Length });
        // The download day is stored as yyyy-MM-dd. Overwriting it with "0" later is enough to
        // make the next launch treat the day as new.
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("LastDayOfTheDownload"));
    }

    [Fact]
    public void NextLaunchesUseTheCacheAndFetchTheXmlOnceADay()
    {
        string data = Host.NewFolder();
        LaunchAgain(data);
        // The second launch runs with the console captured, because the XML update shows only
        // through its printed line.
        string log = Host.Log(() => Host.RunUntilRange());

        Assert.Equal(2, Scenes.current);
        Assert.Equal("RE", Scenes.loading.beforeLoadingText.text);
        Assert.Contains("QQQQ UPDATE", log);
        Assert.Equal(1, PlayerPrefs.GetInt("xmlUpdated"));
        Assert.Equal(50, GameModeSelection.pistolLevels.Length);

        // Same day, the XML is not asked for: a server without it makes no difference.
        string server = Host.ServerWithout("LevelInfo50LVLS.xml");
        Host.Launch(data, server);
        Host.RunUntilRange();
        Assert.Equal(2, Scenes.current);

        // A new day asks for it again.
        PlayerPrefs.SetString("LastDayOfTheDownload", "0");
        PlayerPrefs.Save();
        Host.Launch(data, server);
        // Without the XML on the server, the loading is expected to stay short of the range for
        // three seconds and to set PlayerNotNotified to 1.
        Host.RunUntilRange(3f);
        Assert.NotEqual(2, Scenes.current);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerNotNotified"));
    }

    [Fact]
    public void MissingPictureRestartsTheLoadingScreen()
    {
        string data = Host.NewFolder();
        Host.Launch(data, Host.ServerWithout("5.krissVector.png"));
        string log = Host.Log(() =>
        {
            // Frames run until ErrorOccured is set or five seconds pass, so a loading that never
            // errors cannot hang the test.
            while (PlayerPrefs.GetInt("ErrorOccured") == 0 && Engine.Now < 5f)
            {
                Engine.Frame();
            }
        });

        Assert.Equal(1, PlayerPrefs.GetInt("PlayerNotNotified"));
        Assert.Equal(0, PlayerPrefs.GetInt("ImagesDownloaded"));
        // Counting the markers gives the loads of scene 1. Two markers split the log into three
        // parts, so 2 shows the loading scene restarted once after the error.
        Assert.Equal(2, log.Split("-- scene 1 loaded").Length - 1);
    }

    [Fact]
    public void DeleteResourcesDeletesTheCacheThenDownloadsAgain()
    {
        string data = Host.NewFolder();
        LaunchAgain(data);
        // With the flag set before the second launch is stepped, the loading prints one "Deleting
        // : " line per cached picture, downloads all 23 again and clears the flag.
        GameModeSelection.deleteResources = true;
        string log = Host.Log(() => Host.RunUntilRange());

        Assert.Equal(23, log.Split("Deleting : ").Length - 1);
        Assert.False(GameModeSelection.deleteResources);
        Assert.Equal(23, Cached(data));
        Assert.Equal(2, Scenes.current);
    }

    [Fact]
    public void DeleteResourcesOnTheFirstLoadingOrWithPicturesLoadedDoesNotHang()
    {
        string data = Host.NewFolder();
        LaunchAgain(data);
        // Both the loading script's own flag and the static one are set, so deletion is asked for
        // on the first loading after launch.
        Scenes.loading.deleteResources = GameModeSelection.deleteResources = true;
        Host.RunUntilRange();
        Assert.Equal(2, Scenes.current);

        GameModeSelection.deleteResources = true;
        // Scene 1 is loaded again with pictures already in memory. It must still reach the range
        // within five more seconds, and here it leaves the cache empty.
        Engine.Load(1);
        Host.RunUntilRange(Engine.Now + 5f);
        Assert.Equal(2, Scenes.current);
        Assert.Equal(0, Cached(data));
    }

    [Fact]
    public void ParseXmlFillsTheLevelsOnce()
    {
        // A null server makes every download fail in the WWW stub, so ParseXML is fed directly
        // through PlayerPrefs.
        Host.Launch(Host.NewFolder(), null);
        string xml = File.ReadAllText(Path.Combine(Host.Server, "LevelInfo50LVLS.xml"));
        PlayerPrefs.SetString("levelsxml", xml);
        GameModeSelection.ParseXML();

        PrecisionLevel fifth = GameModeSelection.pistolLevels[4];
        Assert.Equal((15, 10, 8, true, 30, 1), (fifth.targetDistance, fifth.numberOfAmmo, fifth.reqScore, fifth.useTimer, fifth.time, fifth.breathMultiplier));
        Assert.Equal(70, GameModeSelection.rifleLevels[49].targetDistance);
        Assert.Equal(80, GameModeSelection.sniperLevels[29].targetDistance);

        // A second parse of changed XML leaves the fifth pistol level at 15, so the level lists
        // are filled only on the first call.
        PlayerPrefs.SetString("levelsxml", xml.Replace("<d>15</d>", "<d>99</d>"));
        GameModeSelection.ParseXML();
        Assert.Equal(15, GameModeSelection.pistolLevels[4].targetDistance);
    }
}
