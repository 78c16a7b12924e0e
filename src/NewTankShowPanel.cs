/*
 * Main hub of the tank screen. Its buttons hide all panels through NewUIManager and open one
 * target panel, and some set GameManager.gameMode first. Each frame it mirrors the upgrade panel's
 * mark state and the blueprint panel's check into two badges. Enabling resets the mode to
 * TimeMode, and Start and BackEvent reload the shown tank model after a short delay.
 */
using UnityEngine;

public class NewTankShowPanel : MonoBehaviour
{
	public UISprite upGradeMark;
    public UISprite blueUpMark;

	void Start()
	{
		// The model change is deferred 0.01 seconds instead of running during Start.
		Invoke("ChangeTank", 0.01f);
	}

    void Update()
    {
		// Reads the other panels every frame, so they must be reachable through NewUIManager even
		// while inactive; Hide turns the badge off, the other two states pick its sprite.
		NewTankPartButton.MarkType type = NewUIManager.Instance.tankUpGradePanel.GetUpMarkType();
		if(type == NewTankPartButton.MarkType.Hide)
		{
			upGradeMark.gameObject.SetActive(false);
        }
		else if(type == NewTankPartButton.MarkType.WaitGet)
		{
            upGradeMark.gameObject.SetActive(true);
            upGradeMark.spriteName = "提示按钮";
        }
        else if(type == NewTankPartButton.MarkType.CanUp)
        {
            upGradeMark.gameObject.SetActive(true);
            upGradeMark.spriteName = "提示升级";
        }
        
        blueUpMark.gameObject.SetActive(NewUIManager.Instance.bluePrintPanel.CheckAllButtonUp());
	}

    void OnEnable()
    {
        Invoke("CheckTeach", 0.01f);
        WebPopUp.Create();

        // Returning to this panel resets any mode that LevelButton or LevelModeButton chose.
        GameManager.gameMode = GameManager.GameMode.TimeMode;
	}

	void ChangeTank()
	{
        TankShowManager.Instance.ChangeTank(PlayerManager.TankID);
	}

    void CheckTeach()
    {
        NewUIManager.Instance.teachPanel.CheckTankShowPanel();
    }

    public void TankSelectButton()
    {
        NewUIManager.Instance.HideAllPanel();
        NewUIManager.Instance.tankSelectPanel.gameObject.SetActive(true);
        SoundManager.Play(SoundManager.Instance.Select);
    }

    public void TankUpGradeButton()
    {
        NewUIManager.Instance.HideAllPanel();
        NewUIManager.Instance.tankUpGradePanel.gameObject.SetActive(true);
        // Runs after the upgrade panel is activated, so the model enters its upgrade view with the
        // panel already showing.
        TankShowManager.Instance.EnterUpGrade();
        SoundManager.Play(SoundManager.Instance.Select);
    }

    public void BluePointButton()
    {
        NewUIManager.Instance.HideAllPanel();
        NewUIManager.Instance.bluePrintPanel.gameObject.SetActive(true);
        SoundManager.Play(SoundManager.Instance.Select);
    }

    public void LevelButton()
    {
        // The mode is set before the panel opens, since panels such as NewTankSelectPanel read
        // gameMode in OnEnable.
        GameManager.gameMode = GameManager.GameMode.LevelMode;

		NewUIManager.Instance.HideAllPanel();
		NewUIManager.Instance.levelPanel.gameObject.SetActive(true);
        SoundManager.Play(SoundManager.Instance.Select);
    }

    public void RankingButton()
    {
        NewUIManager.Instance.HideAllPanel();
        NewUIManager.Instance.rankingPanel.gameObject.SetActive(true);
        SoundManager.Play(SoundManager.Instance.Select);
    }

    public void DayGiftButton()
    {
        DayGiftPanel.Create();
    }

	public void DayMissionButton()
	{
        DayMissionPanel.Create();
    }

    public void LevelModeButton()
	{
        GameManager.gameMode = GameManager.GameMode.LevelMode;

        NewUIManager.Instance.HideAllPanel();
        NewUIManager.Instance.levelTankShowPanel.gameObject.SetActive(true);

        SoundManager.Play(SoundManager.Instance.Select);
    }

    public void BackEvent()
    {
		// Reloads the equipped tank's model after a 0.01 second delay, such as after a different
		// tank was picked.
		Invoke("ChangeTank", 0.01f);
    }
}
