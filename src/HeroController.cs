/*
 * Moves the hero toward a target point and keeps its animation in step with its movement. In Play,
 * a left click or a single tap on the object named Ground sets the target; SetTargetObject and
 * GoToPosition set it from other code. Each frame the rigidbody steps toward the target at
 * heroSpeed and switches between walk and idle. The Activate state holds until its animation ends,
 * with any requested state queued in mNextState and applied afterward.
 */
using UnityEngine;

public class HeroController : MonoBehaviour {
	public enum CursorState{
		Go,
		Look,
		Action,
	}
	public enum State{
		Walk,
		Idle,
		Activate,
	}
	public float	 	heroSpeed				=	10f;
	public GameObject	visMesh					=	null;
	private float	 	mDistanceToTargetTolerance		=	0.1f;
	private State		mCurrentState			=	State.Idle;
	private State		mNextState				=	State.Idle;
	private CursorState	mCursorState			=	CursorState.Go;

	private Vector3			mTarget				=	new Vector3();
	private ActivableObject mTargetObject		=	null;

	private GameManager	 mGameManager		=	null;

	void	Start(){
		mGameManager	=	GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	void	MoveToScreenPosition(Vector3 screen_position)
	{
		Ray ray				=	Camera.main.ScreenPointToRay(screen_position);
		RaycastHit[] hits	=	Physics.RaycastAll(ray);
		// RaycastAll does not sort its hits, so they are sorted by distance: the first one is
		// what lies under the pointer.
		System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
		
		if (hits.Length > 0)
		{
			RaycastHit current_hit	=	hits[0];
			// Only Ground is a valid move target; a click on any other nearest collider leaves the
			// target unchanged.
			if (current_hit.collider.gameObject.name == "Ground"){
				mTarget				=	current_hit.point;
			}
		}
	}

	void	Update () {

		if (mGameManager.GetCurrentState() == GameManager.State.Play)
		{
			if (mCursorState == CursorState.Go)
			{
				if (Input.GetMouseButtonUp(0))
				{
					MoveToScreenPosition(Input.mousePosition);
				}

				foreach (Touch current_touch in Input.touches)
				{
					if (current_touch.tapCount == 1)
					{
						MoveToScreenPosition(current_touch.position);
					}
				}
			}
			
			// Vector3.zero means no target, so a target exactly at the origin is never walked to.
			if (mTarget != Vector3.zero){
				Vector3		delta_vect			=	mTarget - gameObject.transform.position;
				// Within 0.1 units the hero counts as arrived. Otherwise it advances heroSpeed *
				// deltaTime, for example 10 * 0.02 = 0.2 units in a 50 fps frame.
				if (delta_vect.magnitude > mDistanceToTargetTolerance){
					delta_vect.Normalize();
					GetComponent<Rigidbody>().MovePosition(gameObject.transform.position + delta_vect * heroSpeed * Time.deltaTime);
					SetState(State.Walk);
					// Zeroing y keeps the hero upright while it faces its walking direction.
					GetComponent<Rigidbody>().transform.forward		=	new Vector3(delta_vect.x, 0.0f, delta_vect.z);
				}
				else{
					SetState(State.Idle);
				}
			}
			else{
				SetState(State.Idle);
			}
		}

		// Applies the queued state once the blocking animation stops.
		if (mCurrentState != mNextState && !visMesh.GetComponent<Animation>().isPlaying){
			SetState(mNextState);
		}

		if (mCurrentState == State.Activate && !visMesh.GetComponent<Animation>().isPlaying){
			SetState(State.Idle);
		}
	
	}

	public void	SetState(State current_state){
		// While the Activate animation plays, a request is only stored in mNextState, and the
		// switch below plays the clip of the state that stays current.
		if (mCurrentState == State.Activate && visMesh.GetComponent<Animation>().isPlaying){
			mNextState	=	current_state;
		}
		else{
			mCurrentState	=	current_state;
			mNextState		=	current_state;
		}
		switch(mCurrentState){
		case State.Walk:
			visMesh.GetComponent<Animation>().Play("walk");
			break;

		case State.Idle:
			visMesh.GetComponent<Animation>().Play("idle");
			break;

		case State.Activate:
			visMesh.GetComponent<Animation>().Play("idle");
			break;
		}
	}

	public void	GoToPosition(Vector3 position){
		mTarget		=	 position;
	}

	public ActivableObject GetTargetObject()	{	return mTargetObject;	}
	
	public void SetTargetObject(ActivableObject target_object)	{	
		// A non-null object makes its position the walk target. Null clears the target and plays
		// idle, and Update then stays idle.
		if (target_object != null){
			mTarget					=	 target_object.transform.position;
		}
		else{
			mTarget					=	 Vector3.zero;
			visMesh.GetComponent<Animation>().Play("idle");
		}
		mTargetObject			=	 target_object;	
	}
}
