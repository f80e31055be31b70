/*
 * A friendly soldier that trails the registered Player and damages the enemy units and forts it
 * touches. The static NPCCount, raised in Start and lowered in OnDestroy, caps PlayerCastle
 * spawning.
 */
using UnityEngine;

public class PlayerNPC : MonoBehaviour
{
	public int health = 5;
	[SerializeField] private static float followDistance = 2.5f;
	[SerializeField] private static float moveSpeed = 0.05f;
	[SerializeField] private static int damage = 1;

	public static    int NPCCount = 0;
	public static    Player player;
	
	private float maxHealth;

	private void Start()
	{
		NPCCount++;
		maxHealth = health;
	}

	private void OnDestroy()
	{
		NPCCount--;
	}

	private void FixedUpdate()
	{
		FollowPlayer();
	}

	

	private void FollowPlayer()
	{
		// Moves only while farther than 2.5 units, closing 0.05 units per fixed step, so followers
		// gather at that radius instead of on the player.
		if (Vector2.Distance(transform.position, player.transform.position) > followDistance)
		{
			transform.position = Vector2.MoveTowards(transform.position, player.transform.position, moveSpeed);
		}
	}

	public void Damage(int damage)
	{
		health -= damage;
		gameObject.GetComponentInChildren<hpbar>().SetSize(health/maxHealth);
		if (health <= 0)
		{
			Destroy(gameObject);
		}
	}


	private void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.CompareTag("EnemyNPC"))
		{
			other.gameObject.GetComponent<EnemyNPC>().Damage(damage);
		}
		else if (other.gameObject.CompareTag("EnemyCastle"))
		{
			other.gameObject.GetComponent<EnemyCastle>().Damage(damage);
		}
		else if (other.gameObject.CompareTag("Flag"))
		{
			// Touching a flag turns it white but leaves ownerId as it was.
			other.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
		}
	}
}
