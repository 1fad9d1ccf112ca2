/*
 * Acts as the central scene controller, which other components find by name. It owns the text
 * panel, which shows a list of lines one at a time on a timer. It also owns the custom cursor, the
 * object being dragged out of the inventory, and a fade to black before the next scene loads. The
 * state is set to Movie in Start, and only SetPlayMode switches it to Play, which most pointer
 * handling elsewhere requires. A queued scene change waits until the current text has finished,
 * then fades over about three seconds before loading.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	public enum State{
		FadeIn,
		Movie,
		Play,
		FadeOut,
	}
	public GUIText			textPanel		=	null;
	public GUITexture		cursor			=	null;
	public Renderer			fadePlaneRenderer	=	null;

	public float			textPersitanceTime	=	5f;
	public Texture2D		lookAtTexture		=	null;
	public Texture2D		actionLookAtTexture	=	null;
	public Texture2D		inventoryIcon		=	null;
	public HeroController	heroController		=	null;
	public HeroInventory	inventory			=	null;

	private float			mTextScrollingSpeed	=	5f;
	private State			mCurrentState		=	State.FadeIn;
	private static float	mTextPanelStartTime	=	0f;
	private List<string>	mCurrentTextTable	=	null;
	private int				mTextLineIndex		=	0;
	private	float			mFadeValue			=	0;
	private	string			mNextScene			=	string.Empty;
	private ActivableObject	mDraggedObject		=	null;

	void	Start(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		mCurrentState			=	State.Movie;

		textPanel.text			=	string.Empty;

		fadePlaneRenderer.material.color = new Color(0f,0f,0f, 0f);
		fadePlaneRenderer.material.shader	=	Shader.Find("Transparent/Diffuse");
	}

	void	OnGUI(){
		// The borderless icon button at the top right drops the dragged object if one is held, and
		// otherwise toggles the inventory.
		if (GUI.Button (new Rect(Screen.width  - 160, 0, 200, 90), inventoryIcon, "label"))
		{
			if (mDraggedObject != null){
				DropDraggedObject();
			}
			else{
				inventory.OpenInventory();
			}
		}
	}

	/// <summary>
	/// Closes the inventory, hides the dragged object and turns its collider back on. The caller
	/// must ensure mDraggedObject is not null.
	/// </summary>
	public void	DropDraggedObject(){
		inventory.CloseInventory();
		mDraggedObject.gameObject.SetActiveRecursively(false);
		mDraggedObject.GetComponent<Collider>().enabled	=	true;
		mDraggedObject = null;
	}

	void	Update (){
		if (mCurrentTextTable != null){
			
			float text_time				=	Time.time - mTextPanelStartTime;
			// Display next line ?
			if ((mTextLineIndex + 1) * mTextScrollingSpeed < text_time){
				++mTextLineIndex;
				if (mTextLineIndex >= mCurrentTextTable.Count){
					textPanel.text			=	string.Empty;
					mTextLineIndex = 0;
					mCurrentTextTable		=	null;
				}
				else{
					textPanel.text				=	mCurrentTextTable[mTextLineIndex];
				}
			}
		}

		if (Input.GetMouseButtonUp(1) && mDraggedObject != null){
			DropDraggedObject();
		}

		if (mDraggedObject != null){
			Ray ray				=	Camera.main.ScreenPointToRay(Input.mousePosition);
			// The third parameter is a layer mask: the Ignore Raycast layer, where DraggedObjectPlane lies.
			RaycastHit[] hit_array				=	Physics.RaycastAll(ray, 10f, LayerMask.GetMask("Ignore Raycast"));
			// With its collider off, the dragged object stays out of other raycasts while it
			// follows the pointer.
			mDraggedObject.GetComponent<Collider>().enabled		=	false;
			foreach (RaycastHit current_hit  in hit_array)
			{
				if (current_hit.collider.gameObject.name == "DraggedObjectPlane"){
					mDraggedObject.transform.position = current_hit.point;
				}
			}
		}

		// Because mCurrentTextTable must be null, the last message finishes before the fade
		// starts.
		if (mNextScene != string.Empty && mCurrentTextTable == null){
			fadePlaneRenderer.enabled	=	true;
			fadePlaneRenderer.material.color = new Color(0f,0f,0f, mFadeValue);
			// Alpha grows by deltaTime / 3 each frame, so it passes 1 and loads the level after
			// about three seconds.
			mFadeValue				+=	Time.deltaTime / 3f;
			if (mFadeValue > 1f){
				Application.LoadLevel(mNextScene);
				mNextScene		=	string.Empty;
			}
		}
	}

	public State	GetCurrentState(){	return mCurrentState; }

	public void SetLookAtCursor(){
		UnityEngine.Cursor.visible	=	false;
		cursor.enabled			=	true;
		cursor.texture			=	lookAtTexture;
	}

	public void SetActionLookAtCursor(){
		UnityEngine.Cursor.visible	=	false;
		cursor.enabled			=	true;
		cursor.texture			=	actionLookAtTexture;
	}

	public	void	ResetCursor(){
		UnityEngine.Cursor.visible	=	true;
		cursor.enabled			=	false;
	}
	
	public void	SetPlayMode()	{ mCurrentState = State.Play; }

	public void	SetCursorPosition(Vector3 cursor_position){ cursor.transform.position	=	cursor_position; }

	/// <summary>
	/// Any object already being dragged is dropped first. Passing null just ends the drag and
	/// leaves the inventory closed. Otherwise the inventory reopens with the new object shown and
	/// its collider off.
	/// </summary>
	public void	SetDraggedActivableObject(ActivableObject current_dragged_object) { 
		inventory.CloseInventory();
		if (mDraggedObject != null){
			DropDraggedObject();
		}
		mDraggedObject		=	current_dragged_object;
		if (mDraggedObject != null){
			inventory.OpenInventory();
			mDraggedObject.gameObject.SetActiveRecursively(true);
			mDraggedObject.GetComponent<Collider>().enabled		=	false;
		}
	}

	public ActivableObject	GetDraggedObject(){ return mDraggedObject; }

	public void SetTextPanelMessage(List<string> text_panel_message_table, float text_scrolling_speed){
		// A null or empty table is ignored, so any message already running keeps scrolling.
		if (text_panel_message_table != null && text_panel_message_table.Count > 0){
			mTextScrollingSpeed		=	text_scrolling_speed;
			mCurrentTextTable			=	text_panel_message_table;
			mTextLineIndex				=	0;
			textPanel.text				=	mCurrentTextTable[mTextLineIndex];
			mTextPanelStartTime			=	Time.time;
		}
	}

	public void	ChangeScene(string scene_name){
		mNextScene			=	scene_name;
	}
}
