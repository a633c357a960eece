/*
 * Drives each class's skills through scripted input and checks their mana use, cooldowns, logged
 * damage, buffs and spawned objects against fixed numbers. Every test starts with Ready, which
 * builds a character, sets one skill's level and puts the pointer at (3, 0). Play then feeds key
 * presses and waits. Assertions read Stats, scene objects found by their clone names, and the
 * Output log lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests : GameTest
{
    /// <summary>A character of that class with the skill at a level, full mana, aiming at the dummy.</summary>
    void Ready(int characterClass, int skill, int level = 1)
    {
        NewCharacter(characterClass);
        Stats.skillLevels[skill] = level;
        // The pointer goes to (3, 0); ArrowRain is later expected to land at exactly this point.
        Play("mouse 3 0\nwait 0.6");
    }

    /// <summary>
    /// The property is expression-bodied, so each read looks the dummy up again and sees its
    /// current health.
    /// </summary>
    EnemyStats Dummy => Get<EnemyStats>("Dummy");

    [Theory]
    [InlineData(0, 0, 10, 3)] [InlineData(0, 1, 10, 5)] [InlineData(0, 2, 10, 5)] [InlineData(0, 3, 20, 5)]
    [InlineData(1, 0, 5, 2)] [InlineData(1, 1, 10, 4)] [InlineData(1, 2, 10, 5)] [InlineData(1, 3, 20, 3)]
    [InlineData(2, 0, 10, 3)] [InlineData(2, 1, 15, 10)] [InlineData(2, 2, 10, 12)] [InlineData(2, 3, 20, 8)]
    public void SkillsCostManaWaitTheirCooldownAndNeedALevel(int characterClass, int skill, int mana, float cooldown)
    {
        // Level 0 comes first: pressing the key must leave mana at its full 100, so a skill needs
        // at least one level to cast.
        Ready(characterClass, skill, 0);
        string key = "press Alpha" + (skill + 1);
        Play(key);
        Assert.Equal(100, Stats.currentMana);
        Stats.skillLevels[skill] = 1;
        // Two presses back to back charge only once because the second falls inside the cooldown;
        // for example, class 2 skill 1 leaves 100 − 15 = 85.
        Play(key + "\n" + key);
        Assert.Equal(100 - mana, Stats.currentMana);
        Play($"wait {cooldown}");
        // Mana is read after the wait so any change during it can't skew the next check, which
        // expects exactly one more cost.
        int before = Stats.currentMana;
        Play(key);
        Assert.Equal(before - mana, Stats.currentMana);
    }

    [Fact]
    public void BashDashesTowardThePointerAndLeavesSmoke()
    {
        Ready(0, 0);
        Play("press Alpha1\nwait 0.1");
        Assert.False(Avatar.GetComponent<PlayerMovement>().canMove);
        // The pointer sits at x = 3, so passing 0.5 within 0.1 s shows the dash heads toward it
        // while movement is locked.
        Assert.True(Avatar.transform.position.x > 0.5f);
        Play("wait 0.4");
        Assert.True(Avatar.GetComponent<PlayerMovement>().canMove);
        Assert.NotNull(Find("BashSmoke(Clone)"));
    }

    [Fact]
    public void HeavyBlowHitsForStrengthTimesSkillLevel()
    {
        Ready(0, 1, 2);
        Stats.strength = 3;
        Play("hold D 0.2\npress Alpha2\nwait 0.2");
        Assert.Contains(Output, l => l.Contains("Heavy Slash hit") && l.EndsWith("dmg: 120"));
        Play("wait 1");
        Assert.Null(Find("HeavySlashParent(Clone)"));
        Assert.Null(Find("SwordP(Clone)"));
    }

    [Fact]
    public void PrayerRaisesArmorForThreeSeconds()
    {
        Ready(0, 2, 2);
        Play("press Alpha3");
        // At level 2 armor goes from 0 to 20. The 3.1 s wait leaves a 0.1 s margin past the
        // three-second duration.
        Assert.Equal(20, Stats.armor);
        Assert.NotNull(Find("PrayerZone(Clone)"));
        Play("wait 3.1");
        Assert.Equal(0, Stats.armor);
        Assert.Null(Find("PrayerZone(Clone)"));
    }

    [Fact]
    public void DimensionalSwingGrowsWithItsLevelAndHits()
    {
        Ready(0, 3, 2);
        Play("hold D 0.4\npress Alpha4");
        // Level 2 gives a horizontal scale of 3.
        Assert.Equal(3f, Find("DimensionalSwing(Clone)").transform.localScale.x);
        Play("wait 0.1");
        Assert.Contains(Output, l => l.Contains("Dimensional hit") && l.EndsWith("dmg: 20"));
    }

    [Fact]
    public void MagicArrowPiercesAndDealsTwentyMore()
    {
        Ready(1, 0, 2);
        Play("press Alpha1");
        var arrow = Find("Arrow(Clone)");
        Assert.Equal("Skill1_Archer", arrow.GetComponent<SpriteRenderer>().sprite.name);
        // Level 2 gives two penetrations; the single hit on the dummy spends one, leaving 1.
        Assert.Equal(2, arrow.GetComponent<Bullet>().penetration);
        Play("wait 0.3");
        Assert.Contains(Output, l => l.Contains("Magic Arrow hit") && l.EndsWith("dmg: 25"));
        Assert.Equal(1, arrow.GetComponent<Bullet>().penetration);
    }

    [Fact]
    public void ArrowRainFallsOnThePointerForThreeSeconds()
    {
        Ready(1, 1, 2);
        Play("press Alpha2\nwait 0.1");
        Assert.Equal(new Vector3(3, 0, 0), Find("ArrowRain(Clone)").transform.position);
        Assert.Contains(Output, l => l.Contains("Arrow rain hit") && l.EndsWith("dmg: 30"));
        Assert.False(Avatar.GetComponent<PlayerMovement>().canMove);
        Play("wait 3");
        Assert.Null(Find("ArrowRain(Clone)"));
        Assert.True(Avatar.GetComponent<PlayerMovement>().canMove);
    }

    [Fact]
    public void WindsGraceRaisesDexterityAndSpeedForAWhile()
    {
        Ready(1, 2, 2);
        Play("press Alpha3");
        Assert.Equal(11, Stats.dexterity);
        // Level 2 turns dexterity 1 into 11 and speed 5 into 5.4, compared to three decimals; both
        // must return after 4.1 s.
        Assert.Equal(5.4f, Avatar.GetComponent<PlayerMovement>().movementSpeed, 3);
        Play("wait 4.1");
        Assert.Equal(1, Stats.dexterity);
        Assert.Equal(5f, Avatar.GetComponent<PlayerMovement>().movementSpeed, 3);
        Assert.Null(Find("WindsGrace(Clone)"));
    }

    [Fact]
    public void MultishotFiresAFanOfArrowsThatHitOnce()
    {
        Ready(1, 3, 3);
        Play("press Alpha4");
        var arrows = GameObject.FindGameObjectsWithTag("Bullet");
        // Level 3 fires four arrows, yet only one "arrow hit" line is expected after 0.3 s.
        Assert.Equal(4, arrows.Length);
        Assert.All(arrows, a => Assert.Equal("Skill4_Archer", a.GetComponent<SpriteRenderer>().sprite.name));
        Play("wait 0.3");
        Assert.Equal(1, Count("arrow hit"));
        // The fire point's rotation must be back at 0 once the fan has been fired.
        Assert.Equal(0f, Find("Archer(Clone)/Aim/FirePoint").transform.localRotation.eulerAngles.z, 3);
    }

    [Fact]
    public void FireballExplodesIntoABurnArea()
    {
        Ready(2, 0);
        int health = Dummy.currentHealth;
        Play("press Alpha1\nwait 0.3");
        Assert.Contains(Output, l => l.Contains("Fireball hit") && l.EndsWith("dmg: 5"));
        Assert.Null(Find("Fireball(Clone)"));
        Assert.NotNull(Find("FireExplosion(Clone)"));
        Play("wait 2.5");
        Assert.Equal(3, Count("Burn Area hit: Dummy for: 2"));
        // The dummy loses 5 from the direct hit plus three burn ticks of 2, so health drops by 11.
        Assert.Equal(health - 5 - 6, Dummy.currentHealth);
        Assert.Null(Find("FireballBurnArea(Clone)"));
    }

    [Fact]
    public void CircleOfAidHealsPlayersAndHurtsEnemiesInside()
    {
        Ready(2, 1, 2);
        Stats.ChangeHealth(-50);
        Play("hold D 0.3\npress Alpha2\nwait 1.1");
        // Health was cut from 100 to 50; within 1.1 s two heals of 8 bring it to 66, while the
        // dummy inside takes one hit of 8.
        Assert.Equal(50 + 8 + 8, Stats.currentHealth);
        Assert.Equal(1, Count("Heal Area hit: Dummy for: 8"));
        Play("wait 4");
        Assert.Equal(50 + 5 * 8 + 1, Stats.currentHealth); // five heals and one regeneration tick
        Assert.Null(Find("CircleOfAid(Clone)"));
    }

    [Fact]
    public void EverythingWillFreezeStopsNearbyEnemies()
    {
        Ready(2, 2);
        // The dummy starts out of range at y = 10, so the cast happens with no enemy nearby.
        Find("Dummy").transform.position = new Vector3(3, 10, 0);
        Play("hold D 0.3\npress Alpha3\nwait 0.1");
        Find("Dummy").transform.position = new Vector3(3, 0, 0); // walks in after the cast
        Play("wait 0.4");
        // Checked 0.5 s after the cast, the dummy that was moved back in is a static body, so the
        // area freezes enemies entering it, not only those present at the cast.
        Assert.Equal(RigidbodyType2D.Static, Find("Dummy").GetComponent<Rigidbody2D>().bodyType);
        Assert.True(Find("EverythingWillFreeze(Clone)").GetComponent<Animator>().GetBool("Frozen"));
        Play("wait 2");
        // Two seconds later the dummy is dynamic again, while the area object itself lasts about
        // one more second.
        Assert.Equal(RigidbodyType2D.Dynamic, Find("Dummy").GetComponent<Rigidbody2D>().bodyType);
        Play("wait 1");
        Assert.Null(Find("EverythingWillFreeze(Clone)"));
    }

    [Fact]
    public void BlackHolePullsAndHurtsEnemies()
    {
        Ready(2, 3);
        // The 1.5 s wait gives time for both the pull and a 5-damage hit to be logged.
        Play("press Alpha4\nwait 1.5");
        Assert.Contains(Output, l => l.Contains("Pulled In: Dummy"));
        Assert.Contains(Output, l => l.Contains("BlackHole hit") && l.EndsWith("dmg: 5"));
    }
}
