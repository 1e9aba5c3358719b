/*
 * Tests the range scene's scripts: balloons, ducks, clouds, breath sway, the ammo counter and
 * swipes. Most tests use Range, which launches with no server, loads scene 2 directly and steps
 * one frame. Each test then acts through the scene objects kept in Scenes and advances simulated
 * time with Engine.Run or Engine.Frame. Hits are delivered as ReduceHP messages, and touches are
 * fed through Input.touches one frame per phase.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RangeTests
{
    /// <summary>
    /// The one frame after loading lets the scene's scripts do their first-frame work before the
    /// test acts. weapon picks the gun the scenes are registered with.
    /// </summary>
    static LevelManagerScript Range(string weapon = "kriss")
    {
        Host.Launch(Host.NewFolder(), null, weapon);
        Engine.Load(2);
        Engine.Frame();
        return LevelManagerScript.Instance;
    }

    [Fact]
    public void BalloonPopsAfterItsHitPoints()
    {
        Host.Launch(Host.NewFolder(), null);
        // The level manager is built by hand instead of loading scene 2. It needs a particles
        // object, which a popped balloon clones.
        LevelManagerScript level = new GameObject("LevelManager").AddComponent<LevelManagerScript>();
        level.particles = new GameObject("particles");
        GameObject balloon = new GameObject("balloon");
        SpriteRenderer sprite = balloon.AddComponent<SpriteRenderer>();
        balloon.AddComponent<BallonTargetScript>();
        // The colour is picked when the balloon is enabled, so the balloon is toggled until it
        // comes up red, the colour that takes three hits.
        while (sprite.color != Color.red)
        {
            balloon.SetActive(false);
            balloon.SetActive(true);
        }

        // Each hit steps the colour down, red to magenta to yellow, and the third hit pops it.
        balloon.SendMessage("ReduceHP");
        Assert.Equal(Color.magenta, sprite.color);
        balloon.SendMessage("ReduceHP");
        Assert.Equal(Color.yellow, sprite.color);
        Assert.Null(GameObject.Find("particles(Clone)"));
        balloon.SendMessage("ReduceHP");

        Assert.False(balloon.activeSelf);
        // The pop deactivates the balloon, adds 1 to combo and 3 to score, and clones the
        // particles.
        Assert.Equal((1, 3), (level.combo, level.score));
        Assert.NotNull(GameObject.Find("particles(Clone)"));
        // The particle clone is gone after 1.3 seconds of simulated time.
        Engine.Run(1.3f);
        Assert.Null(GameObject.Find("particles(Clone)"));
    }

    [Fact]
    public void BalloonsRiseFromTheSpawnPositions()
    {
        Range();
        Scenes.spawner.SpawnBalloons();
        Engine.Run(3f);

        GameObject[] flying = Scenes.spawner.ballons.Where(b => b.activeSelf).ToArray();
        Assert.NotEmpty(flying);
        foreach (GameObject balloon in flying)
        {
            // A negative gravity scale makes the balloons rise, so after three seconds they are
            // above y = -6.
            Assert.InRange(balloon.GetComponent<Rigidbody2D>().gravityScale, -0.02f, -0.005f);
            Assert.True(balloon.transform.position.y > -6f);
            // Scale follows colour: 3 for yellow, 2 for magenta and 1.5 for any other.
            Assert.Equal(balloon.GetComponent<SpriteRenderer>().color == Color.yellow ? 3f
                : balloon.GetComponent<SpriteRenderer>().color == Color.magenta ? 2f : 1.5f, balloon.transform.localScale.x);
        }
    }

    [Fact]
    public void DuckFliesShrinksAndScoresOnOneHit()
    {
        LevelManagerScript level = Range();
        Scenes.duckManager.GenerateDucks();
        GameObject duck = Scenes.duckManager.ducks[0];
        // The duck's lane is the spawn position with the same y as the duck.
        Transform lane = Scenes.duckManager.duckPos.First(l => l.position.y == duck.transform.position.y);
        float scale = duck.transform.localScale.x;
        // The expected score comes from the starting scale. Scale 2 gives 4 - (int)(4 - 3) = 3,
        // and scale 1.5 gives 4 - 0 = 4.
        int value = 4 - (int)(2 * scale - 3);
        Engine.Run(1f);

        // After a second, the duck has flown right of its lane start and shrunk by at least 0.1,
        // but not below 1.25.
        Assert.True(duck.transform.position.x > lane.position.x);
        Assert.InRange(duck.transform.localScale.x, 1.25f, scale - 0.1f);
        duck.SendMessage("ReduceHP");
        Assert.False(duck.activeSelf);
        Assert.Equal(value, level.score);
        Assert.NotNull(GameObject.Find("particles(Clone)"));
    }

    [Fact]
    public void CloudsCrossAndFreeTheirSlots()
    {
        Range();
        CloudManagerScript manager = Scenes.cloudManager;
        // Of four requests, only three clouds become active, and slot 3 stays unused.
        for (int i = 0; i < 4; i++)
        {
            manager.GenerateCloud();
        }
        Assert.Equal(3, manager.activeClouds);
        Assert.False(manager.clouds[3].activeSelf);

        // After 11 seconds, each cloud has crossed, returned to leftPosition and freed its slot.
        // The next two requests then take slots 0 and 3.
        Engine.Run(11f);
        Assert.Equal(0, manager.activeClouds);
        Assert.All(manager.clouds, c => Assert.Equal(manager.leftPosition.transform.position, c.transform.position));
        manager.GenerateCloud();
        manager.GenerateCloud();
        Assert.True(manager.clouds[3].activeSelf && manager.clouds[0].activeSelf);

        Engine.Run(1f);
        // ClearSkies deactivates every cloud, zeroes the count and puts each one back at
        // leftPosition, even mid-flight.
        manager.ClearSkies();
        Assert.Equal(0, manager.activeClouds);
        Assert.All(manager.clouds, c => Assert.False(c.activeSelf));
        Assert.Equal(manager.leftPosition.transform.position, manager.clouds[0].transform.position);
    }

    [Fact]
    public void BreathSwaysTheGunUntilStopped()
    {
        LevelManagerScript level = Range("m40");
        Transform gun = level.gun.transform;
        Scenes.breathBar.SetActive(true);
        // While the gun is reloading, MoveAim leaves it at zero for the whole second.
        level.gunScript.reloading = true;
        Scenes.breathBar.SendMessage("MoveAim");
        Engine.Run(1f);
        Assert.Equal(Vector3.zero, gun.position);

        level.gunScript.reloading = false;
        Scenes.breathBar.SendMessage("MoveAim");
        Engine.Run(1f);
        Vector3 swayed = gun.position;
        // Once reloading ends, the gun moves off zero but stays inside this bound.
        Assert.InRange(swayed.magnitude, 0.0001f, 0.25f * 1.415f);
        // The StopCoroutine message freezes the gun where the sway left it.
        Scenes.breathBar.SendMessage("StopCoroutine");
        Engine.Run(1f);
        Assert.Equal(swayed, gun.position);
    }

    [Theory]
    [InlineData("kriss", 15, typeof(reload_script_kriss))]
    [InlineData("m40", 30, typeof(reload_script_m40))]
    [InlineData("s556", 30, typeof(reload_script_556))]
    public void AmmoCounterCountsShotsAndReloads(string weapon, int magazine, System.Type reload)
    {
        Range(weapon);
        // dynamic lets dec_bulets and set_bulets be called without naming the counter's type.
        dynamic counter = Scenes.bullets;
        Text text = GameObject.Find("txt_bullets_num").GetComponent<Text>();
        // Each weapon's reload script has its own static OnceReloaded flag, so reflection reaches
        // the one for this weapon.
        System.Reflection.FieldInfo reloaded = reload.GetField("OnceReloaded");
        Assert.Equal("0/" + magazine, text.text);
        // A shot at an empty count still shows 0/magazine, and the next frame clears the reload
        // flag.
        counter.dec_bulets();
        reloaded.SetValue(null, true);
        Engine.Frame();
        Assert.Equal("0/" + magazine, text.text);
        Assert.False((bool)reloaded.GetValue(null));

        // One below full, the frame keeps the flag. A shot from full then shows, for kriss, 14/15
        // and clears the flag.
        counter.set_bulets(magazine - 1);
        reloaded.SetValue(null, true);
        Engine.Frame();
        Assert.True((bool)reloaded.GetValue(null));
        counter.set_bulets(magazine);
        counter.dec_bulets();
        Engine.Frame();
        Assert.Equal(magazine - 1 + "/" + magazine, text.text);
        Assert.False((bool)reloaded.GetValue(null));

        // With unlimited ammo on, a shot leaves the count as it was.
        main_init._unlimitAmmo = true;
        counter.dec_bulets();
        Engine.Frame();
        Assert.Equal(magazine - 1 + "/" + magazine, text.text);
    }

    /// <summary>
    /// Each touch begins at (100, 100) and moves to (x, y), then passes through beforeRelease and
    /// Ended, one frame per phase. The touches are cleared afterwards.
    /// </summary>
    static void Swipe(float x, float y, TouchPhase beforeRelease)
    {
        foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, beforeRelease, TouchPhase.Ended })
        {
            Input.touches = new[] { new Touch { phase = phase, position = phase == TouchPhase.Began ? new Vector2(100f, 100f) : new Vector2(x, y) } };
            Engine.Frame();
        }
        Input.touches = new Touch[0];
    }

    [Fact]
    public void SwipesGiveTheirSignedLength()
    {
        Range();
        Swipe(130f, 140f, TouchPhase.Moved);
        // The move (30, 40) is 50 long in both swipe scripts. The reverse move (-30, -40) gives
        // -50, so the sign follows the direction.
        Assert.Equal((50f, 50f), (_swipe.length, _swipeInterst.length));
        Swipe(70f, 60f, TouchPhase.Moved);
        Assert.Equal(-50f, _swipe.length);
        // A Stationary phase before release gives length 0 in both scripts.
        Swipe(130f, 140f, TouchPhase.Stationary);
        Assert.Equal((0f, 0f), (_swipe.length, _swipeInterst.length));

        // The two scripts keep separate lengths, since setting one leaves the other at 0.
        _swipeInterst.length = 7f;
        Assert.Equal(0f, _swipe.length);
    }
}
