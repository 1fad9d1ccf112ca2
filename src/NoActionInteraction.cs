/*
 * Shows actionMessage on the text panel when used, with each line held for textSpeed seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoActionInteraction : Interaction {
	public	float			textSpeed			=	2f;

	public	List<string>	actionMessage;

	public override void	Use(){
		mGameManager.SetTextPanelMessage(actionMessage, textSpeed);
	}
}
