using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void NewCharacterOnAnEmptySlotStartsTheGameAndWritesTheFirstSave()
    {
        NewCharacter(1);
        Assert.Equal("Multiplayer", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("PlayerAvatar(Clone)/Archer(Clone)"));
        PlayerData data = SaveSystem.LoadPlayer("1");
        Assert.Equal(1, data.characterClass);
        Assert.Equal(1, data.level);
    }
}
