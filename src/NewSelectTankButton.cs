/*
 * A tank-list button that labels itself with the tank's localized name and makes one star visible
 * per star level. Each frame it switches its sprite depending on whether its tank is the one the
 * selection panel holds, and on touch it shows that tank and refreshes the panel.
 */
using UnityEngine;

public class NewSelectTankButton : MonoBehaviour {

	public int tankID;
	public UILabel tankName;

	private UISprite buttonSprite;

	public UISprite[] star = new UISprite[6];
	// Use this for initialization
	void Start () {
		buttonSprite = GetComponent<UISprite>();
		tankName.text = Localization.Get(PlayerTankManager.GetName(tankID));

		int starLevel = PlayerTankManager.GetStarLevel (tankID);

		for (int i = 0; i < star.Length; i++) {
			if(i<starLevel)
			{
				star[i].alpha = 1f;
			}
			else
			{
				star[i].alpha = 0f;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (SingletonMonoBehaviour<NewUIManager>.Instance.tankSelectPanel.currentTankID == tankID) {
			buttonSprite.spriteName = "TankSelect";
				}
				else
				{
			buttonSprite.spriteName = "TankUnSelect";
				}
	}

	public void TouchButton()
	{
		SingletonMonoBehaviour<TankShowManager>.Instance.ChangeTank (tankID);
		SingletonMonoBehaviour<NewUIManager>.Instance.tankSelectPanel.ReflashUI (tankID);
	}
}
