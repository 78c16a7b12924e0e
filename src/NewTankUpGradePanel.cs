/*
 * Upgrade screen for the four parts of the equipped tank. Enabling hides the left pane, and after
 * 0.1 seconds firstSet centers the grid on a part with a recorded upgrade wait or on the
 * best-scoring part; centering calls that button's TouchButton. ReShowUI loads the part's level
 * and next-level time, diamond and money costs into fields that Update reads every frame to choose
 * the buy, wait or get button. Upgrading is two steps: BuyButton pays money and records a finish
 * time, and GetButton adds the level; WaitButton pays diamonds to skip the wait.
 */
using System;
using UnityEngine;

public class NewTankUpGradePanel : MonoBehaviour
{
    public UICenterOnChild centerOnChild;

    public int selectPartID;
    public UIGrid grid;

    public UISprite partMark;
    public UILabel partLabel;
    public UILabel partDescribe;
    public UIButton buyButton;
    public UILabel moneyLabel;
	public UIButton getButton;
	public UIButton waitButton;
    public TankUpGradeBarUnit[] barUnitArr = new TankUpGradeBarUnit[5];
	public UISprite[] starArr = new UISprite[5];
	public UISprite loadBar;
    public UILabel waitTimeLabel;
	public UILabel diamondLabel;
	public UILabel waitFreeLabel;
    public UIWidget leftPane;

	public UILabel scoreNeedLabel;
	public UILabel fullLevelLabel;

	/// <summary>
	/// needMoney, nextNeedTime and nextNeedDiamond are set by ReShowUI only below max level,
	/// otherwise they keep the previous part's values.
	/// </summary>
	int needMoney;
	int currentLevel;
	int selectTankID;
    int nextNeedTime;
    int nextNeedDiamond;
    /// <summary>
    /// Diamond price to skip the wait, recomputed by Update each frame and charged by WaitButton.
    /// </summary>
    int currentNeedDiamond;
	int lastSoundID;

    public NewTankPartButton[] partButtonList = new NewTankPartButton[4];

	void Start ()
	{
		
	}

    void OnEnable()
    {
        // The left pane stays invisible until firstSet has centered the grid and filled it.
        leftPane.alpha = 0;
        Invoke("firstSet", 0.1f);
    }

    void OnDisable()
    {
        centerOnChild.onCenter -= OnCenter;
    }

    private void firstSet()
    {
        selectTankID = PlayerManager.TankID;
        int bestPart = FindIsWaitPart();
        centerOnChild.onCenter += OnCenter;
        // The handler is added before CenterOn, so centering on the chosen part goes through
        // OnCenter and TouchButton.
        centerOnChild.CenterOn(grid.GetChildList()[bestPart]);

        leftPane.alpha = 1;

        NewUIManager.Instance.teachPanel.CheckUpGradePanelBuy();
    }

    void Update()
    {
		// All three buttons and the full-level label are hidden each frame, then one branch turns
		// a control on.
		buyButton.gameObject.SetActive(false);
		getButton.gameObject.SetActive(false);
		waitButton.gameObject.SetActive(false);
        fullLevelLabel.gameObject.SetActive(false);

		if(currentLevel >= TankUpGradeBarUnit.maxLevel)
		{
			fullLevelLabel.gameObject.SetActive(true);
		    return;
		}

        // Checks PlayerManager.TankID here but selectTankID below; ReShowUI and firstSet set
        // selectTankID from PlayerManager.TankID, so they agree while the equipped tank is
        // unchanged.
        if(!PlayerManager.IsTankPartWait(PlayerManager.TankID, (TankUpGradeBarUnit.PartType)selectPartID, currentLevel))
        {
			buyButton.gameObject.SetActive(true);
        	getButton.gameObject.SetActive(false);
		    waitButton.gameObject.SetActive(false);
        }
		else
		{
            int leftTime = PlayerManager.GetTankPartLevelWait(selectTankID, (TankUpGradeBarUnit.PartType)selectPartID, currentLevel, GetNowTimeSec());
            if(leftTime > 0)
			{
                waitButton.gameObject.SetActive(true);
		        buyButton.gameObject.SetActive(false);
 		        getButton.gameObject.SetActive(false);
                // Fill is elapsed seconds plus the fraction of the current second from the
                // milliseconds; for example, nextNeedTime 60, leftTime 45 and 500 ms give (60 - 45
                // + 0.5) / 60, about 0.26.
                loadBar.fillAmount = (nextNeedTime - leftTime + DateTime.Now.Millisecond * 0.001f) / nextNeedTime;

                waitTimeLabel.text = "" + leftTime + "s";
                // Price scales with the remaining share of the wait plus one, then is clamped to 0
                // through nextNeedDiamond; for example, 10 diamonds, 60 s total and 30 s left give
                // 10 × 0.5 + 1 = 6. A zero nextNeedDiamond clamps to 0 and shows the free label.
                currentNeedDiamond = (int)(nextNeedDiamond * ((float)(leftTime) / nextNeedTime) + 1);

                if(currentNeedDiamond > nextNeedDiamond)
                {
                    currentNeedDiamond = nextNeedDiamond;
                }

                if(currentNeedDiamond <= 0)
                {
                    currentNeedDiamond = 0;
                }

                if(currentNeedDiamond == 0)
                {
                    waitTimeLabel.gameObject.SetActive(false);
                    diamondLabel.gameObject.SetActive(false);
                    waitFreeLabel.gameObject.SetActive(true);
                }
                else
                {
                    diamondLabel.text = "" + currentNeedDiamond;
                    waitTimeLabel.gameObject.SetActive(true);
                    diamondLabel.gameObject.SetActive(true);
                    waitFreeLabel.gameObject.SetActive(false);
                }
            }
            else
			{
                // Wait is over, so only the get button shows.
                NewUIManager.Instance.teachPanel.CheckUpGradePanelGet();
 		        getButton.gameObject.SetActive(true);
        		buyButton.gameObject.SetActive(false);
		        waitButton.gameObject.SetActive(false);
			}
		}
    }

    private void OnCenter(GameObject obj)
    {
        NewTankPartButton partButton = obj.GetComponent<NewTankPartButton>();
        if(partButton)
        {
            // Unlike the selection panel, repeat centering on the same button touches it again.
            partButton.TouchButton();
        }
    }

    public void ReShowUI(int partID)
    {
        selectTankID = PlayerManager.TankID;

		currentLevel = PlayerManager.GetTankPartLevel(selectTankID, partID);

        selectPartID = partID;

		// At max level the cost fields are left unchanged, and Update shows only the full-level
		// label.
		if(currentLevel < TankUpGradeBarUnit.maxLevel)
		{
			nextNeedTime = (int)DataReader.Instance.GetUpGradeValue(selectTankID, selectPartID, currentLevel + 1, TankUpGradeBarUnit.ValueType.ColdTime);
            nextNeedDiamond = (int)DataReader.Instance.GetUpGradeValue(selectTankID, selectPartID, currentLevel + 1, TankUpGradeBarUnit.ValueType.Diamond);
            needMoney = (int)DataReader.Instance.GetUpGradeValue(selectTankID, partID, currentLevel + 1, TankUpGradeBarUnit.ValueType.Money);
		}

        ReShowBar(partID);
        ReShowInfo(partID);

		// Refreshes which part button shows its best label.
		FindBestPart();

		if(partID != lastSoundID)
		{
			SoundManager.Play(SoundManager.Instance.Click);
			lastSoundID = partID;
		}
    }

    public void ReShowInfo(int partID)
    {
        // Part IDs 0 to 3 map to fixed localized names and descriptions; any other ID leaves both
        // labels as they were.
        if(partID == 0)
        {
            partLabel.text = Localization.Get("炮塔");
			partDescribe.text = Localization.Get("射击控制系统，以增加射击的威力。");
        }
        else if(partID == 1)
        {
			partLabel.text = Localization.Get("装甲");
			partDescribe.text = Localization.Get("为坦克覆盖更厚的钢板，以增加防护。");
        }
        else if(partID == 2)
        {
			partLabel.text = Localization.Get("炮管");
			partDescribe.text = Localization.Get("减少炮弹与炮管壁的摩擦，以提升射速。");
        }
        else if(partID == 3)
        {
			partLabel.text = Localization.Get("履带");
			partDescribe.text = Localization.Get("自动调整底盘重量和抓地力，以提升速度。");
        }

        // Stars up to and including currentLevel are lit, and the one at currentLevel pulses
        // through TweenAlpha; level 2 lights stars 0, 1 and 2 and animates star 2.
        for (int i = 0; i < starArr.Length; i++)
        {
            TweenAlpha starTween = starArr[i].GetComponent<TweenAlpha>();

            starTween.enabled = false;
            starArr[i].alpha = 0;

            if (i <= currentLevel)
            {
                starArr[i].alpha = 1;

                if(i == currentLevel)
                {
                    starTween.enabled = true;
                }
            }
        }

        moneyLabel.text = "" + needMoney;
			
		int nextLevel = PlayerManager.GetNextLevel();
		int needScore = LevelManager.GetLevelValue(nextLevel, LevelManager.ValueType.ScoreNeed);

		scoreNeedLabel.text = string.Format(Localization.Get("第{0}关要求火力值{1}"), nextLevel, needScore);
		// Green when the current score meets the next level's required score, red otherwise.
		if(GetCurrentScore() >= needScore)
		{
			scoreNeedLabel.color = Color.green;
		}
		else
		{
			scoreNeedLabel.color = Color.red;
		}
    }

    public void ReShowBar(int partID)
    {
        int playerTankID = PlayerManager.TankID;

        // Parts not selected show their current value twice; the selected part shows current
        // against next-level value, capped at maxLevel so a maxed part shows no gain.
        for (int i = 0; i < 4; i++)
        {
			int mainLevel = PlayerManager.GetTankPartLevel(playerTankID, i);
			float mainValue = DataReader.Instance.GetUpGradeValue(playerTankID, i, mainLevel, TankUpGradeBarUnit.ValueType.Value);

            if (i != selectPartID)
            {
                barUnitArr[i].SetBar(mainValue, mainValue);
            }
            else
            {
                int updateLevel = mainLevel + 1;

				if(updateLevel > TankUpGradeBarUnit.maxLevel)
				{
                    updateLevel = TankUpGradeBarUnit.maxLevel;
                }
                float value = DataReader.Instance.GetUpGradeValue(playerTankID, i, updateLevel, TankUpGradeBarUnit.ValueType.Value);

                barUnitArr[i].SetBar(mainValue, value);
            }
        }

        // Fifth bar compares the current score with the score after the selected part's next
        // upgrade.
        barUnitArr[4].SetBar(GetCurrentScore(), GetNewPartScore());
    }

    public int FindBestPart()
    {
        NewTankPartButton[] partButtons = this.gameObject.GetComponentsInChildren<NewTankPartButton>();

		float bestScore = 0;
		int bestPartID = 0;

        for (int i = 0; i < partButtons.Length; i++)
        {
            partButtons[i].HideBestLabel();

            int partID = partButtons[i].partID;

            // Levels are looked up by loop position i, so child button order must match part IDs.
            int updateLevel = PlayerManager.GetTankPartLevel(selectTankID, i) + 1;

			if(updateLevel <= TankUpGradeBarUnit.maxLevel)
			{
                float updateScore = DataReader.Instance.GetUpGradeValue(selectTankID, i, updateLevel, TankUpGradeBarUnit.ValueType.Score);

                // Strictly greater wins, so ties keep the lower index; if all parts are maxed or
                // score nothing, part 0 is chosen.
                if (updateScore > bestScore)
                {
                    bestScore = updateScore;
                    bestPartID = i;
                }
            }
        }

        partButtons[bestPartID].ShowBestLabel();

        return bestPartID;
    }

    public void BuyButton()
    {
        if (PlayerManager.Money < needMoney)
        {
            NewUIManager.Instance.shopPanel.ShowPanel(NewShopPanel.ShopType.Money);

            return;
        }

        // Only one part may be waiting at a time; the money check comes first, so a short balance
        // opens the shop before this warning.
        if(IsAnyPartWait())
        {
            WarningPopUp.Create(Localization.Get("请在当前部件升级完成后，再开始下一个部件升级"));
            return;
        }

        PlayerManager.Money -= needMoney;

        // Finish time is now plus the cold time, for example 1000 + 60 = 1060, stored against the
        // current level so Update can count down to it.
        int waitLevelTime = GetNowTimeSec() + nextNeedTime;

        PlayerManager.SetTankPartLevelWait(selectTankID, (TankUpGradeBarUnit.PartType)selectPartID, currentLevel, waitLevelTime);

        ReShowUI(selectPartID);

        SoundManager.Play(SoundManager.Instance.UpPart);

        NewUIManager.Instance.teachPanel.CheckUpGradePanelWait();
    }

    public void GetButton()
    {
        // Adds the level with no timer check of its own; Update only shows this button once
        // leftTime is not above zero, and WaitButton first moves the finish time into the past.
        PlayerManager.AddTankPartLevel(selectTankID, selectPartID);

        ReShowUI(selectPartID);

        SoundManager.Play(SoundManager.Instance.GetPart);

        NewUIManager.Instance.teachPanel.CheckBackButton();
    }

    public void WaitButton()
    {
		if(PlayerManager.Diamond < currentNeedDiamond)
        {
            NewUIManager.Instance.shopPanel.ShowPanel(NewShopPanel.ShopType.Diamond);
			return;
		}
        else
        {
            PlayerManager.Diamond -= currentNeedDiamond;
        }

        // Finish time one second in the past makes the wait count as done before GetButton adds
        // the level.
        int waitLevelTime = GetNowTimeSec() - 1;
		PlayerManager.SetTankPartLevelWait(selectTankID, (TankUpGradeBarUnit.PartType)selectPartID, currentLevel, waitLevelTime);

        GetButton();
    }

    public int GetNowTimeSec()
    {
        // Whole seconds from the local clock's ticks; the same function stamps and reads finish
        // times, so both use one scale.
        return (int)(DateTime.Now.Ticks / TimeSpan.TicksPerSecond);
    }

    public bool IsAnyPartWait()
    {
        // Also resets selectTankID to the equipped tank as a side effect.
        selectTankID = PlayerManager.TankID;
        for (int i = 0; i < 4; i++)
        {
            int level = PlayerManager.GetTankPartLevel(selectTankID, i);

            // Only a recorded wait with time still left blocks; a finished but unclaimed part does
            // not.
            if (PlayerManager.IsTankPartWait(selectTankID, (TankUpGradeBarUnit.PartType)(i), level) == true)
            {
                if(PlayerManager.GetTankPartLevelWait(selectTankID, (TankUpGradeBarUnit.PartType)(i),
                    level, GetNowTimeSec()) > 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public NewTankPartButton.MarkType GetUpMarkType()
    {
        // WaitGet on any button takes priority over CanUp on any other.
        for (int i = 0; i < partButtonList.Length; i++)
        {
            if(partButtonList[i].GetUpMarkType() == NewTankPartButton.MarkType.WaitGet)
            {
                return NewTankPartButton.MarkType.WaitGet;
            }
        }

		for (int i = 0; i < partButtonList.Length; i++)
		{
            if(partButtonList[i].GetUpMarkType() == NewTankPartButton.MarkType.CanUp)
            {
                return NewTankPartButton.MarkType.CanUp;
            }
        }

        return NewTankPartButton.MarkType.Hide;
    }

    public int FindIsWaitPart()
    {
		for (int i = 0; i < 4; i++)
		{
            int level = PlayerManager.GetTankPartLevel(selectTankID, i);

            // Returns the first part with any recorded wait, finished or not; with none it falls
            // back to the best-scoring part.
            if (PlayerManager.IsTankPartWait(selectTankID, (TankUpGradeBarUnit.PartType)(i), level) == true)
            {
                return i;
            }
        }

        return FindBestPart();
    }

    public int GetCurrentScore()
    {
        return PlayerManager.GetCurrentScore();
    }

    public int GetNewPartScore()
    {
        int newScore = GetCurrentScore();

        // At max level the score stays unchanged, so the fifth bar shows no gain.
        if (currentLevel < TankUpGradeBarUnit.maxLevel)
        {
            newScore += (int)DataReader.Instance.GetUpGradeValue(selectTankID, selectPartID, currentLevel + 1, TankUpGradeBarUnit.ValueType.Score);
        }

        return newScore;
    }
}
