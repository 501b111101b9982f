/*
 * Pressing the button runs the main class's escape handler with true.
 */
using UnityEngine;

public class OptionsButton : MonoBehaviour {

	public MainClass Ma;

	Vector2 mousePosition;

	void OnMouseDown()
    {
        Ma.FunctionEscape(true);
    }
}
