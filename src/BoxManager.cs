using UnityEngine;

/// <summary>
/// Blueprint draws outside the box popup, at the blue box's odds: ids 0 to 5 at 40, 40, 9, 9, 1
/// and 1 percent.
/// </summary>
public static class BoxManager
{
	static readonly int[] limits = { 40, 80, 89, 98, 99 };

	public static int GetBluePrintID ()
	{
		int ran = Random.Range (0, 100);
		int id = 0;
		while (id < limits.Length && ran >= limits[id]) {
			id++;
		}
		return id;
	}
}
