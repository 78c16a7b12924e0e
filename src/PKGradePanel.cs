/*
 * Two-step tutorial panel that keeps the game paused while shown. The first NextButton press swaps
 * in the second sprite and hint text. The second press hides the panel and sets the time scale
 * back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PKGradePanel : MonoBehaviour {

    public Image pic;
    public Text gradeText;

    int showID = 0;

    public Sprite[] gSprite = new Sprite[2];

    // Use this for initialization
    void Start () {

        pic.sprite = gSprite[0];

        gradeText.text = Localization.Get("画面左侧控制坦克移动");
	}
	
	// Update is called once per frame
	void Update () {
        // Set again every frame while the panel is active, so time stays frozen until NextButton
        // closes the panel.
        Time.timeScale = 0f;
	}


    public void NextButton()
    {
        showID++;
        if (showID == 1)
        {
            pic.sprite = gSprite[1];
            gradeText.text = Localization.Get("滑动右侧虚拟摇杆攻击敌方");
        }
        if (showID >= 2)
        { 
            gameObject.SetActive(false);
            Time.timeScale = 1f;
        }

    }
}
