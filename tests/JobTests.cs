using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Each test plays the example's own scene and frames, from a fresh "main".
public class JobTests
{
	public JobTests()
	{
		Example.Start();
		Example.Play(".");
	}

	static T Find<T>() where T : Component
	{
		return Object.FindObjectOfType<T>();
	}

	static void DestroyFort(int index)
	{
		Example.Forts[index].GetComponent<EnemyCastle>().Damage(25);
		Example.Play(".");
	}

	[Fact]
	public void DestroyingTheFourFortsLoadsWin()
	{
		DestroyFort(0);
		DestroyFort(1);
		DestroyFort(2);
		Assert.Equal("main", Engine.Scene);
		DestroyFort(3);
		Assert.Equal("Win", Engine.Scene);
	}

	[Fact]
	public void TheHeroOrTheCastleAtZeroLoadsLooseNotWin()
	{
		Find<Player>().Damage(30);
		Example.Play(". 3");
		Assert.Equal("Loose", Engine.Scene);
		Example.Play("R");
		Assert.Equal("main", Engine.Scene);
		Example.Play(".");
		Find<PlayerCastle>().Damage(80);
		Example.Play(". 3");
		Assert.Equal("Loose", Engine.Scene);
	}

	[Fact]
	public void RestartLoadsAFreshMainAndTheWinStillComes()
	{
		Example.Play(". 550");
		Example.Play("r");
		Assert.Equal("main", Engine.Scene);
		Assert.All(Example.Forts, fort => Assert.Equal(25, fort.GetComponent<EnemyCastle>().health));
		Assert.Null(Find<EnemyNPC>());
		Assert.Equal(0, Enumerable.Range(1, 4).Sum(EnemyMainManager.GetCount));
		Assert.Null(Find<PlayerNPC>());
		Assert.Equal(0, PlayerNPC.NPCCount);
		Example.Play(".");
		for (var i = 0; i < 4; i++)
		{
			DestroyFort(i);
		}
		Assert.Equal("Win", Engine.Scene);
		Example.Play("R");
		Assert.Equal("main", Engine.Scene);
	}
}
