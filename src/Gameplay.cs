using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rules of a battle. It makes the player's tank at playerCreater. A PK round ends when gameTime
/// runs out (time and crown modes) or when the player dies in endless mode; elsewhere the player
/// revives through the death panel. A level is won when its goals are done (its engineer points,
/// else its hostages and helicopter, else its enemies) and lost when the tank dies. The over panel
/// shows after GameTargetCamera's end movie.
/// </summary>
public class Gameplay : MonoBehaviour
{
    public GameObject[] tankList = new GameObject[8];
    public Transform playerCreater;
    public PlayerDiePanel diePanel;
    public PKOverPanel pkOverPanel;
    /// <summary>
    /// Level mode: shows LevelMission's text; its StartButton starts the level.
    /// </summary>
    public GameObject missionPanel;
    public Text missionText;
    public Text timeText;
    public float gameTime = 180f;

    [HideInInspector]
    public bool isLost;

    bool isStart;
    bool isOver;
    bool isWin;
    int hostagesCount;
    int engineerPointCount;
    bool isEngineerLevel;

    void Awake()
    {
        if (GameManager.gameMode == GameManager.GameMode.LevelMode)
        {
            // A level scene started on its own gets its menu root (over and movie panels).
            NewUIManager.CreateGameTest();
            // A start and a replay both begin here, so the level's pickups count from 0.
            PlayerManager.levelMoney = 0;
            PlayerManager.boxMoney = 0;
            PlayerManager.levelBluePrint = 0;
            PlayerManager.levelDiamond = 0;
        }
        if (playerCreater)
        {
            Instantiate(tankList[PlayerManager.TankID], playerCreater.position, playerCreater.rotation);
        }
    }

    void Start()
    {
        hostagesCount = Hostage.All.Count;
        engineerPointCount = PlayerEngineerPoint.GetGoalPointCount();
        isEngineerLevel = PlayerEngineerPoint.All.Count > 0;
        DayMissionManager.CleanLevelMissionCount();
        if (missionPanel && LevelMission.Instance)
        {
            missionText.text = Localization.Get(LevelMission.Instance.missionText);
            missionPanel.SetActive(true);
        }
        else
        {
            isStart = true;
        }
    }

    void Update()
    {
        bool isTimed = GameManager.gameMode == GameManager.GameMode.TimeMode || GameManager.gameMode == GameManager.GameMode.CrownMode;
        if (!isPlaying() || !isTimed)
        {
            return;
        }
        gameTime -= Time.deltaTime;
        int second = Mathf.Max((int)gameTime, 0);
        timeText.text = string.Format("{0}:{1:00}", second / 60, second % 60);
        if (gameTime <= 0)
        {
            SetGameOver(true, 0f);
        }
    }

    /// <summary>
    /// The mission panel's button: the opening movie leaves the game paused.
    /// </summary>
    public void StartButton()
    {
        missionPanel.SetActive(false);
        Time.timeScale = 1;
        isStart = true;
    }

    public bool isPlaying()
    {
        return isStart && !isOver;
    }

    public void SetGameOver(bool isWin, float delay)
    {
        if (isOver)
        {
            return;
        }
        isOver = true;
        this.isWin = isWin;
        isLost = !isWin;
        Invoke("GameOver", delay);
    }

    void GameOver()
    {
        float wait = 0;
        if (GameManager.gameMode == GameManager.GameMode.LevelMode)
        {
            wait = GameTargetCamera.CheckOverMovie();
        }
        Invoke("ShowOver", wait);
    }

    void ShowOver()
    {
        if (GameManager.gameMode == GameManager.GameMode.LevelMode)
        {
            NewUIManager.Instance.overPanel.Show(isWin);
            ADController.OverFullScreen();
        }
        else
        {
            pkOverPanel.Show();
        }
    }

    /// <summary>
    /// Wins the level when its goals are done; true then.
    /// </summary>
    public bool CheckGameOver()
    {
        bool done;
        if (isEngineerLevel)
        {
            done = engineerPointCount <= 0 && PlayerEngineerPoint.IsLevelEngineerFinish();
        }
        else if (Hostage.All.Count > 0)
        {
            done = AllHostageSave() && HostageHelicopter.haveFinishSave;
        }
        else
        {
            done = LevelMission.GetGoalCount() <= 0;
        }
        done = done && !isOver;
        if (done)
        {
            SetGameOver(true, 0.5f);
        }
        return done;
    }

    public bool AllHostageSave()
    {
        return hostagesCount <= 0;
    }

    public void DecreaseHostagesCount()
    {
        hostagesCount--;
        CheckGameOver();
    }

    public void DecreaseEngineerPointCount()
    {
        engineerPointCount--;
    }

    /// <summary>
    /// The player's tank died: the death panel counts down to PlayerRelive, or the round or level
    /// is lost.
    /// </summary>
    public void PlayerDie(string killName)
    {
        if (GameManager.gameMode == GameManager.GameMode.TimeMode || GameManager.gameMode == GameManager.GameMode.CrownMode)
        {
            diePanel.killName = killName;
            diePanel.Show();
        }
        else
        {
            SetGameOver(false, 1f);
        }
    }

    /// <summary>
    /// The death panel calls this every frame once its countdown is over; only a dead tank revives.
    /// </summary>
    public void PlayerRelive()
    {
        TankController player = GameCanvasManager.GetPlayer();
        if (isOver || player.GetIsAlive())
        {
            return;
        }
        player.ReLive();
        diePanel.Hide();
    }
}
