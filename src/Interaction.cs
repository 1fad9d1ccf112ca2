/*
 * Serves as the base for object behaviours that ActivableObject runs when the hero is in range.
 * Start fetches the shared GameManager, and Use performs the effect.
 */
using UnityEngine;

public abstract class Interaction : MonoBehaviour {
	protected GameManager	 mGameManager		=	null;
	void	Start(){
		mGameManager	=	GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	public	abstract void	Use();
}
