using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour {
	public int startingHealth = 100;
	public int currentHealth;

	public Text textHealth;
	public Text textHealth2;


	public Image damageImage;			// An image to cover the player's entire screen when they are hurt.
	public Image damageImage2;			// An image to cover the player's entire screen when they are hurt.
	public AudioClip deathClip;			// The audio clip to play when the player dies.
	public AudioClip hitClip;
	public float flashSpeed = 5f;       // The speed the damageImage will fade at.
	public Color flashColour = new Color (1f, 0f, 0f, 0.1f);    // The colour the damageImage is set to, to flash.
	public bool isDead;
	public GameObject overCanvas;

	Animator anim;                      // Reference to the Animator component.
	AudioSource playerAudio;            // Reference to the AudioSource component.
	WalkingFilter playerMovement;              // Reference to the player's movement.
	PlayerShooting2 playerShooting;
	Renderer playerRender;
	
	bool damaged;

	public void Awake (){
		anim = GetComponent <Animator> ();
		playerAudio = GetComponent <AudioSource> ();
		playerMovement = GetComponent <WalkingFilter> ();
		playerShooting = GetComponentInChildren <PlayerShooting2> ();
		currentHealth = startingHealth;
		isDead = false;
	}
	/// <summary>
	/// The flash shows for exactly one frame because damaged is cleared at the end of every Update;
	/// the fade back to clear starts on the next frame.
	/// </summary>
	void Update () {
		// If the player has just been damaged...
		if(damaged) {
			// set the colour of the damageImage to the flash colour.
			damageImage.color = flashColour;
			damageImage2.color = flashColour;
		}
		// Otherwise...
		else {
			// transition the colour back to clear.
			damageImage.color = Color.Lerp (damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
			damageImage2.color = Color.Lerp (damageImage2.color, Color.clear, flashSpeed * Time.deltaTime);
		}
		
		// Reset the damaged flag.
		damaged = false;
	}

	/// <summary>
	/// Health may drop below zero and is not clamped; isDead makes sure Death runs only once even
	/// when hits keep arriving.
	/// </summary>
	public void TakeDamage (int amount){
		// Set the damaged flag so the screen will flash.
		damaged = true;

		// Reduce the current health by the amount of damage sustained.
		currentHealth -= amount;
		
		// If the player has lost all it's health and the death flag hasn't been set yet...
		if(currentHealth <= 0 && !isDead) {
			// ... it should die.
			Death ();
		}
	}
	/// <summary>
	/// The overlay is shown and the shooting effects are turned off before the scripts are
	/// disabled, so no line or light stays visible after death.
	/// </summary>
	void Death () {
		// Set the death flag so this function won't be called again.
		isDead = true;
		overCanvas.SetActive(true);
		playerShooting.DisableEffects ();

		// Turn off the movement and shooting scripts.
		playerMovement.enabled = false;
		playerShooting.enabled = false;

		// The string must match the RestartLevel method name exactly, or Invoke silently does
		// nothing.
		Invoke ("RestartLevel", 2.5f);
	}

	public void RestartLevel() {
		// The scene name must exist in the build settings.
		Application.LoadLevel ("packageScene");
	}
	public void OnGUI() {
		textHealth.text = string.Empty + currentHealth;
		textHealth2.text = string.Empty + currentHealth;
	}

}
