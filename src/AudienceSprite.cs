/*
 * Places one audience member's sprite at one of three seats, sets its draw order and drives its
 * Animator triggers for talking, silence and idle motions. Awake applies per-audience offsets
 * once, and Show reads the shifted seat positions it leaves behind. Update counts time against
 * complexMod to fire the idle trigger. Talk passes text to the shared audience speech bubble,
 * whose audienceNow value Update reads so the member currently speaking is not interrupted.
 */
using UnityEngine;

public class AudienceSprite : MonoBehaviour {

	public int audience;
	public MainClass Ma;
	public bool complex;

	private Animator anim;
	private SpriteRenderer spr;
	public float bocAdjustX;
	public float bocAdjustY;


	/// <summary>
	/// Added once in Awake to all three seat positions, moving audiences 5 and 6 ten units to the
	/// right.
	/// </summary>
	private int sitAdjustX;

	private int complexMod = -1;
	private float tTimeInt;
	float pos1 = -30.5f;
	float pos2 = 39.5f;
	float pos3 = 110.5f;

	void Awake() {
		anim = GetComponent<Animator>();
		spr = GetComponent<SpriteRenderer>();
		if (audience == 2) {
			bocAdjustX = 10;
			bocAdjustY = -16;
		}
		if (audience == 5) {
			bocAdjustX = 10;
			sitAdjustX = 10;
		}
		if (audience == 6) {
			sitAdjustX = 10;
		}
		if (audience == 7) {
			bocAdjustX = 10;
			bocAdjustY = 6;
		}

		pos1 += sitAdjustX;
		pos2 += sitAdjustX;
		pos3 += sitAdjustX;
	}

	void Update() {
		
		tTimeInt += Time.deltaTime;
		
		
		// Only a complex member idles periodically; the interval is 3 to 5 seconds.
		if (complex && tTimeInt > complexMod) {
			// Skipped while this member is the one speaking in the audience bubble, but the timer
			// below still resets.
			if (Ma.bocadilloAudience.audienceNow != audience) {
				if (anim != null)
					anim.SetTrigger("triggerComplex");
			}
			
			complexMod = GiveComplexMod();
			tTimeInt = 0f;
		}
	}

	public void Show(int position) {
		gameObject.SetActive(true);
		
		float pos = 0f;

		// Seats 1, 2 and any other value map to the three x positions with draw orders -8, -7 and
		// -6, so later seats draw above earlier ones.
		if (position == 1) {
			pos = pos1;
			spr.sortingOrder = -8;
			spr.sortingLayerName = "Layout";
		}
		else if (position == 2) {
			pos = pos2;
			spr.sortingOrder = -7;
			spr.sortingLayerName = "Layout";
		}
		else {
			pos = pos3;
			spr.sortingOrder = -6;
			spr.sortingLayerName = "Layout";
		}
		
		// Example: audience 5 in seat 2 sits at 39.5 + 10 = 49.5, or at 19.5 on the 1024 layout.
		if (Ma.La.IsLayout1024)
			pos -= 30f;
			
		this.transform.localPosition = new Vector3(pos, transform.localPosition.y, transform.localPosition.z);

		if (audience == 5) {
			spr.sortingOrder = -3;
		}
		else if (audience == 6) {
			spr.sortingOrder = -2;
		}
		else if (audience == 4) {
			spr.sortingOrder = -4;
		}

		else if (audience == 0) {
			spr.sortingOrder = -5;
		}


		if (complex) {
			complexMod = GiveComplexMod();
		} else {
			complexMod = -1;	
		}
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so this gives 3, 4 or 5 seconds.
	/// </summary>
	private int GiveComplexMod() {
		return Random.Range(3,6);
		
	}

	public void Hide() {
		complexMod = -1;
		this.gameObject.SetActive(false);
	}

	public void Talk(string text) {
		
		if (anim != null)
			anim.SetTrigger("triggerTalk");
			
		Ma.bocadilloAudience.setText(text,this.transform);
	}

	public void StopTalk() {
		if (anim != null)
			anim.SetTrigger("triggerNormal");
			
	}

}
