/*
 * Exercises game start-up through scripted runs: each test passes command strings such as taps,
 * waits, placements and "show" to Play and asserts on the text the run reports. Play.Prefs builds
 * a preference file that RunWith starts from, so a run can begin from a given saved state.
 * Play.Then continues the session begun by the preceding run, so those asserts depend on that
 * order. Some tests read the preference file afterwards to check what a run wrote.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartShowsTheDefaultStatsInTheStatbook()
    {
        string said = Play.Run("tap Goo", "wait 1", "click Player", "show");
        Assert.Contains("level town", said);
        Assert.Contains("text textAble4: Level 1 / Exp 15 / 150 / Health 100 / 100 / Dexterity 100 / 100 / Mana 100 / 100 / Attack 0 / 5 / Strength 5  Mana 5 / Focus 5  Resist 5 / Luck 3  0", said);
    }

    [Fact]
    public void TheSameWorldRestoresTheSavedPositionAndANewWorldWritesTheRespawnPoint()
    {
        // The saved world is town, the level a first start loads, so the stored position is
        // expected to be reused.
        string file = Play.Prefs("playerWorldz=\"town\"", "playerX=-5", "playerY=1", "playerZ=-20");
        Play.RunWith(file, "tap Goo", "wait 0.5");
        Play.Near(-5, 1, -20, "Player");

        // The saved coordinates expected after this placement (-14, 7, -37) differ from where the
        // player was placed, so they must come from the dungeon's respawn point.
        Play.Then("place Player 8 1.1 -8", "wait 0.5");
        Assert.Equal("dungeon", Application.loadedLevelName);
        string saved = File.ReadAllText(file);
        Assert.Contains("playerWorldz=\"dungeon\"", saved);
        Assert.Contains("playerX=-14", saved);
        Assert.Contains("playerY=7", saved);
        Assert.Contains("playerZ=-37", saved);
    }

    [Fact]
    public void ASavedDeathIsReplayedAtTheStart()
    {
        // A saved death with 100 gold should replay the death message and ghost while keeping the
        // gold and spawning no gold pickup.
        string said = Play.RunWith(Play.Prefs("dead=1", "PlayerGold=100"), "tap Goo", "wait 1", "show");
        Assert.Contains("> You have died.", said);
        Assert.EndsWith("ghost", Play.Line(said, "object Player at (0.00, 1.00, 0.00)"));
        Assert.Contains("text goldd: 100 Gold", said);
        Assert.DoesNotContain("GoldPrefab(Clone)", said);
    }

    [Fact]
    public void QuitSavesTheStatsAndPositionThatTheNextRunShows()
    {
        string file = Play.Prefs();
        // The quit command must write the file before it is read back below.
        Play.RunWith(file, "tap Goo", "wait 1", "place Player -5 1 -20", "wait 1", "quit");
        string saved = File.ReadAllText(file);
        Assert.Contains("playerX=-5", saved);
        Assert.Contains("statusHPCur=100", saved);
        string said = Play.RunWith(file, "tap Goo", "wait 0.1", "show");
        Assert.Contains("object Player at (-5.00, 1.00, -20.00)", said);
    }

    [Fact]
    public void TheWelcomeTextHidesTheTextureCyclesAndTheCameraShakes()
    {
        string said = Play.Run("tap Goo", "wait 0.5", "show");
        Assert.Contains("text theText: Welcome to Kozal City", said);
        // The camera line is captured now so the later comparison shows the shake moved it.
        string shake = Play.Line(said, "camera MainCamera");
        string before = Play.Line(Play.Then("wait 0.1", "show"), "texture animatedTexture");
        // The texture line should change between the before and after captures.
        Assert.DoesNotContain("Welcome", Play.Then("wait 0.6", "show"));
        said = Play.Then("wait 0.1", "show");
        string after = Play.Line(said, "texture animatedTexture");
        Assert.Matches("(ki|texture[1-4])$", before);
        Assert.Matches("(ki|texture[1-4])$", after);
        Assert.NotEqual(before, after);
        Assert.StartsWith("camera MainCamera at (", shake);
        Assert.NotEqual(shake, Play.Line(said, "camera MainCamera"));
    }
}
