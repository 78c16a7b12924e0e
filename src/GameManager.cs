/*
 * Static helpers storing the player name and a best score per game mode in PlayerPrefs. gameMode
 * is shared state holding the current mode.
 */
using UnityEngine;

public class GameManager : SingletonMonoBehaviour<GameManager> {
	public static GameMode gameMode = GameMode.LevelMode;


	public enum GameMode
	{
		TimeMode ,
		EndlessMode,
		CrownMode,
		LevelMode
	}
	public static string GetPlayerName()
	{
		return PlayerPrefs.GetString("PlayerName" , "Player" );
	}
	
	public static void SavePlayerName( string name  )
	{
		PlayerPrefs.SetString( "PlayerName" , name );
		PlayerPrefs.Save();
	}
	
	public static int GetModelScore( GameMode mode )
	{
		// The key is "ModelScore" plus the enum name, for example "ModelScoreTimeMode".
		return PlayerPrefs.GetInt( "ModelScore" + mode , 0 );
	}
	
	public static void SaveModelScore( int score , GameMode mode )
	{
		int lastScore = GetModelScore( mode );
		// Only a higher score is stored, so each key holds the best.
		if ( score > lastScore )
		{
			PlayerPrefs.SetInt( "ModelScore" + mode , score );
			PlayerPrefs.Save();
		}
	}


}
