/*
 * Offers three random skill choices to the player's tank and applies the chosen one. ReflashSkill
 * draws three distinct skills that are not yet full and shows their sprites; AddSkill applies the
 * pick, grows and slows the tank, then hides the pane or draws again depending on
 * exPane.AddSkillLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PKSkillPane : MonoBehaviour
{
	public PlayerEXPane exPane;

	public Image[] buttonImage = new Image[3];
	public Sprite[] skillSpriteList = new Sprite[10];

	int[] skillID = new int[3];

	public PKSkillPane()
	{

	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void SkillButton1()
	{
		AddSkill(0);
	}

	public void SkillButton2()
	{
		AddSkill(1);
	}

	public void SkillButton3()
	{
		AddSkill(2);
	}

	public void AddSkill(int buttonID)
	{
		ListedMonoBehaviour<TankController>.All[0].cannonSet.AddSkill(skillID[buttonID]);

		// Each pick scales the tank by 1.04 and its speed by 0.98; after three picks the scale is
		// about 1.125.
		ListedMonoBehaviour<TankController>.All[0].transform.localScale *= 1.04f;
		ListedMonoBehaviour<TankController>.All[0].tankMoveSpeed *= 0.98f;

		SingletonMonoBehaviour<PlayerEXPane>.Instance.skillShow.Show(skillID[buttonID]);

		if (exPane.AddSkillLevel())
		{
			gameObject.SetActive(false);
		}
		else
		{
			ReflashSkill();
		}
	}

	public void ReflashSkill()
	{
		gameObject.SetActive(true);

		CannonSet set =  ListedMonoBehaviour<TankController>.All[0].cannonSet;
		bool firstFound = false;
		// Draws repeat until they hit a skill that is not full, so they rely on at least three
		// such skills.
		while(!firstFound)
		{
			skillID[0] = Random.Range(0,skillSpriteList.Length);
			if (!set.skillFull[skillID[0]])
			{
				firstFound = true;
			}
		}
		bool secondFound = false;
		while(!secondFound)
		{
			// Seeded with the first choice so the inner loop runs at least once.
			skillID[1] = skillID[0];
			while(skillID[1] == skillID[0])
			{
				skillID[1] = Random.Range(0,skillSpriteList.Length);
				if (!set.skillFull[skillID[1]] && skillID[1] != skillID[0])
				{
					secondFound = true;
				}
			}
		}
		bool thirdFound = false;
		while(!thirdFound)
		{
			skillID[2] = skillID[0];
			while(skillID[2] == skillID[0] || skillID[2] == skillID[1])
			{
				skillID[2] = Random.Range(0,skillSpriteList.Length);
				if (!set.skillFull[skillID[2]] && skillID[2] != skillID[0] && skillID[2] != skillID[1])
				{
					thirdFound = true;
				}
			}
		}

		for(int i = 0;i < 3;i ++)
		{
			// The sprite index equals the skill ID.
			buttonImage[i].sprite = skillSpriteList[skillID[i]];
		}
	}
}
