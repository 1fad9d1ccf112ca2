/*
 * Starts a cut-scene once, on the first frame the OpenCloseInteraction on the same object reports
 * isOpen. Each listed object is then activated with its children and plays cutSceneAnimationName.
 */
using UnityEngine;
using System.Collections.Generic;

public class CutSceneTrigger : MonoBehaviour {
	public List<GameObject>		cutSceneObjectTable;
	public string				cutSceneAnimationName;

	private bool				mHasCutSceneBeenTriggered	=	false;
	private	OpenCloseInteraction	mTriggerInteraction		=	null;

	void	Start(){
		mTriggerInteraction		=	gameObject.GetComponent<OpenCloseInteraction>();
	}
	
	void	Update(){
		if (!mHasCutSceneBeenTriggered && mTriggerInteraction.isOpen){
			StartCutScene();
		}
	}

	public void	StartCutScene(){
		// This is set first so Update never starts the scene again, even after the object is
		// closed and reopened.
		mHasCutSceneBeenTriggered = true;
		foreach (GameObject current_object in cutSceneObjectTable)
		{
			current_object.SetActiveRecursively(true);
			current_object.GetComponent<Animation>().Play(cutSceneAnimationName);
		}
	}
}
