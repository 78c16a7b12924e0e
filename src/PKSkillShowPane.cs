/*
 * Pops up a description of a skill by ID, then fades it out after a timer. Show picks a
 * localization key and makes the canvas fully visible for 3 seconds. Update counts the timer down
 * and sets the alpha to 0 once the timer drops below zero.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public class PKSkillShowPane : MonoBehaviour
{
	public CanvasGroup canvas;

	public Text skillText;

	private float hideTime;

	private void Start()
	{
	}

	private void Update()
	{
		// hideTime starts at 0, so the pane is hidden on the first frame until Show is called.
		this.hideTime -= Time.deltaTime;
		if (this.hideTime < 0f)
		{
			this.canvas.alpha = 0f;
		}
	}

	public void Show(int skillID)
	{
		// IDs 0 to 28 each map to a fixed source-text key. Any other ID leaves the key empty but
		// still shows the pane.
		string key = string.Empty;
		if (skillID == 0)
		{
			key = "前方导弹:向前射出的导弹多一发，可叠加。";
		}
		else if (skillID == 1)
		{
			key = "后方导弹:向后射出的导弹多一发，可叠加。";
		}
		else if (skillID == 2)
		{
			key = "两侧导弹:向两侧射出的导弹多一发，可叠加。";
		}
		else if (skillID == 3)
		{
			key = "连发导弹:每次发射的导弹次数增加，会小幅削减伤害。";
		}
		else if (skillID == 4)
		{
			key = "导弹变大:射出的导弹变大。";
		}
		else if (skillID == 5)
		{
			key = "穿墙导弹:射出的导弹可穿墙。";
		}
		else if (skillID == 6)
		{
			key = "激光导弹:发射激光攻击。";
		}
		else if (skillID == 7)
		{
			key = "跟踪导弹:发射具有一定跟踪性能的导弹。";
		}
		else if (skillID == 8)
		{
			key = "爆炸导弹:攻击的导弹变为可范围爆炸的导弹。";
		}
		else if (skillID == 9)
		{
			key = "辅助机枪:追加辅助攻击的机枪进行自动扫射。";
		}
		else if (skillID == 10)
		{
			key = "生命上限:提升生命值上限1点。";
		}
		else if (skillID == 11)
		{
			key = "恢复加成:增加药包的回复量。";
		}
		else if (skillID == 12)
		{
			key = "提升防御:提升自身的防御力，可叠加。";
		}
		else if (skillID == 13)
		{
			key = "增加射程:提升导弹的射程，可叠加。";
		}
		else if (skillID == 14)
		{
			key = "导弹提速:提升导弹的移动速度，可叠加。";
		}
		else if (skillID == 15)
		{
			key = "提升射速:提升坦克发射导弹的频率。";
		}
		else if (skillID == 16)
		{
			key = "提升移动:提升坦克的移动速度。可叠加。";
		}
		else if (skillID == 17)
		{
			key = "无敌护盾:3秒时间可抵挡敌方任意攻击。";
		}
		else if (skillID == 18)
		{
			key = "吸附道具:可小范围吸附身边的道具。";
		}
		else if (skillID == 19)
		{
			key = "经验加成:拾取的能量块经验值加成1.5倍。";
		}
		else if (skillID == 20)
		{
			key = "提升暴击:提升导弹的暴击几率。";
		}
		else if (skillID == 21)
		{
			key = "受击回血:受击后几率回血。";
		}
		else if (skillID == 22)
		{
			key = "杀敌回血:击毁敌物有几率回血。";
		}
		else if (skillID == 23)
		{
			key = "高瞻远瞩:可观看区域更大。";
		}
		else if (skillID == 24)
		{
			key = "放置地雷:沿着道路走会自动放置地雷。";
		}
		else if (skillID == 25)
		{
			key = "反弹导弹:发射的导弹可反弹1次，可叠加。";
		}
		else if (skillID == 26)
		{
			key = "贯穿导弹:发射的导弹可贯穿敌方。可叠加。";
		}
		else if (skillID == 27)
		{
			key = "直线导弹:发射直线导弹进行攻击。";
		}
		else if (skillID == 28)
		{
			key = "提升威力:提升导弹的威力。";
		}
		// The source text is passed through Localization.Get and is not shown as is.
		this.skillText.text = Localization.Get(key);
		this.canvas.alpha = 1f;
		// Update hides the pane again about 3 seconds after this call.
		this.hideTime = 3f;
	}
}
