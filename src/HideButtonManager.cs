/*
 * Hides or centres a button at start, then restores it once AdManager's interface reports
 * market_reviwed_status 1. Update checks this every frame.
 */
using UnityEngine;

//和平按钮管理器
public class HideButtonManager : MonoBehaviour {
	public ButtonType buttonType;

	public enum ButtonType
	{
		Hide,
		Move
	}

	private Vector3 oldPosition;
	
	private UISprite sprite;
	// Use this for initialization
	void Start ()
	{
		//iso专用,消去按钮
		if ( buttonType == ButtonType.Hide )
		{
			sprite = GetComponent<UISprite>();
			sprite.alpha = 0;
		}

		//location专用,移动按钮
		if ( buttonType == ButtonType.Move)
		{
			// The original position is kept so Update can put the button back.
			oldPosition = transform.localPosition;
			transform.localPosition = new Vector3(0 , transform.localPosition.y , transform.localPosition.z );
		}

	}
	
	// Update is called once per frame
	void Update () {
		if ( AdManager.Instance && AdManager.Instance.m_hlInterface != null )
		{
			if ( AdManager.Instance.m_hlInterface.market_reviwed_status == 1 )
			{//送审成功
				// sprite is set only for Hide buttons, and only Hide buttons use it here.
				if ( buttonType == ButtonType.Hide )
				{
					sprite.alpha = 1;
				}
				if ( buttonType == ButtonType.Move )
				{
					transform.localPosition = oldPosition;
				}
			}
		}
	}


}
