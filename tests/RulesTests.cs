// The rules the jobs rest on: player level from EX, daily mission counts, part waits, firepower, and the list and
// singleton bases as the battle classes use them.
using UnityEngine;
using Xunit;

public class RulesTests : WorldTest
{
    [Fact]
    public void PlayerLevelFollowsEX()
    {
        // A reset world begins at 0 EX, which this expects to be level 1.
        Assert.Equal(1, PlayerManager.GetPlayerLevel());
        // At 299 EX, level 2 reports 199 EX into the level out of 200 needed, so level 2 starts at
        // 100 EX (299 - 100 = 199) and 1 EX (200 - 199) is left before 300.
        PlayerManager.PlayerEX = 299;
        Assert.Equal(2, PlayerManager.GetPlayerLevel());
        Assert.Equal(199, PlayerManager.GetCurrentLevelEX());
        Assert.Equal(200, PlayerManager.GetCurrentLevelNeedMax());
        Assert.Equal(1, PlayerManager.GetLevelUpLeaveEx());
        // The energy cap is checked here to be 11 once the player is level 2.
        Assert.Equal(11, EnergyManager.energyMax);
        // Exactly 300 EX reaches level 3, and the EX counted into the new level drops back to 0.
        PlayerManager.PlayerEX = 300;
        Assert.Equal(3, PlayerManager.GetPlayerLevel());
        Assert.Equal(0, PlayerManager.GetCurrentLevelEX());
    }

    [Fact]
    public void PartWaitCountsDownToItsEnd()
    {
        var part = TankUpGradeBarUnit.PartType.Health;
        Assert.False(PlayerManager.IsTankPartWait(0, part, 1));
        // The end time is absolute: 1060 asked at time 1000 leaves 60.
        PlayerManager.SetTankPartLevelWait(0, part, 1, 1000 + 60);
        Assert.True(PlayerManager.IsTankPartWait(0, part, 1));
        // Waits are held per tank, so tank 1 stays free while tank 0 waits.
        Assert.False(PlayerManager.IsTankPartWait(1, part, 1));
        Assert.Equal(60, PlayerManager.GetTankPartLevelWait(0, part, 1, 1000));
        // At the end time itself the remaining wait is zero or less.
        Assert.True(PlayerManager.GetTankPartLevelWait(0, part, 1, 1060) <= 0);
    }

    [Fact]
    public void FirepowerIsBasePlusEveryPartLevelReached()
    {
        // The Main prefab is spawned first so that DataReader.Instance exists.
        Spawn("Prefabs/Main");
        DataReader data = DataReader.Instance;
        PlayerManager.TankID = 2;
        float expected = data.GetUpGradeBaseScore(2);
        Assert.Equal((int)expected, PlayerManager.GetCurrentScore());
        // Two raises of part 1 add the scores of both its level 1 and level 2, while part 3 adds
        // only its level 1.
        PlayerManager.AddTankPartLevel(2, 1);
        PlayerManager.AddTankPartLevel(2, 1);
        PlayerManager.AddTankPartLevel(2, 3);
        expected += data.GetUpGradeValue(2, 1, 1, TankUpGradeBarUnit.ValueType.Score)
            + data.GetUpGradeValue(2, 1, 2, TankUpGradeBarUnit.ValueType.Score)
            + data.GetUpGradeValue(2, 3, 1, TankUpGradeBarUnit.ValueType.Score);
        // The float sum is truncated to int before it is compared.
        Assert.Equal((int)expected, PlayerManager.GetCurrentScore());
        Assert.Equal(2, PlayerManager.GetTankPartLevel(2, 1));
    }

    [Fact]
    public void AMissionTypeAsksItsFirstTimeCountOnceThenRolls()
    {
        // The first ask for this type returns 5, and the next one falls between 9 and 20.
        Assert.Equal(5, DayMissionManager.GetMissionNeedCount(DayMissionManager.MissionType.EndLevelUp));
        Assert.InRange(DayMissionManager.GetMissionNeedCount(DayMissionManager.MissionType.EndLevelUp), 9, 20);
    }

    [Fact]
    public void ListedStaysWhileHiddenAndLeavesWhenDestroyed()
    {
        var go = new GameObject("Tool");
        EXTools tool = go.AddComponent<EXTools>();
        go.SetActive(false);
        Engine.Frame(0.02f);
        // A deactivated component still counts as listed.
        Assert.Contains(tool, EXTools.All);
        Object.Destroy(go);
        // Destroy takes effect only after a frame, so one frame is run before the check.
        Engine.Frame(0.02f);
        Assert.DoesNotContain(tool, EXTools.All);
    }

    [Fact]
    public void SingletonIsNullOnceDestroyed()
    {
        GameObject main = Spawn("Prefabs/Main");
        Assert.NotNull(SingletonMonoBehaviour<GameManager>.Instance);
        Object.Destroy(main);
        Engine.Frame(0.02f);
        // Unity's == treats a destroyed object as null, unlike a plain reference check.
        Assert.True(SingletonMonoBehaviour<GameManager>.Instance == null);
    }

    [Fact]
    public void LevelStartWithoutFuelOpensTheFuelPopUp()
    {
        StartGame();
        PlayerPrefs.SetInt("GameEnergy", 0);
        EnergyManager.SetNowNextAddTime();
        LevelManager.StartLevel(1);
        Engine.Wait(0.1f);
        Assert.NotNull(Object.FindObjectOfType<EnergyPopUp>());
        // Without energy the scene stays Menu and no energy is spent.
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(0, EnergyManager.Energy);

        PlayerPrefs.SetInt("GameEnergy", 3);
        LevelManager.StartLevel(1);
        Engine.Wait(0.1f);
        Assert.Equal("level_1001", Application.loadedLevelName);
        // Starting with 3 energy loads level_1001 and spends one, leaving 2.
        Assert.Equal(2, EnergyManager.Energy);
    }
}
