/// <summary>
/// Keeps a live NPC count for each enemy id from 1 to 4: castles add one per spawn and each NPC
/// removes its own on destroy. Any other id changes nothing and reads as 0.
/// </summary>
public static class EnemyMainManager
{
	public static int BrownCount;
	public static int GreenCount;
	public static int PinkCount;
	public static int BlueCount;
	

	public static void AddToCount(int id)
	{
		switch (id)
		{
			case 1:
				BrownCount++;
				break;
			case 2:
				GreenCount++;
				break;
			case 3:
				PinkCount++;
				break;
			case 4:
				BlueCount++;
				break;
		}
	}
	
	public static void RemoveFromCount(int id)
	{
		switch (id)
		{
			case 1:
				BrownCount--;
				break;
			case 2:
				GreenCount--;
				break;
			case 3:
				PinkCount--;
				break;
			case 4:
				BlueCount--;
				break;
		}
	}

	/// <summary>
	/// Static counts outlive scene loads, so they return to zero only because unloading destroys
	/// every NPC.
	/// </summary>
	public static int GetCount(int id)
	{
		switch (id)
		{
			case 1:
				return BrownCount;
			case 2:
				return GreenCount;
			case 3:
				return PinkCount;
			case 4:
				return BlueCount;
		}

		return 0;
	}
	
}
