/*
 * Works as a pickup that also swaps a character's shared material: the pyjama-less material at
 * start, and the pyjama material once picked up.
 */
using UnityEngine;

public class PyjamaInteraction : PickableObjectInteraction {
	public	Renderer	characterRenderer			=	null;
	public	Material	withPyjamaMaterial			=	null;
	public	Material	withoutPyjamaMaterial		=	null;
	
	/// <summary>
	/// Declaring Start here replaces the base class's Start, so the GameManager lookup is repeated.
	/// </summary>
	void	Start(){
		mGameManager		=	GameObject.Find("GameManager").GetComponent<GameManager>();
		characterRenderer.sharedMaterial = withoutPyjamaMaterial;
	}
	
	
	public override void Use(){
		// The base pickup runs first, storing and hiding the object before the material swap.
		base.Use();
		
		characterRenderer.sharedMaterial = withPyjamaMaterial;
	}
}
