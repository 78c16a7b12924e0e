/*
 * Drives the tank selection screen. When enabled it waits briefly, centers the scrolling grid on
 * the player's current tank and subscribes to the centering event. Each later swipe that settles
 * on a different button then calls that button's TouchButton. ReflashUI picks which of the in-use,
 * use or buy controls to show from ownership and pay costs, fills the labels and redraws the
 * comparison bars through ReflashBar. The buy handlers deduct currency or start a store purchase,
 * and GetTank or UseTankButton store the chosen tank in PlayerManager and redraw.
 */
using System;
using UnityEngine;

public class NewTankSelectPanel : MonoBehaviour
{
    public UICenterOnChild centerOnChild;
    public UIGrid grid;

    public UIWidget buyButton;
    public UIButton useButton;
    public UIButton isUseButton;
	public UIButton reBuyButton;

    public UILabel buyMoneyLable;
    public UILabel buyDiamondLable;

    public UIButton buyMoneyButton;
    public UIButton buyDiamondButton;

    public UIGrid buyGrid;
	public UILabel buyRMBLabel;

	public UILabel shootTypeLabel;
	public UILabel describeLabel;

    public TankUpGradeBarUnit[] barUnitArr = new TankUpGradeBarUnit[4];

	public UIGrid barGrid;
	public UILabel scoreLabel;
	public UILabel maxScoreLabel;

    /// <summary>
    /// Tank shown on the panel, set by every ReflashUI call; the buy, use and GetTank handlers act
    /// on this ID, not on PlayerManager.TankID.
    /// </summary>
    public int currentTankID;

    public Texture2D[] skillMarkList = new Texture2D[8];
    public UITexture skillTexture;
    public UILabel skillLabel;
    public UILabel modeLabel;

    /// <summary>
    /// Button the grid last centered on, so OnCenter does not touch the same button again when the
    /// grid settles on it twice.
    /// </summary>
    NewSelectTankButton lastButton;
    /// <summary>
    /// Tank ID the click sound last played for; it starts at 0, so first showing tank 0 plays no
    /// click.
    /// </summary>
    int lastSoundID;

	void Start ()
	{
        
	}

    void Update()
    {
    }

    void OnEnable()
    {
        // Centering is deferred 0.1 seconds through Invoke; firstSet also adds the onCenter
        // handler that OnDisable removes, keeping one subscription per enable.
        Invoke("firstSet", 0.1f);

        // Level mode shows the four part bars and hides the fifth bar and the skill info; every
        // other mode does the reverse.
        if (GameManager.gameMode == GameManager.GameMode.LevelMode)
        {
            barUnitArr[0].gameObject.SetActive(true);
            barUnitArr[1].gameObject.SetActive(true);
            barUnitArr[2].gameObject.SetActive(true);
            barUnitArr[3].gameObject.SetActive(true);
            barUnitArr[4].gameObject.SetActive(false);
            skillLabel.parent.gameObject.SetActive(false);
            modeLabel.text = "属性仅限关卡模式";
        }
        else
        {
            barUnitArr[0].gameObject.SetActive(false);
            barUnitArr[1].gameObject.SetActive(false);
            barUnitArr[2].gameObject.SetActive(false);
            barUnitArr[3].gameObject.SetActive(false);
            barUnitArr[4].gameObject.SetActive(true);
            skillLabel.parent.gameObject.SetActive(true);
            modeLabel.text = "属性仅限限时模式和对战模式";
        }
        // Re-enabling the grid lets it lay out again the bars that were just shown or hidden.
        barGrid.enabled = true;
    }

    void OnDisable()
    {
        centerOnChild.onCenter -= OnCenter;
    }

    private void firstSet()
    {
        // The grid's child list is indexed by tank ID, so child order must match tank IDs.
        int tankID = PlayerManager.TankID;
        centerOnChild.CenterOn(grid.GetChildList()[tankID]);
        // lastButton is set to the starting button before the handler is added, so OnCenter
        // ignores the grid settling on it.
        lastButton = grid.GetChildList()[tankID].GetComponent<NewSelectTankButton>();

        ReflashUI(tankID);
        centerOnChild.onCenter += OnCenter;
    }
    
    private void OnCenter(GameObject obj)
    {
        NewSelectTankButton tankButton = obj.GetComponent<NewSelectTankButton>();

        // Skips centered objects without a NewSelectTankButton and repeat centerings on the same
        // button.
        if (tankButton && (tankButton != lastButton))
        {
            tankButton.TouchButton();

            lastButton = tankButton;
        }
    }

	public void ReflashUI(int tankID)
	{
        currentTankID = tankID;

        // All four action controls are hidden first, then one branch turns its control on:
        // isUseButton for the equipped tank, useButton for an owned one, otherwise buyButton with
        // its cost options.
        buyButton.gameObject.SetActive(false);
        useButton.gameObject.SetActive(false);
        isUseButton.gameObject.SetActive(false);
        reBuyButton.gameObject.SetActive(false);

        if (PlayerManager.TankID == tankID)
		{
		    isUseButton.gameObject.SetActive(true);
		}
		else
		{
            if(PlayerManager.IsTankHave(tankID))
            {
                useButton.gameObject.SetActive(true);
            }
            else
            {
				buyButton.gameObject.SetActive(true);
        
			    buyRMBLabel.gameObject.SetActive(false);
			    buyMoneyButton.gameObject.SetActive(false);
			    buyDiamondButton.gameObject.SetActive(false);

			    // Each currency with a positive cost gets its own button and price label, so a
			    // tank priced in both money and diamonds shows both, and one costing zero in both
			    // shows neither.
			    if(PlayerTankManager.GetPayTypeCost(tankID, PlayerTankManager.PayType.Money) > 0)
    			{
                    buyMoneyButton.gameObject.SetActive(true);
                    buyMoneyLable.text = "" + PlayerTankManager.GetPayTypeCost(tankID, PlayerTankManager.PayType.Money);
			    }

                if(PlayerTankManager.GetPayTypeCost(tankID, PlayerTankManager.PayType.Diamond) > 0)
                {
                    buyDiamondButton.gameObject.SetActive(true);
                    buyDiamondLable.text = "" + PlayerTankManager.GetPayTypeCost(tankID, PlayerTankManager.PayType.Diamond);
                }

                // RMB-priced tanks show the RMB label and reBuyButton, which starts the store
                // purchase through ReBuy.
                if(PlayerTankManager.GetPayType(tankID) == PlayerTankManager.PayType.RMB)
                {
					buyRMBLabel.gameObject.SetActive(true);
                    reBuyButton.gameObject.SetActive(true);
                }

                // Buttons toggled above change the grid's visible children, so Reposition lays
                // them out again right away.
                buyGrid.enabled = true;
                buyGrid.repositionNow = true;
                buyGrid.Reposition();
            }
		}

        shootTypeLabel.text = Localization.Get("攻击类型") + ":" + PlayerTankManager.GetShootType(tankID);
        describeLabel.text = Localization.Get(PlayerTankManager.GetDescribe(tankID));
        // skillMarkList is indexed by tank ID, so every tank ID must be below its length.
        skillTexture.mainTexture = skillMarkList[tankID];
        skillLabel.text = PlayerTankManager.GetShootType(tankID);

		ReflashBar(tankID);

		// The click plays only when the displayed tank changes, not on every redraw.
		if(tankID != lastSoundID)
		{
			SoundManager.Play(SoundManager.Instance.Click);
			lastSoundID = tankID;
		}
	}

	public void ReflashBar(int tankID)
	{
		int mainID = PlayerManager.TankID;
		// Reads currentTankID rather than tankID; the two are equal when called from ReflashUI,
		// which sets currentTankID first.
		int barMax = (int)DataReader.Instance.GetUpGradeBaseScore(currentTankID);
        int barMaxMax = barMax;

        // For each of the four parts, the bar compares the equipped tank's value with the
        // displayed tank's value at their own levels. barMax adds the Score of levels 1 through
        // the current level, barMaxMax adds levels 1 through maxLevel; for example, base 100 with
        // part 0 at level 2 scoring 10 and 20 adds 30 to barMax.
        for (int i = 0; i < 4; i++)
		{
			int valueLevel = PlayerManager.GetTankPartLevel(tankID, i);
            float value = DataReader.Instance.GetUpGradeValue(tankID, i, valueLevel, TankUpGradeBarUnit.ValueType.Value);

			int mainLevel = PlayerManager.GetTankPartLevel(mainID, i);
			float mainValue = DataReader.Instance.GetUpGradeValue(mainID, i, mainLevel, TankUpGradeBarUnit.ValueType.Value);

            barUnitArr[i].SetBar(mainValue, value);

			if(valueLevel > 0)
			{
				for (int j = 1; j <= valueLevel; j++)
				{
					barMax += (int)DataReader.Instance.GetUpGradeValue(tankID, i, j, TankUpGradeBarUnit.ValueType.Score);
				}
			}

			for (int j = 1; j <= TankUpGradeBarUnit.maxLevel; j++)
			{
				barMaxMax += (int)DataReader.Instance.GetUpGradeValue(tankID, i, j, TankUpGradeBarUnit.ValueType.Score);
			}
        }

        // The fifth bar compares both tanks at level 0 of part index 4, not at any stored upgrade
        // level.
        int partID = 4;
        int fifthLevel = 0;
        float fifthValue = DataReader.Instance.GetUpGradeValue(tankID, partID, fifthLevel, TankUpGradeBarUnit.ValueType.Value);

        int mainFifthLevel = 0;
        float mainFifthValue = DataReader.Instance.GetUpGradeValue(mainID, partID, mainFifthLevel, TankUpGradeBarUnit.ValueType.Value);

        barUnitArr[partID].SetBar(mainFifthValue, fifthValue);

        scoreLabel.text = Localization.Get("火力值:") + barMax;
        maxScoreLabel.text = Localization.Get("满级火力值:") + barMaxMax;
    }

    public void BuyTankButton()
    {
        // Uses the tank's single pay type and current price; a shortfall opens that currency's
        // shop and stops with nothing deducted.
        int needBuy = PlayerTankManager.GetPayValueCurrent(currentTankID);

		if(PlayerTankManager.GetPayType(currentTankID) == PlayerTankManager.PayType.Money)
		{
			if(PlayerManager.Money < needBuy)
			{
                NewUIManager.Instance.shopPanel.ShowPanel(NewShopPanel.ShopType.Money);
				return;
			}
			else
			{
				// Money is spent through AddMoney with a negative amount, while diamonds are
				// subtracted by assigning to the property.
				PlayerManager.AddMoney(-needBuy);
			}
		}

        if(PlayerTankManager.GetPayType(currentTankID) == PlayerTankManager.PayType.Diamond)
        {
            if(PlayerManager.Diamond < needBuy)
            {
                NewUIManager.Instance.shopPanel.ShowPanel(NewShopPanel.ShopType.Diamond);
                return;
            }
            else
            {
                PlayerManager.Diamond -= needBuy;
            }
        }

		// RMB tanks hand off to the store purchase and return, so GetTank is not called here and
		// ownership is not granted by this method.
		if(PlayerTankManager.GetPayType(currentTankID) == PlayerTankManager.PayType.RMB)
		{
            AppStorePayManager.Instance.PurchaseProduct(AppStorePayManager.ProductType.Tank);
            return;
        }

        GetTank();

        SoundManager.Play(SoundManager.Instance.BuyTank);
    }

    /// <summary>
    /// Same flow as BuyTankButton but always charges the tank's Money cost, whatever its main pay
    /// type is.
    /// </summary>
    public void BuyTankMoneyButton()
    {
        int needBuy = PlayerTankManager.GetPayTypeCost(currentTankID, PlayerTankManager.PayType.Money);

        if(PlayerManager.Money < needBuy)
        {
            NewUIManager.Instance.shopPanel.ShowPanel(NewShopPanel.ShopType.Money);
            return;
        }
        else
        {
            PlayerManager.AddMoney(-needBuy);
        }

        GetTank();

        SoundManager.Play(SoundManager.Instance.BuyTank);
    }

    public void BuyTankDiamondButton()
    {
        int needBuy = PlayerTankManager.GetPayTypeCost(currentTankID, PlayerTankManager.PayType.Diamond);

        if(PlayerManager.Diamond < needBuy)
        {
            NewUIManager.Instance.shopPanel.ShowPanel(NewShopPanel.ShopType.Diamond);
            return;
        }
        else
        {
            PlayerManager.Diamond -= needBuy;
        }

        GetTank();

        SoundManager.Play(SoundManager.Instance.BuyTank);
    }

    public void ReBuy()
    {
        AppStorePayManager.Instance.PurchaseProduct(AppStorePayManager.ProductType.Tank);
    }

    public void GetTank()
    {
        // Marks the tank owned and equips it, so the redraw then shows isUseButton.
        PlayerManager.BuyTank(currentTankID);
        PlayerManager.TankID = currentTankID;

        ReflashUI(currentTankID);
    }

    public void GetPayTank()
    {
        // Works like GetTank but with the fixed ID 7 instead of currentTankID, so it does not
        // depend on which tank is on display.
        PlayerManager.BuyTank(7);
        PlayerManager.TankID = 7;

        ReflashUI(7);
    }

    public void UseTankButton()
    {
		// Equips an owned tank without any purchase or ownership check.
		PlayerManager.TankID = currentTankID;

        ReflashUI(currentTankID);

        SoundManager.Play(SoundManager.Instance.Get);
    }

}
