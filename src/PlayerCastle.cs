/*
 * Spawns a friendly NPC every spawnTimer seconds while fewer than 30 exist, and tracks its own
 * health; falling to zero loads the loss scene.
 */
using UnityEngine;

public class PlayerCastle : MonoBehaviour
{

	[SerializeField] private float spawnTimer = 10f;
	[SerializeField] private int spawnCount = 1;

	[SerializeField] private GameObject PlayerNPCInstance;
	[SerializeField] private Sprite[] hpSprites;

	public int health = 80;
	
	private SpriteRenderer myRenderer;
	
	//Spawn Timer
	private float lastSpawned;
	private float maxHealth;

	private void Start()
	{
		maxHealth = health;
		myRenderer = GetComponent<SpriteRenderer>();
	}

	private void Update()
	{
		lastSpawned += Time.deltaTime;
		
		if (lastSpawned >= spawnTimer && PlayerNPC.NPCCount < 30)
		{
			lastSpawned = 0f;

			var obj = Instantiate(PlayerNPCInstance, transform.position, Quaternion.identity);
			obj.transform.parent = transform;
		}
	}
	

	public void Damage(int damage)
	{
		health -= damage;
		gameObject.GetComponentInChildren<hpbar>().SetSize(health/maxHealth);
		// With the default 80 health, the sprite switches to hpSprites[1] below 60 and to
		// hpSprites[0] below 25, and at 70 health the bar shows 70/80 = 0.875.
		if (health < 25)
		{
			myRenderer.sprite = hpSprites[0];
		}else if(health < 60)
		{
			myRenderer.sprite = hpSprites[1];
		}	
		
		
		if (health <= 0)
		{
			Destroy(gameObject);
			FindObjectOfType<loader>().Loose();
		}
	}
}
