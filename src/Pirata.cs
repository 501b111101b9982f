/*
 * Drives the pirate NPC's idle and speaking states. A self-restarting coroutine checks every half
 * second whether the hero is on floor 0 and within 60 units horizontally, swapping in the open
 * sprite and speech bubble once. Leaving range or the floor reverts both through PirataOff.
 * Nothing changes while the game is not playing or there is no hero.
 */
using UnityEngine;
using System.Collections;

public class Pirata : MonoBehaviour {

	public MainClass Ma;
	public Transform charTalk;

	private SpriteRenderer Spr;
	/// <summary>
	/// True while the open sprite and bubble are shown, so each is set only once per approach.
	/// </summary>
	private bool isOpen = false;
	private float PirataDistance = 60.0f;

	void Start () {
	
		Spr = gameObject.GetComponent<SpriteRenderer>();
		PirataOff();
	
	}

	void OnEnable () {
		DoCoroutine();
	}
	
	void DoCoroutine () {
		StartCoroutine(DistanceCoroutine());
	}
	
	IEnumerator DistanceCoroutine () {
		yield return new WaitForSeconds (0.5f);
		
		if(Ma.IsPlaying){
		  if (Ma.Hero) {
		  	if(Ma.HeroScript.pFloor==0) {
				if(Mathf.Abs(Ma.Hero.transform.position.x - transform.position.x) < PirataDistance){                   
			
					if (Ma.ConfigTutorial) {
						Ma.S_Tutorial.CheckTutorial(15);
					}
				
					if(!isOpen) {
						Spr.sprite = Ma.resourcesClass.GetItemByName("pirataOn");
						isOpen = true;
						Ma.bocadillo.objTalk = charTalk;
						Ma.bocadillo.setText(Ma.Gts.TheTalks[1,Ma.Gc.Lang],3,transform,4,15,true);
					}
				
				} else {
					PirataOff();
				}
			} else {
				PirataOff();
			}
		  }
		}
	
	// Starts a fresh copy of this coroutine, so the check repeats every 0.5 s for as long as the
	// object stays enabled.
	DoCoroutine();
		
	}
	
	void PirataOff() {
		
		// The guard keeps the sprite swap and hideBocadillo from running on every tick while the
		// hero is away.
		if(isOpen) {
			Spr.sprite = Ma.resourcesClass.GetItemByName("pirata");
			Ma.bocadillo.hideBocadillo();
			isOpen = false;
		}
		
	}
	
}
