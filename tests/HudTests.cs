/*
 * Checks the HUD through Play's commands: special buttons by tier and choice, the skills panel and
 * its pages, spending points and gold on stats, filling and freeing skill slots across runs, the
 * menu, the minimap and the quest messages. Tests read the result in two places: the texture, text
 * and position lines printed by show, and the prefs file written as the player buys or saves. The
 * helpers below pick one texture name out of a printout and open the skills panel with given prefs
 * before any page taps.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests
{
    static playerMain Player { get { return Play.Find<playerMain>("Player"); } }

    /// <summary>
    /// The trailing space stops a name from matching a longer name that begins the same; the
    /// texture is the last word of that line.
    /// </summary>
    static string Texture(string said, string name) { return Play.Line(said, "texture " + name + " ").Split(' ').Last(); }

    static void OpenPanel(string prefs, params string[] taps)
    {
        // The prefs string is split on spaces into file lines; the panel opens by clicking the
        // player and then the arrow.
        Play.RunWith(Play.Prefs(prefs.Split(' ')), "tap Goo", "wait 1", "click Player", "tap skillsArrow");
        // Each extra tap gets a second's wait so the next tap is taken.
        foreach (string tap in taps) Play.Then(tap, "wait 1");
    }

    [Fact]
    public void SpecialButtonsAreGreyBelowTheirTierTheirOwnAboveAndSelectedWhenChosen()
    {
        // Focus 100 and three saved slot choices, the bow one among them.
        Play.RunWith(Play.Prefs("playerFocus=100", "doubleString=\"firstPos\"", "bowString=\"secondPos\"", "powerString=\"thirdPos\""), "tap Goo", "wait 1");
        // Before any swing the attack bar is empty, so the tier-two button shows grey.
        Assert.Equal("bowGrey", Texture(Play.Then("show"), "Attackk2"));
        Play.Then("place Player -20 1 27.5", "wait 0.1", "click chicken");
        // Seven swings put the attack bar between 25 and 50: tier two turns its own, tier three
        // stays grey.
        Play.Then(Enumerable.Repeat(new[] { "click chicken", "wait 0.5" }, 7).SelectMany(c => c).ToArray());
        string said = Play.Then("show");
        Assert.InRange(Player.statusAttack, 25, 50);
        Assert.Equal("Attackk2", Texture(said, "Attackk2"));
        Assert.Equal("bowAttackk2", Texture(said, "bowAttackk2"));
        Assert.Equal("bowGrey", Texture(said, "Attackk3"));
        // Tapping a special selects it; tapping the bow one moves the selection there.
        Assert.Equal("attackSelect", Texture(Play.Then("tap Attackk2", "show"), "Attackk2"));
        said = Play.Then("tap bowAttackk2", "show");
        Assert.Equal("bowSelect", Texture(said, "bowAttackk2"));
        Assert.Equal("Attackk2", Texture(said, "Attackk2"));
        // A second tap on the chosen special clears the choice.
        Assert.Equal("bowAttackk2", Texture(Play.Then("tap bowAttackk2", "show"), "bowAttackk2"));
    }

    [Fact]
    public void TheArrowOpensAndClosesTheSkillsPanel()
    {
        // Clicking the player shows the Statbook title; the arrow swaps it for the inventory view
        // with level and points.
        string said = Play.RunWith(Play.Prefs("playerSkillPoint=4", "PlayerLevel=3"), "tap Goo", "wait 1", "click Player", "show");
        Assert.Contains("text skillsTextt: Statbook", said);
        Assert.DoesNotContain("texture strengthI", said);
        said = Play.Then("tap skillsArrow", "show");
        Assert.Contains("text skillsTextt: Inventory", said);
        Assert.Contains("text levelD1: level 3", said);
        Assert.Contains("text skillsText: Available skill points : 4", said);
        Assert.Contains("texture strengthI", said);
        said = Play.Then("tap skillsArrow", "show");
        Assert.Contains("text skillsTextt: Statbook", said);
        Assert.DoesNotContain("texture strengthI", said);
    }

    [Fact]
    public void PagesTurnAndWrap()
    {
        OpenPanel("");
        // skillspage1 turns forward and skillspage2 back; 0.3 s between taps lets each one count.
        Assert.Contains("texture skillsGroup2 ", Play.Then("tap skillspage1", "show"));
        Assert.Contains("texture skillsGroup1 ", Play.Then("wait 0.3", "tap skillspage2", "show"));
        // Back from the first page wraps to the last, page 5, and forward from there returns to
        // the first.
        Assert.Contains("texture skillsGroup5 ", Play.Then("wait 0.3", "tap skillspage2", "show"));
        Assert.Equal(5, Play.Find<guiMain>("HUD").page);
        Assert.Contains("texture skillsGroup1 ", Play.Then("wait 0.3", "tap skillspage1", "show"));
    }

    [Theory]
    [InlineData("strengthI", 1, "playerStrength=10", "statusMaxHP=110")]
    [InlineData("stamI", 1, "playerStrength=7", "statusMaxDex=110")]
    [InlineData("wisdomI", 1, "playerWisdom=10", "statusMaxMana=110")]
    [InlineData("focusI", 2, "playerFocus=15", null)]
    [InlineData("regenI", 2, "Pregen=0.002", null)]
    [InlineData("resistI", 3, "playerResist=10", null)]
    [InlineData("luckI", 3, "playerLuck=8", null)]
    public void EachStatCostsItsPointsAndIsSaved(string button, int price, string stat, string maximum)
    {
        // Three points cover every price; the first four stats are on the first page, the rest one
        // page on, and "wait 0" is a step that does nothing.
        string file = Play.Prefs("playerSkillPoint=3");
        string page = button == "strengthI" || button == "stamI" || button == "wisdomI" || button == "focusI" ? "wait 0" : "tap skillspage1";
        Play.RunWith(file, "tap Goo", "wait 1", "click Player", "tap skillsArrow", page, "tap " + button, "wait 0.1");
        string saved = File.ReadAllText(file);
        // The price is taken off both the live points and the saved file, along with the stat and
        // any raised maximum.
        Assert.Equal(3 - price, Player.skillPoints);
        Assert.Contains("playerSkillPoint=" + (3 - price), saved);
        Assert.Contains(stat, saved);
        if (maximum != null) Assert.Contains(maximum, saved);
    }

    [Fact]
    public void WithoutPointsOrGoldAPurchaseSaysNotEnough()
    {
        // Two points are short of the resist price of 3, and a skill point bought for gold fails
        // with no gold.
        OpenPanel("playerSkillPoint=2");
        Assert.Contains("> Not enough!", Play.Then("tap skillspage1", "tap resistI"));
        Assert.Contains("> Not enough!", Play.Then("wait 1", "tap skillPointI"));
        Assert.Equal(2, Player.skillPoints);
    }

    [Fact]
    public void TenThousandGoldBuysASkillPoint()
    {
        // One skill point takes 10000 of the 25000 gold, and the rest is saved.
        string file = Play.Prefs("PlayerGold=25000");
        Play.RunWith(file, "tap Goo", "wait 1", "click Player", "tap skillsArrow", "tap skillspage1", "tap skillPointI", "show");
        Assert.Equal(1, Player.skillPoints);
        Assert.Equal(15000, Player.gold);
        Assert.Contains("PlayerGold=15000", File.ReadAllText(file));
    }

    [Fact]
    public void SkillsFillTheFirstFreeSlotAreRemovedByASecondTapAndComeBackAtTheNextStart()
    {
        string file = Play.Prefs("playerFocus=80", "playerSkillPoint=0");
        // Two page turns reach the skill buttons; focus 80 lets these skills in.
        Play.RunWith(file, "tap Goo", "wait 1", "click Player", "tap skillsArrow", "tap skillspage1", "wait 0.3", "tap skillspage1");
        Play.Then("tap flameSkillUse", "wait 0.3", "tap poisonSkillUse", "wait 0.3", "tap rapidBowUse", "wait 0.3");
        // Three skills fill the three slots in order; a fourth finds no space.
        Play.Near(.86f, .03f, 1, "bowAttackk2");
        Play.Near(.87f, .12f, 1, "bowAttackk3");
        Play.Near(.93f, .15f, 1, "bowAttackk4");
        Assert.Contains("> No Space!", Play.Then("tap iceBowUse"));
        // A second tap frees the flame slot and sends its button off screen to x -1.
        Play.Then("wait 0.3", "tap flameSkillUse", "wait 0.3");
        Play.Near(-1, .56f, 1, "bowAttackk2");
        // Ice takes the freed first slot and is saved as firstPos before the quit.
        Play.Then("tap iceBowUse", "wait 0.3", "quit");
        Assert.Contains("iceString=\"firstPos\"", File.ReadAllText(file));
        // A new run with the same file shows ice's button in the first slot, the rapid one kept,
        // flame's gone.
        Play.RunWith(file, "tap Goo", "wait 0.1");
        Play.Near(.86f, .03f, 1, "bowAttackk6");
        Play.Near(.87f, .12f, 1, "bowAttackk3");
        Play.Near(-1, .56f, 0, "bowAttackk2");
    }

    [Fact]
    public void ASkillAboveTheFocusSaysNotEnoughFocus()
    {
        // Focus 60 is below the ice skill, so its button is never placed.
        OpenPanel("playerFocus=60", "tap skillspage1", "tap skillspage1");
        Assert.Contains("> Not enough focus!", Play.Then("tap iceBowUse"));
        Play.Near(-1, .56f, 0, "bowAttackk6");
    }

    [Fact]
    public void MenuSavesAndLeavesGoComesBackAndExitEndsTheRun()
    {
        string file = Play.Prefs();
        // The saved position is checked once the menu has been opened.
        Play.RunWith(file, "tap Goo", "wait 1", "place Player -5 1 -20", "wait 0.5");
        Assert.Contains("level Menu", Play.Then("tap Menuu"));
        Assert.Contains("playerX=-5", File.ReadAllText(file));
        // Going back to the town puts the player at the saved spot; Exitt prints bye and marks the
        // host as quit.
        Assert.Contains("level town", Play.Then("tap Goo"));
        Play.Near(-5, 1, -20, "Player");
        Assert.Contains("bye", Play.Then("tap Menuu", "tap Exitt"));
        Assert.True(Host.Quit);
    }

    [Fact]
    public void TheMinimapOpensZoomsThroughItsFourSizesAndCloses()
    {
        // At start the minimap camera is off at size 25.
        Assert.EndsWith("size 25 off", Play.Line(Play.Run("tap Goo", "wait 1", "show"), "camera miniCam"));
        Play.Then("tap miniCamButton");
        // Select is lazy, so the four taps run one after another inside ToArray below, each once.
        var sizes = new[] { 1, 2, 3, 4 }.Select(i => Play.Line(Play.Then("tap miniCamBG2", "wait 0.5", "show"), "camera miniCam").Split(" size ")[1]);
        // Sizes step by 10 and wrap from 55 to 25.
        Assert.Equal(new[] { "35 on", "45 on", "55 on", "25 on" }, sizes.ToArray());
        string closed = Play.Then("tap miniCamButton", "show");
        Assert.DoesNotContain("texture miniCamBG2", closed);
        Assert.EndsWith("size 25 off", Play.Line(closed, "camera miniCam"));
    }

    [Fact]
    public void QuestMessagesComeInOrderOnClicksAndAreSaved()
    {
        string file = Play.Prefs();
        Play.RunWith(file, "tap Goo", "wait 1.5");
        // The second message does nothing until the first has been clicked.
        Assert.DoesNotContain(">", Play.Then("click thesecondMessage", "wait 0.5"));
        // The road and player clicks come first; after the message click the player's text block,
        // textAble4, is gone.
        Assert.Contains("> help me", Play.Then("click road", "click Player", "click thefirstMessage", "wait 0.5"));
        Assert.DoesNotContain("textAble4", Play.Then("show"));
        Assert.Contains("> im trapped", Play.Then("click thefirstMessage", "wait 0.5"));
        Assert.Contains("> ill help him", Play.Then("click thesecondMessage", "wait 0.5"));
        string saved = File.ReadAllText(file);
        // The first message was clicked twice and the second once, and both counts are saved.
        Assert.Contains("theFirst=2", saved);
        Assert.Contains("thesecond=1", saved);
    }
}
