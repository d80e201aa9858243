/*
 * Checks npc behaviour through Play's commands: chasing and returning home, the npc health bar,
 * damage labels and resist rolls, the ghoul surfacing, stun and confusion timers, death rewards,
 * each tier's drop table and the spawner. Most tests place the player at a set distance from an
 * npc's home and then set npc fields directly, such as statusHP, resist, cantWalk or confused, to
 * reach a case without playing up to it. Outcomes are read from printed lines, scene objects and
 * the prefs file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Looked up again on each access so it follows the player of the current run.
    /// </summary>
    static playerMain Player { get { return Play.Find<playerMain>("Player"); } }

    [Fact]
    public void AnNpcFacesChasesAndAttacksTheNearPlayerThenWalksHome()
    {
        // Nine units from the goblin's home at (0, 1, 30); within 4 s it closes in and hits.
        Play.Run("tap Goo", "wait 1", "place Player 0 1 21", "wait 4");
        Assert.True(Play.At("goblin").z < 25);
        Assert.True(Player.statusHP < 100);
        Play.Then("place Player 0 1 -20", "wait 4");
        // After the player moves 50 units off, the goblin is back within 3 units of home.
        Assert.InRange(Vector3.Distance(Play.At("goblin"), new Vector3(0, 1, 30)), 0, 3);
    }

    [Theory]
    [InlineData(0.6f, "green")]
    [InlineData(0.4f, "yellow")]
    [InlineData(0.2f, "red")]
    public void TheHealthBarOfANearNpcIsGreenThenYellowBelowHalfAndRedBelowAQuarter(float share, string colour)
    {
        // Fifteen units from the goblin is near enough for its health bar to show.
        Play.Run("tap Goo", "wait 1", "place Player 0 1 15", "wait 0.1");
        var goblin = Play.Find<enemyMain>("goblin");
        goblin.statusHP = goblin.statusMaxHP * share;
        // The npc bar is the printed line beginning "bar at 4", apart from the player's bars at x
        // 21 and 640.
        Assert.EndsWith(colour, Play.Line(Play.Then("wait 0.1", "show"), "bar at 4"));
    }

    [Fact]
    public void AHitShowsTheDamageLabelUnlessTheResistRollWins()
    {
        Play.Run("tap Goo", "wait 1", "place Player 0 1 27.5", "wait 0.1", "click goblin");
        var goblin = Play.Find<enemyMain>("goblin");
        // Resist 0 keeps the roll from winning, so the hit shows a red label with the damage.
        goblin.resist = 0;
        Assert.Matches("label at [0-9]+,[0-9]+: \"-[0-9]+\" size 20 red", Play.Then("click goblin", "wait 0.1", "show"));
        // Resist 1000 makes the roll win; the wait lets the next swing come, and health stays the
        // same to one decimal.
        goblin.resist = 1000;
        float health = goblin.statusHP;
        Assert.Contains("> goblin resisted the attack!", Play.Then("wait 0.5", "click goblin", "wait 0.1"));
        Assert.Equal(health, goblin.statusHP, 1);
    }

    [Fact]
    public void TheGhoulSurfacesAndTheChickenNeverAttacks()
    {
        // The ghoul is not in the scene until the player comes within 15 units of its spot at (20,
        // 1, 30).
        Assert.DoesNotContain("object ghoul", Play.Run("tap Goo", "wait 1", "show"));
        Assert.Contains("object ghoul at (20.00, 1.00, 30.00) surface", Play.Then("place Player 20 1 15", "wait 0.5", "show"));
        // Five seconds beside the chicken cost no health, and the chicken is still at its home.
        Play.Then("place Player -20 1 27", "wait 5");
        Assert.Equal(100, Player.statusHP);
        Play.Near(-20, 1, 30, "chicken");
    }

    [Fact]
    public void AStunnedCyclopsPlaysItsStunHitUntilTheStunEnds()
    {
        Play.Run("tap Goo", "wait 1");
        var cyclops = Play.Find<enemyMain>("cyclops");
        // The stun is set directly and the hit then plays the stun animation.
        cyclops.cantWalk = 1;
        cyclops.resist = 0;
        cyclops.gethit(1);
        Assert.Contains("stunned_hit", Play.Line(Play.Then("wait 0.1", "show"), "object cyclops"));
        // The stun holds at 14.9 s after the hit and is over by 15.1 s.
        Play.Then("wait 14.8");
        Assert.Equal(1, cyclops.cantWalk);
        Play.Then("wait 0.2");
        Assert.Equal(0, cyclops.cantWalk);
    }

    [Fact]
    public void AConfusedNpcHoldsItsAttacksForTenSeconds()
    {
        // The player stands by the orc; for 9.9 s of confusion it lands no hit, and within the
        // next second it does.
        Play.Run("tap Goo", "wait 1", "place Player 10 1 38");
        Play.Find<enemyMain>("orc").confused = 1;
        Play.Then("wait 9.9");
        Assert.Equal(100, Player.statusHP);
        Play.Then("wait 1");
        Assert.True(Player.statusHP < 100);
    }

    [Fact]
    public void ADeadNpcCountsGivesExpDropsGoldAndIsGoneTwoSecondsLater()
    {
        // An empty prefs file, so the saved kill count can be read back.
        string file = Play.Prefs();
        Play.RunWith(file, "tap Goo", "wait 1", "place Player -20 1 27.5", "wait 0.1", "click chicken");
        // 1.5 health lets a single swing kill.
        Play.Find<enemyMain>("chicken").statusHP = 1.5f;
        float exp = Player.expCur;
        Play.Then("click chicken", "wait 0.1");
        Assert.Equal(1, Player.killcount);
        // The kill gives 5 to 25 exp and drops gold of 5 to 64.
        Assert.InRange(Player.expCur - exp, 5, 25);
        var gold = Play.Find<goldAmount>("GoldPrefab(Clone)");
        Assert.InRange(gold.amountofGold, 5, 64);
        // The body stays for 2 s, then is removed and the selection with it.
        Assert.NotNull(GameObject.Find("chicken"));
        Play.Then("wait 2");
        Assert.Null(GameObject.Find("chicken"));
        Assert.Null(Player.selectedTarget);
        Assert.Contains("killCount=1", File.ReadAllText(file));
        Vector3 at = gold.transform.position;
        // Standing on the gold at height 1.5 picks it up and prints its exact amount.
        string said = Play.Then("place Player " + at.x + " 1.5 " + at.z, "wait 0.2");
        Assert.Contains("> +" + gold.amountofGold + " Gold", said);
    }

    /// <summary>
    /// Each row gives a boss tier, the items its table may drop, and the range its gold must fall
    /// in.
    /// </summary>
    [Theory]
    [InlineData(0f, "mace hammer axe WoodenShield MagicShield FireShield", 5, 64)]
    [InlineData(1f, "sword IronShield CrystalShield SkeletonShield WitchShield", 65, 219)]
    [InlineData(2f, "hellbreaker DragonShield ashura goldeneagle celestial", 220, 8199)]
    public void EachTierDropsGoldInItsRangeAndNowAndThenAnItemOfItsTable(float tier, string table, int least, int most)
    {
        Play.Run("tap Goo", "wait 0.1");
        var npc = Play.Find<enemyMain>("goblin");
        npc.boss = tier;
        // A hundred drops are started directly on one npc, without killing it.
        for (int i = 0; i < 100; i++) npc.StartCoroutine(npc.dropItem());
        Play.Then("wait 0.1");
        var drops = Host.SceneObjects.Where(g => g.name.EndsWith("(Clone)")).Select(g => g.name.Replace("(Clone)", "")).ToList();
        // Checks every gold amount except the pile already in the scene, which holds a fixed 100.
        Assert.All(Host.SceneObjects.Select(g => g.GetComponent<goldAmount>()).Where(a => a != null && a.name != "goldPile"), a => Assert.InRange(a.amountofGold, least, most));
        var items = drops.Where(n => n != "GoldPrefab").ToList();
        // Between 10 and 40 of the 100 drops are items, at least one from the row's table, and no
        // shield from another table.
        Assert.InRange(items.Count, 10, 40);
        Assert.Contains(items, n => table.Split(' ').Contains(n));
        Assert.DoesNotContain(items, n => n.Contains("Shield") && !table.Contains(n));
    }

    [Fact]
    public void TheSpawnerFillsUpToItsCapOnlyWhileThePlayerIsNear()
    {
        // Thirteen seconds at the spawn point spawn nothing: the player is too far off.
        Play.Run("tap Goo", "wait 13");
        Assert.Null(GameObject.Find("monster(Clone)"));
        // Forty seconds near z -50 let the count stop at eight objects tagged npc, one spawned at
        // z near -65.
        Play.Then("place Player 0 1 -50", "wait 40");
        Assert.Equal(8, GameObject.FindGameObjectsWithTag("npc").Length);
        Assert.InRange(Play.At("monster(Clone)").z, -66, -64);
    }
}
