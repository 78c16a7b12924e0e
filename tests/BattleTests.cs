// The battle jobs as a player runs them: PK rounds and a level entered from the menu,
// contacts delivered as the physics engine would; then the rules the battles rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : WorldTest
{
    const string Menu = "MenuUIRoot/", Canvas = "PKScene/GameCanvas/Canvas/", Grade = "PKScene/GradeCanvas/PKGradePanel",
        Mortar = "Prefabs/Battle/Bullets/MortarBomb", Over = Menu + "OverPanel/", Level = "LevelScene/GameCanvas",
        EnemyShell = "Prefabs/Level/EnemyBullet";

    /// <summary>
    /// The player's tank is taken to be the first entry of TankController.All.
    /// </summary>
    static TankController Player { get { return TankController.All[0]; } }
    /// <summary>
    /// Only objects active in the hierarchy count, so dead or hidden tanks, shells and pickups are
    /// left out. The result is an array, so spawns during a later loop do not change it.
    /// </summary>
    static T[] Live<T>() where T : Component { return Engine.AllObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray(); }
    static string UIText(string path) { return Find<Text>(path).text; }
    static string[] HitWords() { return Live<HitWord>().Select(h => h.label.text).ToArray(); }
    static string MyScore() { return UIText(Canvas + "PKScorePane/MyScore"); }

    /// <summary>The PK button of the tank show page, then the grade tutorial's two pages.</summary>
    static void StartPK(string button)
    {
        StartGame();
        Tap(Menu + "TankShowPanel/" + button, button);
        Tap(Grade, "NextButton");
        Tap(Grade, "NextButton");
        Engine.Wait(0.2f);
    }

    /// <summary>A level from the level list (played anyway when firepower is short), then the opening movie.
    /// Levels take their missions in turn: 1 enemies, 2 hostages, 3 engineers, 4 a target.</summary>
    static void StartLevel(int level = 1)
    {
        PlayerManager.LevelPassed = level - 1;
        StartGame();
        Tap(Menu + "TankShowPanel", "LevelButton");
        Engine.Wait(0.2f);
        Engine.Tap(NewUIManager.Instance.levelPanel.buttonList[level - 1].gameObject, "TouchButton", null);
        // The warning pop-up appears only sometimes, so it is tapped through only when shown.
        if (Shown(Menu + "ScoreWarnPopUp(Clone)")) Tap(Menu + "ScoreWarnPopUp(Clone)", "PlayButton");
        Engine.Wait(3f);
    }

    /// <summary>A loaded shell (no shooter) hits the target.</summary>
    static void Shell(GameObject target, string prefab = Mortar)
    {
        Engine.Collide(Spawn(prefab), target);
        // One 60 fps frame lets the hit be handled before the caller checks health.
        Engine.Frame(1f / 60f);
    }

    /// <summary>A live shell fired by the shooter's cannon hits the target.</summary>
    static void ShellOf(Component shooter, GameObject target)
    {
        // Throws if the shooter has no unfinished shell in flight, so callers fire first.
        Engine.Collide(Live<BounceBullet>().First(b => !b.isOver && b.shootParent == shooter.transform).gameObject, target);
        Engine.Frame(1f / 60f);
    }

    static void Fire(string scene, float seconds)
    {
        Tap(scene + "/GameCanvas/MainRoot/AttackJoystick", "OnPress", true);
        Engine.Wait(seconds);
        Tap(scene + "/GameCanvas/MainRoot/AttackJoystick", "OnPress", false);
    }

    static void Collect(EXTools.EXType type, int count, Component by)
    {
        // The pickups are copied before the loop, so collecting one cannot disturb the enumeration
        // of EXTools.All.
        foreach (EXTools tool in EXTools.All.Where(t => t.exType == type).Take(count).ToArray()) Engine.TriggerEnter(tool.gameObject, by.gameObject);
        Engine.Frame(1f / 60f);
    }

    /// <summary>An opponent with no armour nor heal-on-hit skill: its loss is the shell's power.</summary>
    static PKTankAI PlainOpponent() { return PKTankAI.All.First(t => t.cannonSet.GetArmorScale() == 1 && t.cannonSet.byHitAddHealthRate == 0); }

    [Fact]
    public void OpponentsStartApartChaseFireAndAreToppedUp()
    {
        PlayerPrefs.SetInt("ModelScoreTimeMode", 30);
        StartGame();
        Tap(Menu + "TankShowPanel/EndlessPKButton", "EndlessPKButton");
        Transform[] tanks = PKTankAI.All.Select(t => t.transform).Append(Player.transform).ToArray();
        // Five opponents plus the player.
        Assert.Equal(6, tanks.Length);
        // Every pair of tanks starts at least 18 units apart.
        Assert.All(tanks, a => Assert.All(tanks.Where(b => b != a), b => Assert.True(Vector3.Distance(a.position, b.position) >= 18f)));
        // Sum of each opponent's distance to its nearest other tank. This falls once they start
        // chasing.
        System.Func<float> apart = () => PKTankAI.All.Sum(t => tanks.Where(o => o != t.transform).Min(o => Vector3.Distance(o.position, t.transform.position)));
        float before = apart();
        Tap(Grade, "NextButton");
        Tap(Grade, "NextButton");
        Engine.Wait(1f);
        Assert.True(apart() < before);
        Assert.Contains(Live<BaseBullet>(), b => b.shootParent && b.shootParent.GetComponent<PKTankAI>());
        PKTankAI first = PKTankAI.All[0];
        // Up to 60 shells. The loop stops as soon as the destroyed opponent tests false.
        for (int i = 0; i < 60 && first; i++) Shell(first.gameObject);
        Assert.False(first);
        Engine.Frame(1f / 60f);
        // Right after a kill, only four named bars remain. A second later a replacement brings the
        // count back to five.
        Assert.Equal(4, Live<PKHealthBar>().Count(b => b.nameLabel.text != ""));
        Engine.Wait(1f);
        Assert.Equal(5, Live<PKHealthBar>().Count(b => b.nameLabel.text != ""));
        // With every used start point near the player tank, none is replaced until a point is far again.
        GameObject[] points = Engine.AllObjects().Where(go => go.transform.parent && go.transform.parent.name == "PKStartPoint").ToArray();
        Vector3[] spots = points.Select(p => p.transform.position).ToArray();
        // Every start point now sits on the player, so none counts as far.
        foreach (GameObject point in points) point.transform.position = Player.transform.position;
        PKTankAI second = PKTankAI.All[0];
        for (int i = 0; i < 60 && second; i++) Shell(second.gameObject);
        // The wait runs on another thread with a 30 s limit, so a spawner that keeps searching for
        // a free point fails the test instead of hanging it.
        Assert.True(System.Threading.Tasks.Task.Run(() => Engine.Wait(1f)).Wait(30000));
        Assert.Equal(4, Live<PKHealthBar>().Count(b => b.nameLabel.text != ""));
        for (int i = 0; i < points.Length; i++) points[i].transform.position = spots[i];
        Engine.Wait(1f);
        Assert.Equal(5, Live<PKHealthBar>().Count(b => b.nameLabel.text != ""));
    }

    [Fact]
    public void PlayerFiresOneShellAReloadAndTheStartShieldStopsThreeShells()
    {
        StartPK("TimePKButton");
        Fire("PKScene", 0.5f);
        Assert.Single(Live<BaseBullet>(), b => b.shootParent == Player.transform);
        PKTankAI target = PlainOpponent();
        float health = target.health;
        ShellOf(Player, target.gameObject);
        // A plain opponent loses exactly the player shell's power of 1.
        Assert.Equal(health - 1, target.health);
        Assert.True(Shown("Tank0(Clone)/Shield"));
        // The shield absorbs three shells and the fourth costs 2, so life goes from 10 to 8. The
        // hit words are the player's "-1" and this "-2".
        for (int i = 0; i < 4; i++) Shell(Player.gameObject);
        Assert.False(Shown("Tank0(Clone)/Shield"));
        Assert.Equal(8f, Player.life);
        Assert.Equal(new[] { "-1", "-2" }, HitWords());
        // A homing shell turns a little toward a tank slightly to its left, and not past it.
        BaseBullet homing = Spawn("Prefabs/Battle/Bullets/FollowBullet").GetComponent<BaseBullet>();
        // The shell starts 5 units from the tank, 10 degrees off its heading. The yaw must move
        // left but stay short of -10.
        homing.transform.position = Player.transform.position - Quaternion.Euler(0, -10, 0) * Vector3.forward * 5;
        homing.StartMove(BaseBullet.Target.Player, 1f);
        Engine.Wait(0.1f);
        Assert.InRange(Mathf.DeltaAngle(0, homing.transform.eulerAngles.y), -10f, -0.1f);
    }

    [Fact]
    public void PickupsLevelThePlayerUpAndEachLevelOffersASkill()
    {
        StartPK("TimePKButton");
        Assert.True(Shown(Canvas + "PKSkillPane"));
        Vector3 scale = Player.transform.localScale;
        Tap(Canvas + "PKSkillPane", "SkillButton1");
        Assert.Matches("^.+:.+。$", UIText(Canvas + "PKSkillShowPane/Text"));
        Assert.False(Shown(Canvas + "PKSkillPane"));
        // The first skill grows the tank by 4 %.
        Assert.Equal(scale * 1.04f, Player.transform.localScale);
        Collect(EXTools.EXType.EX, 10, Player);
        // Ten EX pickups reach level 2, which offers another skill.
        Assert.Equal("等级:2", UIText(Canvas + "PlayerEXPane/Level"));
        Assert.True(Shown(Canvas + "PKSkillPane"));
    }

    [Fact]
    public void CrownsAndHealthArePickedUpAndADeadPlayerDropsHalfItsCrowns()
    {
        StartPK("CrownPKButton");
        Collect(EXTools.EXType.Crown, 3, Player);
        for (int i = 0; i < 4; i++) Shell(Player.gameObject);
        Collect(EXTools.EXType.Health, 1, Player);
        Engine.Wait(1.1f);
        // Three crowns. Four shells: three shielded and one for 2, so 10 - 2 = 8. The health
        // pickup then adds 1, making 9. The 1.1 s wait lets the score pane refresh.
        Assert.Equal(("3", 9f), (MyScore(), Player.life));
        TankController tank = Player;
        // Five shells at 2 each take 9 below zero. Half of 3 crowns, rounded up, gives 2 dropped
        // and 1 kept.
        for (int i = 0; i < 5; i++) Shell(tank.gameObject);
        Assert.Equal(2, Live<PKCrown>().Length);
        // Five seconds is the death countdown. Picking one crown back up makes 1 + 1 = 2.
        Engine.Wait(5f);
        Engine.TriggerEnter(Live<PKCrown>()[0].gameObject, tank.gameObject);
        Engine.Wait(1.1f);
        Assert.Equal("2", MyScore());
    }

    [Fact]
    public void RoundEndShowsTheResultsPaysByRankAndKeepsTheBestScore()
    {
        StartPK("TimePKButton");
        int money = PlayerManager.Money;
        PKTankAI target = PlainOpponent();
        target.health = 1f; // nearly destroyed: one shell kills it
        Fire("PKScene", 0.1f);
        ShellOf(Player, target.gameObject);
        Engine.Wait(1.1f);
        // Setting the clock to 0.1 s ends the round within the next wait.
        Object.FindObjectOfType<Gameplay>().gameTime = 0.1f;
        Engine.Wait(0.2f);
        Assert.Equal("0:00", UIText(Canvas + "TimeText"));
        Assert.Equal(("击败敌人", "Player", "1"), (UIText(Canvas + "PKOverPanel/FirstTitle"), UIText(Canvas + "PKOverPanel/Name1"), UIText(Canvas + "PKOverPanel/Score1")));
        Assert.Equal(("1", "1"), (UIText(Canvas + "PKOverPanel/My/No"), UIText(Canvas + "PKOverPanel/My/Score")));
        // Finishing pays 50 and first place pays 50, so 100 in all.
        Assert.Equal("完成比赛 金币+50       排名奖励 金币+50", UIText(Canvas + "PKOverPanel/Money"));
        Assert.Equal((money + 100, 1), (PlayerManager.Money, GameManager.GetModelScore(GameManager.GameMode.TimeMode)));
        Assert.Equal(1, PlayerPrefs.GetInt("TodayMissionCountTimeFirst"));
        Tap(Canvas + "PKOverPanel", "MenuButton");
        Engine.Wait(0.5f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Shown(Menu + "TankShowPanel"));
    }

    [Fact]
    public void ResultsAskForARatingEveryOverRateTimeRoundsAndPayTheShownVideoReward()
    {
        StartPK("TimePKButton");
        HLInterface hl = AdManager.Instance.m_hlInterface;
        // Both switches must be on for the rating panel to be offered.
        hl.market_reviwed_status = hl.comment_ctrl_switch = 1;
        PKOverPanel over = Find<PKOverPanel>(Canvas + "PKOverPanel");
        bool[] prompts = Enumerable.Range(0, 3).Select(round =>
        {
            over.Show();
            Engine.Wait(1f);
            bool shown = Shown(Canvas + "PKRatePanel");
            Tap(Canvas + "PKRatePanel", "CloseButton");
            return shown;
        }).ToArray();
        // Only the second of three result screens asks for a rating.
        Assert.Equal(new[] { false, true, false }, prompts);
        int money = PlayerManager.Money;
        Tap(Canvas + "PKOverPanel", "FreeMoneyButton");
        Assert.Equal(("恭喜获得100金钱", money + 100), (UIText(Canvas + "PKUIWarningPanel/Text"), PlayerManager.Money));
    }

    [Fact]
    public void DeathPanelNamesTheKillerCountsDownAndThePlayerRevives()
    {
        StartGame();
        Tap(Menu + "TankShowPanel/TimePKButton", "TimePKButton");
        Engine.Wait(0.5f);
        // The tutorial pauses the game with a time scale of 0.
        Assert.Equal(("画面左侧控制坦克移动", 0f), (UIText(Grade + "/Text"), Time.timeScale));
        Tap(Grade, "NextButton");
        Assert.Equal("滑动右侧虚拟摇杆攻击敌方", UIText(Grade + "/Text"));
        Tap(Grade, "NextButton");
        Engine.Wait(0.5f);
        TankController tank = Player;
        // Seven shells: three shielded and four at 2, leaving 10 - 8 = 2 life. Opponent shells
        // then finish the tank so the killer is known.
        for (int i = 0; i < 7; i++) Shell(tank.gameObject);
        PKTankAI killer = null;
        for (int i = 0; i < 10 && tank.GetIsAlive(); i++)
        {
            killer = Live<BounceBullet>().First(b => !b.isOver && b.shootParent && b.shootParent.GetComponent<PKTankAI>()).shootParent.GetComponent<PKTankAI>();
            ShellOf(killer, tank.gameObject);
        }
        Assert.False(tank.gameObject.activeSelf);
        Assert.Equal("5", UIText(Canvas + "PlayerDiePanel/Time"));
        Assert.Equal("你被 <color=#ff0000>" + killer.tankName + "</color> 消灭了！", UIText(Canvas + "PlayerDiePanel/Kill"));
        Engine.Wait(3f);
        // The countdown shows 5, then 2 after 3 s. At about 5 s the tank revives with full life
        // and a fresh shield.
        Assert.Equal("2", UIText(Canvas + "PlayerDiePanel/Time"));
        Engine.Wait(2.1f);
        Assert.True(tank.GetIsAlive() && tank.life == tank.maxLife && Shown("Tank0(Clone)/Shield"));
    }

    [Fact]
    public void DestroyingEveryEnemyWinsTheLevel()
    {
        StartLevel();
        Assert.Equal("消灭所有敌人", UIText(Level + "/Canvas/MissionPanel/MissionText"));
        Spawn("Prefabs/Level/HumanEnemy");
        Tap(Level, "StartButton");
        Fire("LevelScene", 13f);
        foreach (EnemyAI enemy in EnemyAI.All.ToArray())
            for (int i = 0; i < 3 && enemy; i++) ShellOf(Player, enemy.gameObject);
        Engine.Wait(1f);
        Assert.Equal("胜利", Text(Over + "WinPane/Title"));
        Assert.Equal(1, PlayerManager.LevelPassed);
        // The win must come without any logged error.
        Assert.Empty(Engine.Errors);
    }

    // The rules the battles rest on.

    [Fact]
    public void ArmourCutsDamageAndDoubleHitsAddHalf()
    {
        StartPK("TimePKButton");
        PKTankAI target = PlainOpponent();
        target.cannonSet.AddSkill(12);
        target.cannonSet.AddSkill(12);
        for (int i = 0; i < 5; i++) Player.cannonSet.AddSkill(20);
        float health = target.health;
        Fire("PKScene", 0.1f);
        ShellOf(Player, target.gameObject);
        // Two armour skills scale damage by 0.8 × 0.8 = 0.64. Five double-hit skills make the
        // shell 1.5, so the loss is 1.5 × 0.64 = 0.96. Such hits show in yellow.
        Assert.Equal(health - 1.5f * 0.8f * 0.8f, target.health, 4);
        Color color = Live<HitWord>()[0].label.color;
        Assert.Equal(Color.yellow, new Color(color.r, color.g, color.b));
        Player.cannonSet.AddSkill(12);
        for (int i = 0; i < 4; i++) Shell(Player.gameObject);
        // After the shield stops three shells, the fourth costs 2 × 0.8 = 1.6, so life is 10 - 1.6
        // = 8.4.
        Assert.Equal(10f - 2f * 0.8f, Player.life, 4);
    }

    [Fact]
    public void SkillsStopAtTheirCapsAndOnlyOpenSkillsAreOffered()
    {
        StartPK("TimePKButton");
        Tap(Canvas + "PKSkillPane", "SkillButton1");
        // Every skill id from 0 to 28 except 6 to 8, five times each, to push the stats to their
        // caps.
        foreach (int id in Enumerable.Range(0, 29).Where(id => id < 6 || id > 8))
            for (int i = 0; i < 5; i++) Player.cannonSet.AddSkill(id);
        Cannon cannon = Player.cannon;
        Assert.Equal((5, 910f), (cannon.maxShootsInRow, cannon.bulletSpeed));
        Assert.Equal(0.512f, cannon.reloadTime, 4);
        Collect(EXTools.EXType.EX, 10, Player);
        // After levelling up, only the three skills not yet taken are offered.
        Assert.Equal(new[] { "skill_6", "skill_7", "skill_8" },
            Find<PKSkillPane>(Canvas + "PKSkillPane").buttonImage.Select(i => i.sprite.name).OrderBy(n => n));
    }

    [Fact]
    public void EndlessOpponentsOfALevelOnePlayerStartWithOneToFourSkills()
    {
        GameManager.SaveModelScore(30, GameManager.GameMode.TimeMode);
        StartPK("EndlessPKButton");
        Assert.All(PKTankAI.All, ai => Assert.InRange(ai.GetModeSecondScore(), 1, 4));
    }

    [Fact]
    public void EXRaisesThePlayerSeveralLevelsAtOnceUpToThirtyAndOpponentsOneACall()
    {
        StartPK("TimePKButton");
        PlayerEXPane pane = PlayerEXPane.Instance;
        // 30 EX lifts the player two levels at once, to level 3. 100000 EX stops at level 30.
        pane.AddEX(30f);
        Engine.Frame(1f / 60f);
        Assert.Equal(("等级:3", 300), (UIText(Canvas + "PlayerEXPane/Level"), pane.score));
        pane.AddEX(100000f);
        Assert.Equal(30, pane.playerLevel);
        PKTankAI ai = PKTankAI.All[0];
        // An opponent gains at most one level per AddEX call.
        ai.AddEX(50f);
        Assert.Equal((2, 1000), (ai.GetModeSecondScore(), ai.score));
    }

    [Fact]
    public void ScoreboardListsTiesTogetherThePlayerFirstAndRanksPastFive()
    {
        StartPK("TimePKButton");
        PKTankAI[] ai = PKTankAI.All.ToArray();
        ai[0].killCount = 2;
        ai[1].killCount = ai[2].killCount = 1;
        Engine.Wait(1.1f);
        // Tied tanks are listed together, with the player placed first among the zero-kill tanks.
        Assert.Equal(new[] { ai[0].tankName, ai[1].tankName, ai[2].tankName, "Player", ai[3].tankName }.Select((n, i) => "#" + (i + 1) + ":" + n),
            Enumerable.Range(1, 5).Select(i => UIText(Canvas + "PKScorePane/No" + i)));
        ai[3].killCount = ai[4].killCount = 1;
        Engine.Wait(1.1f);
        // With five tanks ahead, the player drops off the list and shows as #6 in their own row.
        Assert.Equal(("#5:" + ai[4].tankName, "#6:Player"), (UIText(Canvas + "PKScorePane/No5"), UIText(Canvas + "PKScorePane/MyNo")));
    }

    [Fact]
    public void DestroyedOpponentDropsHalfItsCrownsRoundedUpAndTakesNoneWhileDead()
    {
        StartPK("CrownPKButton");
        PKTankAI ai = PKTankAI.All[0];
        Collect(EXTools.EXType.Crown, 5, ai);
        for (int i = 0; i < 30 && ai.isAlive; i++) Shell(ai.gameObject);
        PKCrown[] dropped = Live<PKCrown>();
        // Five crowns: half rounded up, 3, are dropped and 2 are kept.
        Assert.Equal((3, 2), (dropped.Length, ai.crownCount));
        Engine.TriggerEnter(dropped[0].gameObject, ai.gameObject);
        Engine.Frame(1f / 60f);
        // A dead opponent touching a crown leaves it on the ground.
        Assert.Equal(3, Live<PKCrown>().Length);
    }

    [Fact]
    public void AnAreaShellDamagesABarrelAndAHomeOnce()
    {
        StartLevel();
        Spawn("Prefabs/Level/Barrel");
        Spawn("Prefabs/Level/ProtectionHome");
        Tap(Level, "StartButton");
        Barrel barrel = Barrel.All[0];
        barrel.lifes = 3f;
        ProtectionHome home = ProtectionHome.All[0];
        foreach (Component target in new Component[] { barrel, home })
        {
            BaseBullet shell = Spawn(EnemyShell).GetComponent<BaseBullet>();
            shell.bombRadius = 1f;
            shell.transform.position = target.transform.position;
            shell.StartMove(BaseBullet.Target.Enemy, 2f);
            Engine.Collide(shell.gameObject, target.gameObject);
            Engine.Frame(1f / 60f);
        }
        // Both targets lose 2, the shell's power, only once despite the direct hit and the blast
        // radius. The barrel goes from 3 to 1.
        Assert.Equal((1f, 8f), (barrel.lifes, home.lifes));
    }

    [Fact]
    public void HostagesSavedThenTheHelicopterWinALevelWhileEnemiesRemain()
    {
        StartLevel(2);
        Assert.Equal("解救所有人质", UIText(Level + "/Canvas/MissionPanel/MissionText"));
        Tap(Level, "StartButton");
        GameObject hostage = GameObject.Find("Hostage"), tank = Player.gameObject;
        Engine.TriggerEnter(hostage, tank);
        Engine.Wait(2f);
        // Leaving after 2 s holds back the rescue. It is still unfinished 4.5 s after returning
        // and done 2 s later.
        Engine.TriggerExit(hostage, tank);
        Engine.Frame(1f / 60f);
        Engine.TriggerEnter(hostage, tank);
        Engine.Wait(4.5f);
        Assert.False(Shown("Hostage/HumanParticle"));
        Engine.Wait(2f);
        Assert.True(Shown("Hostage/HumanParticle"));
        Assert.False(Shown(Over + "WinPane"));
        Engine.TriggerEnter(GameObject.Find("HostageHelicopter"), tank);
        Engine.Wait(6f);
        Assert.Equal("胜利", Text(Over + "WinPane/Title"));
        // Saving the hostages wins even though enemies remain.
        Assert.NotEmpty(EnemyAI.All);
    }

    [Fact]
    public void EngineersBackFromTheirWorkWinALevel()
    {
        StartLevel(3);
        Tap(Level, "StartButton");
        // A 1 s repair job keeps the engineers' round trip within the wait.
        foreach (EngineerTarPoint point in Live<EngineerTarPoint>()) point.fixTotalTime = 1f;
        Engine.TriggerEnter(GameObject.Find("EngineerPoint"), Player.gameObject);
        Engine.Wait(25.5f);
        Assert.Equal("胜利", Text(Over + "WinPane/Title"));
    }

    [Fact]
    public void LevelIsLostWhenAnEngineerDies()
    {
        StartLevel(3);
        Tap(Level, "StartButton");
        Engine.TriggerEnter(GameObject.Find("EngineerPoint"), Player.gameObject);
        Engine.Wait(5.5f);
        EngineerController engineer = EngineerController.All.First(e => e.tarPoint);
        for (int i = 0; i < 30 && engineer.isLive; i++) Shell(engineer.gameObject, EnemyShell);
        Engine.Wait(2f);
        Assert.Equal("任务失败", Text(Menu + "MoviePanel/FailContainer/Label"));
        Engine.Wait(5f);
        Assert.Equal("失败", Text(Over + "LostPane/Title"));
    }

    [Fact]
    public void LevelIsLostWhenTheTankDies()
    {
        StartLevel();
        Tap(Level, "StartButton");
        Fire("LevelScene", 4f);
        EnemyAI enemy = EnemyAI.All[0];
        for (int i = 0; i < 3 && enemy; i++) ShellOf(Player, enemy.gameObject);
        for (int i = 0; i < 30 && Player.GetIsAlive(); i++) Shell(Player.gameObject, EnemyShell);
        Engine.Wait(1.5f);
        // The enemy destroyed before the tank dies is worth 50.
        Assert.Equal(("失败", "我的得分：50"), (Text(Over + "LostPane/Title"), Text(Over + "LostPane/MyScoreLabel")));
    }

    [Fact]
    public void LevelIsLostWhenATargetReachesTheEndOfItsPath()
    {
        StartLevel(4);
        Tap(Level, "StartButton");
        Engine.Wait(21f);
        Assert.Equal("失败", Text(Over + "LostPane/Title"));
    }
}
