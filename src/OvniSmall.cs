/*
 * Jitters a small sprite every 0.1 s by nudging its position in one random axis direction.
 */
using UnityEngine;

public class OvniSmall : MonoBehaviour {


	int direction;
	float tCycle;
	float tAux;
	float tSpeed = 0.1f;

	float newX;
	float newY;

	void Update()
	{
		tAux = Time.time;

		if (tAux > tCycle)
		{
			tCycle = tAux + tSpeed;
			direction = Random.Range (0, 4);

			newX = newY = 0; 

			if (direction == 0)
			{
				newX = Random.Range (0, 11) *0.1f; 
			}
			else if (direction == 1)
			{
				newX = -Random.Range (0, 11) *0.1f; 
			}
			else if (direction == 2)
			{
				newY = Random.Range (0, 11) *0.1f; 
			}
			else
			{
				newY = -Random.Range (0, 11) *0.1f; 
			}

			// Rounding turns the 0 to 1.0 offsets into whole steps, so each nudge is either zero
			// or one unit.
			newX = Mathf.Round (newX);
			newY = Mathf.Round (newY);

			transform.localPosition+= new Vector3(newX,newY,0);
		}


	}
}
