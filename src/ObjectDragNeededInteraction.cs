/*
 * Requires the needed object to be the one being dragged, not merely stored. A match shows
 * objectOwnedMessage and runs Action; anything else shows objectMissingMessage.
 */
using UnityEngine;

public class ObjectDragNeededInteraction : ObjectNeededInteraction {

	public override void	Use(){
		ActivableObject dragged_object	=	mGameManager.GetDraggedObject();
		if (dragged_object != null && dragged_object == neededObject){
			mGameManager.SetTextPanelMessage(objectOwnedMessage, textSpeed);
			Action();

		}
		else{
			mGameManager.SetTextPanelMessage(objectMissingMessage, textSpeed);
		}
	}
}
