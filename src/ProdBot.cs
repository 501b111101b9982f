/*
 * Forwards a click release to the production screen with this button's category.
 */
using UnityEngine;

public class ProdBot : MonoBehaviour {

	public MainClass Ma;
	public int category;

	void OnMouseUp () {
		Ma.S_Production.ChangeOption(category);
	}

}
