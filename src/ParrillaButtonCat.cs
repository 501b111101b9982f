/*
 * Mouse click forwards parrillaType to Ma.Pa.DoType.
 */
using UnityEngine;

public class ParrillaButtonCat : MonoBehaviour {

	public MainClass Ma;
	public int parrillaType;

	void OnMouseDown(){
		Ma.Pa.DoType(parrillaType);
	}

}
