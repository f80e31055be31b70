/*
 * Checks that per-fort unit counts, read for ids 1 to 4, change only for the id that was added or
 * removed, and that id 5 always reads zero.
 */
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
		// Counts are static and may carry over from other tests, so the test compares against them
		// instead of zero.
		var before = Counts();
		EnemyMainManager.AddToCount(2);
		EnemyMainManager.AddToCount(5);
		EnemyMainManager.RemoveFromCount(0);
		Assert.Equal(new[] { before[0], before[1] + 1, before[2], before[3] }, Counts());
		Assert.Equal(0, EnemyMainManager.GetCount(5));
		EnemyMainManager.RemoveFromCount(2);
		Assert.Equal(before, Counts());
	}
}
