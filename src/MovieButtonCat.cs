using UnityEngine;

public class MovieButtonCat : MonoBehaviour {
	
	public MainClass Ma;
	
	public int theType;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
				
		if (Input.GetMouseButtonDown(0)) {
			// Converts the click into UI-camera world space before testing this collider.
			Vector2 p = (Vector2)Ma.UICamera.ScreenToWorldPoint(Input.mousePosition);
			if ( GetComponent<Collider2D>().OverlapPoint(p)) {
				
			}
		}
		
	}
	
	void OnMouseDown () {
		
	}
	
}
