using UnityEngine;

/// <summary>
/// The player's movement; PlayerHealth disables it when the player dies.
/// </summary>
public class WalkingFilter : MonoBehaviour {
}
