/*
 * Builds the level-select page: at start it clones one template button 18 times into a grid,
 * numbers the clones 1 to 18, and opens on the page that holds the player's passed level. The left
 * and right buttons step through the pages with wraparound. Each page change retitles the panel
 * and has every button redraw itself for that page. The start button launches the next level only
 * when the current score reaches that level's requirement.
 */
using UnityEngine;

public class NewLevelPanel : MonoBehaviour {

	public GameObject levelButtonClone;
	public UIGrid grid;
	public UILabel titleLabel;
	public string[] regionTitle = new string[4];
	public UIWidget handFirst;

	int pageID;
	int maxPage = 2;

	public System.Collections.Generic.List<NewLevelButton> buttonList = new System.Collections.Generic.List<NewLevelButton>();
	// Use this for initialization
	void Start () {

        int currentLevel = PlayerManager.LevelPassed;
        // Each page covers 18 levels. With 20 passed levels, 20 / 18f = 1.11, which truncates to
        // page 1. With 40 it gives 2, and the clamp below pulls that back to the last page, 1.
        pageID = (int)(currentLevel / 18f);
        if (pageID >= maxPage)
        {
            pageID = maxPage - 1;
        }

		for (int i = 0; i < 18; i++) {
			GameObject tCloneButton = GameObject.Instantiate(levelButtonClone);
			tCloneButton.transform.parent = grid.transform;
			tCloneButton.transform.localScale = Vector3.one;
			NewLevelButton newLevelButton = tCloneButton.GetComponent<NewLevelButton>();
			newLevelButton.buttonID = i + 1;
			buttonList.Add(newLevelButton);
		}

		ReflashPanel();

		// The template is hidden only after cloning, because clones copy its active state; hiding
		// it first would leave every clone inactive.
		levelButtonClone.SetActive(false);
		grid.repositionNow = true;
		grid.Reposition();
	}
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
				if (SingletonMonoBehaviour<AdManager>.Instance)
				{
						SingletonMonoBehaviour<AdManager>.Instance.showBanner = true;
				}
				Invoke ("EnableDelay", 0.01f);
	}

	void EnableDelay()
	{
				SingletonMonoBehaviour<NewUIManager>.Instance.teachPanel.CheckSelectLevelPanel();

	}

	void OnDisable()
	{
				if (SingletonMonoBehaviour<AdManager>.Instance) {
						SingletonMonoBehaviour<AdManager>.Instance.showBanner = false;
				}
				SingletonMonoBehaviour<NewUIManager>.Instance.teachPanel.HidePanel();
	}

	public void LeftButton()
	{
		pageID--;
		if (pageID < 0) {
			pageID = maxPage - 1;
		}
		ReflashPanel();
	}

	public void RightButton()
	{
		pageID++;
		if (pageID >= maxPage) {
			pageID = 0;
		}
		ReflashPanel();
	}

    public void StartButton()
    {
        int nextLevel = PlayerManager.GetNextLevel();
        int scoreNeed = LevelManager.GetLevelValue(nextLevel, LevelManager.ValueType.ScoreNeed);
        int currentScore = PlayerManager.GetCurrentScore();
        if (currentScore < scoreNeed)
        {
            ScoreWarnPopUp.Create(nextLevel, scoreNeed);
        }
        else
        {
            LevelManager.StartLevel(nextLevel);
        }
    }

	public void ReflashPanel()
	{
		titleLabel.text = Localization.Get(regionTitle[pageID]);

		for (int i = 0; i < buttonList.Count; i++) {
			buttonList[i].ReflashButton(pageID);
		}
	}
}
