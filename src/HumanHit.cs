using UnityEngine;

public class HumanHit : MonoBehaviour {

	EnemyAI enemyAI;
	// Use this for initialization
	void Start () {
		enemyAI = GetComponent<EnemyAI>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.CompareTag("Player"))
		{
			// Any contact with the player deals the enemy's full maximum life as damage, which
			// kills it in one hit.
			enemyAI.AddDamage(enemyAI.maxLifes * 1f, false);
			SoundManager.PlayCrushHuman();
		}
	}
}
