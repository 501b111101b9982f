/*
 * Controls a cave door with a staircase behind it. Clicking the cave opens the door only if the
 * hero owns the movie in slot 552; otherwise the hero says a line. Clicking the staircase starts a
 * coroutine that moves the hero one floor up or down in 3-unit steps, calling Ma.El.CameraMove at
 * each step. The door closes again after a climb, at day reset, or when the hero is on floor -1
 * and has walked far enough away. isOpened makes repeated open and close calls do nothing, and
 * isMoving stops stair trips from overlapping.
 */
using System.Collections;
using UnityEngine;

public class LibreriaCueva : MonoBehaviour
{
	public MainClass Ma;

	private Transform escalera;

	private Animator animator;

	private BoxCollider2D theCollider;

	private bool isOpened;

	private bool isMoving;

	/// <summary>
	/// Horizontal distance in world units from the door beyond which Update closes it.
	/// </summary>
	private float CloseDistance = 110f;

	public LibreriaCueva()
	{
	}

	private void Awake()
	{
		this.animator = base.GetComponent<Animator>();
		this.theCollider = base.GetComponent<BoxCollider2D>();
		// The staircase must be the first child. Start hides it, and it is shown only while the
		// door is open.
		this.escalera = base.transform.GetChild(0);
	}

	public void ClickCueva()
	{
		if (!this.Check4Goonies())
		{
			this.Ma.bocadillo.objTalk = this.Ma.HeroTalk;
			this.Ma.bocadillo.setText(this.Ma.Gts.TheTalks[3, this.Ma.Gc.Lang], 3f, this.Ma.Hero.transform, 10f, 15f, true);
		}
		else
		{
			this.Ma.bocadillo.hideBocadillo();
			this.Ma.HeroAnimator.SetInteger("Direction", 6);
			this.Ma.Emo.ShowEmote(this.Ma.Gts.TheTxt[52, this.Ma.Gc.Lang], this.Ma.HeroScript.pInt);
			this.OpenDoor();
		}
	}

	public void ClickEscalera()
	{
		// Floor -1 is where a climb ends. From there the hero goes down (direction 0), and from
		// any other floor the hero goes up (direction 1).
		if (this.Ma.HeroScript.pFloor != -1)
		{
			base.StartCoroutine(this.GoStairs(1));
		}
		else
		{
			base.StartCoroutine(this.GoStairs(0));
		}
	}

	public void CloseDoor()
	{
		if (!this.isOpened)
		{
			return;
		}
		this.animator.SetInteger("Direction", 2);
		// Reverses OpenDoor by restoring the collider and hiding the staircase.
		this.theCollider.enabled = true;
		this.escalera.gameObject.SetActive(false);
		this.isOpened = false;
	}

	private bool Check4Goonies()
	{
		// The null check comes first, so an empty slot counts as not owned.
		if (this.Ma.Gc.Movies[552] != null && this.Ma.Gc.Movies[552].mOwner == this.Ma.HeroScript.pInt)
		{
			return true;
		}
		return false;
	}

	public void DisableCueva()
	{
		this.theCollider.enabled = false;
		this.animator.enabled = false;
	}

	private IEnumerator GoStairs(int direction)
	{
		float single;
		// A click during a trip returns at once and changes nothing.
		if (!this.isMoving)
		{
			this.isMoving = true;
			this.Ma.HeroScript.pBlocked = true;
			this.Ma.HeroAnimator.SetInteger("Direction", 7);
			if (direction != 0)
			{
				// For example, a floorHeight of 90 takes 30 steps of 3 units, each separated by
				// 1.5 fixed timesteps.
				single = this.Ma.Hero.transform.position.y + this.Ma.floorHeight;
				while (this.Ma.Hero.transform.position.y < single)
				{
					this.Ma.El.CameraMove(direction);
					Transform positions = this.Ma.Hero.transform;
					positions.position = new Vector3(positions.position.x, positions.position.y + 3f, positions.position.z);
					yield return new WaitForSeconds(1.5f * Time.fixedDeltaTime);
				}
				this.Ma.HeroScript.pFloor = -1;
				this.Ma.HeroScript.ChangeLayer(string.Empty);
				this.CloseDoor();
			}
			else
			{
				// The hero goes onto Background2 before descending. After a climb the layer is
				// reset only on arrival.
				this.Ma.HeroScript.ChangeLayer("Background2");
				single = this.Ma.Hero.transform.position.y - this.Ma.floorHeight;
				while (this.Ma.Hero.transform.position.y > single)
				{
					this.Ma.El.CameraMove(direction);
					Transform positions1 = this.Ma.Hero.transform;
					positions1.position = new Vector3(positions1.position.x, positions1.position.y - 3f, positions1.position.z);
					yield return new WaitForSeconds(1.5f * Time.fixedDeltaTime);
				}
				this.Ma.HeroScript.pFloor = -2;
			}
			// Steps of 3 can overshoot when floorHeight is not a multiple of 3, so the hero is
			// snapped to the exact target.
			this.Ma.Hero.transform.position = new Vector3(this.Ma.Hero.transform.position.x, single, this.Ma.Hero.transform.position.z);
			this.Ma.HeroMove.ResetY();
			this.Ma.HeroAnimator.SetInteger("Direction", 0);
			this.Ma.HeroScript.pBlocked = false;
			this.isMoving = false;
		}
	}

	public void OpenDoor()
	{
		if (this.isOpened)
		{
			return;
		}
		this.animator.SetInteger("Direction", 1);
		this.theCollider.enabled = false;
		this.escalera.gameObject.SetActive(true);
		this.isOpened = true;
	}

	private void OnMouseDown()
	{
	}

	public void ResetDay()
	{
		// The hero's layer is restored even if the door is already shut.
		this.Ma.HeroScript.ChangeLayer(string.Empty);
		this.CloseDoor();
	}

	private void Start()
	{
		this.escalera.gameObject.SetActive(false);
	}

	private void Update()
	{
		// The door closes only when the hero is on the upper floor (-1) and more than
		// CloseDistance away horizontally.
		if (this.isOpened && this.Ma.HeroScript.pFloor == -1 && Mathf.Abs(this.Ma.Hero.transform.position.x - base.transform.position.x) > this.CloseDistance)
		{
			this.CloseDoor();
		}
	}
}
