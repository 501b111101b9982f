using UnityEngine;

public class ParrillaButton : MonoBehaviour {

	public MainClass Ma;
	public int parrillaDay;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		// The day-0 tab is ignored while tDay is 1.
		if(parrillaDay == 0 && Ma.Gt.tDay == 1){
			return;
		}
		Ma.Pa.FillParrilla(parrillaDay, true);
	}
}
