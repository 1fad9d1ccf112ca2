/*
 * On a successful drag, plays animationName on this object and on the dragged object. The dragged
 * object leaves the inventory, is reset to the origin with unit scale and no rotation, and is
 * shown with its collider off. Update hides this object whenever its animation is not playing.
 */
using UnityEngine;

public class PlayAnimOnDragInteraction : ObjectDragNeededInteraction {
	public string	animationName;

	public override void Action(){
		gameObject.GetComponent<Animation>().Play(animationName);

		mGameManager.inventory.RemoveObject(neededObject);
		mGameManager.SetDraggedActivableObject(null);

		neededObject.gameObject.transform.position		=	Vector3.zero;
		neededObject.gameObject.transform.localScale	=	Vector3.one;
		neededObject.gameObject.transform.rotation		=	Quaternion.identity;
		neededObject.GetComponent<Animation>().Play(animationName);
		neededObject.gameObject.SetActiveRecursively(true);
		// With its collider off, the shown object no longer receives clicks or raycast hits.
		neededObject.GetComponent<Collider>().enabled	=	false;
	}
	void	Update(){
		// This also hides the object on any frame when no clip is playing, not only after Action.
		if (!gameObject.GetComponent<Animation>().isPlaying){
			gameObject.SetActiveRecursively(false);
		}
	}
}
