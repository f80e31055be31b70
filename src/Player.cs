/*
 * Moves the player from axis input and registers it as the target that PlayerNPC followers chase.
 * Contact damages enemy units and forts and claims flags, and losing all health loads the loss
 * scene.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	[SerializeField] private float speed = 10f;
	public int health = 30;
	private int damage = 3;

	private Rigidbody2D myRb;
	private float       horizontalInput;
	private float       verticalInput;
	private float maxHealth;

	private void Start()
	{
		myRb = GetComponent<Rigidbody2D>();
		maxHealth = health;
		PlayerNPC.player = this;
	}

	private void Update()
	{
		// Axis values are read each frame and held until the next physics step applies them as
		// velocity.
		horizontalInput = Input.GetAxis("Horizontal");
		verticalInput = Input.GetAxis("Vertical");
	}

	private void FixedUpdate()
	{
		myRb.velocity = new Vector2(horizontalInput, verticalInput) * speed;
	}

	public void Damage(int damage)
	{
		health -= damage;
		gameObject.GetComponentInChildren<hpbar>().SetSize(health/maxHealth);
		if (health <= 0)
		{
			FindObjectOfType<loader>().Loose();
			Destroy(gameObject);
		}
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.CompareTag("Flag"))
		{
			other.gameObject.GetComponent<Flag>().ownerId = 5;
			other.gameObject.GetComponent<SpriteRenderer>().color = GetComponent<SpriteRenderer>().color;
		}else if (other.gameObject.CompareTag("EnemyNPC"))
		{
			// At 3 damage, a 5-health enemy NPC dies on the second hit.
			other.gameObject.GetComponent<EnemyNPC>().Damage(damage);
		}
		else if (other.gameObject.CompareTag("EnemyCastle"))
		{
			other.gameObject.GetComponent<EnemyCastle>().Damage(damage);
		}
	}
}
