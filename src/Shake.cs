using UnityEngine;
using System.Collections;

/*
 * This script is meant to shake the main camera and anything that is defined with the public GameObject explosion.
 */

public class Shake : MonoBehaviour
{
	public bool shakeNow = false; //Can be set to true in the Editor to see how the script functions or called to shake by other scripts.
	public bool shakeInfinite = false; //Can be checked true to have the explosion create infinitely.
	/// <summary>
	/// Compared against an int counter, so 2.5 gives three steps; each step waits 0.03 seconds, so
	/// 10 lasts about 0.3 seconds.
	/// </summary>
	public float shakeTime = 10; //How many times the shake/wait script lasts for. 
	public float shakeDist = 5; //Maxiumum distance GameObject can go from its neutral position.
	private Vector3 neutralPos; //Standard object position to move back to after shaking.
	private bool shaking = false; //True while a shake coroutine is moving the GameObject.

	//Used to see shaking functionality in editor and to call shake when other scripts are ready.
	void Update()
	{
		if(shakeNow == true)
		{
			ShakeF();
			shakeNow = false;
		}
	}

	//Function to begin shaking after being called.
	void ShakeF()
	{
		// The resting spot is taken anew each time shaking starts.
		if (shaking)
		{
			StopAllCoroutines();
			transform.position = neutralPos;
		}
		neutralPos = transform.position;
		shaking = true;
		StartCoroutine(Explosion());
	}

	//Co-Routine to shake GameObject.
	IEnumerator Explosion()
	{

		//Shake for the shakeTime.
		for (int i = 0; i < shakeTime; i++) 
		{
			//Choose a random point in a sphere around neutral position. 
			transform.position = neutralPos + Random.insideUnitSphere * shakeDist;
			//Wait the designated time before resuming to rearange GameObject randomly again.
			yield return new WaitForSeconds(.03f);
		}

		//Return GameObject to neutral and finish coroutine.
		transform.position = neutralPos;
		yield return new WaitForSeconds(0);

		// Check if we should shake again. 
		shaking = shakeInfinite;
		if(shakeInfinite == true)
		{
			// Each round starts a fresh coroutine, so repeating continues until shakeInfinite is
			// cleared.
			StartCoroutine(Explosion());
		}
	}
}
