/*
 * Makes a scene object respond to the pointer during the Play state. A right click or a single tap
 * looks at the object, and a left click or a double tap interacts with it. Looking turns the hero
 * toward the object and shows its text table through the GameManager's text panel. Interacting
 * runs the object's Interaction at once if the hero's interaction range overlaps it, sends the
 * hero walking to it if not, and starts a drag if the object is in the inventory. When the walking
 * hero's range reaches its target, the trigger callback finishes the pending action.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivableObject : MonoBehaviour {
	public float	textSpeed				=	3f;
	public List<string>	lookAtTextTable			=	new List<string>();
	private GUITexture		mCurrentCursor			=	null;
	private static float	mLookAtTextDiplayStartTime	=		0f;

	protected GameManager	 mGameManager				=	null;

	private bool	mIsActionable		=	false;
	private bool	mIsInInventory		=	false;

	void	Start(){
		// Every other callback uses this reference, so the scene must hold an object named
		// GameManager with that component.
		mGameManager	=	GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	private void LookAtClick(Vector3 screen_position){
		Ray ray				=	Camera.main.ScreenPointToRay(screen_position);
		RaycastHit hit;
		
		// Only the nearest hit counts, so a look click on an object behind another collider does
		// nothing.
		if (Physics.Raycast(ray, out hit)){
			if (hit.collider.gameObject == gameObject){
				OnLookClick();
			}
		}
	}

	void	Update(){
		if (mGameManager.GetCurrentState() == GameManager.State.Play)
		{
			if (Input.GetMouseButtonUp(1))
			{
				LookAtClick(Input.mousePosition);
			}
			
			foreach (Touch current_touch in Input.touches)
			{
				if (current_touch.phase	==	TouchPhase.Ended)
				{
					Ray ray				=	Camera.main.ScreenPointToRay(current_touch.position); 

					RaycastHit hit;
					if (Physics.Raycast(ray, out hit)){
						if (hit.collider.gameObject == gameObject){
							// A tapCount above 1 means a double tap, which interacts; a single tap
							// only looks.
							if (current_touch.tapCount > 1){
								print("current_touch.tapCount : " + current_touch.tapCount);
								OnInteraction();
							}
							else{
								OnLookClick();
							}
						}
					}
				}
			}
		}
	}

	void	OnMouseEnter(){
		if (mGameManager.GetCurrentState() == GameManager.State.Play){
			if (mIsActionable){
				mGameManager.SetActionLookAtCursor();
			}
			else{
				mGameManager.SetLookAtCursor();
			}	
			// The cursor position is stored in viewport units: on an 800-pixel-wide screen, x =
			// 400 becomes 0.5.
			mGameManager.SetCursorPosition(new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, 0f));
		}
	}
	
	void	OnMouseOver(){
		if (mGameManager.GetCurrentState() == GameManager.State.Play){
			mGameManager.SetCursorPosition(new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, 0f));
		}
	}
	
	void	OnMouseExit(){
		mGameManager.ResetCursor();
	}
	
	public void	OnInteraction(){
		// In range and not stored runs the action now; out of range sets the hero walking here,
		// and OnTriggerEnter completes the action on arrival; a stored object starts a drag.
		if (mIsActionable && !mIsInInventory){
			OnActionClick();
		}
		else if (!mIsInInventory){
			mGameManager.heroController.SetTargetObject(this);
		}
		else{
			mGameManager.SetDraggedActivableObject(this);
		}
	}

	void	OnMouseUp(){
		if (mGameManager.GetCurrentState() == GameManager.State.Play){
			OnInteraction();
		}
	}

	void	OnTriggerEnter(Collider collider){
		// mIsActionable follows the overlap with the trigger named InteractionRange. If this
		// object is the hero's pending target, arrival fires the action and clears the target so
		// it runs once.
		if (collider.gameObject.name == "InteractionRange"){
			mIsActionable	=	true;
			if (mGameManager.heroController.GetTargetObject() == this){
				OnActionClick();
				mGameManager.heroController.SetTargetObject(null);
			}
		}
	}
	
	void	OnTriggerExit(Collider collider){
		if (collider.gameObject.name == "InteractionRange"){
			mIsActionable	=	false;
		}
	}

	void	OnLookClick(){
		Vector3	global_pos	=	gameObject.transform.position;
		// Zeroing y keeps the hero's LookAt turn horizontal.
		global_pos.y	=	0;
		mGameManager.heroController.gameObject.transform.LookAt(global_pos);
		mGameManager.SetTextPanelMessage(lookAtTextTable, textSpeed);
		// Clearing the target cancels any walk toward an object, so looking drops a pending
		// action.
		mGameManager.heroController.SetTargetObject(null);
	}

	void	OnActionClick(){
		Interaction	target_interaction	=	gameObject.GetComponent<Interaction>();
		if (target_interaction != null)
		{
			target_interaction.Use();
			// Without an Interaction component, the click has no effect and the hero state is left
			// unchanged.
			mGameManager.heroController.SetState(HeroController.State.Activate);
		}
		
	}

	public bool	GetIsInInventory(){	return mIsInInventory; }
	public void SetIsInInventory(bool is_in_inventory)	{ mIsInInventory = is_in_inventory; }
}
