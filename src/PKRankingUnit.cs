using UnityEngine;

public class PKRankingUnit : MonoBehaviour {
	public UILabel noLabel;
	public UILabel nameLabel;
	public UILabel scoreLabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Tints all three labels of one ranking row, for example to mark the player's own row.
	/// </summary>
	public void SetColor(Color color)
	{
		noLabel.color = color;
		nameLabel.color = color;
		scoreLabel.color = color;
	}
}
