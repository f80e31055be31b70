/*
 * Moves an enemy soldier toward the static target that its castle publishes for its id. On contact
 * it damages player units and the player castle, and it claims and recolours flags. OnDestroy
 * gives its slot back to the per-id count, so the castle can spawn again.
 */
using UnityEngine;

public class EnemyNPC : MonoBehaviour
{
	public int health = 5;
	[SerializeField] private static int damage = 1;
	private static float moveSpeed = 0.03f;
	public int id;
	[SerializeField] private AudioClip[] deathSounds;
	private float maxHealth;

	// target deze static verschillen per spawnpoint
	public static Vector2 brownTarget;
	public static Vector2 greenTarget;
	public static Vector2 pinkTarget;
	public static Vector2 blueTarget;

	[SerializeField] private GameObject blood;
	
	private void Start()
	{
		maxHealth = health;
	}

	private void OnDestroy()
	{
		EnemyMainManager.RemoveFromCount(id);
	}

	private void FixedUpdate()
	{
		// An id outside 1 to 4 keeps the current position, so the unit stays put.
		var targetPos = (Vector2)transform.position;
		
		switch (id)
		{
			case 1:
				targetPos = brownTarget;
				break;
			case 2:
				targetPos = greenTarget;
				break;
			case 3:
				targetPos = pinkTarget;
				break;
			case 4:
				targetPos = blueTarget;
				break;
		}

		// MoveTowards caps each fixed step at 0.03 units, about 1.5 units per second at a 0.02 s
		// step.
		transform.position = Vector2.MoveTowards(transform.position, targetPos, moveSpeed);
	}

	public void Damage(int damage)
	{
		health -= damage;
		gameObject.GetComponentInChildren<hpbar>().SetSize(health/maxHealth);
		if (health <= 0)
		{
			Destroy(gameObject);
			// Destroy takes effect at the end of the frame, so transform is still valid for the
			// sound and splat.
			AudioSource.PlayClipAtPoint(deathSounds[Random.Range(0, deathSounds.Length)], Camera.main.transform.position);
			Instantiate(blood, transform.position, Quaternion.identity);
		}
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.CompareTag("Flag"))
		{
			other.gameObject.GetComponent<Flag>().ownerId = id;
			other.gameObject.GetComponent<SpriteRenderer>().color = GetComponent<SpriteRenderer>().color;
		}else if (other.gameObject.CompareTag("Player"))
		{
			other.gameObject.GetComponent<Player>().Damage(damage);
		}
		else if (other.gameObject.CompareTag("PlayerNPC"))
		{
			other.gameObject.GetComponent<PlayerNPC>().Damage(damage);
		}
		else if (other.gameObject.CompareTag("PlayerCastle"))
		{
			other.gameObject.GetComponent<PlayerCastle>().Damage(damage);
		}
	}
}
