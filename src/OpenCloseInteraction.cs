/*
 * Toggles between open and closed by playing the open or close clip on animatedObject and showing
 * the matching action message. Each frame it also points the ActivableObject's look text at the
 * opened or closed list, so looking reflects the current state. Other components read isOpen
 * directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpenCloseInteraction : Interaction {
	public float	textSpeed			=	3f;
	public bool		isOpen				=	false;
	
	public GameObject	animatedObject				=	null;
	public List<string>		lookAtIsOpenedMessage;
	public List<string>		lookAtIsClosedMessage;
	public List<string>		actionCloseMessage;
	public List<string>		actionOpenMessage;

	void	Update(){
		if (!isOpen){
			// The same object must carry an ActivableObject.
			gameObject.GetComponent<ActivableObject>().lookAtTextTable	=	lookAtIsClosedMessage;
		}
		else{
			gameObject.GetComponent<ActivableObject>().lookAtTextTable		=	lookAtIsOpenedMessage;
		}
	}

	public override void Use(){
		// Use while a clip plays does nothing, which keeps isOpen in step with the animation.
		if (animatedObject.GetComponent<Animation>().isPlaying){
		}
		else{
			if (!isOpen){
				animatedObject.GetComponent<Animation>().Play("open");
				mGameManager.SetTextPanelMessage(actionOpenMessage, textSpeed);
				isOpen	=	true;
			}
			else{
				animatedObject.GetComponent<Animation>().Play("close");
				mGameManager.SetTextPanelMessage(actionCloseMessage, textSpeed);
				isOpen = false;
			}
		}
	}
}
