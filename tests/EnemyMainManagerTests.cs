using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyMainManagerTests
{
	static int[] Counts()
	{
		return Enumerable.Range(1, 4).Select(EnemyMainManager.GetCount).ToArray();
	}

	[Fact]
	public void CountsEachFortApartAndIgnoresOtherIds()
	{
		var before = Counts();
		EnemyMainManager.AddToCount(1);
		EnemyMainManager.AddToCount(1);
		EnemyMainManager.AddToCount(3);
		EnemyMainManager.RemoveFromCount(4);
		EnemyMainManager.AddToCount(0);
		EnemyMainManager.AddToCount(5);
		EnemyMainManager.RemoveFromCount(5);
		Assert.Equal(new[] { before[0] + 2, before[1], before[2] + 1, before[3] - 1 }, Counts());
		Assert.Equal(0, EnemyMainManager.GetCount(0));
		Assert.Equal(0, EnemyMainManager.GetCount(5));
		EnemyMainManager.RemoveFromCount(1);
		EnemyMainManager.RemoveFromCount(1);
		EnemyMainManager.RemoveFromCount(3);
		EnemyMainManager.AddToCount(4);
	}
}
