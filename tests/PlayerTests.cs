/*
 * Checks the player through Play's commands: levelling, regen, the HUD bars, jumping, fall and
 * trap damage, death and revival, gold pickup and the teleports. Most tests seed the prefs file
 * with values such as exp, health, dex, gold or the dead flag, play a few seconds near a scene
 * object, then match the printout and the saved file. Health, mana and dex start at 100 unless the
 * prefs say otherwise.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Looked up again on each access so it follows the player of the current run.
    /// </summary>
    static playerMain Player { get { return Play.Find<playerMain>("Player"); } }

    [Fact]
    public void ExpOverTheGoalLevelsUpRestoresAndSaves()
    {
        // Exp 200 passes the first goal; health at 40 shows the level-up restoring it.
        string file = Play.Prefs("expCur=200", "statusHPCur=40");
        string said = Play.RunWith(file, "tap Goo", "wait 0.5", "click Player", "show");
        Assert.Contains("> You are now level 2!!  +3 skill points!!", said);
        // Level 2 keeps 15 exp toward a new goal of 255 and restores health to 100; points and
        // goal are saved.
        Assert.Contains("text textAble4: Level 2 / Exp 15 / 255 / Health 100 / 100", said);
        string saved = File.ReadAllText(file);
        Assert.Contains("playerSkillPoint=3", saved);
        Assert.Contains("exptoGo=255", saved);
    }

    [Fact]
    public void HealthDexAndManaRegenerateEachFrameUpToTheirMaximum()
    {
        // Dex starts at 99.9 to show it stops at its cap of 100.
        Play.RunWith(Play.Prefs("statusHPCur=50", "statusDexCur=99.9", "statusManaCur=50", "Pregen=0.01"), "tap Goo", "wait 0.5");
        float hp = Player.statusHP, mana = Player.statusMana;
        Play.Then("wait 1");
        // In one second health and mana rise by 30 times 0.06, 1.8 points, to three decimals.
        Assert.Equal(hp + 30 * 0.06f, Player.statusHP, 3);
        Assert.Equal(mana + 30 * 0.06f, Player.statusMana, 3);
        Assert.Equal(100, Player.statusDex);
    }

    [Fact]
    public void TheHudDrawsTheFiveBarsWithTheirColours()
    {
        string said = Play.Run("tap Goo", "wait 0.5", "show");
        // Five bars at fixed spots; the one at 21,64 is health, followed by dex in yellow and mana
        // in blue.
        Assert.Contains("vertical bar at 946,320: 0 of 5..0 green", said);
        Assert.Contains("bar at 640,627: 0 (size 15) of 0..150 green", said);
        Assert.Contains("bar at 21,64: 0 (size 100) of 0..100 green", said);
        Assert.Contains("bar at 21,81: 0 (size 100) of 0..100 yellow", said);
        Assert.Contains("bar at 21,100: 0 (size 100) of 0..100 blue", said);
    }

    [Theory]
    [InlineData("statusHPCur=40", "yellow")]
    [InlineData("statusHPCur=20", "red")]
    public void TheHealthBarTurnsYellowBelowHalfAndRedBelowAThird(string health, string colour)
    {
        // Forty health turns the health bar yellow and 20 turns it red.
        string said = Play.RunWith(Play.Prefs(health), "tap Goo", "wait 0.2", "show");
        Assert.EndsWith(colour, Play.Line(said, "bar at 21,64"));
    }

    [Fact]
    public void JumpCostsDexLiftsThePlayerAndLands()
    {
        // Half a second after the jump the player is above y 2 and dex has been spent.
        Play.Run("tap Goo", "wait 1", "tap jumpB", "wait 0.5");
        Assert.True(Play.At("Player").y > 2);
        Assert.True(Player.statusDex < 100);
        string said = Play.Then("wait 1.8", "show");
        // By 2.3 s the player is back at (0, 1, 0) with the landing state.
        Assert.Contains("object Player at (0.00, 1.00, 0.00) land", said);
    }

    [Fact]
    public void JumpWithTooLittleDexSaysSo()
    {
        // Dex 0.5 is too little; the player stays at y 1.
        Assert.Contains("> Not enough dex!", Play.RunWith(Play.Prefs("statusDexCur=0.5"), "tap Goo", "wait 0.7", "tap jumpB"));
        Assert.Equal(1, Play.At("Player").y, 1);
    }

    [Fact]
    public void OnlyAFastLandingOnTheTerrainHurts()
    {
        // A drop from y 8 costs nothing; one from y 30 prints fall damage and costs health.
        Assert.DoesNotContain("fall damage", Play.Run("tap Goo", "wait 0.5", "place Player 0 8 0", "wait 2"));
        string said = Play.Then("place Player 0 30 0", "wait 3");
        Assert.Matches("> -[0-9]+ fall damage", said);
        Assert.True(Player.statusHP < 100);
    }

    [Fact]
    public void TrapHitsUntilDeathDropGoldAndLeaveACorpseAndTheDeathIsSaved()
    {
        string file = Play.Prefs("statusHPCur=20", "PlayerGold=1000");
        // The trap at (-3, 1.1, 3) hits 20 health until death within 0.2 s.
        string said = Play.RunWith(file, "tap Goo", "wait 0.5", "place Player -3 1.1 3", "wait 0.2", "show");
        Assert.Matches("> -[0-9]+ trap damage", said);
        Assert.Contains("> You have died.", said);
        Assert.Contains("texture bloodEffect", said);
        Assert.Matches("label at [0-9]+,[0-9]+: \"-[0-9]+\" size 25 red", said);
        Assert.Contains("texture diedButtonAd at 460,460", said);
        // Of 1000 gold the player keeps 850 and drops the other 150.
        Assert.Contains("text goldd: 850 Gold", said);
        Assert.Equal(150, Play.Find<goldAmount>("GoldPrefab(Clone)").amountofGold);
        // A second on, the corpse lies in the scene and the player is a ghost, with the death
        // saved.
        said = Play.Then("wait 1", "show");
        Assert.Contains("object Corpse(Clone)", said);
        Assert.Contains("texture deadGrey", said);
        Assert.EndsWith("ghost", Play.Line(said, "object Player"));
        Assert.Contains("dead=1", File.ReadAllText(file));
    }

    [Theory]
    [InlineData("tap diedButtonAd")]
    [InlineData("place Player -3 1.1 -3")]
    public void TheDiedButtonOrTheResObjectRevivesWithAThirdOfEachMaximum(string revive)
    {
        // Dead with a mana maximum of 150, so a third is 50 mana against 33.3 health.
        string file = Play.Prefs("dead=1", "statusMaxMana=150");
        Play.RunWith(file, "tap Goo", "wait 0.5", revive, "wait 0.1");
        Assert.Equal(0, Player.died);
        Assert.InRange(Player.statusHP, 33.3f, 34);
        Assert.InRange(Player.statusMana, 50, 51);
        Assert.EndsWith("normal", Play.Line(Play.Then("show"), "object Player"));
        Assert.Contains("dead=0", File.ReadAllText(file));
        // After reviving, the menu button works again.
        Assert.Contains("level Menu", Play.Then("wait 0.2", "tap Menuu"));
    }

    [Fact]
    public void ADeadPlayerNeitherPicksUpGoldNorTakesTrapDamage()
    {
        // Dead, the player stands on the gold pile and then the trap without either acting.
        string said = Play.RunWith(Play.Prefs("dead=1"), "tap Goo", "wait 0.5", "place Player 3 1.5 3", "wait 0.2", "place Player -3 1.1 3", "wait 0.2");
        Assert.DoesNotContain("Gold", said);
        Assert.DoesNotContain("trap damage", said);
    }

    [Fact]
    public void AResistRollCancelsAHit()
    {
        // The trap prints its damage, yet resist 1000 wins the roll and health stays 100.
        string said = Play.RunWith(Play.Prefs("playerResist=1000"), "tap Goo", "wait 0.5", "place Player -3 1.1 3", "wait 0.5");
        Assert.Matches("> -[0-9]+ trap damage", said);
        Assert.Equal(100, Player.statusHP);
    }

    [Fact]
    public void GoldIsPickedUpAndSaved()
    {
        string file = Play.Prefs();
        // The pile at (3, 1.5, 3) holds 100; it is picked up, removed from the scene and the total
        // saved.
        string said = Play.RunWith(file, "tap Goo", "wait 0.5", "place Player 3 1.5 3", "wait 0.2", "show");
        Assert.Contains("> +100 Gold", said);
        Assert.Contains("text goldd: 100 Gold", said);
        Assert.DoesNotContain("goldPile", said);
        Assert.Contains("PlayerGold=100", File.ReadAllText(file));
    }

    [Fact]
    public void RespawnKnightteleAndDungeonMoveThePlayer()
    {
        // The object at (3, 1.1, -3) sends the player to the saved town position (-14, 7, -37).
        Play.RunWith(Play.Prefs("playerWorldz=\"town\"", "playerX=-14", "playerY=7", "playerZ=-37"), "tap Goo", "wait 0.5", "place Player 3 1.1 -3", "wait 0.1");
        Play.Near(-14, 7, -37, "Player");
        // At (-8, 1.1, -8) the player stays put for 0.5 s, then is moved away by 1.1 s.
        Play.Then("place Player -8 1.1 -8", "wait 0.5");
        Play.Near(-8, 1.1f, -8, "Player");
        Play.Then("wait 0.6");
        Play.Near(-864.5f, -80.2f, -346.4f, "Player");
        // The object at (8, 1.1, -8) loads the dungeon level.
        Assert.Contains("level dungeon", Play.Then("place Player 8 1.1 -8", "wait 0.2"));
    }
}
