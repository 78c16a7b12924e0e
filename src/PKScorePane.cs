/*
 * Builds the live top-five leaderboard from the player's and every AI's mode score, refreshed once
 * a second. It fills five rows, highlights the player in yellow and always shows the player's own
 * rank in separate fields.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PKScorePane : SingletonMonoBehaviour<PKScorePane>
{
	public Text myNo;
    public Text myScore;

    public Text[] noList = new Text[5];
	public Text[] scoreList = new Text[5];
	[HideInInspector]
	public int[] firstScore = new int[5];
	[HideInInspector]
	public int[] secondScore = new int[5];
	[HideInInspector]
	public string[] nameList = new string[5];
	[HideInInspector]
	public int myNO;

	float checkTime;

	void Start ()
    {
		CheckList();
	}
	
	void Update ()
    {
		checkTime += Time.deltaTime;
		if (checkTime > 1)
		{
			checkTime = 0;
			CheckList();
		}
	}

	void CheckList()
	{
		// This local list hides the field of the same name, so the UI array is reached through
		// this.scoreList.
		List<int> scoreList = new List<int>();

		for (int i = 0;i < ListedMonoBehaviour<PKTankAI>.All.Count;i ++)
		{
			scoreList.Add(ListedMonoBehaviour<PKTankAI>.All[i].GetModeScore());
		}
		scoreList.Add(SingletonMonoBehaviour<PlayerEXPane>.Instance.GetModeScore());

		// Sorted ascending and walked from the end to rank the highest first.
		scoreList.Sort();
		int no = 0;
		int lastScore = -1000;
		for (int i = scoreList.Count-1;i >=0;i --)
		{
			// Repeats of a handled score are skipped, since the inner loop lists every tank with
			// that score at once. Scores AI 5, AI 3 and player 5 sort to 3,5,5: the player gets
			// #1, the AI with 5 #2, the AI with 3 #3.
			while (scoreList[i] == lastScore)
			{
				i --;
				if (i < 0)
				{
					return;
				}
			}
			lastScore = scoreList[i];
			// On a tie the player is listed above the AIs.
			if (SingletonMonoBehaviour<PlayerEXPane>.Instance.GetModeScore() == scoreList[i])
			{
				// Rows fill only for ranks 1 to 5, but the player's own rank fields update at any
				// rank.
				if (no < 5)
				{
					this.noList[no].text = "#"+(no+1)+":"+GameManager.GetPlayerName();
					this.scoreList[no].text = ""+SingletonMonoBehaviour<PlayerEXPane>.Instance.GetModeShowScore();
					firstScore[no] = SingletonMonoBehaviour<PlayerEXPane>.Instance.GetModeShowScore();
					secondScore[no] = SingletonMonoBehaviour<PlayerEXPane>.Instance.GetModeSecondScore();
					this.noList[no].color = Color.yellow;
					this.scoreList[no].color = Color.yellow;
					nameList[no] = GameManager.GetPlayerName();
				}
				
				this.myNo.text = "#"+(no+1)+":"+GameManager.GetPlayerName();
				this.myScore.text = ""+SingletonMonoBehaviour<PlayerEXPane>.Instance.GetModeShowScore();
				this.myNo.color = Color.yellow;
				this.myScore.color = Color.yellow;
				myNO = no+1;
				no ++;

				
			}
			for (int j = 0;j < ListedMonoBehaviour<PKTankAI>.All.Count;j ++)
			{
				if (ListedMonoBehaviour<PKTankAI>.All[j].GetModeScore() == scoreList[i])
				{
					if (no < 5)
					{
						this.noList[no].text = "#"+(no+1)+":"+ListedMonoBehaviour<PKTankAI>.All[j].tankName;
						this.scoreList[no].text = ""+ListedMonoBehaviour<PKTankAI>.All[j].GetModeShowScore();
						firstScore[no] = ListedMonoBehaviour<PKTankAI>.All[j].GetModeShowScore();
						secondScore[no] = ListedMonoBehaviour<PKTankAI>.All[j].GetModeSecondScore();
						noList[no].color = Color.white;
						this.scoreList[no].color = Color.white;
						nameList[no] = ListedMonoBehaviour<PKTankAI>.All[j].tankName;
					}
					no ++;

				}
			}
		}
	}
}
