/*
 * Arrow beside a menu option: a click sends its type flag and action string to the menu's
 * DoActionArrow.
 */
using UnityEngine;

public class MenuFlechaOption : MonoBehaviour {

	public MainClass Ma;

	public bool type;
	public string action;

	private void OnMouseDown(){
		Ma.menu.DoActionArrow(type, action);
	}

	/// <summary>
	/// The arrow is placed 25 units past the given text width.
	/// </summary>
	public void setRightArrow(Vector2 bounds){
		transform.localPosition = new Vector3(bounds.x+25f, transform.localPosition.y, transform.localPosition.z);
	}
}
