/*
 * Popup that awards blueprint fragments. Create spawns it under the UI root and sets its type
 * before Start runs. A white box flies its one card straight away. Coloured boxes wait for
 * TouchBox, which chains with Invoke: slide down (0.8 s), then ShakeBox (1 s), then OpenBox.
 * OpenBox rolls the fragments for the box type, and FlyCard credits and animates each one. The
 * cancel button appears after a delay. While TeachPanel reports the tutorial unfinished, fixed
 * results replace the rolls, and the tutorial flags steer where CancleButton sends the player.
 */
using UnityEngine;

public class BluePrintBoxPopUp : MonoBehaviour {
	public UISprite boxSprite;
	public GameObject cloneCard;
	public GameObject cancleButton;
	public BoxType boxType;
	public enum BoxType
	{
		White,
		Blue,
		Purple,
		Orange
	}

	public int whiteCardID;
	
	/// <summary>
	/// whiteCardID is read only for the White type, where it is the fragment given.
	/// </summary>
	public static void Create( BoxType type , int whiteCardID = 0 )
	{
		GameObject prefab = Resources.Load("Prefabs/UI/BluePrintBoxPopUp") as GameObject;
		GameObject go = NGUITools.AddChild( NewUIManager.Instance.uiRoot.gameObject , prefab );
		BluePrintBoxPopUp box = go.GetComponent<BluePrintBoxPopUp>();
		box.boxType = type;
		box.whiteCardID = whiteCardID;
		NewUIManager.Instance.teachPanel.HidePanel();
	}
	
	// Use this for initialization
	void Start () 
	{
		StartBegin();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public TweenPosition tweenPosition;
	public UILabel touchLabel;
	
	
	private string boxSpriteName;
	private string boxOpenSpriteName;
	
	private void StartBegin()
	{
		// Invoke delays use scaled time, so a timeScale left at 0 would stop the open-and-reveal
		// chain.
		Time.timeScale = 1;
		touchLabel.gameObject.SetActive(false);
		if ( boxType == BoxType.White )
		{
			boxSprite.gameObject.SetActive(false);
			// The single white card flies to slot 2 of posList.
			FlyCard( whiteCardID , 2 , 0.2f );
			ShowCancleButtonDelay(0.5f);
		}
		else 
		{
			touchLabel.gameObject.SetActive(true);
			if ( boxType == BoxType.Blue )
			{
				boxSpriteName = "蓝宝";
				boxOpenSpriteName = "蓝宝-开";
			}
			else if ( boxType == BoxType.Purple )
			{
				boxSpriteName = "白宝";
				boxOpenSpriteName = "白宝-开";
			}
			else if ( boxType == BoxType.Orange )
			{
				boxSpriteName = "桔宝";
				boxOpenSpriteName = "桔宝-开";
			}
			
			// The cancel button stays hidden until the opened box schedules it.
			cancleButton.gameObject.SetActive(false);
			boxSprite.spriteName = boxSpriteName;
		}
	}

	
	//碰到了宝箱
	public void TouchBox()
	{
		// Turning off both the button and its collider stops a second touch from restarting the
		// chain.
		tweenPosition.GetComponent<UIButton>().enabled = false;
		tweenPosition.GetComponent<BoxCollider>().enabled = false;
		touchLabel.gameObject.SetActive(false);
		float time = 0.8f;
		
		tweenPosition.from = tweenPosition.transform.localPosition;
		// Slides the box straight down to y = -105, keeping its current x and z.
		tweenPosition.to = new Vector3( tweenPosition.from.x , -105 , tweenPosition.from.z );
		tweenPosition.duration = time;
		tweenPosition.style = UITweener.Style.Once;
		tweenPosition.ResetToBeginning();
		tweenPosition.Play();
		
		// The Invoke delay equals the tween duration, so the shake starts when the slide ends. The
		// method names are given as strings and must match exactly.
		Invoke( "ShakeBox" , time );
	}
	
	private void ShakeBox()
	{
		float time = 1;
		iTween.ShakePosition( boxSprite.gameObject ,new Vector3( 0.05F , 0 , 0 ) ,time );
		Invoke( "OpenBox" , time );
	}

	
	private void OpenBox()
	{
		boxSprite.spriteName = boxOpenSpriteName;
		if ( boxType == BoxType.Blue )
		{//蓝宝箱
			BlueBox();
		}
		else if ( boxType == BoxType.Purple )
		{//紫宝箱
			PurpleBox();
		}
		else if ( boxType == BoxType.Orange )
		{//橙宝箱
			OrangeBox();
		}
	}
	
	//开蓝宝箱
	private void BlueBox()
	{
		int id = 0;
		// With int arguments, Range returns an integer from 0 to 99. The split is therefore 40% id
		// 0, 40% id 1, 9% id 2, 9% id 3, 1% id 4 and 1% id 5.
		float ran = UnityEngine.Random.Range( 0 , 100 );
		if ( ran < 40 )
		{
			id = 0;
		}
		else if (ran < 80 )
		{
			id = 1;
		}
		else if ( ran < 89 )
		{
			id = 2;
		}
		else if ( ran < 98 )
		{
			id = 3;
		}
		else if ( ran < 99 )
		{
			id = 4;
		}
		else
		{
			id = 5;
		}
		
		// During the tutorial the roll is replaced by id 0, and the blue box step is marked done.
		if ( !TeachPanel.IsTeachOver )
		{
			id = 0;
			TeachPanel.IsBlueBoxFinish = true;
		}
		FlyCard( id , 2 , 0.2f );
		ShowCancleButtonDelay(0.5f);
	}
	
	//开紫宝箱
	private void PurpleBox()
	{
		// Picks one of the three cards (0 to 2) to be guaranteed id 2 or 3, overriding its roll.
		int defaultIndex = UnityEngine.Random.Range( 0 , 3 ) ;
		
		for ( int i = 0 ; i < 3 ; i ++ )
		{
			// Cards leave 0.3 s apart, at 0.2, 0.5 and 0.8 s.
			float delayTime = 0.2f + ( i * 0.3f );
			
			int id = 0;
			// From 0 to 99 the odds are 30%, 30%, 15%, 15%, 5% and 5% for ids 0 to 5.
			float ran = UnityEngine.Random.Range( 0 , 100 );
			if ( ran < 30 )
			{
				id = 0;
			}
			else if (ran < 60 )
			{
				id = 1;
			}
			else if ( ran < 75 )
			{
				id = 2;
			}
			else if ( ran < 90 )
			{
				id = 3;
			}
			else if ( ran < 95 )
			{
				id = 4;
			}
			else
			{
				id = 5;
			}
			
			
			if ( i == defaultIndex )	
			{//如果是紫色
				id = UnityEngine.Random.Range( 2 , 4 );
			}
			
			// Purple cards use slots 1 to 3 of posList.
			int posID = i+1;
			// In the tutorial the three cards are fixed to ids 0, 2 and 0.
			if ( ! TeachPanel.IsTeachOver )
			{
				if ( i == 0 )
				{
					id = 0;
				}
				if ( i == 1 )
				{
					id = 2;
				}
				if ( i == 2 )
				{
					id = 0;
				}
				TeachPanel.IsPurpleBoxFinish = true;
			}
			FlyCard( id , posID , delayTime );
		}
		
		ShowCancleButtonDelay(1.1f);
	}
	
	//开橙宝箱
	private void OrangeBox()
	{
		// One of the five cards (0 to 4) is forced to id 4 or 5.
		int defaultIndex = UnityEngine.Random.Range( 0 , 5 ) ;
		
		for ( int i = 0 ; i < 5 ; i ++ )
		{
			float delayTime = 0.2f + ( i * 0.3f );
			
			int id = 0;
			// From 0 to 99 the odds are 30%, 30%, 15%, 20%, 2% and 3% for ids 0 to 5.
			float ran = UnityEngine.Random.Range( 0 , 100 );
			if ( ran < 30 )
			{
				id = 0;
			}
			else if (ran < 60 )
			{
				id = 1;
			}
			else if ( ran < 75 )
			{
				id = 2;
			}
			else if ( ran < 95 )
			{
				id = 3;
			}
			else if ( ran < 97 )
			{
				id = 4;
			}
			else
			{
				id = 5;
			}
			
			if ( i == defaultIndex )	
			{//如果是黄色
				// Integer 0 to 3, so the forced card is id 4 three times in four and id 5
				// otherwise.
				float rate = UnityEngine.Random.Range( 0 , 4 );
				if ( rate < 3 )
				{
					id = 4;
				}
				else
				{
					id = 5;
				}
			}
			
			int posID = i;
			FlyCard( id , posID , delayTime );
		}
		
		// 1.7 s comes after the last card's 1.4 s delay.
		ShowCancleButtonDelay(1.7f);
	}
	
	private void ShowCancleButtonDelay( float delayTime )
	{
		cancleButton.gameObject.SetActive(false);
		Invoke( "ShowCancleButton" , delayTime );
	}
	
	private void ShowCancleButton()
	{
		cancleButton.gameObject.SetActive(true);
		SoundManager.Play( SoundManager.Instance.OpenBox );
	}

	public Transform[] posList = new Transform[5];
	private void FlyCard( int bluePrintID , int posID  , float delayTime )
	{
		// The fragment is credited when rolled, before its card animation plays.
		BluePointManager.AddBluePrintCount( ( BluePointManager.BlueType )bluePrintID , 1 );
		GameObject clone = Instantiate( cloneCard , cloneCard.transform.position , cloneCard.transform.rotation ) as GameObject;
		clone.transform.parent = cloneCard.transform.parent;
		UISprite sprite = clone.GetComponent<UISprite>();
		TweenPosition tweenPos = clone.GetComponent<TweenPosition>();
		TweenRotation tweenRotate = clone.GetComponent<TweenRotation>();
		TweenScale tweenScale = clone.GetComponent<TweenScale>();
		
		clone.GetComponent<BluePrintCardUnit>().bluePrintID = bluePrintID;
		sprite.spriteName = "BluePrint" + bluePrintID;
		tweenPos.from = boxSprite.transform.localPosition;
		// The slot's local position is offset by its parent's local position to give the tween
		// target.
		tweenPos.to = posList[posID].localPosition + posList[posID].parent.localPosition;
		tweenPos.delay = delayTime;
		tweenRotate.delay = delayTime;
		tweenScale.delay = delayTime;
		
		clone.SetActive(true);
	}
	
	public void CancleButton()
	{
		SoundManager.Play( SoundManager.Instance.Select );
		// Destroy takes effect at the end of the frame, so the tutorial routing below still runs.
		Destroy( this.gameObject );
		if ( ! TeachPanel.IsPurpleBoxFinish )
		{
			NewUIManager.Instance.teachPanel.CheckBluePrintShopButton();
		}
		else
		{
			NewUIManager.Instance.teachPanel.CheckBackButton();
		}
	}
}
