/*
 * Scrolls a cloud left while the game plays, stepping every 0.02 seconds by half of Ma.Gt.tSpeed.
 * Past the left limit it wraps to the right at a new random height. When not playing it checks
 * once a second, and while paused it stays still.
 */
using UnityEngine;
using System.Collections;

public class Cloud : MonoBehaviour {

	public MainClass Ma;

	float posDest;
	float tCycle;
	float tAux;
	float newX;
	float newY;

	public float tSpeed = 0.5f;

	private WaitForSeconds cloudWait = new WaitForSeconds(0.02f);
	private WaitForSeconds longWait = new WaitForSeconds(1);

	// Use this for initialization
	void Start () {
        newX = this.transform.localPosition.x;
		newY = this.transform.localPosition.y;
		ResetCloud();
	}

	/// <summary>
	/// Deactivating a GameObject stops its coroutines, so the movement loop is restarted on each
	/// enable.
	/// </summary>
	void OnEnable(){
		StartSubRoutine();
	}

	public void StartSubRoutine(){
		StartCoroutine(SubRoutineMovement());
	}

	IEnumerator SubRoutineMovement(){

		while (true) {
			if(!Ma.IsPlaying){
				yield return longWait;
			}
			if(Ma.IsPlaying){
				yield return cloudWait;
				if(!Ma.Gt.tPaused){
	                newX -= Ma.Gt.tSpeed * 0.5f;
	                this.transform.localPosition = new Vector3(newX, newY, 0);
	                // posDest is half the screen width plus 200, so on a 1280-wide screen the
	                // cloud wraps from below -840 back to 840.
	                if (newX < - posDest){
						ResetCloud();
	                    newX = posDest;
	                }
				}
			}
		}
	}

	void ResetCloud(){
        posDest = Screen.width * 0.5f + 200f;
        newY = Random.Range(140, 350);
	}

}
