/*
 * Checks the main menu's save slots: their labels and delete buttons, creating a character on an
 * empty or filled slot, and the overwrite prompt. It also covers continuing a save offline or
 * online, deleting a save, returning to the menu and travelling between the start map and Map1.
 * BackToMenu opens the pause menu with Escape and leaves to the main menu, where the slot labels
 * are read.
 */
using System.IO;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    void BackToMenu() => Play("press Escape\nclick BackToMainMenu\nwait 0.5");

    [Fact]
    public void SlotsShowClassAndLevelOrEmpty()
    {
        NewCharacter(2, slot: 2);
        Leveling.GainExperience(100);
        BackToMenu();
        // Labels show class and level on two lines, or EMPTY, and only filled slots have a delete
        // button.
        Assert.Equal("EMPTY", Text("Slot1/Label"));
        Assert.Equal("Mage\nLevel:2", Text("Slot2/Label"));
        Assert.Null(Find("DeleteSave1"));
        Assert.NotNull(Find("DeleteSave2"));
    }

    [Fact]
    public void NewCharacterOnAnEmptySlotStartsTheGameAndWritesTheFirstSave()
    {
        NewCharacter(1);
        // The start map is the scene named Multiplayer, and the avatar carries the class model as
        // a child object.
        Assert.Equal("Multiplayer", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("PlayerAvatar(Clone)/Archer(Clone)"));
        PlayerData data = SaveSystem.LoadPlayer("1");
        Assert.Equal(1, data.characterClass);
        Assert.Equal(1, data.level);
    }

    [Fact]
    public void CreatingOnAFilledSlotAsksBeforeOverwriting()
    {
        NewCharacter(0);
        BackToMenu();
        Play("click NewGame\nclick Slot1");
        // The prompt is shown by moving it to the local origin, while the new character panel
        // stays away from it.
        Assert.Equal(Vector3.zero, Find("Prompt").transform.localPosition);
        Assert.NotEqual(Vector3.zero, Find("New Character").transform.localPosition);
        Play("click PromptYes\nclick \"New Character/Mage\"\nclick StartOffline\nwait 1.5");
        Assert.Equal(2, SaveSystem.LoadPlayer("1").characterClass);
    }

    [Theory]
    [InlineData("PlayOffline", true)]
    [InlineData("PlayOnline", false)]
    public void ContinuingASaveLoadsItsStats(string mode, bool offline)
    {
        NewCharacter(1);
        Stats.strength = 7;
        Leveling.GainExperience(100);
        BackToMenu();
        // PlayOffline must turn on Photon's offline mode and PlayOnline must not. Both restore
        // strength, level and class from slot 1.
        Play($"click {mode}\nclick Slot1\nwait 1.5");
        Assert.Equal(offline, PhotonNetwork.OfflineMode);
        Assert.Equal(7, Stats.strength);
        Assert.Equal(2, Leveling.playerLevel);
        Assert.NotNull(Find("PlayerAvatar(Clone)/Archer(Clone)"));
    }

    [Fact]
    public void DecliningTheOverwriteThenPlayingContinuesTheSave()
    {
        NewCharacter(1);
        Stats.strength = 7;
        BackToMenu();
        // PromptNo leaves the save intact, so continuing slot 1 afterwards still has strength 7.
        Play("click NewGame\nclick Slot1\nclick PromptNo\nclick PlayOffline\nclick Slot1\nwait 1.5");
        Assert.Equal("Multiplayer", SceneManager.GetActiveScene().name);
        Assert.Equal(7, Stats.strength);
    }

    [Fact]
    public void DeletingASaveEmptiesItsSlot()
    {
        NewCharacter(0, slot: 3);
        BackToMenu();
        Play("click DeleteSave3");
        // Deleting removes the slot's Player.character file and resets the label to EMPTY.
        Assert.False(File.Exists(Path.Combine(Saves, "Player.character3")));
        Assert.Equal("EMPTY", Text("Slot3/Label"));
        Assert.Null(Find("DeleteSave3"));
    }

    [Fact]
    public void BackToMainMenuSavesLeavesTheRoomAndShowsTheNewLevel()
    {
        NewCharacter(0);
        Leveling.currentExperience = 0;
        Leveling.playerLevel = 4;
        // Opening the pause menu hides the HUD.
        Play("press Escape");
        Assert.Null(Find("HpBar"));
        // Leaving saves level 4 without an explicit save call, leaves the Photon room and loads
        // the Menu scene.
        Play("click BackToMainMenu\nwait 0.5");
        Assert.False(PhotonNetwork.InRoom);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal("Knight\nLevel:4", Text("Slot1/Label"));
    }

    [Fact]
    public void PortalTakesTheRoomToMap1AndBackKeepingTheCharacter()
    {
        NewCharacter(0);
        Leveling.GainExperience(100);
        Stats.dexterity = 9;
        // Walking right for 1.6 s reaches Map1 and walking left for 1.6 s comes back. Level and
        // dexterity carry over, and the level reaches the save.
        Play("hold D 1.6\nwait 2.5");
        Assert.Equal("Map1", SceneManager.GetActiveScene().name);
        Assert.Equal(2, Leveling.playerLevel);
        Assert.Equal(9, Stats.dexterity);
        Play("hold A 1.6\nwait 2.5");
        Assert.Equal("Multiplayer", SceneManager.GetActiveScene().name);
        Assert.Equal(2, Leveling.playerLevel);
        Assert.Equal(2, SaveSystem.LoadPlayer("1").level);
    }
}
