using UnityEngine;

public class ParrillaTxt : MonoBehaviour {

    public int order;
    public string layer;
    
	// Use this for initialization
	void Start () {
        // Layer and order come from the inspector fields.
        GetComponent<Renderer>().sortingLayerName = layer;
        GetComponent<Renderer>().sortingOrder = order;
        GetComponent<TextMesh>().text = "BANNER 1/1";
	}
	
	// Update is called once per frame
	void Update () {
	}
}
