/*
 * Name label on a flying fragment card. It is hidden at start and shown by ShowLabel, coloured by
 * the card's ID bracket.
 */
using UnityEngine;

//设置每个蓝图小卡的信息
public class BluePrintCardUnit : MonoBehaviour {
	public int bluePrintID;
	public UILabel nameLabel;
	
	public Color[] colorList = new Color[3];
		
	void Start () 
	{
		nameLabel.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowLabel()
	{
		// Ids 0–1 use colorList[0], 2–3 use colorList[1], and anything higher uses colorList[2].
		if ( bluePrintID < 2 )
		{
			nameLabel.color = colorList[0];
		}
		else if ( bluePrintID < 4 )
		{
			nameLabel.color = colorList[1];
		}
		else 
		{
			nameLabel.color = colorList[2];
		}
		
		nameLabel.text = BluePointManager.GetName( (BluePointManager.BlueType)bluePrintID ) + Localization.Get("碎片");
		nameLabel.gameObject.SetActive(true);
	}
}
