/*
 * Assigns its reporter only when both press and release happen over the button; leaving the button
 * in between cancels the click.
 */
using UnityEngine;

public class EventButton : MonoBehaviour {
	public MainClass Ma;
	
	public int reporter; //What reporter? ( 0, 1 or 2)
	
	bool selected;
	
	void OnMouseExit(){
		selected = false;
	}
	
	void OnMouseDown(){
		selected = true;
	}
	
	void OnMouseUp(){
		if(selected){
			Ma.Ev.AssignReporter(reporter); //What reporter? ( 0, 1 or 2)
		}
	}
	
}
