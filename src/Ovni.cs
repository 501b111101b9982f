/*
 * Bobs a saucer vertically within a band offset by the camera's orthographicSize minus 360, easing
 * between endpoints and fading the beam. Each time it leaves the band, it starts a new 14.1-unit
 * journey back across it.
 */
using UnityEngine;

public class Ovni : MonoBehaviour {

	float speed = 4.0f;
	float maxLimit = 1320.0f;
	float minLimit = 1307.0f;

	float startTime;
	float journeyLength;

	Vector3 oriTransform;
	Vector3 destTransform;

	float distCovered;
	float fracJourney;

	public SpriteRenderer beam;

	float adjust;

	void Start() {

		destTransform = oriTransform = transform.localPosition;
		startTime = Time.time;
		journeyLength = Vector3.Distance(oriTransform,transform.localPosition);
		adjust = Camera.main.orthographicSize - 360;

		transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + adjust,transform.localPosition.z);
		destTransform = oriTransform = transform.localPosition;

	}
	void Update()
	{

		adjust = Camera.main.orthographicSize - 360;
		// At speed 4, a 14.1-unit journey takes about 3.5 s, and Lerp clamps the fraction at 1.
		distCovered = (Time.time - startTime) * speed;
		fracJourney = distCovered / journeyLength;

		if (transform.localPosition != destTransform)
		{

			transform.localPosition = Vector3.Lerp(oriTransform,destTransform,fracJourney);
			// Beam alpha is 0.3 at both ends of the journey and 0.8 halfway.
			beam.color = new Color (1,1,1,0.8f - Mathf.Abs(0.5f - fracJourney));
		}

		// The band spans 13 units, so a 14.1-unit journey overshoots the opposite limit and
		// triggers the next reversal.
		if (transform.localPosition.y > maxLimit + adjust)
		{
			startTime = Time.time;
			oriTransform = transform.localPosition;
			destTransform = oriTransform - new Vector3 (0, 14.1f,0);
			journeyLength = Vector3.Distance(oriTransform,destTransform);
		}
		else if (transform.localPosition.y < minLimit + adjust)
		{
			startTime = Time.time;
			oriTransform = transform.localPosition;
			destTransform = oriTransform + new Vector3 (0, 14.1f,0);
			journeyLength = Vector3.Distance(oriTransform,destTransform);
		}

	}
}
