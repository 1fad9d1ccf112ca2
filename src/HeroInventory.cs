using UnityEngine;
using System.Collections.Generic;

public class HeroInventory : MonoBehaviour {

	public GameObject		inventoryBackPanel		=	null;
	public List<GameObject>	objectPosition;

	protected GameManager	 mGameManager			=	null;

	private	List<ActivableObject>	mInventoryObject	=	new List<ActivableObject>();
	private	bool					mIsInventoryOpen	=	false;

	void	Start(){
		mGameManager	=	GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	void	Update(){
		if (Input.GetKeyUp(KeyCode.I) || Input.GetKeyUp(KeyCode.Menu)){
			OpenInventory();
		}
		if (mGameManager.GetCurrentState() != GameManager.State.Play){
			CloseInventory();
		}
	}

	public void OpenInventory(){
		if (!mIsInventoryOpen){
			ShowInventory();
		}
		else{
			CloseInventory();
		}
	}

	public void	ShowInventory(){
		if (mGameManager.GetCurrentState() == GameManager.State.Play)
		{
			int		position_index		=	0;
			inventoryBackPanel.SetActiveRecursively(true);
			mIsInventoryOpen = true;
			foreach(ActivableObject current_object in mInventoryObject){
				current_object.gameObject.SetActiveRecursively(true);
				// Slot i takes the i-th stored object, so objectPosition needs at least as many
				// entries as stored objects. Each object sits 0.1 units below its slot.
				current_object.gameObject.transform.position	=	objectPosition[position_index].transform.position - Vector3.up * 0.1f;
				current_object.gameObject.transform.rotation	=	objectPosition[position_index].transform.rotation;
				// Each stored object needs a PickableObjectInteraction to give its inventory
				// scale.
				current_object.gameObject.transform.localScale	=	current_object.GetComponent<PickableObjectInteraction>().sizeInInventory;
				position_index++;
			}
		}
	}

	public void CloseInventory (){
		inventoryBackPanel.SetActiveRecursively(false);
		mIsInventoryOpen = false;
		foreach(ActivableObject current_object in mInventoryObject){
			current_object.gameObject.SetActiveRecursively(false);
		}
	}

	public void	StoreObject(ActivableObject object_to_store){
		// Duplicates are not checked, and RemoveObject takes out a single occurrence.
		mInventoryObject.Add(object_to_store);
	}

	public void RemoveObject(ActivableObject object_to_remove){
		mInventoryObject.Remove(object_to_remove);
	}

	public bool	HasObject(ActivableObject object_to_find){
		return mInventoryObject.Contains(object_to_find);
	}
}
