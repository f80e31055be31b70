/*
 * Runs one enemy fort: it spawns NPCs on a timer, steps a three-state AI and publishes that
 * state's target point to the static field for its id, which its NPCs move toward. The live NPC
 * count per id in EnemyMainManager sets both the spawn cap and every state change. Damage updates
 * the bar and sprite, and the static castlesLeft tally decides the win.
 */
using UnityEngine;

public class EnemyCastle : MonoBehaviour
{
	public enum AIState
	{
		DEFENDING = 1,
		CAPTURING = 2,
		ATTACKING = 3
	}

	/// <summary>
	/// States move from DEFENDING to CAPTURING at 5 or more NPCs, then to ATTACKING at 15 or more,
	/// and fall back to DEFENDING at 5 or fewer.
	/// </summary>
	private AIState myState = AIState.DEFENDING;

	[SerializeField] private int       id;
	[SerializeField] private Flag[]    flags;
	[SerializeField] private Sprite[]  hpSprites;
	// Spawn prefabs
	[SerializeField] private float spawnTimer = 1f;
	[SerializeField] private int   spawnCount = 1;
	[SerializeField] private GameObject EnemyNPCInstance;

	/// <summary>
	/// The forts standing: Start counts one up and OnDestroy one down, so a scene unload leaves zero;
	/// reaching zero triggers the win only when the last fort dies in combat.
	/// </summary>
	private static int    castlesLeft;
	private static PlayerCastle playerCastle;
	
	public           int  health = 25;
	private          SpriteRenderer myRenderer;
	private          Color myColor;
	private 		 Vector2 target;

	// Spawn timer
	private float lastSpawned;
	private float maxHealth;
	
	private void Start()
	{
		castlesLeft++;
		maxHealth = health;
		myColor = GetComponent<SpriteRenderer>().color;
		playerCastle = FindObjectOfType<PlayerCastle>();
		myRenderer = GetComponent<SpriteRenderer>();
		// Sets target to the fort itself, so the first Update publishes a real point rather than
		// the zero vector.
		Defending();
	}

	private void Update()
	{
		lastSpawned += Time.deltaTime;

		// Spawning stops at 20 live NPCs for this id, and resetting to zero instead of subtracting
		// drops any time past spawnTimer.
		if (lastSpawned >= spawnTimer && EnemyMainManager.GetCount(id) < 20)
		{
			lastSpawned = 0f;

			var obj = Instantiate(EnemyNPCInstance, transform.position, Quaternion.identity);
			obj.transform.parent = transform;
			obj.GetComponent<EnemyNPC>().id = id;
			obj.GetComponent<SpriteRenderer>().color = myColor;
			EnemyMainManager.AddToCount(id);
		}


		// Publishes the target set on the previous frame before the state code below updates it,
		// so NPCs follow one frame behind.
		switch (id)
		{
			case 1:
				EnemyNPC.brownTarget = target;
				break;
			case 2:
				EnemyNPC.greenTarget = target;
				break;
			case 3:
				EnemyNPC.pinkTarget = target;
				break;
			case 4:
				EnemyNPC.blueTarget = target;
				break;
		}
		
		
		
		switch (myState)
		{
			case AIState.DEFENDING:
				Defending();
				break;

			case AIState.CAPTURING:
				Capturing();
				break;
			
			case AIState.ATTACKING:
				Attacking();
				break;
		}
		
	}

	private void Defending()
	{
		target = transform.position;
		if (EnemyMainManager.GetCount(id) >= 5)
		{
			myState = AIState.CAPTURING;
		}
	}
	
	private void Capturing()
	{
		// Ids 1 to 4 select flags[0] to flags[3].
		target = flags[id-1].transform.position;
		if (EnemyMainManager.GetCount(id) >= 15)
		{
			myState = AIState.ATTACKING;
		}
	}
	
	private void Attacking()
	{
		target = playerCastle.transform.position;
		if (EnemyMainManager.GetCount(id) <= 5)
		{
			myState = AIState.DEFENDING;
		}
	}

	public void Damage(int damage)
	{
		health -= damage;
		// maxHealth is a float, so 20/25 gives 0.8 rather than integer zero.
		gameObject.GetComponentInChildren<hpbar>().SetSize(health/maxHealth);
		if (health <= 0)
		{
			Destroy(gameObject);
		}

		if (health < 25)
		{
			myRenderer.sprite = hpSprites[0];
		}else if(health < 60)
		{
			myRenderer.sprite = hpSprites[1];
		}
	}

	private void OnDestroy()
	{
		// Runs on any destroy, including scene unload, so only a fort at 0 health brings the win.
		castlesLeft--;
		if (castlesLeft <= 0 && health <= 0)
		{
			FindObjectOfType<loader>().Win();
		}
	}
}
