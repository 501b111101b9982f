using UnityEngine;

/// <summary>
/// A button of the e-mail screen. action: 0 no, 1 yes, 2..4 the live event's options 1..3,
/// 5 opens the awards, 6 deletes the e-mail.
/// </summary>
public class EmailButton : MonoBehaviour {

	public MainClass Ma;
	public int action;

	void OnMouseDown () {
		if (action <= 1) {
			Ma.S_Email.DoAction(action == 1);
		} else if (action <= 4) {
			Ma.S_Email.DoActionEvents(action - 2);
		} else if (action == 5) {
			Ma.S_Email.ShowAwards();
		} else {
			Ma.S_Email.DeleteEmail();
		}
		Ma.HeroMove.BlockRay();
	}
}
