/*
 * Each physics step sets playerRender's rotation a tenth of the way from its local rotation toward
 * Head's world rotation.
 */
using UnityEngine;

public class PlayerCamMovement : MonoBehaviour {
	public Transform Head;
	public Transform playerRender;
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
		playerRender.rotation = Quaternion.Lerp(playerRender.localRotation, Head.rotation, 0.1f);
	}
}
