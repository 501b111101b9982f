/*
 * Player slot that sends numPlayer to the menu's SelectPlayer on click. Active slots show
 * SquarePlayer, hide MaskPlayer and run the InitPlayer animator; inactive slots reverse all three.
 * Hovering an inactive slot lifts its mask until the pointer leaves.
 */
using UnityEngine;

public class MenuPlayerSelection : MonoBehaviour
{
	private Transform square;
	private Transform mask;
	private Animator animator;

	public MainClass Ma;
	public int numPlayer;
	public bool isActive;
	
	void Awake () {
		animator = transform.Find ("InitPlayer").GetComponent<Animator> ();
		animator.enabled = false;
		square = transform.Find ("SquarePlayer").transform;
		square.gameObject.SetActive (false);
		mask = transform.Find ("MaskPlayer").transform;
	}
	
	public void Activate () {
		isActive = true;
		square.gameObject.SetActive (true);
		mask.gameObject.SetActive (false);
		animator.enabled = true;
	}

	public void DeActivate () {
		isActive = false;
		square.gameObject.SetActive (false);
		mask.gameObject.SetActive (true);
		animator.enabled = false;
	}
	
	private void OnMouseDown () {
		Ma.menu.SelectPlayer (numPlayer);
	}
	
	private void OnMouseEnter () {
		if (!isActive) {
			mask.gameObject.SetActive (false);
		}
	}
	
	private void OnMouseExit () {
		if (!isActive) {
			mask.gameObject.SetActive (true);
		}
	}
}
