/*
 * Puts a knight in Map1 with its health raised to 100000, so enemy attacks cannot end a test. It
 * then checks chasing, attacking, returning home, bullet firing and idling without a target. Seen
 * polls the scene in 0.02 s steps until an object appears or time runs out. Distance measures from
 * a named object to the avatar, and both look objects up by name on each call.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>A knight standing in Map1, where the enemies are.</summary>
    void InMap1()
    {
        NewCharacter(0);
        Play("hold D 1.6\nwait 3");
        Stats.maxHealth = 100000;
        Stats.currentHealth = 100000;
    }

    /// <summary>Runs up to that long and tells whether an active object of that name showed up.</summary>
    bool Seen(string name, float seconds)
    {
        // Steps 0.02 s per pass, so 15 s allows about 750 checks; Find only sees active objects.
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Play("wait 0.02");
            if (Find(name) != null) return true;
        }
        return false;
    }

    float Distance(string name) => Vector3.Distance(Find(name).transform.position, Avatar.transform.position);

    [Theory]
    [InlineData("Skeleton(Clone)", "AttackSmoke(Clone)", 10, 5)]
    [InlineData("Slime(Clone)", "SlimeBall(Clone)", 10, 5)]
    [InlineData("AngryMage(Clone)", "EnemyArrow(Clone)", 10, 5)]
    [InlineData("Spider", "AttackSmoke(Clone)", -10, 8)]
    public void EnemiesChaseTheNearestPlayerAndAttackInRangeThenGoHome(string enemy, string weapon, float homeX, float homeY)
    {
        InMap1();
        // Every other enemy is destroyed, so the named one is the only attacker. Spider is a scene
        // object, not a clone.
        foreach (string other in new[] { "Skeleton(Clone)", "Slime(Clone)", "AngryMage(Clone)", "Spider" })
            if (other != enemy) Object.Destroy(Find(other));
        Play("wait 0.1");
        float start = Distance(enemy);
        Assert.True(Seen(weapon, 15));
        Play("wait 0.5");
        // By now the enemy has closed in on the avatar, and the blood effect shows that a hit
        // landed.
        Assert.True(Distance(enemy) < start);
        Assert.True(Find("Blood").GetComponent<ParticleSystem>().playCount > 0);
        // Moving the avatar to (40, 40) takes it out of reach. Within 10 s the enemy must be back
        // within 0.5 of the home point given in the test data.
        Avatar.transform.position = new Vector3(40, 40, 0);
        Play("wait 10");
        Assert.True(Vector3.Distance(Find(enemy).transform.position, new Vector3(homeX, homeY, 0)) < 0.5f);
    }

    [Fact]
    public void EnemiesWaitWhenNoPlayerIsLeft()
    {
        InMap1();
        // Counts log lines containing Exception before and after the avatar is destroyed; no new
        // ones may appear while no player is left.
        int exceptions = Count("Exception");
        Object.Destroy(Avatar);
        Play("wait 1");
        Assert.Equal(exceptions, Count("Exception"));
    }

    [Fact]
    public void EnemyShootsBulletsWhenInRange()
    {
        InMap1();
        // Standing at (10, -6) brings the enemy named Enemy into firing range. It must fire within
        // 10 s and be less than 5 away.
        Avatar.transform.position = new Vector3(10, -6, 0);
        Assert.True(Seen("EnemyBullet(Clone)", 10));
        Assert.True(Distance("Enemy") < 5);
    }

    [Fact]
    public void Enemy2PatrolsThenChasesAndShoots()
    {
        InMap1();
        Avatar.transform.position = new Vector3(-8, -6, 0);
        Assert.True(Seen("EnemyBullet(Clone)", 10));
        Assert.True(Distance("Enemy2") < 4);
        // one aimed shot an attack, not one a frame
        Vector3 aim = Avatar.transform.position - Find("Enemy2").transform.position;
        // The first bullet moves toward the avatar: its velocity has a positive dot product with
        // the enemy-to-avatar vector.
        Assert.True(Vector3.Dot(Get<Rigidbody2D>("EnemyBullet(Clone)").velocity, aim) > 0);
        var bullets = new System.Collections.Generic.HashSet<GameObject>();
        // Over 50 frames of 0.02 s the set gathers each distinct bullet object. A total of 1 to 5
        // fits one shot per attack, while one per frame would give far more.
        for (int i = 0; i < 50; i++)
        {
            Play("wait 0.02");
            bullets.UnionWith(Engine.Roots.Where(g => g.name == "EnemyBullet(Clone)"));
        }
        Assert.InRange(bullets.Count, 1, 5);
    }

    [Fact]
    public void EnemyBulletFliesAndGoesOnItsFirstCollision()
    {
        InMap1();
        // A bullet spawned off to the side must move on its own, then vanish on its first
        // collision once placed on the avatar.
        GameObject bullet = Object.Instantiate(Resources.Load<GameObject>("EnemyBullet"), new Vector3(3, 3, 0), Quaternion.identity);
        Play("wait 0.1");
        Assert.NotEqual(new Vector3(3, 3, 0), bullet.transform.position);
        bullet.transform.position = Avatar.transform.position;
        Play("wait 0.1");
        // Compares with == null because Unity reports a destroyed object as equal to null.
        Assert.True(bullet == null);
    }
}
