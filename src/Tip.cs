/*
 * Shows a text tooltip beside the pointer. ShowTip uppercases the text, fits it to a width of 270,
 * sizes the background once per showing and places the tip through PositionTip. Update hides the
 * tip when no collider lies under the pointer. On tablets it instead waits until no touch is
 * active and then starts a timed hide. HideTip deactivates the object and restores the background
 * scale, and the scaled flag and hideCoroutine are shared between these paths.
 */
using UnityEngine;
using System.Collections;

public class Tip : MonoBehaviour
{
	TextMesh theTxt;
	Transform theBg;
	public MainClass Ma;
	bool scaled;
	public bool isEnabled;
	Vector2 normalizeVector = new Vector2(22f,-4f);
	Vector3 normalizeLeftVector = new Vector3(0f,0f,0f);
	Vector2 auxVector;
	Vector3 txtBoundsSize;
	float oldW;
	float newW;
	double limitWidth;
	Vector3 theScale;
	Vector3 oriScale;
	RaycastHit2D hitm;

	public Texture2D cursorTexture;
	public Texture2D cursorTextureRight;
	TextSize TStip;

	Renderer theTxtRenderer;
	Renderer bgRenderer;

	Coroutine hideCoroutine;

	// inicializacion variables
	void Start ()
	{
		// Every child is first put on FloatLayout, then TipBg and TipTxt are cached and moved to
		// ParrillaFilms, with the text drawn over the background (1001 above 1000).
		foreach(Transform t in this.transform)
		{
			t.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
			if(t.name == "TipBg")
			{
				bgRenderer = t.GetComponent<Renderer>();
				bgRenderer.sortingLayerName = "ParrillaFilms";
				bgRenderer.sortingOrder = 1000;
				theBg = t;
			}else if(t.name == "TipTxt")
			{
				theTxtRenderer = t.GetComponent<Renderer>();
				theTxt = theTxtRenderer.GetComponent<TextMesh>();
				theTxt = t.GetComponent<TextMesh>();
				theTxtRenderer.sortingLayerName = "ParrillaFilms";
				theTxtRenderer.sortingOrder = 1001;
				TStip = new TextSize(theTxt);
			}
		}
		// Start needs a TipBg child, or theBg is null here; the original scale is kept so HideTip
		// can restore it.
		oriScale = theBg.localScale;
		HideTip();
	}

	// Update is called once per frame
	void Update ()
	{
		if(isEnabled)
		{
			if(Ma.Gc.IsTablet && GetTouches() == 0)
			{
				// Only one timed hide runs at a time, because hideCoroutine stays non-null while
				// it is pending.
				if(hideCoroutine == null) { hideCoroutine = StartCoroutine(HideTipCoroutine()); }
			}else
			{
				// A raycast with a zero direction tests only the point under the pointer, in UI
				// camera world space.
				hitm = Physics2D.Raycast(Ma.UICamera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero );
				if(hitm.collider == null)
				{
					HideTip();
				}
			}
		}
	}

	int GetTouches()
	{
		int returnNum = 0;
		foreach (Touch touch in Input.touches)
		{
			// Touches that have ended or been cancelled are not counted.
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				returnNum ++;
			}
		}
		return returnNum;
	}

	public void ShowTip(string text)
	{
		// On a tablet with no active touch, a show request is ignored.
		if(Ma.Gc.IsTablet && GetTouches() == 0)
		{
			return;
		}
		// Stops a pending timed hide, so an earlier countdown cannot close this new tip.
		if(hideCoroutine != null) { StopCoroutine(hideCoroutine); hideCoroutine = null; }
		isEnabled = true;
		this.gameObject.SetActive(true);
		theTxt.text = text.ToUpper();

		TStip.FitToWidth(270f);
		theTxt.text = theTxt.text.Trim();
		
		// The scale is computed only on the first show after HideTip resets scaled, so later calls
		// while visible reuse it; for example, text 200 wide over a background 100 wide gives x =
		// 2 + 6 = 8.
		if(!scaled)
		{
			theScale = new Vector2(theTxtRenderer.bounds.size.x / bgRenderer.bounds.size.x + 6,
				                      theTxtRenderer.bounds.size.y / bgRenderer.bounds.size.y + 0.3f); 
			scaled = true;
		}
		theBg.localScale = theScale;
		// The left shift is the background width plus 30, and y is centred on the text: a height
		// of 30 gives (30 - 14) * 0.5 = 8.
		normalizeLeftVector.x = bgRenderer.bounds.size.x + 30;
		normalizeVector.y = (theTxtRenderer.bounds.size.y - 14) * .5f;

		// Half the screen width is used by PositionTip as the horizontal bound in world units.
		limitWidth = Screen.width * .5;

		PositionTip();
	}

	public void PositionTip()
	{
		auxVector = Ma.UICamera.ScreenToWorldPoint(Input.mousePosition);
		if(!Ma.Gc.IsTablet)
		{
			this.transform.position = auxVector + normalizeVector;
			float limit = auxVector.x + normalizeVector.x + bgRenderer.bounds.size.x;
			// The right edge is the pointer plus 22 plus the background width: with limitWidth
			// 400, pointer 300 and background 150, 472 > 400, so the tip moves left by 180.
			if(limit > limitWidth)
			{
				this.transform.position -= normalizeLeftVector;
			}else if(limit < limitWidth * -1)
			{
				this.transform.position += normalizeLeftVector;
			}
		}else{
			// On a tablet the tip goes below the finger when the finger is near the top and above
			// it otherwise, and is centred through the half-width offset; within 140 of either
			// bound, x is nudged 100 inward.
			if(auxVector.y > Ma.scrH * .5f - 100)
			{
				normalizeVector = new Vector3(bgRenderer.bounds.size.x * -.5f, -25f - theTxtRenderer.bounds.size.y, 0);
			}else{
				normalizeVector = new Vector3(bgRenderer.bounds.size.x * -.5f, 25f + theTxtRenderer.bounds.size.y, 0);
			}

			if(auxVector.x - 140 < limitWidth * -1)
			{
				auxVector += new Vector2(100,0);
			}else if(auxVector.x + 140 > limitWidth)
			{
				auxVector -= new Vector2(100,0);
			}
			this.transform.position = auxVector + normalizeVector;
		}
		// Snaps the position to whole units.
		this.transform.position = new Vector3(Mathf.FloorToInt(this.transform.position.x),
												Mathf.FloorToInt(this.transform.position.y), 
												Mathf.FloorToInt(this.transform.position.z));
	}

	public void HideTip()
	{
		if(isEnabled)
		{
			this.gameObject.SetActive(false);
			// Resetting scaled makes the next ShowTip recompute the background scale.
			scaled = false;
			theBg.localScale = oriScale;
			isEnabled = false;
		}
	}

	IEnumerator HideTipCoroutine()
	{
		float seconds = 3f;
		if(Ma.IsModalScreen)
		{
			seconds = 6f;
		}

		yield return new WaitForSeconds(seconds);
		// Cleared before hiding, so a later Update can start a new countdown.
		hideCoroutine = null;
		if(isEnabled)
		{
			HideTip();
		}
	}
}
