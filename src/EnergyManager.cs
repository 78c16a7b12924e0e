/*
 * Energy that regenerates one point per energyNextSec (600 s) up to energyMax. The count and the
 * next-gain time, in seconds, live in PlayerPrefs. The Energy getter catches up lazily and writes
 * back. UseEnergy starts the timer when leaving full.
 */
using UnityEngine;
using System;

public class EnergyManager : MonoBehaviour {
	public static int energyMax
	{
		get
		{
			int energy = 10;
			// The cap grows with player level: level 3 gives 10 + 2 = 12.
			energy += PlayerManager.GetPlayerLevel() - 1;
			return energy;
		}
	}
	public static int Energy
	{
		get
		{
			int energy = PlayerPrefs.GetInt("GameEnergy" , energyMax );
			if ( energy < energyMax  )
			{
				int current = GetCurrentSec();
				int next = GetNextAddTime();
				// Worked example: next = 1000 and current = 2300 give overdue = 1300. That adds 1
				// + 1300/600 (2), so 3 points. The remainder is 100, so the next gain is set to
				// 2200 + 600 = 2800.
				int overdue = current - next;
				if (  overdue > 0 )
				{
					energy++;
					int appendEnergy = (int)((float)overdue / energyNextSec);
					energy += appendEnergy;
					if ( energy >= energyMax )
					{
						energy = energyMax;
					}
					else
					{
						int remaind = overdue % energyNextSec;
						SetNextAddTime( ( current - remaind) );
					}
					Energy = energy;
				}
			}
			if ( energy >= energyMax )
			{
				energy = energyMax;
				Energy = energy;
			}
			return energy;
		}
		set
		{
			PlayerPrefs.SetInt("GameEnergy" , value );
		}
	}

	public static int energyNextSec = 600;
	
	public static bool UseEnergy()
	{
		if ( Energy <= 0 )
		{
			return false;
		}
		// Leaving full starts a fresh 600-second wait from now.
		if ( Energy == energyMax )
		{
			SetNowNextAddTime();
		}
		Energy --;
		return true;
	}
	public static bool CheckEnergyNull()
	{
		if ( Energy <= 0 )
		{
			return true;
		}
		return false;
	}
	
	public static void SetNowNextAddTime()
	{
		SetNextAddTime( GetCurrentSec() );
	}
	private static string TimeKey = "EnergyNextAddTime";
	public static void SetNextAddTime(int lastTime)
	{
		int nextTime = lastTime + energyNextSec;
		PlayerPrefs.SetInt( TimeKey , nextTime );
	}
	
	public static int GetNextAddTime()
	{
		return PlayerPrefs.GetInt( TimeKey , int.MinValue );
	}
	
	public static int GetFullAddTime()
	{
		if ( IsEnergyFull() )
		{
			return 0;
		}
		// Time to full is the next gain plus 600 s for each further missing point.
		return GetNextAddTime() + ( (energyMax - Energy - 1 ) * energyNextSec );
	}
	
	
	public static int GetCurrentSec()
	{
		// Whole seconds since DateTime's epoch, cast down to int.
		return (int)(DateTime.Now.Ticks / TimeSpan.TicksPerSecond);
	}
	
	public static void EnergyFull()
	{
		Energy = energyMax;
	}
	
	public static bool IsEnergyFull()
	{
		if ( Energy == energyMax )
		{
			return true;
		}
		return false;
	}
}
