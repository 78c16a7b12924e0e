using UnityEngine;

public class NewLevelButton : MonoBehaviour 
{
    //사용자에게 보여질 이미지 - 잠긴 상태의 이미지는 백그라운드로 보냄
    public UISprite buttonSprite;
    //라벨은 잠기면 사라져야 함
    public UILabel label;
    //여기 버튼은 own sprite가 있어야 했다..
    public UIButton button;
    //여긴 잠긴 상태의 이미지
    public UISprite lockSprite;
    //이 버튼의 ID는 페이지에 따라 조절할 수 있게
    public int buttonID;

    //레벨 시작시 넘겨주는 레벨 ID
    private int levelID;
    private bool canPlay = true;

  
	void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {

    }

    public void ReflashButton(int pageID)
    {
        // Each page offsets by 18, so buttonID 3 on page 2 gives level 39.
        levelID = buttonID + (pageID * 18);

        // Passed levels plus the next one stay open; with LevelPassed 5, levels up to 6 are
        // playable.
        if (levelID > (PlayerManager.LevelPassed + 1)) //본인에 해당하는 레벨이 통과한 레벨보다 1이상 클 때
        {
            label.alpha = 0.0f;
            lockSprite.alpha = 1.0f;
            canPlay = false;
            buttonSprite.spriteName = "LevelButtonLock";
            // normalSprite is set too, so the button's own state changes keep the locked look.
            button.normalSprite = "LevelButtonLock";
        }
        else
        {
            label.text = string.Empty + levelID;
            label.alpha = 1.0f;
            lockSprite.alpha = 0.0f;
            canPlay = true;
            buttonSprite.spriteName = "LevelButton";
            button.normalSprite = "LevelButton";
        }

    }

    public void TouchButton()
    {
        // canPlay starts true, so a touch before ReflashButton is not blocked.
        if (canPlay == false)
        {
            return;
        }

        //필요한 점수
        int score = LevelManager.GetLevelValue(levelID, LevelManager.ValueType.ScoreNeed);
        int currentScore = PlayerManager.GetCurrentScore();

        //현재 점수가 필요한 점수보다 낮으면 레벨 시작 막기
        if (currentScore < score)
        {
            ScoreWarnPopUp.Create(levelID, score);
        }
        else
        {
            //특정 레벨에 도달하면 튜토리얼은 끝났다고 바꿔줌
            if(levelID >= 4)
            {
                TeachPanel.IsTeachOver = true;
            }

            //레벨 시작 버튼이 받아들여질 때 해야할 일
            LevelManager.StartLevel(levelID);
        }

    }
}
