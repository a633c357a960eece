/*
 * Checks the first quest held by the QuestGiver: it is given on entering the map, the log toggled
 * with L shows its progress, and only wanted items count. The Quest property reads the private
 * quests array by reflection and takes its first entry.
 */
using UnityEngine;
using Xunit;

public class QuestTests : GameTest
{
    [Fact]
    public void EnteringTheMapGivesTheFirstQuestShownInTheLog()
    {
        NewCharacter(0);
        Assert.Null(Find("QuestText"));
        Play("press L");
        Assert.Equal("Herbalist\nBring two herbs.\nherb: 0/2\n", Text("QuestText"));
        Play("press L");
        Assert.Null(Find("QuestText"));
    }

    [Fact]
    public void PickingUpTheWantedItemsCompletesTheQuest()
    {
        NewCharacter(0);
        PickUp("HealthPotion");
        // A health potion is not a wanted item, so progress stays at 0.
        Assert.Equal(0, Quest.MyCollectObjectives[0].MyCurrentAmount);
        PickUp("Herb", "Herb");
        Play("press L");
        // Two herbs complete the quest, and completion is logged exactly once.
        Assert.Equal("Herbalist (Complete)\nBring two herbs.\nherb: 2/2\n", Text("QuestText"));
        Assert.Equal(1, Count("Quest complete: Herbalist"));
    }

    [Fact]
    public void WithATeammateInTheRoomTheLocalPickupsCount()
    {
        NewCharacter(0);
        Play("join Bob 6 6\nwait 0.5");
        PickUp("Herb", "Herb");
        // With Bob in the room, each local pickup still counts once.
        Assert.Equal(2, Quest.MyCollectObjectives[0].MyCurrentAmount);
        Assert.Equal(1, Count("Quest complete: Herbalist"));
    }

    static Quest Quest => ((Quest[])typeof(QuestGiver).GetField("quests", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
        .GetValue(Find("QuestGiver").GetComponent<QuestGiver>()))[0];
}
