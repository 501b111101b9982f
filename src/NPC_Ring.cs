/*
 * A ghost that appears from hour 21 and jumps to a random floor and x whenever its counter passes
 * 2500. It pushes away any of the three players who come within 40 units on its floor. The hero is
 * pushed with a speech line, while other players have their AI action reset a second later.
 */
using UnityEngine;
using System.Collections;

public class NPC_Ring : MonoBehaviour
{
	public MainClass Ma;
	
	public int NPCFloor;
	public int counter;

	private int i;
	private Transform niebla;
	/// <summary>
	/// Tracks whether the ghost is shown; testEnabled acts only when this disagrees with the hour.
	/// </summary>
	private bool enabled;

	private float NPCDistance = 40.0f;

	void Awake()
    {
		niebla = transform.Find ("RingLight").gameObject.transform;
	}

	void Start()
    {
		// Set to true first so that a start before hour 21 runs disableGhost.
		enabled = true;
		testEnabled ();
	}

	void testEnabled()
    {
		if (Ma.Gt.tHours < 21)
        {
			if (enabled)
				disableGhost ();
		}
		else
        {
			if (!enabled)
				enableGhost ();
		}
	}

	void Update()
    {
		if (!Ma.Hero)
			return;
		
		testEnabled ();
		// The counter grows with game speed, so the ghost repositions sooner at higher speeds.
		counter += Ma.Gt.tSpeed * 2;

		if (enabled && counter > 2500)
			positionGhost ();

		for (i = 0; i <= 2; i++)
        {
			if (Ma.Gc.Players[i].pFloor == NPCFloor)
            {
				if (Mathf.Abs(Ma.Gc.Players[i].transform.position.x - transform.position.x) < NPCDistance)
                {
					Ma.Gc.Players[i].MoveScript.MoveBack(70.0f,transform.position.x);
					if (Ma.HeroScript.pInt == i)
					{
						Ma.bocadillo.objTalk = Ma.HeroTalk;
						Ma.bocadillo.setText(Ma.Gts.TheTalks[0, Ma.Gc.Lang],3.0f,Ma.Hero.transform,10,15,true);
					}
					else
					{
						StartCoroutine(ResetIA(i));
					}
				}
			}
		}
	}
	IEnumerator ResetIA(int i)
	{
		yield return new WaitForSeconds (1.0f);
		Ma.Gc.Players [i].Ia.ResetRandomAction ();
	}
	void disableGhost()
	{
		enabled = false;
		transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -100);
		niebla.gameObject.SetActive (false);
		// A floor of -10 matches no player, so the push check never fires while the ghost is
		// hidden.
		NPCFloor = -10;
	}
	void positionGhost()
    {
		// The integer range gives 0 to 8, and each value maps to one floor; three of them use the
		// x band 140 to 159 and the rest use -130 to 129.
		int floor = Random.Range (0,9);
		float position = 0;

		if (floor == 0)
        {
			NPCFloor = -1;
			position = Random.Range(140,160);
		}
		else if (floor == 1)
        {
			NPCFloor = 2;
			position = Random.Range(-130,130);

		}
		else if (floor == 2)
        {
			NPCFloor = 6;
			position = Random.Range(-130,130);

		}
		else if (floor == 3)
        {
			NPCFloor = 10;
			position = Random.Range(-130,130);
		}
		else if (floor == 4)
        {
			NPCFloor = 8;
			position = Random.Range(140,160);
		}
		else if (floor == 5)
        {
			NPCFloor = 0;
			position = Random.Range(140,160);
		}
		else if (floor == 6)
        {
			NPCFloor = 3;
			position = Random.Range(-130,130);
		}
		else if (floor == 7)
        {
			NPCFloor = 7;
			position = Random.Range(-130,130);
		}
		else if (floor == 8)
        {
			NPCFloor = 11;
			position = Random.Range(-130,130);
		}
		position += 0.5f;
		// Floors are 96 units apart: floor 6 gives y = -74 + 576 = 502.
		float PositionY = -74 + (96 * NPCFloor);
		transform.localPosition = new Vector3 (position, PositionY, -1);
		counter = 0;
	}
	void enableGhost()
    {
		enabled = true;
        niebla.gameObject.SetActive(true);
		positionGhost ();
	}
}
