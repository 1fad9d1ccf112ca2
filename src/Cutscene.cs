/*
 * Shows cutSceneText on the shared text panel as soon as the object starts, with each line held
 * for textSpeed seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cutscene : MonoBehaviour {
	public List<string>		cutSceneText;
	public float			textSpeed			=	3f;

	private GameManager	mGameManager	=	null;

	void	Start(){
		mGameManager		=	GameObject.Find("GameManager").GetComponent<GameManager>();
		mGameManager.SetTextPanelMessage(cutSceneText, textSpeed);
	}
	
	void	Update(){
	
	}
}
