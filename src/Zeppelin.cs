/*
 * Drifts the object right one unit every third frame while Ma.Gt.tSpeed is nonzero, restarting off
 * the left edge at a random height after passing the right edge.
 */
using UnityEngine;

public class Zeppelin : MonoBehaviour {
	public MainClass Ma;
	float tCycle, tAux, newX, newY;
	
	void Start () {
		setIniPos ();
	}
	
	void Update () {
		if (Ma.Gt.tSpeed == 0) 
			return;
		tCycle++;
		if (tCycle > 2) {
			newX++;
			transform.localPosition = new Vector3 (newX, newY, 0);
			tCycle = 0;
			if (newX > (200 + Screen.width*0.5f)) 
				setIniPos ();
		}
	}

	void setIniPos(){
		tCycle = 0;
		// Flooring and adding 0.5 puts the coordinate on a half-unit: a width of 800 gives -499.5.
		newX = Mathf.Floor (-Screen.width*0.5f - 100) + 0.5f;
		newY = Mathf.Floor (Random.Range (140, Screen.height*0.5f - 150)) + 0.5f;
	}
}
