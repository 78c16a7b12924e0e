/*
 * Keeps the player's level, experience and match counters and draws them. The slider eases toward
 * the real experience each frame. AddEX credits score, applies the player cannon's experience
 * scale, and can level up several times in one call. Each level-up refreshes the skill pane if it
 * is hidden. The mode score methods use the same formulas as the AI tank ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerEXPane : SingletonMonoBehaviour<PlayerEXPane>
{
    public Text levelText;
    public Slider exSlider;

    public PKSkillPane skillPane;

    public PKSkillShowPane skillShow;

    [HideInInspector]
    public int playerLevel = 1;

    float playerEX = 0f;
    
    int getSkillLevel = 0;

    float showEX = 0;

    [HideInInspector]
    public int score = 0;
    [HideInInspector]
    public int killCount = 0;
    [HideInInspector]
    public int byKillCount = 0;
    [HideInInspector]
    public int crownCount = 0;
    void Start()
    {
        skillPane.exPane = this;
        // The skill pane is refreshed 0.1 s after start, and never in LevelMode.
        Invoke("ReflashSkill",0.1f);

        killCount = 0;
        byKillCount = 0;
        crownCount = 0;
    }

    void ReflashSkill()
    {
        if (GameManager.gameMode != GameManager.GameMode.LevelMode)
        {
            skillPane.ReflashSkill();
        }
    }


    void Update()
    {
        levelText.text = Localization.Get("等级:") + playerLevel;


        if (showEX < playerEX)
        {
            // The bar fills at half a level's requirement per second. At level 4 (40 needed) it
            // rises 20 per second, then clamps to playerEX.
            showEX += GetLevelNeedEX(playerLevel) * Time.deltaTime * 0.5f;
        }
        if (showEX > playerEX)
        {
            showEX = playerEX;
        }

        exSlider.value = showEX / GetLevelNeedEX(playerLevel);
    }

    public void AddEX(float ex)
    {
        score += (int)ex * 10;
        // Score uses the unscaled ex; the player tank must be at TankController.All[0].
        ex = ex * TankController.All[0].cannonSet.addEXScale;
        playerEX += ex;

        // Example: 35 ex at level 1 goes 35 → 25 (level 2) → 5 (level 3), stopping because level 3
        // needs 30.
        while(playerEX >= GetLevelNeedEX(playerLevel))
        {
             playerEX -= GetLevelNeedEX(playerLevel);

            playerLevel++;

            if (!skillPane.gameObject.activeSelf)
            {
                skillPane.ReflashSkill();
            }
        }
      
    }

    public float GetLevelNeedEX(int level)
    {
        // Level 30 needs so much that leveling stops there in practice.
        if (level == 30)
        {
            return 10000000f;
        }
        else
        {
            return level * 10;
        }
      
    }


    /// <summary>
    /// Counts skills taken and returns true once that count reaches the player level.
    /// </summary>
    public bool AddSkillLevel()
    {
        getSkillLevel++;
        if (getSkillLevel >= playerLevel)
        {
            return true;
        }
        return false;
    }

    public int GetPlayerLevel()
    {
        return playerLevel;
    }

    public int GetModeScore()
    {
        if (GameManager.gameMode == GameManager.GameMode.EndlessMode)
        {
            //无尽模式比分级
            return score * 10 + playerLevel;
        }
        else if (GameManager.gameMode == GameManager.GameMode.CrownMode)
        {
            //Mast桅杆收集模式比皇冠，同数量比击杀
            return crownCount * 100 + killCount;
        }
        else
        {
            //普通模式比击杀，同数量比分级
            return killCount * 100 + playerLevel;
        }
    }

    public int GetModeShowScore()
    {
        if (GameManager.gameMode == GameManager.GameMode.EndlessMode)
        {
            return score;
        }
        else if (GameManager.gameMode == GameManager.GameMode.CrownMode)
        {
            return crownCount;
        }
        else
        {
            return killCount;
        }
    }

    public int GetModeSecondScore()
    {
        if (GameManager.gameMode == GameManager.GameMode.EndlessMode)
        {
            return playerLevel;
        }
        else if (GameManager.gameMode == GameManager.GameMode.CrownMode)
        {
            return killCount;
        }
        else
        {
            return playerLevel;
        }
    }
}
