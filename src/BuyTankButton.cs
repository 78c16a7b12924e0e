/*
 * One tank entry in the shop. When enabled, it looks up its price and shows either an owned marker
 * or a price tinted by affordability. Clicking an owned tank selects it and clears the selection
 * marks on every other listed button. Clicking an unowned tank that the player can afford opens
 * UIManager's buy pop-up with this button. BuyTank deducts the price, records ownership and
 * selects the tank.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class BuyTankButton : ListedMonoBehaviour<BuyTankButton>
{
	public Text getText;

	public Text payText;

	public GameObject payPane;

	public Image selectMark;

	public int tankID;

	private int payMoney = 100;

	private void Start()
	{
		if (this.tankID == PlayerManager.TankID)
		{
			// ShowSelect also writes PlayerManager.TankID, which here is the same value.
			this.ShowSelect();
		}
		else
		{
			this.HideSelect();
		}
	}

	private void OnEnable()
	{
		// The price comes from PlayerConfig.tankMoney indexed by tankID, so tankID must be a valid
		// index into that table.
		this.payMoney = PlayerConfig.tankMoney[this.tankID];
		this.CheckIsHave();
	}

	private void Update()
	{
	}

	public void HideSelect()
	{
		this.selectMark.gameObject.SetActive(false);
	}

	public void ShowSelect()
	{
		PlayerManager.TankID = this.tankID;
		this.selectMark.gameObject.SetActive(true);
	}

	public void CheckIsHave()
	{
		if (PlayerManager.IsTankHave(this.tankID))
		{
			this.getText.gameObject.SetActive(true);
			this.payPane.SetActive(false);
		}
		else
		{
			this.getText.gameObject.SetActive(false);
			this.payPane.SetActive(true);
			this.payText.text = string.Empty + this.payMoney;
			if (PlayerManager.IsMoneyEnough(this.payMoney))
			{
				this.payText.color = Color.white;
			}
			else
			{
				// Red marks a tank the player cannot afford yet.
				this.payText.color = Color.red;
			}
		}
	}

	public void CheckButton()
	{
		// An unowned tank the player cannot afford does nothing on click.
		if (!PlayerManager.IsTankHave(this.tankID))
		{
			if (PlayerManager.IsMoneyEnough(this.payMoney))
			{
				SingletonMonoBehaviour<UIManager>.Instance.buyTankPopUp.Show(this);
			}
			return;
		}
		if (SingletonMonoBehaviour<SoundManager>.Instance && PlayerPrefs.GetInt("sound_enabled", 1) == 1)
		{
			SingletonMonoBehaviour<SoundManager>.Instance.Select.Play();
		}
		BuyTankButton.HideAllSelect();
		this.ShowSelect();
	}

	public void BuyTank()
	{
		// Spending is done by adding a negative amount. Other buttons' price colors are not
		// updated here; ReFlashAll does that.
		PlayerManager.AddMoney(-this.payMoney);
		PlayerManager.BuyTank(this.tankID);
		this.CheckIsHave();
		if (SingletonMonoBehaviour<SoundManager>.Instance && PlayerPrefs.GetInt("sound_enabled", 1) == 1)
		{
			SingletonMonoBehaviour<SoundManager>.Instance.LevelUp.Play();
		}
		BuyTankButton.HideAllSelect();
		this.ShowSelect();
	}

	public static void HideAllSelect()
	{
		for (int i = 0; i < ListedMonoBehaviour<BuyTankButton>.All.Count; i++)
		{
			BuyTankButton buyTankButton = ListedMonoBehaviour<BuyTankButton>.All[i];
			buyTankButton.HideSelect();
		}
	}

	public static void ReFlashAll()
	{
		for (int i = 0; i < ListedMonoBehaviour<BuyTankButton>.All.Count; i++)
		{
			BuyTankButton buyTankButton = ListedMonoBehaviour<BuyTankButton>.All[i];
			buyTankButton.CheckIsHave();
		}
	}
}
