using UnityEngine;

public class moveClick : MonoBehaviour {
	private Transform myTransform;
	private Vector3 destinationPosition;
	private float destinationDistance;
	public float moveSpeed;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		destinationPosition = myTransform.position;
	}

	// Update is called once per frame
	void Update () {
		destinationDistance = Vector3.Distance(destinationPosition,myTransform.position);
		// At exactly 0.5 neither branch runs, so moveSpeed keeps its previous value.
		if(destinationDistance<0.5)
			moveSpeed = 0;
		else if(destinationDistance>0.5)
			moveSpeed = 3;

		//If there is any touch or click set the destination to the origin of the pointer ray
		if(Input.GetMouseButtonDown(0) && UnityEngine.GUIUtility.hotControl == 0){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			float rayDistance = 0;
			// Distance zero returns the ray origin on the camera near plane, not a floor point.
			destinationPosition = ray.GetPoint(rayDistance);
			Debug.Log("true");
		}
		//If the finger is touching the screen or button is pressed constantly
		else if(Input.GetMouseButton(0) && UnityEngine.GUIUtility.hotControl == 0) {
			//Calculate where the floor is and look toward the point
			Plane floor = new Plane(Vector3.up,myTransform.position);
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			float hitDistance = 0;
			// Raycast fails when the pointer ray is parallel to or points away from the floor;
			// destination then stays unchanged.
			if(floor.Raycast(ray,out hitDistance)){
				//Find the point to look towards
				Vector3 targetPoint = ray.GetPoint(hitDistance);
				//The position of sphere will be the collision point
				destinationPosition = ray.GetPoint(hitDistance);
				//find the position it will look towards in the floor and face it
				Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
				myTransform.rotation = targetRotation;
			}
		}

		// Uses the distance measured before this frame's new destination was set.
		if(destinationDistance>0.5)
			//Move the sphere toward the destination with the speed defined
			myTransform.position = Vector3.MoveTowards(myTransform.position,destinationPosition,moveSpeed*Time.deltaTime);
	}
}
