/*
 * Gives an NPC health, hit reactions and a ragdoll death. Start fits the capsule to the mesh
 * height, adds this NPC's score to the level target, tags it "Hitable" and makes every child
 * rigidbody kinematic. TakeDamage raises OnHit, plays a sound and spawns dust for a survivable
 * hit. For the hit that brings health to zero or below, it calls Die instead, which raises OnDie,
 * releases the ragdoll and awards score, rage and coins.
 */
using UnityEngine;

[RequireComponent (typeof(CapsuleCollider))]
public class EntityDamageController : MonoBehaviour, IDamagable
{
	[SerializeField]
	private int score = 300;

	private float maxHealth = 2;
	private float currentHealth;
	private float punchStrength = 20000;

	private CapsuleCollider coll;
	private GameObject fx;

	public delegate void HitAction();
	public HitAction OnDie;
	public HitAction OnHit;

	private void Start()
	{
		currentHealth = maxHealth;

		coll = GetComponent<CapsuleCollider>();
		coll.center = Vector3.up;
		// The capsule height is taken from the first child SkinnedMeshRenderer's world bounds.
		coll.height = GetComponentInChildren<SkinnedMeshRenderer>().bounds.size.y;

		SetScore(score);
		this.gameObject.tag = "Hitable";

		SetKinematic(true);

		fx = GameController.Instance.Dust;
	}

	public void SetScore(int score)
	{
		if (LevelManager.Instance) 
		{
			LevelManager.Instance.TargetScore += score;
		}
	}
	public void SetKinematic(bool isKinematic)
	{
		var charJoints = GetComponentsInChildren<CharacterJoint>();
		foreach (var charJoint in charJoints) 
		{
			charJoint.enableProjection = true;	
		}

		var rBodys = GetComponentsInChildren<Rigidbody>();
		foreach (var rBody in rBodys) 
		{
			rBody.isKinematic = isKinematic;	
		}

		// Whenever rage mode is on, each call pushes one randomly chosen rigidbody along the
		// player's forward direction.
		if (GameController.Instance.RageModeOn) 
		{
			Vector3 forwardVector = GameController.Instance.PlayerController.transform.forward;
			rBodys [Random.Range(0, rBodys.Length)].AddForce(forwardVector * punchStrength);
		}
	} 

	public void TakeDamage(float damage, Vector3 pos)
	{
		// This guard means Die runs at most once. With maxHealth 2 and damage 1, the first hit
		// leaves 1 and raises OnHit, the second reaches 0 and calls Die, and a third returns here.
		if (currentHealth <= 0)
			return;

		currentHealth -= damage;

		if (currentHealth <= 0)
		{
			Die();
			return;
		}

		if (OnHit != null) OnHit();

		if (AudioManager.Instance) 
		{
			AudioManager.Instance.PlaySound("Punch");
		}

		Instantiate(fx, pos, Quaternion.identity);
	}

	private void Die()
	{
		// OnDie runs before the rigidbodies turn non-kinematic, so listeners stop the agent and
		// disable the Animator before physics takes over.
		if (OnDie != null) OnDie();

		coll.enabled = false;
		SetKinematic(false);

		if (AudioManager.Instance) 
		{
			AudioManager.Instance.PlaySound("Fatal Punch");
		}

		//Score canvas
		GameObject scoreCanvasObj = Instantiate(GameController.Instance.ScoreCanvas, transform.position, Quaternion.identity);
		scoreCanvasObj.GetComponent<ScoreCanvas>().SetScoreText(score);

		if (ScoreManager.Instance) 
		{
			ScoreManager.Instance.AddScore(score);
			ScoreManager.Instance.AddRage(300);
		}

		// The integer overload excludes the upper bound, so 3 to 5 coins are awarded.
		int coinsSpawned = Random.Range(3,6);
		if (ScoreManager.Instance)
			ScoreManager.Instance.AddCoins(coinsSpawned);

		GetComponentInChildren<ParticleSystem>().Play();

		gameObject.layer = LayerMask.NameToLayer("Pieces");
	}
}
