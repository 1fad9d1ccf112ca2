/*
 * Represents a bed that queues a load of Scene02, but only while the OpenCloseInteraction on
 * windowGameObject is closed. While the window is open, windowIsOpenMessage shows and the base
 * inventory check is skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class BedInteraction : ObjectNeededInteraction {
	public	GameObject		windowGameObject	=	null;

	public	List<string>	windowIsOpenMessage;
	public	List<string>	windowIsNotOpenMessage;

	public override void	Use(){
		OpenCloseInteraction	window_interaction	=	windowGameObject.GetComponent<OpenCloseInteraction>();
		if (window_interaction.isOpen){
			mGameManager.SetTextPanelMessage(windowIsOpenMessage, textSpeed);
		}
		else{
			base.Use();
		}
	}

	public override void Action(){
		mGameManager.ChangeScene("Scene02");
	}
}
