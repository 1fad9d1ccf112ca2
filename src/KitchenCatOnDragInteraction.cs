/*
 * On a successful drag, removes the needed object from the inventory, ends the drag and queues
 * Scene04, which loads after the message ends.
 */
using UnityEngine;

public class KitchenCatOnDragInteraction : ObjectDragNeededInteraction {

	public override void Action(){
		mGameManager.inventory.RemoveObject(neededObject);
		mGameManager.SetDraggedActivableObject(null);
		mGameManager.ChangeScene("Scene04");
	}
}
