/*
 * Button for one blueprint type. It shows the type's name, opens the blueprint panel for that type
 * on touch, and its upMark shows whether the next level is affordable.
 */
using UnityEngine;

public class BluePrintButton : ListedMonoBehaviour<BluePrintButton> {
	public BluePointManager.BlueType type;
	public UILabel nameLabel;
	public UISprite upMark;
	// Use this for initialization
	void Start ()
	{
		nameLabel.text = BluePointManager.GetName( type );
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void TouchButton()
	{
		NewUIManager.Instance.bluePrintPanel.ReShowUI( type );
	}
	
	public bool CheckCanUp()
	{
		int level = BluePointManager.GetBluePrintLevel( type );
		
		// Level 5 is treated as the cap, so no further cost is looked up.
		if ( level >= 5 )
		{//已经满级
			upMark.gameObject.SetActive(false);
			return false;
		}
		
		int blueCount = BluePointManager.GetBluePrintCount( type );
		// The cost read is the fragment count needed for level + 1, the next level.
		int needBlueCount = BluePointManager.GetBluePrintValue( type , level + 1 , BluePointManager.ValueType.NeedCount );
		if ( blueCount >= needBlueCount )
		{
			upMark.gameObject.SetActive(true);
			return true;
		}
		upMark.gameObject.SetActive( false );
		return false;
	}
}
