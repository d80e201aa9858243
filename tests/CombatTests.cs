/*
 * Drives the game through Play's typed commands and checks combat: target selection, melee swings
 * against dex and the attack bar, arrows and each arrow prefab's effect, the three spells with
 * their mana and cooldowns, healing, specials and luck. Each test starts a fresh run with Play.Run
 * or Play.RunWith, which restart at the Menu with seed 7. It then chains Play.Then calls, matches
 * their printed output and reads state back from the Player and the enemyMain components found by
 * name. Prefs files seed values such as dex, focus or mana, so a case is reached without playing
 * up to it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// Looks the component up again on each access, so every read sees the player of the run
    /// started last rather than one from an earlier test.
    /// </summary>
    static playerMain Player { get { return Play.Find<playerMain>("Player"); } }

    /// <summary>
    /// Flattens the group repeated the given number of times into one Then call, so Repeat(2, "a",
    /// "b") runs a, b, a, b and the error check runs once at the end.
    /// </summary>
    static string Repeat(int times, params string[] commands) { return Play.Then(Enumerable.Repeat(commands, times).SelectMany(c => c).ToArray()); }

    [Fact]
    public void AClickSelectsAnNpcTheRoadDropsItAndSoDoesDistance()
    {
        // The goblin is clicked from the spawn point without moving; show prints its text block,
        // whose health must fall in 140 to 169.
        string said = Play.Run("tap Goo", "wait 1", "click goblin", "show");
        Assert.Matches("text textAble: goblin /  / Health 1[4-6][0-9] / Strength [0-9]+ / Resist [0-9]+ / Max Attack [0-9]+", said);
        // The selection marker sits over the goblin, whose home EnemyTests places at (0, 1, 30).
        Play.Near(0, 1.2f, 30, "selection");
        Assert.DoesNotContain("textAble", Play.Then("click road", "show"));
        // Clicking the road parks the marker at (0, -50, 0) rather than removing it.
        Play.Near(0, -50, 0, "selection");
        // Moving the player to z -70 puts 100 units between player and goblin, and within 0.1 s
        // the selection is dropped.
        Play.Then("click goblin", "place Player 0 1 -70", "wait 0.1");
        Assert.Null(Player.selectedTarget);
    }

    [Fact]
    public void MeleeNearTheTargetSwingsForDexAndTheAttackBar()
    {
        // The player stands 2.5 units short of the chicken at (-20, 1, 30); this first click only
        // selects it.
        Play.Run("tap Goo", "wait 1", "place Player -20 1 27.5", "wait 0.1", "click chicken");
        float health = Play.Find<enemyMain>("chicken").statusHP;
        // A second click on the selected target is what swings.
        Play.Then("click chicken", "wait 0.1");
        Assert.True(Play.Find<enemyMain>("chicken").statusHP < health);
        // The swing spends dex, which regenerates a little during the wait, and leaves the attack
        // bar just under 5.
        Assert.InRange(Player.statusDex, 92, 98.2f);
        Assert.InRange(Player.statusAttack, 4.9f, 5);
    }

    [Fact]
    public void AClickOnAnotherNpcSelectsItWithoutAttacking()
    {
        // With the chicken selected, a click on the goblin moves the selection; full dex and an
        // attack bar at 0 show no swing happened.
        Play.Run("tap Goo", "wait 1", "place Player -20 1 27.5", "wait 0.1", "click chicken", "click goblin", "wait 0.1");
        Assert.Equal("goblin", Player.selectedTarget.name);
        Assert.Equal(100, Player.statusDex);
        Assert.Equal(0, Player.statusAttack);
    }

    [Fact]
    public void MeleeWithTooLittleDexSaysSo()
    {
        // The prefs start dex at 0.1, so the second click, the swing, is refused.
        string said = Play.RunWith(Play.Prefs("statusDexCur=0.1"), "tap Goo", "place Player -20 1 27.5", "wait 0.1", "click chicken", "click chicken");
        Assert.Contains("> Not enough dex!", said);
    }

    [Fact]
    public void AMeleeSpecialChosenOnTheHudFiresOnTheNextSwing()
    {
        // Focus 100 opens the specials, and the skill saved under vampireString starts in the
        // first slot.
        Play.RunWith(Play.Prefs("playerFocus=100", "vampireString=\"firstPos\""), "tap Goo", "wait 1", "place Player -20 1 27.5", "wait 0.1", "click chicken");
        // Eighteen swings half a second apart fill the attack bar far enough for the special at
        // Attackk8.
        Repeat(18, "click chicken", "wait 0.5");
        Assert.Contains("texture Attackk8 at 806,-1: attack6Select", Play.Then("tap Attackk8", "show"));
        Assert.Matches("> \\+ [0-9.]+ health", Play.Then("click chicken", "wait 0.1"));
        Assert.Equal(0, Player.meleeAttack8);
    }

    [Fact]
    public void TheBowFiresAnArrowThatHitsTheTarget()
    {
        // Touching attackType at the spawn point turns on the bow, as the arrow spawned below
        // shows; the player then stands 15 units south of the chicken.
        Play.Run("tap Goo", "wait 1", "place attackType 0 1 0", "place Player -20 1 15", "wait 0.1", "click chicken");
        float health = Play.Find<enemyMain>("chicken").statusHP;
        // The arrow appears 0.8 units ahead of the player and 0.2 above, and is gone once it has
        // hit.
        Assert.Contains("object arrowZ(Clone) at (-20.00, 1.20, 15.80)", Play.Then("click chicken", "show"));
        Play.Then("wait 1");
        Assert.True(Play.Find<enemyMain>("chicken").statusHP < health);
        Assert.Null(GameObject.Find("arrowZ(Clone)"));
    }

    // Fires the arrow prefab that playerMain holds in that field, as useArrow does, from 3 units before the target.
    static void Fire(string arrow, Vector3 from, Vector3 towards)
    {
        // Reflection lets the data rows name the prefab field; the cast fails unless that field
        // holds a Rigidbody.
        var prefab = (Rigidbody)typeof(playerMain).GetField(arrow).GetValue(Player);
        // The shot is turned to face along towards, so the force below drives it that way.
        var shot = (Rigidbody)Object.Instantiate(prefab, from, Quaternion.LookRotation(towards));
        // A fixed base damage of 10 makes the expected losses in the data rows comparable.
        shot.GetComponent<arrowMain>().damageAmount = 10;
        shot.AddForce(shot.transform.forward * 1000);
    }

    /// <summary>
    /// Each row names a prefab, the health the chicken should lose within 2.5 s, and the particle
    /// that should end up parented to the chicken, or null for none; totals above the base 10 come
    /// from the prefab itself.
    /// </summary>
    [Theory]
    [InlineData("arrowZ", 10, null)]
    [InlineData("arrowZ2", 10, "break")]
    [InlineData("arrowZ3", 55, "poisonAttack")]
    [InlineData("arrowZ4", 10, null)]
    [InlineData("arrowZ5", 50, "break")]
    [InlineData("arrowZ6", 10, null)]
    [InlineData("fireBall", 10, null)]
    [InlineData("lifeDrain", 10, null)]
    public void EachArrowTypeActsOnAnNpc(string arrow, float damage, string particle)
    {
        Play.Run("tap Goo", "wait 0.1");
        var chicken = Play.Find<enemyMain>("chicken");
        float health = chicken.statusHP;
        // Fired from 3 units before the chicken, heading +z straight at it.
        Fire(arrow, new Vector3(-20, 1.2f, 27), new Vector3(0, 0, 1));
        string said = Play.Then("wait 2.5");
        // Allows a tenth of a point of slack below the expected loss.
        Assert.InRange(health - chicken.statusHP, damage - 0.1f, damage);
        // With no particle the search is for "(Clone)" alone; when that finds nothing the ?.
        // yields null, the comparison is false and so matches particle != null.
        Assert.Equal(particle != null, GameObject.Find(particle + "(Clone)")?.transform.parent == chicken.transform);
        // Only arrowZ4 leaves the chicken unable to walk, and only lifeDrain prints a health gain
        // of 5 from it.
        Assert.Equal(arrow == "arrowZ4" ? 1 : 0, chicken.cantWalk);
        Assert.Equal(arrow == "lifeDrain", said.Contains("> + 5 health from chicken"));
        Assert.Null(GameObject.Find(arrow + "(Clone)"));
    }

    [Theory]
    [InlineData("arrowZ", false)]
    [InlineData("arrowZ3", false)]
    [InlineData("arrowZ2", true)]
    [InlineData("fireBall", true)]
    public void OnTheGroundOnlyTypesZeroAndTwoBreakWithoutAParticle(string arrow, bool breaks)
    {
        Play.Run("tap Goo", "wait 0.1");
        // Fired at (50, 1, 50) angled down into the ground, away from every npc, so only the
        // ground-hit path runs.
        Fire(arrow, new Vector3(50, 1, 50), new Vector3(0, -1, 1));
        Play.Then("wait 0.2");
        // Checked at 0.2 s, before the break particle is gone; by 1.2 s the arrow itself is
        // destroyed.
        Assert.Equal(breaks, GameObject.Find("break(Clone)") != null);
        Play.Then("wait 1");
        Assert.Null(GameObject.Find(arrow + "(Clone)"));
    }

    [Fact]
    public void LightningHitsAroundTheTargetAfterItsCastThenCoolsDown()
    {
        // The goblin is selected from the spawn point, 30 units away, out of melee reach.
        Play.Run("tap Goo", "wait 1", "click goblin");
        var goblin = Play.Find<enemyMain>("goblin");
        float health = goblin.statusHP;
        // The spell starts at once, yet 4 s later the goblin is untouched: the strike lands
        // between 4 and 4.6 s.
        Assert.Contains("> Select a target.", Play.Then("tap lightningg", "wait 4"));
        Assert.Equal(health, goblin.statusHP);
        string said = Play.Then("wait 0.6", "show");
        // The strike takes 0.9 to 6 health and leaves mana between 75 and 77.
        Assert.InRange(health - goblin.statusHP, 0.9f, 6);
        Assert.InRange(Player.statusMana, 75, 77);
        // The cooldown icon shows after the strike and is gone 15.2 s later.
        Assert.Contains("texture noLightning", said);
        Assert.DoesNotContain("texture noLightning", Play.Then("wait 15.2", "show"));
    }

    [Fact]
    public void FireballAndLifeDrainFireTheirProjectileAtTheTarget()
    {
        // Each spell lands within 4.6 s of the tap; the fireball's cooldown icon shows at once
        // after it.
        Play.Run("tap Goo", "wait 1", "click goblin", "tap fireBallAttack", "wait 4.6");
        Assert.Contains("texture NOfireBallAttack", Play.Then("show"));
        Assert.NotNull(GameObject.Find("fireBall(Clone)"));
        Play.Then("tap lifeDrainAttack", "wait 4.6");
        Assert.NotNull(GameObject.Find("lifeDrain(Clone)"));
        // Both spells together take mana from 100 down to between 30 and 40.
        Assert.InRange(Player.statusMana, 30, 40);
    }

    [Fact]
    public void SpellsRefuseWithoutManaWithoutATargetAndOnThePlayer()
    {
        // Ten mana is too little for lightning, and the refusal is printed at the tap itself.
        Assert.Contains("> Not enough mana!", Play.RunWith(Play.Prefs("statusManaCur=10"), "tap Goo", "tap lightningg"));
        // Without a selection the refusal comes only once the cast time has run.
        Assert.Contains("> No one selected.", Play.Run("tap Goo", "wait 1", "tap lifeDrainAttack", "wait 4.6"));
        // Selecting the player makes a spell refuse.
        Assert.Contains("> I probably shouldnt do that.", Play.Then("click Player", "tap fireBallAttack", "wait 4.6"));
    }

    [Fact]
    public void ARefusedSpellComesBackAfterItsCooldown()
    {
        // A spell refused against the player still starts its cooldown.
        Assert.Contains("> I probably shouldnt do that.", Play.Run("tap Goo", "wait 1", "click Player", "tap lightningg", "wait 4.6"));
        // After 15.2 s the cooldown is over; clicking the road first clears the player's selection
        // before the goblin is taken.
        Play.Then("wait 15.2", "click road", "click goblin");
        float health = Play.Find<enemyMain>("goblin").statusHP;
        Play.Then("tap lightningg", "wait 4.6");
        Assert.True(Play.Find<enemyMain>("goblin").statusHP < health);
    }

    [Fact]
    public void HealingCastsForManaThenLocksOut()
    {
        // Health starts at 50, so the heal has room; 2.1 s covers its cast.
        string said = Play.RunWith(Play.Prefs("statusHPCur=50"), "tap Goo", "wait 1", "tap heall", "wait 2.1", "show");
        // The heal adds between 3 and 16 health and leaves mana between 85 and 87.
        Assert.Matches("> \\+([3-9]|1[0-6]) health", said);
        Assert.Contains("texture noHealing", said);
        Assert.InRange(Player.statusMana, 85, 87);
        // During the lockout a second tap prints no health gain; 14 s later the lock icon is gone.
        Assert.DoesNotContain("health", Play.Then("tap heall", "wait 2.1"));
        Assert.DoesNotContain("texture noHealing", Play.Then("wait 14", "show"));
    }

    [Fact]
    public void TheRaisedHealingStoneGivesFiftyOnce()
    {
        Play.RunWith(Play.Prefs("statusHPCur=20"), "tap Goo", "wait 1");
        // Placing the stone near the player at 20 health gives 50 at once.
        Assert.Contains("> +50 health", Play.Then("place healingStone 5 1 5", "wait 0.1"));
        // Once used, the stone sits at y 0, and health stays 70 to 73 with regen.
        Play.Near(5, 0, 5, "healingStone");
        Assert.InRange(Player.statusHP, 70, 73);
    }

    [Theory]
    [InlineData("meleeAttack2")]
    [InlineData("meleeAttack5")]
    [InlineData("meleeAttack6")]
    [InlineData("meleeAttack7")]
    public void MeleeSpecialsStrikeTwiceBleedStunOrConfuse(string special)
    {
        // The player stands 1.4 units from the chicken, with focus 100 for the specials.
        Play.RunWith(Play.Prefs("playerFocus=100"), "tap Goo", "wait 1", "place Player -20 1 28.6", "wait 0.1", "click chicken");
        var chicken = Play.Find<enemyMain>("chicken");
        float health = chicken.statusHP;
        // Resist 0 keeps a resist roll from cancelling the hit, and a full attack bar lets the
        // special fire.
        chicken.resist = 0;
        Player.statusAttack = 100;
        // Arms the special by name; each field is read and written as a float.
        typeof(playerMain).GetField(special).SetValue(Player, 1f);
        // The swing plus 2.2 s covers the steps of a bleed as well as the immediate hits.
        Play.Then("click chicken", "wait 2.2");
        Assert.Equal(0f, (float)typeof(playerMain).GetField(special).GetValue(Player));
        // A double strike takes 2.4 to 20 health, a bleed 27.5 to 45; the other two rows set
        // cantWalk or confused instead.
        if (special == "meleeAttack2") Assert.InRange(health - chicken.statusHP, 2.4f, 20);
        if (special == "meleeAttack5") Assert.InRange(health - chicken.statusHP, 27.5f, 45);
        Assert.Equal(special == "meleeAttack6" ? 1 : 0, chicken.cantWalk);
        Assert.Equal(special == "meleeAttack7" ? 1 : 0, chicken.confused);
    }

    [Theory]
    [InlineData("meleeAttack5")]
    [InlineData("arrowZ3")]
    public void ABleedOrPoisonThatKillsWithItsFirstStepCountsOneDeath(string attack)
    {
        Play.RunWith(Play.Prefs("playerFocus=100"), "tap Goo", "wait 1", "place Player -20 1 28.6", "wait 0.1", "click chicken");
        var chicken = Play.Find<enemyMain>("chicken");
        chicken.resist = 0;
        // Two health means the first bleed or poison step kills, so later steps hit a dead
        // chicken.
        chicken.statusHP = 2;
        // The arrow starts 0.9 units before the chicken so it hits at once.
        if (attack == "arrowZ3") Fire(attack, new Vector3(-20, 1.2f, 29.1f), new Vector3(0, 0, 1));
        else
        {
            Player.statusAttack = 100;
            Player.meleeAttack5 = 1;
            Play.Then("click chicken");
        }
        Play.Then("wait 2.5");
        // Exactly one kill and one gold drop, however many steps run after the death.
        Assert.Equal(1, Player.killcount);
        Assert.Single(Host.SceneObjects, g => g.name == "GoldPrefab(Clone)");
    }

    [Fact]
    public void RapidFiresFourArrows()
    {
        // Bow turned on, the player 30 units from the chicken.
        Play.Run("tap Goo", "wait 1", "place attackType 0 1 0", "place Player -20 1 0", "wait 0.1", "click chicken");
        // Attack and focus at 60 with bowAttack4 armed make the next shot the four-arrow special.
        Player.statusAttack = 60;
        Player.focus = 60;
        Player.bowAttack4 = 1;
        Play.Then("click chicken", "wait 1");
        Assert.Equal(4, Host.SceneObjects.Count(g => g.name == "arrowZ(Clone)"));
    }

    [Fact]
    public void LuckRaisesTheSkillThatAnActionUses()
    {
        // Luck 1000 makes the skill roll succeed on the swing.
        string file = Play.Prefs("playerLuck=1000");
        string said = Play.RunWith(file, "tap Goo", "wait 1", "place Player -20 1 27.5", "wait 0.1", "click chicken", "click chicken");
        // The swing prints focus raised to 5.1 and saves playermeleeAbility=0.1 to the prefs file.
        Assert.Contains("> Focus increased to 5.1!", said);
        Assert.Contains("playermeleeAbility=0.1", File.ReadAllText(file));
    }
}
