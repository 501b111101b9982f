using UnityEngine;
using System.Collections;

public class tranvia : MonoBehaviour {
	public MainClass Ma;
	float newX, newY, posDest;
	bool moving;

	private WaitForSeconds tranviaWait = new WaitForSeconds(0.02f);

	void Start () {
		newY = transform.localPosition.y;
		setIniPos ();
	}

	/// <summary>
	/// Called every 10 game minutes: the tram crosses the street once from left to right, unless
	/// it is still on its way.
	/// </summary>
	public void MoveTranvia(){
		if (!moving)
			StartCoroutine (Crossing ());
	}

	IEnumerator Crossing(){
		moving = true;
		setIniPos ();
		while (newX < posDest) {
			yield return tranviaWait;
			if (!Ma.Gt.tPaused) {
				// Game speed 1 gives 4 units every 0.02 s.
				newX += Ma.Gt.tSpeed * 4f;
				transform.localPosition = new Vector3 (newX, newY, 0);
			}
		}
		setIniPos ();
		moving = false;
	}

	void setIniPos(){
		// Waits 300 units beyond the left screen edge; +0.5 keeps pixel-centred positions.
		posDest = Screen.width * 0.5f + 300f;
		newX = Mathf.Floor (-posDest) + 0.5f;
		transform.localPosition = new Vector3 (newX, newY, 0);
	}
}
