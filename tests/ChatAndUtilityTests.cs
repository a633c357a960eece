/*
 * These tests start a character through the GameTest harness, drive it with scripted Play input
 * and read scene objects by name or path. They cover chat channel selection, the chat app id
 * warning, adding an EventSystem, label hover colours, stat serialization over a Photon stream,
 * the MultiplayerSetting singleton, projectile contact, and weapon firing.
 */
using System.Linq;
using Photon.Chat.UtilityScripts;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ChatAndUtilityTests : GameTest
{
    [Fact]
    public void ClickingAChannelShowsItInTheChatWindow()
    {
        NewCharacter(0);
        Assert.Equal("Trade", Text("TradeLabel"));
        Play("click Trade");
        Assert.Equal("Trade", Get<ChatGui>("ChatWindow").selectedChannelName);
        Assert.Equal("Trade", Text("CurrentChannel"));
    }

    [Fact]
    public void AppIdWarningShowsUntilAChatAppIdIsSet()
    {
        NewCharacter(0);
        Assert.StartsWith("<Color=Red>WARNING:</Color>", Text("Description"));
        PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat = "chat-app-id";
        // The warning is checked again while the game runs, so 0.1 s after an id is set the
        // description is empty.
        Play("wait 0.1");
        Assert.Equal("", Text("Description"));
    }

    [Fact]
    public void ASceneWithoutAnEventSystemGetsOneAndTheLoadingTipGoes()
    {
        NewCharacter(0);
        Assert.NotNull(Find("EventSystem").GetComponent<StandaloneInputModule>());
        Assert.Same(Find("EventSystem").GetComponent<EventSystem>(), EventSystem.current);
        Assert.Null(Find("LoadingTip"));
    }

    [Fact]
    public void ChannelLabelTakesTheHoverColourUnlessNotInteractable()
    {
        NewCharacter(0);
        Text label = Get<Text>("GeneralLabel");
        Color hover = label.GetComponent<TextButtonTransition>().HoverColor;
        Play("enter GeneralLabel");
        Assert.Equal(hover, label.color);
        Play("exit GeneralLabel");
        Assert.Equal(Color.white, label.color);
        // The Selectable named General is a different object from GeneralLabel, so turning its
        // interactable flag off must also stop the hover colour on the label.
        Get<Selectable>("General").interactable = false;
        Play("enter GeneralLabel");
        Assert.Equal(Color.white, label.color);
    }

    [Fact]
    public void StatsTravelOverThePhotonStreamInOrder()
    {
        NewCharacter(0, start: "StartOnline");
        Play("join Bob 3 3\nwait 0.2");
        var avatars = GameObject.FindGameObjectsWithTag("Player").Select(p => p.GetComponent<PlayerStats>()).ToArray();
        avatars[0].maxHealth = 150;
        // The expected 70 and 40 imply that health and mana both started at 100 and that raising
        // maxHealth to 150 left currentHealth unchanged: 100 - 30 = 70 and 100 - 60 = 40.
        avatars[0].ChangeHealth(-30);
        avatars[0].ChangeMana(-60);
        // One avatar writes into a stream, and its bytes are replayed as a reading stream into the
        // other avatar, so the fields must be read back in the order they were written.
        var stream = new PhotonStream(true, null);
        avatars[0].OnPhotonSerializeView(stream, new PhotonMessageInfo());
        avatars[1].OnPhotonSerializeView(new PhotonStream(false, stream.ToArray()), new PhotonMessageInfo());
        Assert.Equal((70, 150, 40, 100), (avatars[1].currentHealth, avatars[1].maxHealth, avatars[1].currentMana, avatars[1].maxMana));

        var dummy = Get<EnemyStats>("Dummy");
        // A fresh copy of the Dummy prefab acts as the receiving side, so its values can only
        // match if the stream carried them.
        var copy = Object.Instantiate(Resources.Load<GameObject>("Dummy")).GetComponent<EnemyStats>();
        dummy.ChangeHealth(-25);
        stream = new PhotonStream(true, null);
        dummy.OnPhotonSerializeView(stream, new PhotonMessageInfo());
        copy.OnPhotonSerializeView(new PhotonStream(false, stream.ToArray()), new PhotonMessageInfo());
        Assert.Equal((dummy.maxHealth - 25, dummy.maxHealth, dummy.currentMana), (copy.currentHealth, copy.maxHealth, copy.currentMana));
    }

    [Fact]
    public void ASecondMultiplayerSettingIsRemoved()
    {
        var first = Get<MultiplayerSetting>("RoomController");
        // The extra instance must be destroyed within a frame and the first one kept, and the same
        // must hold after returning to the main menu, with exactly one RoomController root.
        new GameObject("Extra").AddComponent<MultiplayerSetting>();
        Play("wait 0.1");
        Assert.Null(Find("Extra"));
        Assert.Same(first, MultiplayerSetting.multiplayerSetting);
        NewCharacter(0);
        Play("press Escape\nclick BackToMainMenu\nwait 0.5");
        Assert.Single(Engine.Roots, g => g.name == "RoomController");
        Assert.Same(first, MultiplayerSetting.multiplayerSetting);
    }

    [Fact]
    public void ProjectileGoesAtItsFirstContact()
    {
        NewCharacter(0);
        Assert.NotNull(Find("Bolt"));
        // Moving the avatar to (-4, -3) must make it the bolt's first contact, after which the
        // bolt is gone within 0.1 s.
        Avatar.transform.position = new Vector3(-4, -3, 0);
        Play("wait 0.1");
        Assert.Null(Find("Bolt"));
    }

    [Fact]
    public void TheTorchStandsOnItsCampfire()
    {
        NewCharacter(0);
        Assert.Equal(Find("Campfire").transform.position, Find("Campfire/Torch").transform.position);
    }

    [Fact]
    public void PlayerAttackSpawnsItsWeaponAndShootsOnFire1()
    {
        NewCharacter(2);
        Play("hold D 1.6\nwait 3\npress Mouse0");
        Assert.NotNull(Find("Bow(Clone)"));
        GameObject arrow = Engine.Roots.First(g => g.name == "Arrow(Clone)");
        // Only the arrow's vertical speed is checked, to three decimals, against 20.
        Assert.Equal(20f, arrow.GetComponent<Rigidbody2D>().velocity.y, 3);
    }
}
