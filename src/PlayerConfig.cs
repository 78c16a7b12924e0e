/// <summary>
/// Coin prices of the old tank shop (BuyTankButton), by tank ID; tank 0 is owned from the start.
/// </summary>
public static class PlayerConfig
{
	public static int[] tankMoney = new int[] { 0, 3000, 6000, 10000, 15000, 20000, 30000, 50000 };
}
