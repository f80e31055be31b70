/*
 * Drives the example scene through Example.Play and checks health, unit counts, targets, flags,
 * sprites and scene changes after given numbers of frames. The constructor's single empty frame
 * runs every script's Start before the test body, and frame counts below include it. Tests move
 * objects by setting their positions directly. Destruction and scene loads take effect only at the
 * end of a frame, so a frame always runs before they are checked.
 */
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

	/// <summary>
	/// Forts start at 25 health, so 25 damage is lethal; the frame that follows lets the
	/// destruction and any scene load happen.
	/// </summary>
	static void DestroyFort(int index)
	{
		Example.Forts[index].GetComponent<EnemyCastle>().Damage(25);
		Example.Play(".");
	}

	[Fact]
	public void HoldingDMovesTheHeroRight()
	{
		Example.Play("D 40");
		// 40 frames of 0.02 seconds give 0.8 seconds of movement to the right; y stays at the
		// starting -4 because no vertical key is held.
		Assert.Equal(7.8f, Find<Player>().transform.position.x, 3);
		Assert.Equal(-4f, Find<Player>().transform.position.y, 3);
	}

	[Fact]
	public void AUnitAFollowerAndTheHeroEachTouchingAFlag()
	{
		Example.Play(". 600");
		var flag = Example.Flags[0].GetComponent<Flag>();
		var colour = flag.GetComponent<SpriteRenderer>();
		Assert.Equal(1, flag.ownerId);
		Assert.Equal(Example.Forts[0].GetComponent<SpriteRenderer>().color, colour.color);
		var follower = Find<PlayerNPC>();
		var unit = Find<EnemyNPC>();
		// After 601 frames fort 1 holds flag 1 in its colour. A follower placed on the flag turns
		// it white and is hurt, but the owner stays 1; only the hero, id 5, takes the flag in its
		// own colour.
		follower.transform.position = flag.transform.position;
		Example.Play(".");
		Assert.Equal(Color.white, colour.color);
		Assert.Equal(1, flag.ownerId);
		Assert.True(follower.health < 5);
		Assert.Equal(4, unit.health);
		Find<Player>().transform.position = flag.transform.position;
		Example.Play(".");
		Assert.Equal(5, flag.ownerId);
		Assert.Equal(Find<Player>().GetComponent<SpriteRenderer>().color, colour.color);
	}

	[Fact]
	public void TheCastleSpawnsAFollowerAfterTenSecondsThatWalksToTheHero()
	{
		// 1 + 490 frames make 9.82 seconds, short of the ten-second spawn; 100 more frames reach
		// 11.82 seconds.
		Example.Play(". 490");
		Assert.Null(Find<PlayerNPC>());
		Example.Play(". 100");
		Assert.Equal(1, PlayerNPC.NPCCount);
		Assert.InRange(Vector2.Distance(Find<PlayerNPC>().transform.position, Find<Player>().transform.position), 2.4f, 2.5f);
	}

	[Fact]
	public void AFortSpawnsUpToTwentyAndCyclesItsTarget()
	{
		// The target starts at the fort itself; by 361 frames it is flag 1, and by 1111 frames the
		// fort has 20 units aimed at the castle.
		Vector2 fort = Example.Forts[0].transform.position;
		Example.Play(". 60");
		Assert.Equal(1, EnemyMainManager.GetCount(1));
		Assert.Equal(Example.Forts[0].GetComponent<SpriteRenderer>().color, Find<EnemyNPC>().GetComponent<SpriteRenderer>().color);
		Assert.Equal(fort, EnemyNPC.brownTarget);
		Example.Play(". 300");
		Assert.Equal((Vector2)Example.Flags[0].transform.position, EnemyNPC.brownTarget);
		Assert.True(Vector2.Distance(Find<EnemyNPC>().transform.position, EnemyNPC.brownTarget) < 5);
		Example.Play(". 750");
		Assert.Equal(20, EnemyMainManager.GetCount(1));
		Assert.Equal((Vector2)Find<PlayerCastle>().transform.position, EnemyNPC.brownTarget);
		Assert.True(Find<PlayerCastle>().health < 80);
		// 20 - 15 leaves 5, so a count of 6 means one new spawn; after one more loss the target
		// drops back to the fort, then moves to the flag a frame later.
		DestroyUnits(15);
		Example.Play(". 5");
		Assert.Equal(6, EnemyMainManager.GetCount(1));
		Assert.Equal((Vector2)Find<PlayerCastle>().transform.position, EnemyNPC.brownTarget);
		DestroyUnits(1);
		Example.Play(". 4");
		Assert.Equal(fort, EnemyNPC.brownTarget);
		Example.Play(".");
		Assert.Equal((Vector2)Example.Flags[0].transform.position, EnemyNPC.brownTarget);
	}

	static void DestroyUnits(int count)
	{
		// Live excludes the unit prefab, so only spawned units of fort 1 are queued; they vanish
		// at the end of the next frame.
		Engine.Live().Where(go => go.GetComponent<EnemyNPC>()?.id == 1).Take(count).ToList().ForEach(Object.Destroy);
	}

	[Fact]
	public void ContactsHurtBothSidesAndAUnitDiesWithASoundAndBlood()
	{
		Example.Play(". 55");
		var hero = Find<Player>();
		var unit = Find<EnemyNPC>();
		hero.transform.position = unit.transform.position;
		Example.Play(".");
		Assert.Equal(29, hero.health);
		Assert.Equal(2, unit.health);
		Assert.Equal(22, Example.Forts[0].GetComponent<EnemyCastle>().health);
		Assert.Equal(0.4f, unit.transform.Find("hpbar").Find("bar").localScale.x, 3);
		// Console output is captured to read the death sound. The hero first steps off the unit
		// for a frame because contacts fire only for a pair that did not overlap the frame before.
		var output = new StringWriter();
		Console.SetOut(output);
		hero.transform.position = new Vector3(0, -4, 0);
		Example.Play(".");
		hero.transform.position = unit.transform.position;
		Example.Play(". 2");
		Assert.Matches("sound death[12]", output.ToString());
		Assert.Equal(0, EnemyMainManager.GetCount(1));
		var blood = Engine.Roots.Single(go => go.GetComponent<Blood>() != null);
		Assert.Contains(blood.GetComponent<SpriteRenderer>().sprite.name, new[] { "blood1", "blood2" });
	}

	[Fact]
	public void CastleSpritesChangeBelowSixtyAndBelowTwentyFive()
	{
		var castle = Find<PlayerCastle>();
		var renderer = castle.GetComponent<SpriteRenderer>();
		// From 80 health: 20 damage leaves 60, which is not below sixty; 21 leaves 59, damaged; 56
		// leaves 24, ruined.
		castle.Damage(20);
		Assert.Null(renderer.sprite);
		castle.Damage(1);
		Assert.Equal("damaged", renderer.sprite.name);
		castle.Damage(34);
		Assert.Equal("damaged", renderer.sprite.name);
		castle.Damage(1);
		Assert.Equal("ruined", renderer.sprite.name);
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
		// A lowercase r works because Play upper-cases the keys. The fresh main must also reset
		// the static counts.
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
