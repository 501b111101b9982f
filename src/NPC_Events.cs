/*
 * A polling greeter like the awards NPC, using tutorial step 12 and talk 21; when the hero leaves,
 * it hides the bubble outright if a greeting was shown. OnTheWay shows a closing line and hides
 * the NPC three seconds later.
 */
using UnityEngine;
using System.Collections;

public class NPC_Events : MonoBehaviour {

	public MainClass Ma;
	public Transform charTalk;

	private bool opened;
	private float charDistance = 60.0f;

	void OnEnable()
	{
		DoCoroutine ();
	}
	void DoCoroutine()
	{
		StartCoroutine (DistanceCoroutine());
	}
	IEnumerator DistanceCoroutine()
	{

		yield return new WaitForSeconds (0.5f);
		if (Ma.Hero)
		{
			if (Ma.HeroScript.pFloor == 0)
			{
				if (Mathf.Abs(Ma.Hero.transform.position.x - transform.position.x) < charDistance)
				{
					if (Ma.ConfigTutorial)
					{
						Ma.S_Tutorial.CheckTutorial (12);
					}
					if (!opened)
					{
						Ma.bocadillo.objTalk = charTalk;
						Ma.bocadillo.setText(Ma.Gts.TheTalks[21, Ma.Gc.Lang],3.0f,transform,10,15,false);
						opened = true;
					}
				}
				else
				{
					TalkOff ();
				}
			}
			else
			{
				TalkOff ();

			}
		}
		// Starting a new coroutine on each pass keeps the half-second poll alive.
		DoCoroutine ();
	}
	void TalkOff()
	{
		if (opened)
		{
			opened = false;
			// This hides whatever the bubble currently shows, not just the greeting.
			Ma.bocadillo.hideBocadillo ();
		}
	}
	public void OnTheWay()
	{
		StartCoroutine (OnTheWayCo());
	}
	IEnumerator OnTheWayCo()
	{
		Ma.bocadillo.objTalk = charTalk;
		Ma.bocadillo.setText(Ma.Gts.TheTalks[23, Ma.Gc.Lang],3.0f,transform,12,14,true);
		yield return new WaitForSeconds (3.0f);
		Ma.Ev.HideNPC ();
	}
}
