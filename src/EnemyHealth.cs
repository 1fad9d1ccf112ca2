using UnityEngine;

public class EnemyHealth : MonoBehaviour {
	public int startingHealth = 100;
	public int currentHealth;
	public int scoreValue = 10;			// The amount added to the player's score when the enemy dies.
	public bool isDead;

	void Awake (){
		currentHealth = startingHealth;
	}

	/// <summary>
	/// Hits on a dead enemy are ignored, so it dies and scores only once.
	/// </summary>
	public void TakeDamage (int amount, Vector3 hitPoint){
		if(isDead)
			return;

		currentHealth -= amount;

		if(currentHealth <= 0) {
			Death ();
		}
	}

	void Death () {
		isDead = true;
		ScoreManager.score += scoreValue;
	}
}
