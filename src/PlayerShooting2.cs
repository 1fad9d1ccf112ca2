using UnityEngine;
using UnityEngine.UI;

public class PlayerShooting2 : MonoBehaviour {
	public int damagePerShot = 20;                  // The damage inflicted by each bullet.
	public float timeBetweenBullets = 0.25f;        // The time between each shot.
	public float range = 100f;                      // The distance the gun can fire.
	
	
	float timer;                                    // A timer to determine when to fire.
	Ray shootRay;                                   // A ray from the gun end forwards.
	RaycastHit shootHit;                            // A raycast hit to get information about what was hit.
	int shootableMask;                              // A layer mask so the raycast only hits things on the shootable layer.
	LineRenderer gunLine;                           // Reference to the line renderer.
	AudioSource gunAudio;                           // Reference to the audio source.
	Light gunLight;                                 // Reference to the light component.
	public bool focusShoot;                    

	
	public void Awake ()
	{
		// Create a layer mask for the Shootable layer.
		shootableMask = LayerMask.GetMask ("Shootable");
		
		// Set up the references.
		gunLine = GetComponent <LineRenderer> ();
		gunAudio = GetComponent<AudioSource> ();
		gunLight = GetComponent<Light> ();
	}

	/// <summary>
	/// The timer only advances while focusShoot is set, but a shot still fires once it has already
	/// reached the interval, so after focus is released at most one extra shot can go off.
	/// </summary>
	void FixedUpdate () {
		// Add the time since Update was last called to the timer.
		if (focusShoot) {
			// Time.deltaTime inside FixedUpdate returns the fixed step, so the rate is tied to
			// physics steps: at 0.02s per step and 0.25s between bullets, a shot fires every 13th
			// step.
			timer += Time.deltaTime;
		}
		// If the timer exceeds the time between each shot...
		if(timer >= timeBetweenBullets)
		{
			// ... shoot the gun.
			Shoot ();
		}
	}
	public void DisableEffects (){
		// Disable the line renderer and the light.
		gunLine.enabled = false;
		gunLight.enabled = false;
	}

	/// <summary>
	/// Resetting the timer first keeps the shot interval steady however long the raycast and
	/// effects take.
	/// </summary>
	void Shoot ()
	{
		// Reset the timer.
		timer = 0f;

		// Play the gun shot audioclip.
		gunAudio.Play ();

		// Enable the light.
		gunLight.enabled = true;

		gunLine.enabled = true;
		
		// Enable the line renderer and set it's first position to be the end of the gun.
		gunLine.SetPosition (0, transform.position);
		
		// Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
		shootRay.origin = transform.position;
		// The gun fires along its local right axis, not forward, so the barrel must be modelled
		// facing +X.
		shootRay.direction = transform.right;
		
		// Perform the raycast against gameobjects on the shootable layer and if it hits something...
		if(Physics.Raycast (shootRay, out shootHit, range, shootableMask))
		{
			// Try and find an EnemyHealth script on the gameobject hit.
			EnemyHealth enemyHealth = shootHit.collider.GetComponent <EnemyHealth> ();
			
			// If the EnemyHealth component exist...
			if(enemyHealth != null)
			{
				// ... the enemy should take damage.
				enemyHealth.TakeDamage (damagePerShot, shootHit.point);
			}

			// Set the second position of the line renderer to the point the raycast hit.
			gunLine.SetPosition (1, shootHit.point);
		}
		// If the raycast didn't hit anything on the shootable layer...
		else
		{
			// ... set the second position of the line renderer to the fullest extent of the gun's range.
			gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
		}

		// Turn off effects after duration
		Invoke ("DisableEffects", timeBetweenBullets/3f);
	}
}
