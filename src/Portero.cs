/*
 * Makes the doorman speak once per game day, but only before hour 17 and while the hero is on
 * floor 0 within 40 units.
 */
using UnityEngine;

public class Portero : MonoBehaviour {

	public MainClass Ma;

	public Transform charTalk;
	private float NPCDistance = 40.0f;
	public int dayTalked;

	void Start () {
		dayTalked = 0;	
	}
	
	void Update () {
		
		if(Ma.Hero) {
			// Storing the current day marks today's greeting as done.
			if(dayTalked!=Ma.Gt.tDay) {
				if(Ma.HeroScript.pFloor==0 && Ma.Gt.tHours<17) {
					if(Mathf.Abs(Ma.Hero.transform.position.x - transform.position.x) < NPCDistance){
						dayTalked=Ma.Gt.tDay;
						Ma.bocadillo.objTalk = charTalk;
						Ma.bocadillo.setText(Ma.Gts.TheTalks[2,Ma.Gc.Lang],3,transform,10,15,true);
					}
				}
			}
		}		
		
	}
	
}
