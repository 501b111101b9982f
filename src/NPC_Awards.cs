/*
 * A quest-giver for award submissions. While enabled, it polls every half second and greets the
 * hero once when the hero is on floor 0 within 60 units, then withdraws the greeting when the hero
 * leaves. Its public methods answer submissions with timed or plain speech bubbles built from
 * localized templates.
 */
using UnityEngine;
using System.Collections;

public class NPC_Awards : MonoBehaviour
{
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
					// The tutorial check runs on every pass while the hero is near, not only on
					// the first greeting.
					if (Ma.ConfigTutorial)
					{
						Ma.S_Tutorial.CheckTutorial (11);
					}
					if (!opened)
					{
						Ma.bocadillo.objTalk = charTalk;
						Ma.bocadillo.setText(Ma.Gts.TheTalks[22, Ma.Gc.Lang],3.0f,transform,10,15,false);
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
		// Restarting here keeps the poll going every half second, even when no hero exists.
		DoCoroutine ();
	}
	void TalkOff()
	{
		if (opened)
		{
			opened = false;
			// The bubble is hidden only if it still shows the greeting, so a newer message is not
			// cleared.
			if (Ma.bocadillo.IsText (Ma.Gts.TheTalks [22, Ma.Gc.Lang]))
				Ma.bocadillo.hideBocadillo ();
		}
	}
	public void MovieSent(string name)
    {
        /***** COMBATSLOG *****/
        string txt = Ma.Gts.TheCombatlogTxt[18, Ma.Gc.Lang].Replace("%MOVIE%", Ma.CutTxt(name, 16));
        Ma.GL.SetText(txt);
        /***** BOCADILLO *****/
        string talk = Ma.Gts.TheTalks[18, Ma.Gc.Lang];
        talk = talk.Replace("%MOVIE%", name);
        // The prize name comes from the award entry for the current day.
        talk = talk.Replace("%PRIZE%", Ma.Aw.AwardNameFromStatus(Ma.Gc.Awards[Ma.Gt.tDay].aStatus,Ma.Gc.Lang));
		Ma.bocadillo.objTalk = charTalk;
		Ma.bocadillo.setText(talk,3.0f,transform,10,15,true);
		StartCoroutine (HideNow ());
    }
	IEnumerator HideNow()
	{
		yield return new WaitForSeconds (3.0f);
		Ma.bocadillo.hideBocadillo();
		Ma.Aw.HideNPC();
	}
    public void NoProductions()
    {
		Ma.bocadillo.objTalk = charTalk;
        string talk = Ma.Gts.TheTalks[20, Ma.Gc.Lang].Replace("%GENRE%", Ma.Gts.GetGenreTxt(Ma.Gc.Awards[Ma.Gt.tDay].aGenre));
		Ma.bocadillo.setText(talk,3.0f,transform,10,15,true);
    }
    public void AlreadySent(string name)
    {
        /***** BOCADILLO *****/
        string talk = Ma.Gts.TheTalks[19, Ma.Gc.Lang].Replace("%MOVIE%", name);
		Ma.bocadillo.setText(talk,3.0f,transform,10,15,true);
    }
}
