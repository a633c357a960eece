/*
 * Checks the avatar's HUD and panels: bars and texts for health, mana and experience, leveling
 * rewards and their save, and point spending in the stats and skills panels. It also covers Escape
 * closing panels, skill tooltips per class, and floating bars on a teammate's avatar. Keys C, N
 * and B toggle the stats, skills and bag panels, and panel buttons are clicked by name through
 * Play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : GameTest
{
    [Fact]
    public void BarsAndTextsFollowHealthManaAndExperience()
    {
        NewCharacter(0);
        // Health 100 minus 30, mana 100 minus 45, and 40 of the 100 experience needed for level 2
        // must all show after one update.
        Stats.ChangeHealth(-30);
        Stats.ChangeMana(-45);
        Leveling.currentExperience = 40;
        Play("wait 0.1");
        Assert.Equal(70, Get<Slider>("HpBar").value);
        Assert.Equal("70/100", Text("HpText"));
        Assert.Equal("55/100", Text("ManaText"));
        Assert.Equal(40, Get<Slider>("XpBar").value);
        Assert.Equal("40/100", Text("XpText"));
    }

    [Fact]
    public void ExperienceLevelsUpSeveralTimesAndSaves()
    {
        NewCharacter(0);
        Stats.ChangeHealth(-50);
        // With 230 experience, 100 reaches level 2 and 125 more reaches level 3, leaving 5 toward
        // the next 156. Each of the two levels here gives one stat point, one skill point and 10
        // max health, and the level-up refills health to 120 and plays the level sound once.
        Leveling.GainExperience(230);
        Assert.Equal(3, Leveling.playerLevel);
        Assert.Equal(5, Leveling.currentExperience);
        Assert.Equal(156, Leveling.requiredExperience);
        Assert.Equal((2, 2), (Stats.statPoints, Stats.skillPoints));
        Assert.Equal((120, 120), (Stats.maxHealth, Stats.currentHealth));
        Assert.Equal(2, Find("PlayerAvatar(Clone)").GetComponent<AudioSource>().playCount);
        // The level-up reaches the save without any explicit save call.
        PlayerData saved = SaveSystem.LoadPlayer("1");
        Assert.Equal((3, 5, 156, 120), (saved.level, saved.exp, saved.reqExp, saved.maxHealth));
    }

    [Fact]
    public void StatsPanelShowsStatsAndItsButtonsSpendPoints()
    {
        NewCharacter(0);
        // 100 + 125 + 156 reaches level 4 with 3 unspent stat points. Max health is set after
        // leveling, so the panel shows 250.
        Leveling.GainExperience(100 + 125 + 156);
        Stats.maxHealth = 250;
        Play("press C\nwait 0.1");
        Assert.Equal("4", Text("StatsPanel/Level"));
        Assert.Equal("250", Text("StatsPanel/Health"));
        Assert.Equal("3", Text("StatsPanel/StatPoints"));
        float speed = Avatar.GetComponent<PlayerMovement>().movementSpeed;
        // One point goes to each stat: strength adds 2 max health (250 to 252) and dexterity adds
        // 0.15 movement speed. Once the points run out, the buttons are hidden.
        Play("click StrButton\nclick DexButton\nclick IntButton\nwait 0.1");
        Assert.Equal((2, 2, 2), (Stats.strength, Stats.dexterity, Stats.intelligence));
        Assert.Equal(252, Stats.maxHealth);
        Assert.Equal(131, Stats.maxMana);
        Assert.Equal(speed + 0.15f, Avatar.GetComponent<PlayerMovement>().movementSpeed, 3);
        Assert.Equal("0", Text("StatsPanel/StatPoints"));
        Assert.Null(Find("StrButton"));
        Play("press C");
        Assert.Null(Find("StatsPanel"));
    }

    [Fact]
    public void SkillsPanelRaisesSkillLevelsUntilPointsRunOut()
    {
        NewCharacter(1);
        Leveling.GainExperience(100 + 125);
        // 225 experience gives 2 skill points. Both clicks go to the third skill, and with none
        // left the skill buttons disappear.
        Play("press N\nwait 0.1\nclick skill3_button\nclick skill3_button");
        Assert.Equal(new[] { 0, 0, 2, 0 }, Stats.skillLevels);
        Assert.Equal(0, Stats.skillPoints);
        Assert.Null(Find("skill1_button"));
        Play("press N");
        Assert.Null(Find("SpellsPanel"));
    }

    [Fact]
    public void WithATeammateJoinedOnlyTheOwnPanelsOpenAndSpendPoints()
    {
        NewCharacter(0, start: "StartOnline");
        Leveling.GainExperience(100);
        // With Bob present, the clicks spend only the local player's points, and only one avatar's
        // stats panel is active.
        Play("join Bob 3 3\nwait 1.5\npress C\npress N\nwait 0.1\nclick StrButton\nclick skill3_button\nwait 0.1");
        Assert.Equal((2, 0), (Stats.strength, Stats.statPoints));
        Assert.Equal(new[] { 0, 0, 1, 0 }, Stats.skillLevels);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"), a => a.transform.Find("Canvas/StatsPanel").gameObject.activeSelf);
    }

    [Fact]
    public void EscapeClosesTheOpenPanels()
    {
        NewCharacter(0);
        // Opens all three panels; a single Escape must close every one.
        Play("press C\npress N\npress B\nwait 0.1");
        Assert.NotNull(Find("StatsPanel"));
        Play("press Escape");
        Assert.Null(Find("StatsPanel"));
        Assert.Null(Find("SpellsPanel"));
        Assert.Null(Find("InventoryPanel"));
    }

    [Theory]
    [InlineData(0, "Bash", "Dimensional Swing")]
    [InlineData(1, "Magic Arrow", "Multishot")]
    [InlineData(2, "Fireball", "Black Hole")]
    public void AbilityButtonsTooltipsNameTheClassSkills(int characterClass, string first, string fourth)
    {
        NewCharacter(characterClass);
        // Hovering the first and fourth ability buttons shows the class's skill name, and leaving
        // hides the tooltip.
        Play("enter Skill1");
        Assert.Equal(first, Text("SkillName"));
        Play("exit Skill1\nenter Skill4");
        Assert.Equal(fourth, Text("SkillName"));
        Play("exit Skill4");
        Assert.Null(Find("SkillTooltip"));
    }

    [Fact]
    public void RemotePlayersShowFloatingBarsAndTheOwnerKeepsStaticOnes()
    {
        NewCharacter(1, start: "StartOnline");
        Play("join Bob 3 3\nwait 0.5");
        var avatars = GameObject.FindGameObjectsWithTag("Player");
        Assert.Equal(2, avatars.Length);
        // Takes the first tagged avatar as the local one and the second as Bob's.
        GameObject mine = avatars[0], remote = avatars[1];
        Assert.NotNull(mine.transform.Find("Canvas/HpBar"));
        Assert.Null(mine.transform.Find("Canvas/FloatingBars"));
        Assert.Null(remote.transform.Find("Canvas/HpBar"));
        // Damage to Bob's avatar shows on its floating health slider, 100 - 20 = 80, while only
        // the owner's canvas has the static HpBar.
        remote.GetComponent<PlayerStats>().ChangeHealth(-20);
        Play("wait 0.1");
        Assert.Equal(80, remote.transform.Find("Canvas/FloatingBars/FloatingHealth").GetComponent<Slider>().value);
        Assert.Equal(1, SaveSystem.LoadPlayer("1").characterClass);
    }
}
