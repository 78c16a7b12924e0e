// The menu jobs as a player runs them from the host's start, then the rules they rest on:
// shortages, daily limits, cooldowns, locked levels and one part upgrade at a time.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the menu scene as a player would, through taps on named UI paths, and checks both what
/// the screen shows and what PlayerManager, EnergyManager, BluePointManager and PlayerPrefs hold
/// afterwards. Each test first seeds any state it needs directly, then calls StartGame, then taps
/// and waits; the helpers at the top read the visible shop page, total the blueprint cards and
/// close warnings. Most expected numbers follow from a default start of 1000 money, 20 diamonds and
/// 10 fuel, seen where one step changes them. The later tests cover the refusals: shortages, daily
/// limits, cooldowns, locked levels and one part upgrade at a time.
/// </summary>
public class MenuTests : WorldTest
{
    /// <summary>
    /// Path prefixes under the menu root; Boxes ends in a slash so a box button name can be
    /// appended directly.
    /// </summary>
    const string Root = "MenuUIRoot/", Show = Root + "TankShowPanel", Select = Root + "TankSelectPanel",
        UpGrade = Root + "TankUpGradePanel", Shop = Root + "ShopPanel", Boxes = Shop + "/BluePrintPage/";

    /// <summary>
    /// Current time in the seconds unit that EnergyManager uses, so cooldown keys set from it
    /// compare against the game's own clock.
    /// </summary>
    static int Now { get { return EnergyManager.GetCurrentSec(); } }
    /// <summary>
    /// Single throws unless exactly one of the three shop pages is shown, so every call also checks
    /// that the shop is open on one tab only.
    /// </summary>
    static string ShopTab() { return new[] { "MoneyPage", "DiamondPage", "BluePrintPage" }.Single(p => Shown(Shop + "/" + p)); }
    /// <summary>
    /// Sums the card counts of blueprint types 0 to 5, cast from ints, giving a total across all
    /// six types.
    /// </summary>
    static int Cards() { return Enumerable.Range(0, 6).Sum(i => BluePointManager.GetBluePrintCount((BluePointManager.BlueType)i)); }
    /// <summary>The warning popup's text; the player closes it.</summary>
    static string Warning()
    {
        // The text is read before the cancel tap, so it is captured while the popup still exists.
        string text = Text(Root + "WarningPopUp(Clone)/Text");
        Tap(Root + "WarningPopUp(Clone)", "CancleButton");
        return text;
    }
    /// <summary>
    /// Opens the shop from the top menu and then switches to the blueprint tab, where the boxes
    /// are.
    /// </summary>
    static void OpenBlueprintShop()
    {
        Tap(Root + "TopMenu", "ShopButton");
        Tap(Shop + "/Tabs/BluePrintTab", "TouchButton");
    }

    [Fact]
    public void MenuOpensOnTheTankShowPageWithTheEquippedTankAndTopMenu()
    {
        // Seeded before StartGame so the menu builds with tank 2 equipped and 100 experience,
        // which shows as level 2.
        PlayerManager.TankID = 2;
        PlayerManager.PlayerEX = 100;
        StartGame();
        Assert.True(Shown(Show + "/Buttons/TankSelectButton"));
        Assert.True(Shown("Showroom/TankShowManager/Tank2(Clone)"));
        Assert.Equal("等级:2", Text(Root + "TopMenu/PlayerLevelLabel"));
        // A fuel cap of 11 at level 2, against the /10 shown with default experience elsewhere,
        // shows the cap growing with player level.
        Assert.Equal("11", Text(Root + "TopMenu/Energy/EnergyLabel"));
        Assert.Equal("/11", Text(Root + "TopMenu/Energy/MaxEnergyLabel"));
        Assert.Equal("Player", Text(Show + "/NameInput/Label"));
    }

    [Fact]
    public void ButtonsOpenTheirPanelsBackStepsBackEscapeAsksToQuit()
    {
        StartGame();
        // Each tuple gives a button, the panel it opens and the panel one Back press returns to.
        // The three that return to LevelTankShowPanel need a second Back to reach the show panel.
        foreach (var (button, panel, back) in new[] { ("TankSelectButton", "TankSelectPanel", "TankShowPanel"),
            ("TankUpGradeButton", "TankUpGradePanel", "LevelTankShowPanel"), ("BluePointButton", "BluePrintPanel", "LevelTankShowPanel"),
            ("LevelButton", "LevelPanel", "LevelTankShowPanel"), ("RankingButton", "RankingPanel", "TankShowPanel") })
        {
            Tap(Show, button);
            // Gives the panel switch 0.2 seconds to finish before its visibility is checked.
            Engine.Wait(0.2f);
            Assert.True(Shown(Root + panel));
            Assert.False(Shown(Show));
            Tap("MenuUIRoot", "BackButton");
            Assert.True(Shown(Root + back));
            if (back == "LevelTankShowPanel") Tap("MenuUIRoot", "BackButton");
            Assert.True(Shown(Show));
        }
        // Escape then one frame at 60 fps should bring up the quit prompt, which asks whether to
        // quit the game.
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame(1f / 60f);
        Assert.Equal("确定要退出游戏吗？", Text(Root + "QuitPanel/Text"));
        // Cancel must hide the prompt, and then the menu Back button on the show page reopens it
        // so the quit button can be tried.
        Tap(Root + "QuitPanel", "CancleButton");
        Assert.False(Shown(Root + "QuitPanel"));
        Tap("MenuUIRoot", "BackButton");
        Tap(Root + "QuitPanel", "QuitButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void CentredTankShowsItsInfoAndIsBoughtOrUsed()
    {
        StartGame();
        Tap(Show, "TankSelectButton");
        Engine.Wait(0.5f);
        Assert.Equal("攻击类型:直线导弹", Text(Select + "/Info/ShootTypeLabel"));
        Assert.Equal("火力值:100", Text(Select + "/Info/ScoreLabel"));
        Assert.True(Shown(Select + "/IsUseButton"));
        // Centring Tank1 changes the info to the bouncing-missile type, and its coin price reads
        // 3000.
        Tap(Select + "/ScrollView/Grid/Tank1", "TouchButton");
        Assert.Equal("攻击类型:反弹导弹", Text(Select + "/Info/ShootTypeLabel"));
        Assert.Equal("10.00", Text(Select + "/Bars/PKHealthBar/Compare"));
        Assert.Equal("3000", Text(Select + "/BuyButton/BuyGrid/BuyMoneyButton/Label"));
        PlayerManager.Money = 5000;
        // With 5000 coins, buying at 3000 leaves 2000 and equips tank 1 at once, so the use button
        // shows again.
        Tap(Select, "BuyTankMoneyButton");
        Assert.Equal((1, 2000), (PlayerManager.TankID, PlayerManager.Money));
        Assert.True(Shown(Select + "/IsUseButton"));
        Tap(Select + "/ScrollView/Grid/Tank7", "TouchButton");
        Assert.Equal("¥6", Text(Select + "/BuyButton/BuyGrid/BuyRMBLabel"));
        // Tank 7 is priced in real money. The tap only shows the loading panel and must not grant
        // the tank until the store answers.
        Tap(Select, "BuyTankButton");
        Assert.True(Shown(Root + "LoadingPanel"));
        Assert.False(PlayerManager.IsTankHave(7));
        Tap(Select + "/ScrollView/Grid/Tank0", "TouchButton");
        Tap(Select, "UseTankButton");
        Assert.Equal(0, PlayerManager.TankID);
    }

    [Fact]
    public void PartUpgradeWaitsThenIsCollectedOrSkippedWithDiamonds()
    {
        StartGame();
        // The camera position before the upgrade panel opens, compared after returning to check
        // that the camera moves back home.
        Vector3 home = Camera.main.transform.position;
        Tap(Show, "TankUpGradeButton");
        Engine.Wait(0.5f);
        Assert.NotEqual(home, Camera.main.transform.position);
        Assert.Equal("炮塔", Text(UpGrade + "/LeftPane/PartLabel"));
        Assert.True(Shown(UpGrade + "/ScrollView/Grid/HeadButton/BestLabel"));
        // The first turret level costs 300, so the default 1000 coins drop to 700 after Buy.
        Assert.Equal("300", Text(UpGrade + "/LeftPane/BuyButton/MoneyLabel"));
        Tap(UpGrade, "BuyButton");
        Assert.Equal(700, PlayerManager.Money);
        // The wait label allows 10s or 9s, since a second may tick between Buy and the read.
        Assert.Matches("^(10|9)s$", Text(UpGrade + "/LeftPane/WaitButton/WaitTimeLabel"));
        Assert.Equal("1", Text(UpGrade + "/LeftPane/WaitButton/DiamondLabel"));
        // Moving the power part's wait end to one second ago makes it due, and a single frame
        // should swap the wait button for the collect button.
        PlayerManager.SetTankPartLevelWait(0, TankUpGradeBarUnit.PartType.Power, 0, Now - 1);
        Engine.Frame(1f / 60f);
        Assert.True(Shown(UpGrade + "/LeftPane/GetButton"));
        Tap(UpGrade, "GetButton");
        Assert.Equal(1, PlayerManager.GetTankPartLevel(0, 0));
        Assert.Equal("22.00", Text(UpGrade + "/LeftPane/Bars/PowerBar/Value"));
        PlayerManager.Money = 1000;
        Tap(UpGrade, "BuyButton");
        // The skip price is read off the label rather than fixed, so the diamond check stays valid
        // for any price: 20 default diamonds minus that price.
        int skip = int.Parse(Text(UpGrade + "/LeftPane/WaitButton/DiamondLabel"));
        Tap(UpGrade, "WaitButton");
        Assert.Equal((2, 20 - skip), (PlayerManager.GetTankPartLevel(0, 0), PlayerManager.Diamond));
        Tap("MenuUIRoot", "BackButton");
        // Two seconds for the camera to move back; a distance under 0.1 counts as home.
        Engine.Wait(2f);
        Assert.True(Vector3.Distance(home, Camera.main.transform.position) < 0.1f);
    }

    [Fact]
    public void BlueprintShowsItsLevelAndIsUnlockedWithCards()
    {
        // Stored before StartGame so the Money blueprint starts with 5 cards, enough for the
        // unlock that needs 2.
        PlayerPrefs.SetInt("BlueCountMoney", 5);
        StartGame();
        Tap(Show, "BluePointButton");
        Engine.Wait(0.2f);
        const string P = Root + "BluePrintPanel";
        Assert.Equal("吸血装置", Text(P + "/ScrollView/Grid/DestroyHealthButton/Name"));
        Assert.True(Shown(P + "/ScrollView/Grid/MoneyButton/UpMark"));
        Assert.Equal(("阶段1", "x5", "10%", "解锁", "2"), (Text(P + "/Info/LevelLabel"), Text(P + "/Info/CountLabel"),
            Text(P + "/Info/ValueLabel"), Text(P + "/BuyButton/Label"), Text(P + "/BuyButton/NeedLabel")));
        // Unlocking spends 2 of the 5 cards, leaving x3. The next stage needs 5 and would raise
        // the value from 10% to 20%.
        Tap(P, "BuyButton");
        Engine.Frame(1f / 60f);
        Assert.Equal(("阶段2", "x3", "20%", "研发下一阶段", "5"), (Text(P + "/Info/LevelLabel"), Text(P + "/Info/CountLabel"),
            Text(P + "/Info/NextValueLabel"), Text(P + "/BuyButton/Label"), Text(P + "/BuyButton/NeedLabel")));
        Assert.Equal(1, BluePointManager.GetBluePrintLevel(BluePointManager.BlueType.Money));
        // With 3 cards against 5 needed, the Money button's upgrade mark must disappear.
        Assert.False(Shown(P + "/ScrollView/Grid/MoneyButton/UpMark"));
    }

    [Fact]
    public void BoxesDropShakeOpenAndCreditTheirCards()
    {
        StartGame();
        OpenBlueprintShop();
        // The orange box takes the default 20 diamonds down to 5.
        Tap(Boxes + "BoxOrangeButton", "BuyButton");
        Assert.Equal(5, PlayerManager.Diamond);
        Assert.Equal("点击宝箱打开", Text(Root + "BluePrintBoxPopUp(Clone)/TouchLabel"));
        Tap(Root + "BluePrintBoxPopUp(Clone)", "TouchBox");
        // Four seconds lets the drop, shake and open play out before the five cards are counted
        // both in storage and as active card objects.
        Engine.Wait(4f);
        Assert.Equal(5, Cards());
        Assert.Equal(5, Engine.AllObjects().Count(go => go.name == "Card(Clone)" && go.activeInHierarchy));
        Assert.EndsWith("碎片", Text(Root + "BluePrintBoxPopUp(Clone)/Card(Clone)/Name"));
        Tap(Root + "BluePrintBoxPopUp(Clone)", "CancleButton");
        Assert.False(Shown(Root + "BluePrintBoxPopUp(Clone)"));
        Assert.Equal("每日限购10次(今日剩余10次)", Text(Boxes + "BoxWhiteButton/TimeLabel"));
        // The white box credits whichever blueprint type is stored under WhiteBoxBlueID, so the
        // test reads that key instead of fixing a type.
        var shown = (BluePointManager.BlueType)PlayerPrefs.GetInt("WhiteBoxBlueID");
        int before = BluePointManager.GetBluePrintCount(shown);
        Tap(Boxes + "BoxWhiteButton", "BuyButton");
        Assert.Equal(before + 1, BluePointManager.GetBluePrintCount(shown));
        // The first white box costs 1 diamond (5 to 4), uses one of today's 10 buys, and raises
        // the next price to 2.
        Assert.Equal((4, "每日限购10次(今日剩余9次)", "2"), (PlayerManager.Diamond, Text(Boxes + "BoxWhiteButton/TimeLabel"), Text(Boxes + "BoxWhiteButton/NeedLabel")));
    }

    [Fact]
    public void ShopTabsPacksFreeVideoAndFakeShop()
    {
        StartGame();
        Tap(Root + "TopMenu", "ShopButton");
        Assert.Equal("MoneyPage", ShopTab());
        // A fresh start shows the money page first, with a free 100-coin reward and a free mark on
        // its tab.
        Assert.Equal(("100", "免费"), (Text(Shop + "/MoneyPage/FreeMoneyButton/CountLabel"), Text(Shop + "/MoneyPage/FreeMoneyButton/TimeLabel")));
        Assert.True(Shown(Shop + "/Tabs/MoneyTab/Select/FreeMark"));
        Tap(Shop, "FreeMoneyButton");
        // Warning is evaluated first in the tuple, so the popup is closed before Money is read;
        // 1000 plus 100 gives 1100.
        Assert.Equal(("恭喜获得100金钱", 1100), (Warning(), PlayerManager.Money));
        Assert.EndsWith("后免费", Text(Shop + "/MoneyPage/FreeMoneyButton/TimeLabel"));
        Assert.False(Shown(Shop + "/Tabs/MoneyTab/Select/FreeMark"));
        Tap(Shop + "/Tabs/DiamondTab", "TouchButton");
        Assert.Equal("DiamondPage", ShopTab());
        // The diamond-pack tap shows 370 diamonds and the loading panel at once, before any store
        // reply.
        Tap(Shop, "BuyDiamondButton30");
        Assert.Equal(370, PlayerManager.Diamond);
        Assert.True(Shown(Root + "LoadingPanel"));
        // The fake shop is opened from its own Open control, and the real shop panel must then be
        // hidden.
        Tap(Root + "FakeShopPanel", "Open");
        Assert.True(Shown(Root + "FakeShopPanel") && !Shown(Shop));
        Tap(Root + "FakeShopPanel", "MoneyButton");
        Tap(Root + "FakeShopPanel", "DiamondButton");
        // The first money claim starts a cooldown that shows 04m59s. The diamond tap raises the
        // claimed warning.
        Assert.Equal(("领取成功", "04m59s"), (Warning(), Text(Root + "FakeShopPanel/MoneyButton/Label")));
        Tap(Root + "FakeShopPanel", "MoneyButton");
        // A second money tap during the cooldown pays nothing. The totals show one 10-coin claim
        // (1100 to 1110) and one diamond (370 to 371).
        Assert.Equal((1110, 371), (PlayerManager.Money, PlayerManager.Diamond));
    }

    [Fact]
    public void FuelRefillsByTimeAndFromThePopUp()
    {
        // Three fuel with the next refill 295 seconds away, so the popup timer must read 00:04:5x.
        PlayerPrefs.SetInt("GameEnergy", 3);
        PlayerPrefs.SetInt("EnergyNextAddTime", Now + 295);
        StartGame();
        Tap(Show, "LevelModeButton");
        Assert.True(Shown(Root + "TopMenu/EnergyButton"));
        Assert.Equal(("3", "/10"), (Text(Root + "TopMenu/Energy/EnergyLabel"), Text(Root + "TopMenu/Energy/MaxEnergyLabel")));
        Tap(Root + "TopMenu", "EnergyButton");
        Assert.StartsWith("恢复中:00:04:5", Text(Root + "EnergyPopUp(Clone)/TimeLabel"));
        Tap(Root + "EnergyPopUp(Clone)", "FreeButton");
        Assert.Equal("恭喜获得汽油x1", Warning());
        Assert.Equal("4", Text(Root + "TopMenu/Energy/EnergyLabel"));
        // Moving the refill time 601 seconds into the past lets one frame add fuel by elapsed
        // time, taking the label from 4 to 6.
        PlayerPrefs.SetInt("EnergyNextAddTime", Now - 601);
        Engine.Frame(1f / 60f);
        Assert.Equal("6", Text(Root + "TopMenu/Energy/EnergyLabel"));
        Tap(Root + "TopMenu", "EnergyButton");
        // Filling the tank costs 5 diamonds, 20 to 15. Once it is full, the buy is refused with
        // the full-tank warning and no charge.
        Tap(Root + "EnergyPopUp(Clone)", "BuyButton");
        Assert.Equal(("恭喜你的油箱已满", 15), (Warning(), PlayerManager.Diamond));
        Assert.Equal("10", Text(Root + "TopMenu/Energy/EnergyLabel"));
        Tap(Root + "TopMenu", "EnergyButton");
        Assert.Equal("你的油箱已满，快去战斗吧！", Text(Root + "EnergyPopUp(Clone)/TimeLabel"));
        Tap(Root + "EnergyPopUp(Clone)", "BuyButton");
        Assert.Equal(("你的油箱已满", 15), (Warning(), PlayerManager.Diamond));
    }

    [Fact]
    public void DailyGiftPaysOncePerDayThroughTheWeek()
    {
        StartGame();
        Tap(Show, "DayGiftButton");
        const string D = Root + "DayGiftPanel(Clone)";
        // Day 1 pays 100 coins, day 2 pays 5 diamonds and day 7 pays 500 coins.
        Assert.Equal(("100", "5", "500"), (Text(D + "/Days/Day1/Money"), Text(D + "/Days/Day2/Money"), Text(D + "/Days/Day7/Money")));
        Tap(D, "GetButton");
        Assert.Equal(1100, PlayerManager.Money);
        Assert.True(Shown(D + "/Days/Day1/FinishMark") && Shown(D + "/ReadyButton") && !Shown(D + "/GetButton"));
        Tap(D, "CloseButton");
        // Reopening the same day must not offer Get again, so the daily reward cannot be claimed
        // twice.
        Tap(Show, "DayGiftButton");
        Assert.False(Shown(D + "/GetButton"));
        Tap(D, "CloseButton");
        // Setting the last claim to yesterday's day of year makes day 2 claimable. It pays 5
        // diamonds (20 to 25) and leaves money at 1100.
        PlayerPrefs.SetInt("DayGiftLastDay", DateTime.Now.DayOfYear - 1);
        Tap(Show, "DayGiftButton");
        Tap(D, "GetButton");
        Assert.Equal((1100, 25), (PlayerManager.Money, PlayerManager.Diamond));
    }

    [Fact]
    public void FinishedDailyMissionPays200Once()
    {
        StartGame();
        // Adds exactly the count that the first mission needs, so only mission 0 becomes finished
        // and claimable while the other two stay unfinished.
        DayMissionManager.AddTodayMissionCount(DayMissionManager.GetTodayMissionType(0), DayMissionManager.GetTodayMissionNeedCount(0));
        Tap(Show, "DayMissionButton");
        const string M = Root + "DayMissionPanel(Clone)/Missions/Mission";
        Assert.Contains("" + DayMissionManager.GetTodayMissionNeedCount(1), Text(M + "1/Label"));
        Assert.True(Shown(M + "0/GetButton") && Shown(M + "1/UnFinishButton") && Shown(M + "2/UnFinishButton"));
        Tap(M + "0", "GetButton");
        // Claiming pays 200 on top of 1000 and swaps the get button for the finished mark.
        Assert.Equal(1200, PlayerManager.Money);
        Assert.True(Shown(M + "0/FinishMark") && !Shown(M + "0/GetButton"));
    }

    [Fact]
    public void LevelPagesOpenTheReachedLevelsAndWarnOfLowFirepower()
    {
        // With two levels passed, levels 1 to 3 are reachable, which shows as three labels at full
        // alpha.
        PlayerManager.LevelPassed = 2;
        StartGame();
        Tap(Show, "LevelButton");
        Engine.Wait(0.2f);
        const string L = Root + "LevelPanel";
        Assert.Equal(("第一战区", "1"), (Text(L + "/TitleLabel"), Text(L + "/Grid/LevelButton(Clone)/Label")));
        Assert.Equal(3, NewUIManager.Instance.levelPanel.buttonList.Count(b => b.label.alpha == 1f));
        Tap(L, "RightButton");
        Assert.Equal("第二战区", Text(L + "/TitleLabel"));
        Tap(L, "LeftButton");
        // Start plays the next level, level 3. Its needed firepower of 120 exceeds the starting
        // tank's 100, so the warning popup appears first.
        Tap(L, "StartButton");
        Assert.Equal("需要火力:120", Text(Root + "ScoreWarnPopUp(Clone)/NeedLabel"));
        Tap(Root + "ScoreWarnPopUp(Clone)", "PlayButton");
        Engine.Wait(0.2f);
        // Playing anyway loads level_1003 and spends one fuel, 10 to 9.
        Assert.Equal(("level_1003", 9), (Application.loadedLevelName, EnergyManager.Energy));
    }

    [Fact]
    public void RankingPlacesThePlayerByScoreInEachMode()
    {
        // A stored time-mode score of 57 falls between the fixed rows, placing the player third of
        // 50.
        PlayerPrefs.SetInt("ModelScoreTimeMode", 57);
        StartGame();
        Tap(Show, "RankingButton");
        const string R = Root + "RankingPanel";
        Assert.Equal(("排名", "击败敌人"), (Text(R + "/Title/No"), Text(R + "/Title/Score")));
        var rows = Find<UIGrid>(R + "/ScrollView/Grid").GetChildList().Select(t => t.GetComponent<PKRankingUnit>()).ToList();
        Assert.Equal(50, rows.Count);
        Assert.Equal(("1", "小飞侠", "62"), (rows[0].noLabel.text, rows[0].nameLabel.text, rows[0].scoreLabel.text));
        Assert.Equal(("Player", "57", "飓风"), (rows[2].nameLabel.text, rows[2].scoreLabel.text, rows[3].nameLabel.text));
        Assert.Equal(("3", "57"), (Text(R + "/MyRow/No"), Text(R + "/MyRow/Score")));
        // In endless mode the player has no stored score, so both cells of the player's row show
        // the placeholder text.
        Tap(R + "/Tabs/EndlessTab", "ToSelect");
        Assert.Equal(("得分", "暂无成绩", "暂无排名"), (Text(R + "/Title/Score"), Text(R + "/MyRow/Score"), Text(R + "/MyRow/No")));
        // The crown tab refills the grid, so the rows are read again before checking its first and
        // last entries.
        Tap(R + "/Tabs/CrownTab", "ToSelect");
        rows = Find<UIGrid>(R + "/ScrollView/Grid").GetChildList().Select(t => t.GetComponent<PKRankingUnit>()).ToList();
        Assert.Equal(("皇冠", "Max", "41"), (Text(R + "/Title/Score"), rows[0].nameLabel.text, rows[0].scoreLabel.text));
        Assert.Equal(("50", "战神", "暂无排名"), (rows[49].noLabel.text, rows[49].nameLabel.text, Text(R + "/MyRow/No")));
    }

    [Fact]
    public void EndlessOpensAtATimeBestOf30AndEntersABattleScene()
    {
        StartGame();
        Tap(Show + "/EndlessPKButton", "EndlessPKButton");
        // Without a 30-kill time-mode game, endless is refused with a warning, and the scene stays
        // Menu.
        Assert.Equal("限时模式单局消灭30量坦克开启", Warning());
        Assert.Equal("Menu", Application.loadedLevelName);
        // Saving a time-mode score of 30 meets the condition, so the same tap then switches to
        // endless mode and loads a level_000 scene.
        GameManager.SaveModelScore(30, GameManager.GameMode.TimeMode);
        Tap(Show + "/EndlessPKButton", "EndlessPKButton");
        Engine.Wait(0.2f);
        Assert.Equal(GameManager.GameMode.EndlessMode, GameManager.gameMode);
        Assert.StartsWith("level_000", Application.loadedLevelName);
    }

    [Fact]
    public void PlayerNameIsKeptAndAnEmptyEntryRestoresIt()
    {
        StartGame();
        UILabel name = Find<UILabel>(Show + "/NameInput/Label");
        // The label text is set directly and then submitted, standing in for typing into the
        // input.
        name.text = "Ace";
        Tap(Show + "/NameInput", "OnSubmit");
        Assert.Equal("Ace", GameManager.GetPlayerName());
        // An empty submit must put the saved name back into the label and keep the stored name
        // unchanged.
        name.text = "";
        Tap(Show + "/NameInput", "OnSubmit");
        Assert.Equal(("Ace", "Ace"), (name.text, GameManager.GetPlayerName()));
    }

    [Fact]
    public void OldShopMarksPricesAndBuysThroughTheConfirmPopUp()
    {
        StartGame();
        // Money is set after StartGame and before the old shop spawns, so its prices are coloured
        // against 8000.
        PlayerManager.Money = 8000;
        Spawn("Prefabs/UI/OldShop");
        Engine.Frame(1f / 60f);
        const string O = "OldShop(Clone)/";
        var price = Find<UnityEngine.UI.Text>(O + "Tanks/Tank2/Pay/Text");
        // Tank 2 costs 6000, which 8000 can pay, so its price is white.
        Assert.Equal(("6000", Color.white), (price.text, price.color));
        Assert.True(Shown(O + "Tanks/Tank0/Get") && Shown(O + "Tanks/Tank0/Select") && !Shown(O + "Tanks/Tank1/Select"));
        Tap(O + "Tanks/Tank1", "CheckButton");
        Assert.Equal("3000", Find<UnityEngine.UI.Text>(O + "BuyTankPopUp/PayText").text);
        // Confirming spends 3000 (8000 to 5000), owns and equips tank 1, and closes the popup.
        // Tank 2's price turns red because 5000 is below 6000.
        Tap(O + "BuyTankPopUp", "OKButton");
        Assert.Equal((5000, 1, true), (PlayerManager.Money, PlayerManager.TankID, PlayerManager.IsTankHave(1)));
        Assert.True(Shown(O + "Tanks/Tank1/Get") && Shown(O + "Tanks/Tank1/Select") && !Shown(O + "BuyTankPopUp"));
        Assert.Equal(Color.red, price.color);
        // An unaffordable tank must not open the confirm popup. Checking an owned tank just equips
        // it and moves the select mark.
        Tap(O + "Tanks/Tank2", "CheckButton");
        Assert.False(Shown(O + "BuyTankPopUp"));
        Tap(O + "Tanks/Tank0", "CheckButton");
        Assert.True(PlayerManager.TankID == 0 && !Shown(O + "Tanks/Tank1/Select"));
    }

    [Fact]
    public void WonLevelPaysLevelsUpAndNextOpensTheLevelList()
    {
        // 80 experience plus this level's 25 makes 105, enough to pass the level threshold and
        // show the level-up popup.
        PlayerManager.PlayerEX = 80;
        StartGame();
        Tap(Show, "LevelButton");
        Engine.Wait(0.2f);
        Tap(Root + "LevelPanel/Grid/LevelButton(Clone)", "TouchButton");
        WinTheLevel();
        Assert.Equal(("250", "25"), (Text(Root + "OverPanel/WinPane/MoneyLabel"), Text(Root + "OverPanel/WinPane/EXLabel")));
        Assert.Equal((1250, 105, 1), (PlayerManager.Money, PlayerManager.PlayerEX, PlayerManager.LevelPassed));
        Assert.True(Shown(Root + "LevelUpPopUp(Clone)"));
        // The level-up adds 2 diamonds (20 to 22), 2 cards and fuel. Fuel reads 11 after one was
        // spent to enter the level, matching the level-2 cap.
        Assert.Equal((22, 2, 11), (PlayerManager.Diamond, Cards(), EnergyManager.Energy));
        // Next returns to Menu and opens the level list on the first zone.
        Tap(Root + "OverPanel", "NextButton");
        Engine.Wait(0.5f);
        Assert.Equal(("Menu", "第一战区"), (Application.loadedLevelName, Text(Root + "LevelPanel/TitleLabel")));
    }

    /// <summary>The level's opening, its mission panel's start, then a win and the results.</summary>
    static void WinTheLevel()
    {
        // Three seconds covers the level's opening before the mission panel is looked for.
        Engine.Wait(3f);
        // Finds the one Gameplay whose mission panel is active, so it ignores inactive Gameplay
        // objects.
        Gameplay play = Engine.AllObjects().Select(go => go.GetComponent<Gameplay>()).First(g => g && g.missionPanel && g.missionPanel.activeSelf);
        Tap(Engine.PathOf(play.gameObject), "StartButton");
        play.SetGameOver(true, 0f);
        // Five seconds lets the game-over sequence reach the results panel.
        Engine.Wait(5f);
    }

    [Fact]
    public void BlueprintBonusIsItsPercentAndAReplayCountsItsPickupsFromZero()
    {
        // A Money blueprint at level 5, set before StartGame, so the results apply its bonus.
        BluePointManager.SetBluePrintLevel(BluePointManager.BlueType.Money, 5);
        StartGame();
        Tap(Show, "LevelButton");
        Engine.Wait(0.2f);
        Tap(Root + "LevelPanel/Grid/LevelButton(Clone)", "TouchButton");
        Engine.Wait(1f);
        // Set after the level loads and one second passes, so these pickups are what the results
        // count: 40 coins and one box.
        PlayerManager.levelMoney = 40;
        PlayerManager.boxMoney = 1;
        WinTheLevel();
        // Against the 250 base seen without the blueprint, 375 and 60 (from 40) each reflect a 50%
        // raise. The x1 is the single box.
        Assert.Equal(("375", "60", "x1"), (Text(Root + "OverPanel/WinPane/MoneyLabel"), Text(Root + "OverPanel/WinPane/WinMoneyLabel"), Text(Root + "OverPanel/Get/MoneyLabel")));
        int money = PlayerManager.Money;
        // Replaying must count pickups from zero, which shows as 0 and x0. The replay pays 37,
        // credited on top of the earlier balance.
        Tap(Root + "OverPanel", "ReplayButton");
        WinTheLevel();
        Assert.Equal(("37", "0", "x0"), (Text(Root + "OverPanel/WinPane/MoneyLabel"), Text(Root + "OverPanel/WinPane/WinMoneyLabel"), Text(Root + "OverPanel/Get/MoneyLabel")));
        Assert.Equal(money + 37, PlayerManager.Money);
    }

    [Fact]
    public void StoreRequestWaitsAndOnlyABoughtProductCredits()
    {
        StartGame();
        // The store manager must list product2 among its product ids before any purchase is tried.
        Assert.Contains("product2", IOSInAppPurchaseManager.instance.productIds);
        Tap(Root + "TopMenu", "ShopButton");
        Tap(Shop, "BuyMoneyButton");
        // While the loading panel waits for the store, money already reads 21000.
        Assert.Equal(("加载中...", 21000), (Text(Root + "LoadingPanel/Label"), PlayerManager.Money));
        // A product_bought event for product0 brings money to 41000, closes the loading panel and
        // shows the success warning.
        IOSInAppPurchaseManager.instance.dispatch("product_bought", new IOSStoreKitResponse { productIdentifier = "product0" });
        Engine.Frame(1f / 60f);
        Assert.Equal(("恭喜购买成功", 41000), (Warning(), PlayerManager.Money));
        Assert.False(Shown(Root + "LoadingPanel"));
        // product1 adds 30 diamonds (20 to 50), and product2 grants and equips tank 7.
        IOSInAppPurchaseManager.instance.dispatch("product_bought", new IOSStoreKitResponse { productIdentifier = "product1" });
        IOSInAppPurchaseManager.instance.dispatch("product_bought", new IOSStoreKitResponse { productIdentifier = "product2" });
        Assert.Equal((50, 7, true), (PlayerManager.Diamond, PlayerManager.TankID, PlayerManager.IsTankHave(7)));
    }

    [Fact]
    public void InterstitialAfterALevelAndNotOnReturnWhileConfigSaysNo()
    {
        StartGame();
        AdManager ads = AdManager.Instance;
        // Ending a fullscreen sets the interstitial flag, and two seconds later it is cleared
        // again.
        ADController.OverFullScreen();
        Assert.True(ads.showInterstitial);
        Engine.Wait(2f);
        Assert.False(ads.showInterstitial);
        Assert.InRange(ADController.BackApplicationCD, 1.5f, 2.5f);
        // A pause and resume with one frame after it must leave the return cooldown in the same
        // range, so returning to the app gets no interstitial of its own.
        Engine.Pause(true);
        Engine.Pause(false);
        Engine.Frame(1f / 60f);
        Assert.InRange(ADController.BackApplicationCD, 1.5f, 2.5f);
    }

    [Fact]
    public void WebPopUpOnceAndReviewModeButtons()
    {
        StartGame();
        Assert.Equal("前往", Text(Root + "WebPopUp(Clone)/URLButton/Label"));
        Tap(Root + "WebPopUp(Clone)", "CloseButton");
        Assert.False(Shown(Root + "WebPopUp(Clone)"));
        // The shown flag is reset, yet going to the level mode and back must not reopen the web
        // popup.
        WebPopUp.haveShow = false;
        Tap(Show, "LevelModeButton");
        Tap("MenuUIRoot", "BackButton");
        Assert.True(Shown(Show) && !Shown(Root + "WebPopUp(Clone)"));
        Tap(Root + "TopMenu", "ShopButton");
        Tap(Root + "TopMenu", "EnergyButton");
        // Before review approval, the shop price mark and the fuel popup's free button are
        // transparent and the buttons sit at x 0.
        Assert.Equal((0f, 0f), (Find<UISprite>(Shop + "/MoneyPage/BuyMoneyButton/WXMark").alpha, Find<Transform>(Shop + "/MoneyPage/BuyMoneyButton/PriceLabel").localPosition.x));
        Assert.Equal((0f, 0f), (Find<UISprite>(Root + "EnergyPopUp(Clone)/FreeButton").alpha, Find<Transform>(Root + "EnergyPopUp(Clone)/BuyButton").localPosition.x));
        Assert.True(Shown(Show + "/WebButton"));
        Assert.NotNull(AdManager.Instance.m_hlInterface);
        // Once the review status is 1, a single frame must show the free button, move the buy
        // button to x 150 and hide the web button.
        AdManager.Instance.m_hlInterface.market_reviwed_status = 1;
        Engine.Frame(1f / 60f);
        Assert.Equal((1f, 150f), (Find<UISprite>(Root + "EnergyPopUp(Clone)/FreeButton").alpha, Find<Transform>(Root + "EnergyPopUp(Clone)/BuyButton").localPosition.x));
        Assert.False(Shown(Show + "/WebButton"));
    }

    [Fact]
    public void TutorialHiddenLayoutFittedDebugButtonsAndSamplesRun()
    {
        StartGame();
        // The grid cell width and the button sprite width must match at 284.
        Assert.Equal((284f, 284), (Find<UIGrid>(Show + "/Buttons").cellWidth, Find<UISprite>(Show + "/Buttons/TankSelectButton").width));
        // The tutorial panel is forced on; opening the level list must hide it again.
        NewUIManager.Instance.teachPanel.gameObject.SetActive(true);
        Tap(Show, "LevelButton");
        Engine.Wait(0.1f);
        Assert.False(Shown(Root + "TeachPanel"));
        Spawn("Prefabs/Samples");
        Engine.Wait(0.5f);
        Assert.Equal("固定遥杆", Text("Samples(Clone)/ControllerButton/Label"));
        // The controller toggle switches the joystick mode and grants 10000 coins and 10000
        // diamonds (1000 to 11000, 20 to 10020).
        Tap("Samples(Clone)/ControllerButton", "ChangeButton");
        Assert.Equal(("移动遥杆", 11000, 10020), (Text("Samples(Clone)/ControllerButton/Label"), PlayerManager.Money, PlayerManager.Diamond));
        // The test button adds another 10000 coins, sets 36 levels passed and leaves 9 fuel.
        Tap("Samples(Clone)/TestButton", "TouchButton");
        Assert.Equal((21000, 36, 9), (PlayerManager.Money, PlayerManager.LevelPassed, EnergyManager.Energy));
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, Find<UnityEngine.UI.Text>("Samples(Clone)/AppInfo").text);
        // The sample object's position before a half-second wait, compared afterwards to check
        // that it moves.
        Vector3 at = GameObject.Find("Samples(Clone)/MoveSample").transform.position;
        Engine.Wait(0.5f);
        Assert.NotEqual(at, GameObject.Find("Samples(Clone)/MoveSample").transform.position);
        Assert.NotEmpty(GUILayout.labels);
        Assert.True(Find<Camera>("Samples(Clone)/ViewportCamera").rect.width < 1f);
    }

    [Fact]
    public void ShortOfCoinsDiamondsOrCardsOpensTheShopOnThatTabAndChargesNothing()
    {
        // Seeded as too poor for every purchase tried here, so each one must open the shop on the
        // tab for the missing currency.
        PlayerManager.Money = 100;
        PlayerManager.Diamond = 2;
        StartGame();
        Tap(Show, "TankSelectButton");
        Engine.Wait(0.5f);
        // Tank 1 costs coins and tank 4 costs diamonds, so the shop should open on the money page
        // and the diamond page in turn.
        foreach (var (tank, buy, tab) in new[] { ("Tank1", "BuyTankMoneyButton", "MoneyPage"), ("Tank4", "BuyTankButton", "DiamondPage") })
        {
            Tap(Select + "/ScrollView/Grid/" + tank, "TouchButton");
            Tap(Select, buy);
            Assert.Equal(tab, ShopTab());
            Tap("MenuUIRoot", "BackButton");
        }
        Tap(Show, "BluePointButton");
        Engine.Wait(0.2f);
        Tap(Root + "BluePrintPanel", "BuyButton");
        Assert.Equal("BluePrintPage", ShopTab());
        // A box the diamonds can't pay for sends the shop from the blueprint page to the diamond
        // page.
        Tap(Boxes + "BoxOrangeButton", "BuyButton");
        Assert.Equal("DiamondPage", ShopTab());
        Tap(Show, "TankUpGradeButton");
        Engine.Wait(0.5f);
        Tap(UpGrade, "BuyButton");
        Assert.Equal("MoneyPage", ShopTab());
        // No purchase may charge anything. Money, diamonds, cards, blueprint level, tank ownership
        // and part waits all stay at their seeded or default values.
        Assert.Equal((100, 2, 0, 0), (PlayerManager.Money, PlayerManager.Diamond, Cards(), BluePointManager.GetBluePrintLevel(0)));
        Assert.False(PlayerManager.IsTankHave(1) || PlayerManager.IsTankHave(4) || PlayerManager.IsTankPartWait(0, 0, 0));
    }

    [Fact]
    public void DailyLimitsStopWhiteBoxesBlueFreeBoxesAndFreeVideosUntilTomorrow()
    {
        int today = DateTime.Now.DayOfYear;
        // Each tuple gives a last-day key, a remaining-count key and a count. Dating all three to
        // today leaves one white box and no free blue box or free video.
        foreach (var (day, left, count) in new[] { ("WhiteBoxLastDay", "WhiteBoxLiftTime", 1), ("BlueBoxLastDay", "BlueBoxLiftTime", 0), ("FreeMoneyLastDay", "FreeMoneyLiftTime", 0) })
        {
            PlayerPrefs.SetInt(day, today);
            PlayerPrefs.SetInt(left, count);
        }
        StartGame();
        OpenBlueprintShop();
        Assert.Equal(("每日限购10次(今日剩余1次)", "10"), (Text(Boxes + "BoxWhiteButton/TimeLabel"), Text(Boxes + "BoxWhiteButton/NeedLabel")));
        // The last white box costs 10. The second tap is refused, so 20 drops to 10 once and only
        // one card arrives.
        Tap(Boxes + "BoxWhiteButton", "BuyButton");
        Tap(Boxes + "BoxWhiteButton", "BuyButton");
        Assert.Equal((10, 1), (PlayerManager.Diamond, Cards()));
        Assert.True(Shown(Boxes + "BoxWhiteButton/BuyOverCover"));
        Assert.Equal("今日免费次数已用光", Text(Boxes + "BoxBlueButton/TimeLabel"));
        // With no free blue box left today, buying one costs 3 diamonds, 10 to 7.
        Tap(Boxes + "BoxBlueButton", "BuyButton");
        Assert.Equal(7, PlayerManager.Diamond);
        Tap(Shop + "/Tabs/MoneyTab", "TouchButton");
        Tap(Shop, "FreeMoneyButton");
        Assert.Equal(("今日免费次数已用完", "今日免费次数已用完", 1000), (Warning(), Text(Shop + "/MoneyPage/FreeMoneyButton/TimeLabel"), PlayerManager.Money));
        // Moving the white box's last day to yesterday resets its counter to 10 when the tab is
        // opened again.
        PlayerPrefs.SetInt("WhiteBoxLastDay", today - 1);
        Tap(Shop + "/Tabs/BluePrintTab", "TouchButton");
        Assert.Equal("每日限购10次(今日剩余10次)", Text(Boxes + "BoxWhiteButton/TimeLabel"));
    }

    [Fact]
    public void CooldownsMakeBlueBoxesPurpleBoxesAndFreeVideosPaidUntilTheyEnd()
    {
        StartGame();
        OpenBlueprintShop();
        // Each tuple gives a box, its cooldown key, its paid price and a pattern for the timer.
        // The blue timer starts at 10 minutes with four free uses left, and the purple timer at 12
        // hours. The patterns allow a few seconds of drift.
        foreach (var (box, key, price, wait) in new[] { ("BoxBlueButton", "BlueBoxNextTime", 3, "^00:(10:00|09:5.)后免费，今日还能免费领取4次$"),
            ("BoxPurpleButton", "PurpleBoxNextTime", 10, "^(12:00:00|11:59:5.)后免费$") })
        {
            int diamonds = PlayerManager.Diamond;
            // The first tap is free and starts the cooldown. The second tap during the cooldown
            // charges the listed price.
            Tap(Boxes + box, "BuyButton");
            Assert.Matches(wait, Text(Boxes + box + "/TimeLabel"));
            Tap(Boxes + box, "BuyButton");
            Assert.Equal(diamonds - price, PlayerManager.Diamond);
            // Moving the cooldown end into the past lets one frame bring back the free label.
            PlayerPrefs.SetInt(key, Now - 1);
            Engine.Frame(1f / 60f);
            Assert.True(Shown(Boxes + box + "/FreeLabel"));
        }
        Tap(Shop + "/Tabs/DiamondTab", "TouchButton");
        Tap(Shop, "FreeDiamondButton");
        Assert.StartsWith("恭喜获得", Warning());
        Tap(Shop, "FreeDiamondButton");
        Assert.Equal("免费时间未到，请稍后再来", Warning());
        // With time scale at zero, a 301-second frame must still end the free-diamond cooldown, so
        // that cooldown does not run on scaled game time.
        Time.timeScale = 0f;
        Engine.Frame(301f);
        Time.timeScale = 1f;
        Assert.Equal("免费", Text(Shop + "/DiamondPage/FreeDiamondButton/TimeLabel"));
    }

    [Fact]
    public void LevelsPastTheNextOneAreLockedAndIgnoreTaps()
    {
        // With one level passed, levels 1 and 2 are open (alpha 1) and level 3 is locked (alpha
        // 0).
        PlayerManager.LevelPassed = 1;
        StartGame();
        Tap(Show, "LevelButton");
        Engine.Wait(0.2f);
        var buttons = NewUIManager.Instance.levelPanel.buttonList;
        Assert.Equal((1f, 1f, 0f), (buttons[0].label.alpha, buttons[1].label.alpha, buttons[2].label.alpha));
        // Tapping the locked level must do nothing: no scene change, no fuel spent and no
        // firepower warning.
        Engine.Tap(buttons[2].gameObject, "TouchButton", null);
        Engine.Wait(0.2f);
        Assert.Equal(("Menu", 10), (Application.loadedLevelName, EnergyManager.Energy));
        Assert.False(Shown(Root + "ScoreWarnPopUp(Clone)"));
        // The next zone is all locked at this progress, so every label there has alpha 0.
        Tap(Root + "LevelPanel", "RightButton");
        Assert.All(buttons, b => Assert.Equal(0f, b.label.alpha));
        Tap(Root + "LevelPanel", "LeftButton");
        // Level 2 is open and loads directly as level_1002.
        Engine.Tap(buttons[1].gameObject, "TouchButton", null);
        Engine.Wait(0.2f);
        Assert.Equal("level_1002", Application.loadedLevelName);
    }

    [Fact]
    public void TankSelectShowsATankCentredAgainAfterThePanelReopens()
    {
        StartGame();
        Tap(Show, "TankSelectButton");
        Engine.Wait(0.5f);
        UICenterOnChild view = Find<UICenterOnChild>(Select + "/ScrollView");
        // Centres Tank1 before leaving. After the panel reopens, the info shows the
        // straight-missile type again, and centring Tank1 once more updates it.
        view.CenterOn(Find<Transform>(Select + "/ScrollView/Grid/Tank1"));
        Tap("MenuUIRoot", "BackButton");
        Tap(Show, "TankSelectButton");
        Engine.Wait(0.5f);
        Assert.Equal("攻击类型:直线导弹", Text(Select + "/Info/ShootTypeLabel"));
        view.CenterOn(Find<Transform>(Select + "/ScrollView/Grid/Tank1"));
        Assert.Equal("攻击类型:反弹导弹", Text(Select + "/Info/ShootTypeLabel"));
    }

    [Fact]
    public void UpgradeMarkAndPanelFollowTheEquippedTanksWaitingPart()
    {
        PlayerManager.TankID = 1;
        // Tank 1's gun part waits until a minute from now, so the upgrade mark stays hidden, and
        // the panel opens on that gun part rather than the default turret.
        PlayerManager.SetTankPartLevelWait(1, TankUpGradeBarUnit.PartType.ShootRate, 0, Now + 60);
        StartGame();
        Assert.False(Shown(Show + "/Buttons/TankUpGradeButton/UpGradeMark"));
        Tap(Show, "TankUpGradeButton");
        Engine.Wait(0.5f);
        Assert.Equal("炮管", Text(UpGrade + "/LeftPane/PartLabel"));
    }

    [Fact]
    public void OnlyOnePartUpgradesAtATime()
    {
        StartGame();
        Tap(Show, "TankUpGradeButton");
        Engine.Wait(0.5f);
        // Starts the turret upgrade, leaving 700 coins, then tries the gun part while that wait
        // still runs.
        Tap(UpGrade, "BuyButton");
        Tap(UpGrade + "/ScrollView/Grid/GunButton", "TouchButton");
        Tap(UpGrade, "BuyButton");
        // The second upgrade is refused with a warning to finish the current part first. Money
        // stays at 700 and the gun part has no wait.
        Assert.Equal(("请在当前部件升级完成后，再开始下一个部件升级", 700), (Warning(), PlayerManager.Money));
        Assert.False(PlayerManager.IsTankPartWait(0, TankUpGradeBarUnit.PartType.ShootRate, 0));
        // Once the turret's wait is due, the gun upgrade starts and takes coins.
        PlayerManager.SetTankPartLevelWait(0, TankUpGradeBarUnit.PartType.Power, 0, Now - 1);
        Tap(UpGrade, "BuyButton");
        Assert.True(PlayerManager.IsTankPartWait(0, TankUpGradeBarUnit.PartType.ShootRate, 0));
        Assert.True(PlayerManager.Money < 700);
    }
}
