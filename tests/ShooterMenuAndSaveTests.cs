/*
 * Tests the shooter, the character menu, the dialogue and the saved data through commands that set
 * fields, send messages and wait. Shots, damage and the eased rotation are checked against fixed
 * times and points in the scene. The last test writes the saved-data file by hand and runs
 * Program.Main again, to see what a later run reads back.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The shooter, the character menu, the dialogue and the saved data.</summary>
public class ShooterMenuAndSaveTests : SceneTest
{
    [Fact]
    public void TheFocusedGunFiresEachIntervalAtTheEnemyInLineOrToItsRange()
    {
        var line = Get<LineRenderer>("Gun");
        // With focusShoot set, no shot has come by 0.22 s, and the first comes by 0.24 s.
        Run("set Gun focusShoot true", "wait 0.22");
        Assert.False(line.enabled);
        Run("wait 0.02");
        Assert.True(Get<AudioSource>("Gun").isPlaying && Get<Light>("Gun").enabled && line.enabled);
        // The shot line runs from the gun at (100, 1, -100) and stops at the enemy, 4.5 units
        // along x.
        Near(new Vector3(100, 1, -100), line.positions[0]);
        Near(new Vector3(104.5f, 1, -100), line.positions[1]);
        // One hit takes the enemy's health to 80.
        Assert.Equal(80, Get<EnemyHealth>("Enemy").currentHealth);
        Run("wait 0.1");
        // The light and the line show only briefly; 0.1 s later both are off.
        Assert.False(Get<Light>("Gun").enabled || line.enabled);
        Program.Find("Enemy").SetActive(false);
        Run("wait 0.2");
        // With the enemy inactive, nothing is in line and the shot reaches full range: 200 - 100 =
        // 100 units.
        Near(new Vector3(200, 1, -100), line.positions[1]);
    }

    [Fact]
    public void TheEnemyDiesAndScoresOnceAndTheScoreShowsInBothTexts()
    {
        Run("set Gun focusShoot true", "wait 1.4");
        Assert.True(Get<EnemyHealth>("Enemy").isDead);
        Assert.Equal("10", Get<Text>("ScoreText").text);
        Assert.Equal("10", Get<Text>("ScoreAdText").text);
        Run("wait 1");
        // A second after the death the score is still 10, so the kill counted once.
        Assert.Equal("10", Get<Text>("ScoreAdText").text);
    }

    [Fact]
    public void DamageFlashesBothImagesAndDeathEndsTheGameOnceHoweverManyHitsCome()
    {
        Run("send Player TakeDamage 30");
        Assert.Equal(new Color(1f, 0f, 0f, 0.1f), Get<Image>("DamageImage").color);
        Assert.Equal(new Color(1f, 0f, 0f, 0.1f), Get<Image>("DamageImage2").color);
        Assert.Equal("70", Get<Text>("HealthText").text);
        Assert.Equal("70", Get<Text>("HealthText2").text);
        Run("wait 0.5");
        Assert.True(Get<Image>("DamageImage").color.a < 0.01f);

        // The 0.24 s wait fires a shot first, so the check below shows that death turns the gun's
        // light and line off. The two hits total 120 against the 70 health left, and the second
        // lands after death.
        Run("set Gun focusShoot true", "wait 0.24", "send Player TakeDamage 70", "send Player TakeDamage 50");
        Assert.True(Active("GameOver"));
        Assert.False(Get<Light>("Gun").enabled || Get<LineRenderer>("Gun").enabled);
        Assert.False(Get<WalkingFilter>("Player").enabled || Get<PlayerShooting2>("Gun").enabled);
        Assert.Equal("Scene01", Application.loadedLevelName);
        // Split gives two pieces when the text occurs exactly once, so the game-over reload is
        // printed once, not once per hit.
        Assert.Equal(2, Printed("wait 2.5").Split("Loaded scene packageScene").Length);
    }

    [Fact]
    public void TheRenderEasesTowardsTheHeadsRotationEachPhysicsStep()
    {
        Transform render = Get<Transform>("Render"), head = Get<Transform>("Head");
        // One physics step moves the render a tenth of the way from its own rotation to the
        // head's.
        var eased = Quaternion.Lerp(render.rotation, head.rotation, 0.1f);
        Run("wait 0.02");
        Near(eased * new Vector3(0, 0, 1), render.forward, 1e-4f);
        Run("wait 2");
        // Two seconds make 100 steps, which leave about 0.9^100 (under 0.0001) of the gap, so the
        // render faces the head's +x.
        Near(new Vector3(1, 0, 0), render.forward, 0.01f);
    }

    [Fact]
    public void AChosenPlayerSaysFollowMeAndAfterTwoSecondsWalksEveryWaypointInTurn()
    {
        var animator = Get<Animator>("Character");
        Run("send Character ShowNamePlayerBtn 0");
        // Choosing a name sets the bye parameter and shows the name panel.
        Assert.True(animator.parameters["bye"] && Active("NamePanel"));
        Run("send Character ChosePlayerBtn");
        Assert.True(animator.parameters["walk"] && !animator.parameters["bye"]);
        Assert.False(Active("NamePanel"));
        Assert.Equal("HEY! FOLLOW ME", Get<Text>("ChoseText").text);
        Assert.True(Active("PlayButton"));

        var character = Get<Transform>("Character");
        Run("wait 1.9");
        // For 1.9 s the character stays exactly where it is.
        Assert.Equal(new Vector3(200, 0, -100), character.position);
        Run("wait 0.6");
        // It then walks each waypoint in turn, 2 units per leg in about 0.5 s: (200, 0, -98),
        // (202, 0, -98), (202, 0, -100).
        Near(new Vector3(200, 0, -98), character.position, 0.2f);
        Run("wait 0.5");
        Near(new Vector3(202, 0, -98), character.position, 0.2f);
        Run("wait 0.5");
        Near(new Vector3(202, 0, -100), character.position, 0.2f);
    }

    [Fact]
    public void TheDialogueCriesAtLineSevenThenEnds()
    {
        var text = Get<Text>("TalkText");
        Run("send SodaBikini NextTalkBtn");
        Assert.Equal("Hello.", text.text);
        // Presses 2 to 6 go through the middle lines with Gau still hidden.
        for (int press = 2; press < 7; press++) Run("send SodaBikini NextTalkBtn");
        Assert.False(Active("Gau"));
        Run("send SodaBikini NextTalkBtn");
        Assert.Equal("I lost my bear!", text.text);
        Assert.Equal("Cry", Get<Animator>("SodaBikini").state);
        Assert.True(Active("Gau"));
        // The eighth press ends the talk, printing End Talk and leaving the last line shown.
        Assert.Contains("End Talk", Printed("send SodaBikini NextTalkBtn"));
        Assert.Equal("I lost my bear!", text.text);

        Run("send SodaBikini ShowWantBearPanel", "send SodaBikini CuteAnimator");
        Assert.True(Active("WantBearPanel"));
        Assert.Equal("Cute", Get<Animator>("SodaBikini").state);
    }

    [Fact]
    public void AFirstRunWritesTheDefaultKeysAndALaterRunReadsBackWhatWasSaved()
    {
        string path = PlayerPrefs.path;
        // A fresh run writes these seven keys with their defaults, in this order.
        Assert.Equal(new[] { "Coin ammount=0", "AudioEnabled=1", "Skin ID=0", "Skin 2 Unlocked=0", "Skin 3 Unlocked=0", "Skin 4 Unlocked=0", "Skin 5 Unlocked=0" }, File.ReadAllLines(path));

        File.WriteAllLines(path, new[] { "Coin ammount=25", "AudioEnabled=0", "Skin ID=3", "Skin 2 Unlocked=1", "Skin 3 Unlocked=1", "Skin 4 Unlocked=0", "Skin 5 Unlocked=1" });
        PlayerPrefs.path = path;
        // An empty console input makes any line that Main reads come back null at once.
        Console.SetIn(new StringReader(""));
        Assert.Contains("Saved data: coins 25, audio 0, skin 3, skins 2 to 5 unlocked 1 1 0 1", Printed(Program.Main));
        // The later run keeps the saved coins rather than writing the defaults over them.
        Assert.Contains("Coin ammount=25", File.ReadAllLines(path));
    }
}
