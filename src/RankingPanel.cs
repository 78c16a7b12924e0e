/*
 * Builds a leaderboard of 50 rows for one game mode, fills a separate row for the local player,
 * and picks a rank number when the player does not reach the list. ReflashUI clears the grid,
 * clones the header unit for each row, and reads names and scores from PKDataReader. It slots the
 * player's stored score in where it first fits, and shifts the later rows down by one entry. When
 * the player's score is not in the list, GetNO picks a random rank from a score band and caches it
 * in PlayerPrefs for each mode, so the same score shows the same rank again.
 */
using System;
using UnityEngine;

public class RankingPanel : MonoBehaviour {
	public PKRankingUnit titleUnit;
	public PKRankingUnit myUnit;
	public UIScrollBar scrollBar;
	public UIGrid rankGrid;
	public TipButton firstButton;

	private void Start() {
		firstButton.ToSelect();
		titleUnit.noLabel.text = Localization.Get("排名");
		titleUnit.nameLabel.text = Localization.Get("用户名");
	}
	
	private void Update() {
		
	}
	
	/// <summary>
	/// Header text depends on the mode, but the rows do not: every row is a clone of titleUnit, so
	/// it shares the header's layout and is then recoloured and refilled.
	/// </summary>
	public void ReflashUI(GameManager.GameMode mode) {
		int score = GameManager.GetModelScore(mode);
		if (mode == GameManager.GameMode.TimeMode) {
			titleUnit.scoreLabel.text = Localization.Get("击败敌人");
		} else if (mode == GameManager.GameMode.EndlessMode) {
			titleUnit.scoreLabel.text = Localization.Get("得分");
		} else if (mode == GameManager.GameMode.CrownMode) {
			titleUnit.scoreLabel.text = Localization.Get("皇冠");
		}
		// Destroy takes effect at the end of the frame, so the child list does not shrink while
		// this loop indexes into it.
		for (int i = 0; i < rankGrid.GetChildList().Count; i++) {
			Destroy(rankGrid.GetChildList()[i].gameObject);
		}
		// lastScore holds the previous row's score, and plus becomes -1 once the player is placed,
		// so each later row reads the entry one index back. For example, with entries 500, 400,
		// 300 and a player score of 450, row 2 becomes the player, and row 3 reads index 1 and
		// shows 400.
		int lastScore = int.MaxValue;
		int plus = 0;
		int myRank = 0;
		for (int i = 0; i < 50; i++) {
			GameObject obj = GameObject.Instantiate(titleUnit.gameObject);
			obj.transform.parent = rankGrid.transform;
			obj.transform.localScale = Vector3.one;
			PKRankingUnit unit = obj.GetComponent<PKRankingUnit>();
			unit.SetColor(Color.black);
			unit.noLabel.text = "" + (i + 1);
			int targetScore = PKDataReader.GetScore(mode, i + plus);
			// A player score equal to an entry's score is placed above that entry, because the
			// test uses >=. On the next row, lastScore equals the repeated entry's score, so this
			// branch cannot fire there.
			if (score >= targetScore && score < lastScore) {
				unit.nameLabel.text = GameManager.GetPlayerName();
				unit.scoreLabel.text = "" + score;
				lastScore = targetScore;
				plus = -1;
				unit.SetColor(Color.yellow);
				myRank = i + 1;
			} else {
				unit.nameLabel.text = PKDataReader.GetName(mode, i + plus);
				unit.scoreLabel.text = "" + targetScore;
				lastScore = targetScore;
			}
		}
		rankGrid.repositionNow = true;
		rankGrid.Reposition();
		scrollBar.value = 0;

		myUnit.SetColor(Color.yellow);
		myUnit.nameLabel.text = GameManager.GetPlayerName();
		myUnit.scoreLabel.text = "" + score;
		myUnit.noLabel.text = "" + myRank;
		// myRank stays 0 when no row matched, and only then is a generated rank shown instead.
		if (myRank == 0 && score > 0) {
			myUnit.noLabel.text = "" + this.GetNO(score, mode);
		}
		// A zero score replaces both the score label and the rank label with localized text,
		// whatever was set above.
		if (score == 0) {
			myUnit.scoreLabel.text = Localization.Get("暂无成绩");
			myUnit.noLabel.text = Localization.Get("暂无排名");
		}
	}

	/// <summary>
	/// A cached rank is reused while the score equals the score it was generated for. Keys are
	/// built from the mode's enum name, so each mode has its own cache. Random.Range with ints
	/// excludes the upper bound. For example, a TimeMode score of 9 falls in the &lt;= 10 band and
	/// gives 500 to 599.
	/// </summary>
	public int GetNO(int score, GameManager.GameMode mode) {
		int lastScore = PlayerPrefs.GetInt("lastRankingScore" + mode, 0);
		if (lastScore == score) {
			return PlayerPrefs.GetInt("lastRankingNO" + mode, 0);
		}
		if (mode == GameManager.GameMode.TimeMode) {
			int no = 0;
			if (score <= 3) {
				no = UnityEngine.Random.Range(1000, 1500);
			} else if (score <= 4) {
				no = UnityEngine.Random.Range(900, 1000);
			} else if (score <= 5) {
				no = UnityEngine.Random.Range(800, 900);
			} else if (score <= 6) {
				no = UnityEngine.Random.Range(700, 800);
			} else if (score <= 8) {
				no = UnityEngine.Random.Range(600, 700);
			} else if (score <= 10) {
				no = UnityEngine.Random.Range(500, 600);
			} else if (score <= 11) {
				no = UnityEngine.Random.Range(400, 500);
			} else if (score <= 12) {
				no = UnityEngine.Random.Range(300, 400);
			} else if (score <= 13) {
				no = UnityEngine.Random.Range(200, 300);
			} else if (score <= 14) {
				no = UnityEngine.Random.Range(100, 200);
			} else if (score <= 15) {
				// A TimeMode score above 15, or an EndlessMode score above 70000, matches no band,
				// so 0 is cached and returned.
				no = UnityEngine.Random.Range(50, 100);
			}
			PlayerPrefs.SetInt("lastRankingScore" + mode, score);
			PlayerPrefs.SetInt("lastRankingNO" + mode, no);
			return no;
		} else if (mode == GameManager.GameMode.EndlessMode) {
			int no = 0;
			if (score <= 100) {
				no = UnityEngine.Random.Range(1000, 1500);
			} else if (score <= 1000) {
				no = UnityEngine.Random.Range(900, 1000);
			} else if (score <= 2000) {
				no = UnityEngine.Random.Range(800, 900);
			} else if (score <= 5000) {
				no = UnityEngine.Random.Range(700, 800);
			} else if (score <= 10000) {
				no = UnityEngine.Random.Range(600, 700);
			} else if (score <= 20000) {
				no = UnityEngine.Random.Range(500, 600);
			} else if (score <= 30000) {
				no = UnityEngine.Random.Range(400, 500);
			} else if (score <= 40000) {
				no = UnityEngine.Random.Range(300, 400);
			} else if (score <= 50000) {
				no = UnityEngine.Random.Range(200, 300);
			} else if (score <= 60000) {
				no = UnityEngine.Random.Range(100, 200);
			} else if (score <= 70000) {
				no = UnityEngine.Random.Range(50, 100);
			}
			PlayerPrefs.SetInt("lastRankingScore" + mode, score);
			PlayerPrefs.SetInt("lastRankingNO" + mode, no);
			return no;
		}
		// Modes other than TimeMode and EndlessMode, such as CrownMode, return 0 without writing
		// the cache.
		return 0;
	}
}
