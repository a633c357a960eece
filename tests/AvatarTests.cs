/*
 * These tests build a fresh character through the GameTest harness and check the spawned avatar:
 * index 2 gives the Mage model and its skill icons, index 0 the Knight. Scripted Play input must
 * move the avatar, set its animator floats and keep the dust effect playing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AvatarTests : GameTest
{
    [Fact]
    public void AvatarSpawnsAtTheSpawnPointWithTheClassModelIconsAndCamera()
    {
        NewCharacter(2);
        Assert.Equal(Find("SpawnPoint").transform.position, Avatar.transform.position);
        Assert.NotNull(Find("PlayerAvatar(Clone)/Mage(Clone)"));
        Assert.Equal("Fireball", Get<Image>("Skill1").sprite.name);
        Assert.Equal("BlackHole", Get<Image>("Skill4").sprite.name);
        Assert.Equal(Avatar.transform, Find("Main Camera").transform.parent);
    }

    [Fact]
    public void WasdMovesTheAvatarAndDrivesItsAnimator()
    {
        NewCharacter(0);
        Animator animator = Find("PlayerAvatar(Clone)/Knight(Clone)").GetComponent<Animator>();
        // Holding W for half a second must leave the avatar between 2.3 and 2.6 units up, which
        // limits its start height and speed together.
        Play("hold W 0.5");
        Assert.InRange(Avatar.transform.position.y, 2.3f, 2.6f);
        Assert.Equal(2f, animator.GetFloat("Facing"));
        Play("down A\nwait 0.2");
        Assert.Equal(-1f, animator.GetFloat("Horizontal"));
        Assert.Equal(1f, animator.GetFloat("Speed"));
        Assert.Equal(1f, animator.GetFloat("Facing"));
        Play("up A\nwait 0.1");
        Assert.Equal(0f, animator.GetFloat("Speed"));
        Assert.True(Find("Dust").GetComponent<ParticleSystem>().playCount > 10);
    }
}
