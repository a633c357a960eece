/*
 * Drives the host through scripted input to check melee, bow and charged spell attacks, enemy
 * death, enemy level balancing, damage to the player, death and respawn, revival by a teammate,
 * and periodic saving. Each test first creates a character through the menu with NewCharacter. It
 * then alternates Play scripts with assertions on the log lines gathered in Output, on scene
 * objects looked up by name, and on the avatar's stats. Class numbers follow the Classes array: 0
 * Knight, 1 Archer, 2 Mage.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CombatTests : GameTest
{
    /// <summary>
    /// Looks the target up again on every access, so once the object has been removed the access
    /// throws instead of returning null.
    /// </summary>
    EnemyStats Dummy => Get<EnemyStats>("Dummy");

    [Fact]
    public void KnightSwingHitsForStrengthAndTheSwordGoes()
    {
        NewCharacter(0);
        Stats.strength = 4;
        // Walks right for 0.3 s, moves the mouse to 3 0 and swings once; with strength 4 the log
        // must show 20 sword damage.
        Play("hold D 0.3\nmouse 3 0\npress Mouse0\nwait 0.2");
        Assert.Contains(Output, l => l.EndsWith("hit: Sworddmg: 20"));
        Play("wait 0.3");
        // The swing's sword object must be gone within half a second.
        Assert.Null(Find("SwordP(Clone)"));
    }

    [Fact]
    public void ArcherDrawsTheBowAndShootsOnRelease()
    {
        NewCharacter(1);
        Stats.dexterity = 3;
        // Holding for 0.3 s alone does not loose an arrow; the longer hold and release then fire
        // one that deals 15 with dexterity 3.
        Play("mouse 3 0\nhold Mouse0 0.3");
        Assert.Null(Find("Arrow(Clone)"));
        Play("hold Mouse0 0.7\nwait 0.3");
        Assert.Contains(Output, l => l.EndsWith("arrow hit: Arrow(Clone)dmg: 15"));
        // The arrow ends up parented to the dummy, so it stays on the target after the hit.
        Assert.Equal(Find("Dummy").transform, Find("Arrow(Clone)").transform.parent);
    }

    [Fact]
    public void MageChargeChoosesTheBallItReleases()
    {
        NewCharacter(2);
        // A short press already shows the first ball.
        Play("mouse 3 0\nhold Mouse0 0.2");
        Assert.NotNull(Find("MageBall1(Clone)"));
        // After a 1 s pause, a 1.9 s charge releases the fourth ball, whose hit logs 5 damage and
        // whose animator holds BulletValue 2.
        Play("wait 1\nhold Mouse0 1.9\nwait 0.3");
        Assert.NotNull(Find("MageBall4(Clone)"));
        Assert.Contains(Output, l => l.EndsWith("arrow hit: MageBall4(Clone)dmg: 5"));
        Assert.Equal(2, Find("MageBall4(Clone)").GetComponent<Animator>().GetInteger("BulletValue"));
    }

    [Fact]
    public void EnemyDiesOnceGivesExperienceDropsAndIsRemoved()
    {
        NewCharacter(0);
        // With 5 health left the first swing kills. The second swing still logs a hit, yet
        // experience (10) and the potion drop come only once.
        Dummy.currentHealth = 5;
        Play("hold D 0.3\nmouse 3 0\npress Mouse0\nwait 0.5\npress Mouse0\nwait 0.5");
        Assert.True(Dummy.IsDead);
        Assert.Equal(2, Count("hit: Sworddmg"));
        Assert.Equal(10, Leveling.currentExperience);
        Assert.Single(Engine.Roots, g => g.name == "HealthPotion prefab(Clone)");
        // The dead dummy is removed within 3.5 s.
        Play("wait 3.5");
        Assert.Null(Find("Dummy"));
    }

    [Fact]
    public void EnemiesBalanceToThePlayersAndSpawnAtTheirAverageLevel()
    {
        NewCharacter(0);
        // The start-map dummy is level 5 with 175 health, and the skeleton below is level 4 with
        // 160, which is 15 health per level between the two.
        Assert.Equal(5, Dummy.level);
        Assert.Equal(175, Dummy.maxHealth);
        // 225 experience takes a new character from level 1 to 3 (100, then 125). Walking right
        // for 1.6 s reaches the portal into Map1.
        Leveling.GainExperience(225);
        Play("hold D 1.6\nwait 3");
        Assert.Equal("Map1", SceneManager.GetActiveScene().name);
        var skeleton = Get<EnemyStats>("Skeleton(Clone)");
        Assert.Equal(4, skeleton.level);
        Assert.Equal(160, skeleton.maxHealth);
        Assert.NotNull(Find("Slime(Clone)"));
        Assert.NotNull(Find("AngryMage(Clone)"));
    }

    [Fact]
    public void PlayerHitLosesHealthThroughArmorAndBleeds()
    {
        NewCharacter(0);
        // With armor 95, the slime ball spawned on the avatar at the origin costs 8 of its 100
        // health and plays the blood effect once.
        Stats.armor = 95;
        GameObject ball = PhotonNetworkSpawn("PhotonPrefabs/Weapons/SlimeBall", 0, 0);
        Play("wait 0.1");
        Assert.Equal(92, Stats.currentHealth);
        Assert.Equal(1, Find("Blood").GetComponent<ParticleSystem>().playCount);
    }

    /// <summary>
    /// Spawns a prefab by its resource path through PhotonNetwork.Instantiate, at z 0 with no
    /// rotation.
    /// </summary>
    static GameObject PhotonNetworkSpawn(string prefab, float x, float y) =>
        Photon.Pun.PhotonNetwork.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

    [Fact]
    public void DeadPlayerRespawnsAtTheOriginWithHalfAfterThirtySeconds()
    {
        NewCharacter(0);
        // Moves to about x = 1 before dying, so a respawn at the origin can be told apart from
        // staying in place.
        Play("hold D 0.2\nwait 1");
        Stats.ChangeHealth(-100);
        Assert.True(Stats.IsDead);
        // Movement input after death must not move the avatar, and the knight's animator keeps its
        // death flag.
        Play("wait 0.1\nhold W 0.3");
        Assert.True(Find("Knight(Clone)").GetComponent<Animator>().GetBool("death"));
        Assert.Equal(1f, Avatar.transform.position.x, 1);
        Play("wait 30");
        Assert.False(Stats.IsDead);
        Assert.Equal(Vector3.zero, Avatar.transform.position);
        // Respawn brings back half of the 100 max health; the range also accepts 51.
        Assert.InRange(Stats.currentHealth, 50, 51);
    }

    [Fact]
    public void TeammateStandingByRevivesInPlace()
    {
        NewCharacter(0, start: "StartOnline");
        Play("hold D 0.2\nwait 1");
        Stats.ChangeHealth(-100);
        // Bob joins at x 1.3, next to the fallen avatar at about x 1, and within 5 s revives it
        // with 50 health where it lies.
        Play("join Bob 1.3 0\nwait 5");
        Assert.False(Stats.IsDead);
        Assert.Equal(50, Stats.currentHealth);
        Assert.Equal(1f, Avatar.transform.position.x, 1);
        Play("wait 30"); // the timed respawn no longer comes
        Assert.Equal(1f, Avatar.transform.position.x, 1);
    }

    [Fact]
    public void ATeammatesAvatarKeepsItsOwnStats()
    {
        NewCharacter(0, start: "StartOnline");
        Stats.maxHealth = 150;
        Stats.Save();
        // Bob joins only after both are in Map1. His avatar must keep the default 100 max health
        // instead of the 150 in the local save.
        Play("hold D 1.6\nwait 3\njoin Bob 5 5\nwait 0.5");
        Assert.Equal(150, Stats.maxHealth);
        Assert.Equal(100, GameObject.FindGameObjectsWithTag("Player").Single(g => !g.GetComponent<PhotonView>().IsMine).GetComponent<PlayerStats>().maxHealth);
    }

    [Fact]
    public void RegenerationAutosaveAndSaveOnQuit()
    {
        NewCharacter(0);
        Stats.maxHealth = 300;
        Stats.currentHealth = 100;
        // Five seconds of regeneration at 300 max health adds 3 health.
        Play("wait 5");
        Assert.Equal(103, Stats.currentHealth);
        Stats.strength = 6;
        // Strength 6 reaches the save file within the next 15 s without an explicit save.
        Play("wait 15");
        Assert.Equal(6, SaveSystem.LoadPlayer("1").str);
        Stats.strength = 8;
        // Quitting writes the latest strength, 8.
        Play("quit");
        Assert.Equal(8, SaveSystem.LoadPlayer("1").str);
    }
}
