/*
 * Moves its object into the hero's inventory when used. It stores the ActivableObject, hides it,
 * flags it as stored so later interaction starts a drag, and shows pickupMessage.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickableObjectInteraction : Interaction {
	public float		textSpeed			=	3f;
	/// <summary>
	/// HeroInventory applies this scale when it shows the object in a slot.
	/// </summary>
	public Vector3		sizeInInventory		=	Vector3.one;
	
	public List<string>		pickupMessage;
	
	
	public override void Use(){
		ActivableObject	activable_object	=	gameObject.GetComponent<ActivableObject>();
		if (activable_object != null){
			mGameManager.inventory.StoreObject(activable_object);
			activable_object.gameObject.SetActiveRecursively(false);
			activable_object.SetIsInInventory(true);

			mGameManager.SetTextPanelMessage(pickupMessage, textSpeed);
		}
	}
}
