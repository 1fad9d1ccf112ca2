/*
 * Makes an interaction depend on the inventory holding neededObject. With it, objectOwnedMessage
 * shows and the Action hook runs; without it, objectMissingMessage shows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectNeededInteraction : Interaction {
	public float		textSpeed					=	2f;

	public ActivableObject	neededObject			=	null;
	public List<string>		objectMissingMessage;
	public List<string>		objectOwnedMessage;

	public override void Use(){
		if (mGameManager.inventory.HasObject(neededObject)){

			mGameManager.SetTextPanelMessage(objectOwnedMessage, textSpeed);

			// The message is set before Action, so a scene change queued there waits for this text
			// to finish.
			Action();
		}
		else{
			mGameManager.SetTextPanelMessage(objectMissingMessage, textSpeed);
		}
	}

	/// <summary>
	/// This does nothing by default, and subclasses override it with the effect of success.
	/// </summary>
	public	virtual void	Action(){
	}
}
