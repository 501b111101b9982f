/*
 * A sloth on one floor that reacts to the hero's distance. Before it has been used, coming within
 * 120 units makes it angry with an animation, a bubble and endless camera shake, and walking away
 * calms it. After ClickSloth pays out once, the same approach instead shows a greeting with the
 * player's name and unlocks an achievement.
 */
using UnityEngine;

public class NPC_Sloth : MonoBehaviour {

	public MainClass Ma;
	public int NPCFloor;

	private Animator slothAnim;
	/// <summary>
	/// isAngry and isLove let each reaction fire once per approach rather than every frame.
	/// </summary>
	private bool isAngry;
	private bool isLove;
	private Shake Shake;

	private float NPCDistance = 120.0f;

	void Awake()
    {
		slothAnim = transform.GetComponent<Animator> ();
		Shake = Camera.main.transform.GetComponent<Shake> ();
	}

	void Update()
    {
		if (Ma.IsPlaying)
        {
			if (!Ma.Hero)
				return;
			
			if (Ma.HeroScript.pFloor == NPCFloor)
            {
				if (!Ma.Gc.SlothUsed)
                {
					if (Mathf.Abs(Ma.Hero.transform.position.x - transform.position.x) < NPCDistance)
                    {
						if (!isAngry)
							setAngry();

						return;
					}
					else
                    {
						if (isAngry)
							removeAngry ();
					}
				}
				else
                {
					if (Mathf.Abs(transform.position.x - Ma.Hero.transform.position.x) < NPCDistance)
                    {
						if (!isLove)
							setLove ();
					}
					else
                    {
						if (isLove)
							hideLove ();
					}
				}
			}
		}
	}
	void setLove()
    {
		isAngry = false;
		isLove = true;

		string talk = Ma.Gts.TheTalks[25, Ma.Gc.Lang].Replace ("%PLAYERNAME%", Ma.HeroScript.pName);

		Ma.bocadillo.setText (talk, 4.0f, transform, 10,20,false);
		Ma.STEAM.UnlockAchievement (43);
	}
	void hideLove()
    {
		isLove = false;
		Ma.bocadillo.hideBocadillo ();
	}
	void setAngry()
    {
		isAngry = true;
		slothAnim.SetBool ("Angry", true);
		Ma.bocadillo.setText (Ma.Gts.TheTalks [4, Ma.Gc.Lang],3.0f, transform, 10,20,false);
		Shake.shakeDist = 1.0f;
		Shake.shakeTime = 1.0f;
		// The infinite shake lasts until removeAngry clears this flag.
		Shake.shakeInfinite = true;
		Shake.shakeNow = true;
	}
	void removeAngry()
    {
		Shake.shakeInfinite = false;
		isAngry = false;
		slothAnim.SetBool ("Angry", false);
		Ma.bocadillo.hideBocadillo ();
	}

	public void ClickSloth()
    {
		if (!Ma.Gc.SlothUsed)
        {
			// Pays 200000 and logs it as movement type 8 for the same amount.
			Ma.HeroScript.modifyMoney (200000,false);
			Ma.Gr.InsertMovement (Ma.HeroScript.pInt,Ma.Gt.tDay,8,200000);
			Ma.HeroScript.IncrementFame (5,false,false);
			removeAngry ();
			Ma.Em.SendEmailSloth ();
			// Setting this last makes the reward one-time and switches Update to the greeting
			// branch.
			Ma.Gc.SlothUsed = true;
		}
	}
}
