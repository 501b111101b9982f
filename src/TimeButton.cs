/*
 * Clicking passes this button's speed value to Ma.SetSpeed.
 */
using UnityEngine;

public class TimeButton : MonoBehaviour {
	
	public MainClass Ma;
	public int speed;
	Vector2 mousePosition;
	 
	void OnMouseDown () {
		Ma.SetSpeed(speed);
	}
}
