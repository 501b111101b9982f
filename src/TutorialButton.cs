/*
 * Clicking configures the tutorial and then shows its icon, in that order.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour {
	public MainClass Ma;
	
	void OnMouseDown ()
	{
		Ma.S_Tutorial.DoConfigTutorial();
		Ma.S_Tutorial.ShowIconTutorial();
	}
}
