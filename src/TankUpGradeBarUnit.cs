/*
 * Renders one stat row on the upgrade screen: a title, the current value, and bars comparing it
 * with another value. OnEnable picks the title, unit suffix and bar scale from the part type and
 * records the red and green bar colors. SetBar then fills the bars as fractions of that scale.
 * OnEnable copies the static maxima only once, so they must be set before the row is enabled.
 */
using UnityEngine;

public class TankUpGradeBarUnit : MonoBehaviour {

    public enum PartType {
        Power,
        Health,
        ShootRate,
        Speed,
        Score,
        PKHealth
    }

    public enum ValueType {
        Score,
        Money,
        Value,
        ColdTime,
        Diamond
    }

    public static float PowerMax;
    public static float HealthMax;
    public static float ShootRateMax;
    public static float SpeedMax;
    /// <summary>
    /// Only ScoreMax has a default; the other maxima start at 0.
    /// </summary>
    public static float ScoreMax = 1000;
    public static float PKHealthMax;
    public static int maxLevel = 5;

    public PartType type;

    public UILabel titleLabel;
    public UILabel compareLabel;
    public UISprite compareMark;
    public UILabel valueLabel;

    public UIProgressBar whiteBar;
    public UIProgressBar redBar;
    public UIProgressBar greenBar;

    private Color redColor = new Color();
    private Color greenColor = new Color();

    private float totalValue = 0;

    /// <summary>
    /// Assigned only for ShootRate and Speed; for other types it stays null and the value label has
    /// no suffix.
    /// </summary>
    private string endText;

    void OnEnable() {
        if (type == PartType.Power) {
            titleLabel.text = Localization.Get("攻击力");
            totalValue = PowerMax;
        } else if (type == PartType.Health) {
            titleLabel.text = Localization.Get("生命值");
            totalValue = HealthMax;
        } else if (type == PartType.ShootRate) {
            titleLabel.text = Localization.Get("开火速度");
            totalValue = ShootRateMax;
            endText = Localization.Get("rpm");
        } else if (type == PartType.Speed) {
            titleLabel.text = Localization.Get("速度");
            totalValue = SpeedMax;
            endText = Localization.Get("kmh");
        } else if (type == PartType.Score) {
            titleLabel.text = Localization.Get("火力");
            totalValue = ScoreMax;
        } else if (type == PartType.PKHealth) {
            titleLabel.text = Localization.Get("生命值");
            totalValue = PKHealthMax;
        }

        //记录红绿色
        redColor = redBar.GetComponent<UISprite>().color;
        greenColor = greenBar.GetComponent<UISprite>().color;
    }

    // Update is called once per frame
    void Update() {
    }

    //设置当前需要的Bar
    public void SetBar(float currentValue, float compareValue) {
        valueLabel.text = string.Format("{0:0.00}", currentValue) + endText;

        // Red and green are zeroed first, so only the branch taken below shows a colored bar;
        // white is set in every branch.
        redBar.value = 0;
        greenBar.value = 0;

        compareMark.gameObject.SetActive(true);
        compareLabel.gameObject.SetActive(true);

        // With totalValue 100, current 80 and compare 60 give red 0.8, white 0.6, label 20.00 and
        // a flipped arrow; current 60 and compare 80 give white 0.6, green 0.8 and label 20.00.
        if (currentValue > compareValue) {
            compareMark.color = redColor;
            compareMark.flip = UIBasicSprite.Flip.Vertically;

            compareLabel.color = redColor;
            compareLabel.text = string.Format("{0:0.00}", currentValue - compareValue);

            redBar.value = (currentValue) / totalValue;
            whiteBar.value = compareValue / totalValue;
        } else if (currentValue < compareValue) {
            compareMark.color = greenColor;
            compareMark.flip = UIBasicSprite.Flip.Nothing;

            compareLabel.color = greenColor;
            compareLabel.text = string.Format("{0:0.00}", compareValue - currentValue);

            whiteBar.value = (currentValue) / totalValue;
            greenBar.value = compareValue / totalValue;
        } else {
            // Equal values hide the arrow and difference label and draw only the white bar.
            compareMark.gameObject.SetActive(false);
            compareLabel.gameObject.SetActive(false);

            whiteBar.value = (currentValue) / totalValue;
        }
    }
}
