/*
 * Tests the mode-selection menu and its reward-video bridge. On launch, the menu keeps its clip in
 * a static, starts in mode 5 and plays its audio on request. It survives a load of scene 1, and a
 * return to scene 0 puts a new menu in Scenes.menu with the mode reset. The reward-video calls go
 * out as logged Android calls, and the answers come back through IzAS_ methods that set the level
 * manager's flags.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ModeSelectionWakesKeepsAndPlaysTheButton()
    {
        Host.Launch(Host.NewFolder(), null);
        GameModeSelection menu = Scenes.menu;
        // After launch, the static nextButtonAudio holds the same clip as the menu instance.
        Assert.Same(menu.aclip, GameModeSelection.nextButtonAudio);
        Assert.Equal((5, false), (GameModeSelection.GameMode, GameModeSelection.PassSelection));
        menu.SetGameMode(3);
        menu.PlayBackAudio();
        Assert.Equal(3, GameModeSelection.GameMode);
        Assert.Same(menu.aclip, menu.GetComponent<AudioSource>().clip);
        Assert.True(menu.GetComponent<AudioSource>().isPlaying);

        Engine.Frame();
        Engine.Load(1);
        Assert.NotNull(GameObject.Find("GameModeSelection"));
        // Back on scene 0, a new menu takes Scenes.menu and GameMode returns to 5. Once the old
        // menu is deactivated, no active object of that name is found after scene 1 loads.
        Engine.Load(0);
        Assert.NotSame(menu, Scenes.menu);
        Assert.Equal(5, GameModeSelection.GameMode);
        menu.gameObject.SetActive(false);
        Engine.Load(1);
        Assert.Null(GameObject.Find("GameModeSelection"));
    }

    [Fact]
    public void RewardVideoFollowsTheAndroidAnswers()
    {
        Host.Launch(Host.NewFolder(), null);
        Engine.Load(2);
        GameModeSelection menu = Scenes.menu;
        LevelManagerScript level = LevelManagerScript.Instance;

        // answer starts true, so the assertion proves DaLiImaVideo really returned false before
        // any status arrived.
        bool answer = true;
        Assert.Contains("Android call: ImaLiVideoReward", Host.Log(() => answer = GameModeSelection.DaLiImaVideo()));
        Assert.False(answer || level.hasRewardVideo);
        // The status "ima" sets hasRewardVideo, and "nema" makes both the query and the flag
        // false.
        menu.IzAS_statusRewardVideo("ima");
        Assert.True(level.hasRewardVideo);
        // After the flag is cleared by hand, DaLiImaVideo returns true and sets the flag again, so
        // the "ima" answer is kept beyond the flag.
        level.hasRewardVideo = false;
        Assert.True(GameModeSelection.DaLiImaVideo() && level.hasRewardVideo);
        menu.IzAS_statusRewardVideo("nema");
        Assert.False(GameModeSelection.DaLiImaVideo() || level.hasRewardVideo);

        Assert.Contains("Android call: ShowRewardVide0", Host.Log(GameModeSelection.PrikaziRewardVideo));
        // The watched-video callback, even with an empty argument, activates afterRewardVideo.
        menu.IzAS_OdgledaoVideo("");
        Assert.True(level.afterRewardVideo.activeSelf);
    }
}
