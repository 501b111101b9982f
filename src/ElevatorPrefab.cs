/*
 * Shows a floor label on an elevator object: Awake caches the child "Floor" renderer, and Start
 * sets it to elevatorResources entry 24 plus floorNumber, e.g. floor 3 uses entry 27.
 */
using UnityEngine;

public class elevatorPrefab : MonoBehaviour {

    public MainClass Ma;
    private SpriteRenderer spriterendererFloor;
    public int floorNumber;
    int spriteFloorBase = 24;

	void Awake () 
    {
        spriterendererFloor = transform.Find("Floor").GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        spriterendererFloor.sprite = Ma.resourcesClass.elevatorResources[spriteFloorBase + floorNumber];
    }
	
		
}
