/*
 * Drives the menu UI by holding the menu panels and switching which one is visible. Start marks
 * that a manager exists. It then either opens the page named by the static firstSelectPage after
 * 0.1 s, or hides the menu for play when the manager came from CreateGameTest. BackButton checks
 * the visible panels in a fixed order and shows the panel one level up. HideAllPanel is the common
 * reset called before most switches turn one panel on.
 */
using UnityEngine;

public class NewUIManager : SingletonMonoBehaviour<NewUIManager> {

    //UI Part
    public TopMenu topMenu;
    public NewTankShowPanel tankShowPanel;
    public NewLevelTankShowPanel levelTankShowPanel;
    public NewTankSelectPanel tankSelectPanel;
    public NewTankUpGradePanel tankUpGradePanel;
    public BluePrintPanel bluePrintPanel;
    public NewShopPanel shopPanel;
    public TeachPanel teachPanel;
    public NewLoadingPane loadingPanel;
    public MoviePanel moviePanel;
    public RankingPanel rankingPanel;
    public PKQuitPanel quitPanel;
    public FakeShopPanel fakeShopPanel;

    public NewLevelPanel levelPanel;
    public NewOverPanel overPanel;

    public UIPanel panel;
    public UIRoot uiRoot;

    public bool isInGame = false;

    /// <summary>
    /// Set in Start and never cleared in this class, so once a manager has started, CreateGameTest
    /// stops creating new roots.
    /// </summary>
    public static bool isHave = false;

    public enum PageType {
        TankShow,
        TankSelect,
        TankUpGrade,
        SelectLevel
    }

    /// <summary>
    /// SetPage reads this once after Start; because it is public and static, it can be set before
    /// the menu loads to choose the opening page.
    /// </summary>
    public static PageType firstSelectPage = PageType.TankShow;

    /// <summary>
    /// Loads the MenuUIRoot prefab and flags its manager as in-game before the manager's Start
    /// runs, so Start takes the ToGame branch instead of opening a page.
    /// </summary>
    public static void CreateGameTest() {
        if (!isHave) {
            GameObject menuRoot = Instantiate(Resources.Load("Prefabs/UI/MenuUIRoot")) as GameObject;
            NewUIManager uiManager = menuRoot.GetComponent<NewUIManager>();
            uiManager.isInGame = true;
        }
    }

    // Use this for initialization
    void Start() {
        isHave = true;
        if (!isInGame) {
            tankShowPanel.gameObject.SetActive(true);
            // SetPage runs 0.1 s later through Invoke, which looks the method up by this string,
            // so renaming SetPage breaks it silently.
            Invoke("SetPage", 0.1f);
        } else {
            ToGame();
        }

        //强制后台运行
        Application.runInBackground = true;
    }

    void OnEnable() {
        // Clears the ad manager's showBanner flag each time the menu is enabled, but only when an
        // AdManager instance exists.
        if (SingletonMonoBehaviour<AdManager>.Instance) {
            SingletonMonoBehaviour<AdManager>.Instance.showBanner = false;
        }
    }

    void SetPage() {
        HideAllPanel();
        if (firstSelectPage == PageType.TankShow) {
            tankShowPanel.gameObject.SetActive(true);
        } else if (firstSelectPage == PageType.TankSelect) {
            // The tank-select page also forces LevelMode before the show panel opens it.
            GameManager.gameMode = GameManager.GameMode.LevelMode;
            tankShowPanel.TankSelectButton();
        } else if (firstSelectPage == PageType.TankUpGrade) {
            tankShowPanel.TankUpGradeButton();
        } else if (firstSelectPage == PageType.SelectLevel) {
            tankShowPanel.LevelButton();
        }
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            quitPanel.gameObject.SetActive(true);
        }
    }

    //UI逻辑中往回按钮
    public void BackButton() {
        // The shop is closed on its own, without HideAllPanel, so the panel beneath it stays
        // visible; the early return skips the shared sound at the end, so the sound is played
        // here.
        if (shopPanel.gameObject.activeSelf) {
            shopPanel.gameObject.SetActive(false);

            SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);

            teachPanel.CheckNeedMoreBluePrintPanel(bluePrintPanel.buyButton);
            return;
        }

        // Only the first visible panel in this chain is handled, so if several are active, the
        // earlier check wins.
        if (tankSelectPanel.gameObject.activeSelf) {
            HideAllPanel();

            if (GameManager.gameMode == GameManager.GameMode.LevelMode) {
                levelTankShowPanel.gameObject.SetActive(true);
            } else {
                tankShowPanel.gameObject.SetActive(true);
            }

            tankShowPanel.BackEvent();
        } else if (levelTankShowPanel.gameObject.activeSelf) {
            HideAllPanel();
            tankShowPanel.gameObject.SetActive(true);
        } else if (tankUpGradePanel.gameObject.activeSelf) {
            HideAllPanel();
            levelTankShowPanel.gameObject.SetActive(true);

            //解除加载部件
            SingletonMonoBehaviour<TankShowManager>.Instance.ExitUpGrade();
        } else if (bluePrintPanel.gameObject.activeSelf) {
            HideAllPanel();
            levelTankShowPanel.gameObject.SetActive(true);
        } else if (levelPanel.gameObject.activeSelf) {
            HideAllPanel();
            levelTankShowPanel.gameObject.SetActive(true);
        } else if (overPanel.gameObject.activeSelf) {
            // The over panel does its own return through MenuButton rather than a panel swap here.
            overPanel.MenuButton();
        } else if (rankingPanel.gameObject.activeSelf) {
            HideAllPanel();
            tankShowPanel.gameObject.SetActive(true);
        } else if (fakeShopPanel.gameObject.activeSelf) {
            HideAllPanel();

            if (GameManager.gameMode == GameManager.GameMode.LevelMode) {
                levelTankShowPanel.gameObject.SetActive(true);
            } else {
                tankShowPanel.gameObject.SetActive(true);
            }
        } else if (tankShowPanel.gameObject.activeSelf) {
            // On the root show page, Back opens the quit dialog, as Escape does in Update.
            quitPanel.gameObject.SetActive(true);
        }


        SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.Select);
    }

    //隐藏所有UI
    public void HideAllPanel() {
        // Hides the ten switchable panels; topMenu, teachPanel, loadingPanel, moviePanel and
        // quitPanel are left as they are.
        tankShowPanel.gameObject.SetActive(false);
        levelTankShowPanel.gameObject.SetActive(false);
        tankSelectPanel.gameObject.SetActive(false);
        tankUpGradePanel.gameObject.SetActive(false);
        bluePrintPanel.gameObject.SetActive(false);
        levelPanel.gameObject.SetActive(false);
        overPanel.gameObject.SetActive(false);
        shopPanel.gameObject.SetActive(false);
        rankingPanel.gameObject.SetActive(false);
        fakeShopPanel.gameObject.SetActive(false);
    }

    public void ToGame() {
        // Uses the same 0.1 s Invoke delay as SetPage; ToGameDelay also hides topMenu, which
        // HideAllPanel leaves alone.
        Invoke("ToGameDelay", 0.1f);
    }

    public void ToGameDelay() {
        HideAllPanel();

        topMenu.gameObject.SetActive(false);
    }

    public void ToDestroy() {
        Destroy(gameObject);
    }

    public void ShowMoviePanel(bool isWin = false) {
        moviePanel.gameObject.SetActive(true);
        moviePanel.StartShow(isWin);
    }

    public void HideMoviePanel() {
        moviePanel.gameObject.SetActive(false);
    }
}
