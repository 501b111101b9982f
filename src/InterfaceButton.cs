/*
 * Shows one counter on the interface, chosen by index: the hero's scripts (0), movies (1) or ads
 * (2) against their maximum, or a fixed translated label (3). Awake puts the children on the
 * "FloatLayout" sorting layer, with Blink below the body and Text above it, and keeps references
 * to both. CheckItems needs Ma and Ma.HeroScript set before it writes anything. When a count
 * changes and blink is true, Blink flashes the sprite and floats the signed difference above the
 * button. Clicking the index 3 button opens the menu.
 */
using UnityEngine;

/// <summary>
/// Interface button.
/// </summary>
public class InterfaceButton : MonoBehaviour {
	
	public MainClass Ma;
	public int index;
	
	/// <summary>
	/// The blink.
	/// </summary>
	SpriteRenderer SprBlink;
	/// <summary>
	/// Found in Awake from a child named "Text". CheckItems writes to it without a null check, so
	/// that child must exist.
	/// </summary>
	TextMesh tText;
	/// <summary>
	/// The last count shown, kept so CheckItems can pass the change to Blink.
	/// </summary>
	int quantity;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		foreach (Transform child in transform) {
			child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
			child.GetComponent<Renderer>().sortingOrder = 10;
			if (child.name == "Text") {
				child.GetComponent<Renderer>().sortingOrder = 11;
				tText = child.GetComponent<TextMesh>();
			} else if (child.name == "Blink") {
				child.GetComponent<Renderer>().sortingOrder = 9;
				SprBlink = child.GetComponent<SpriteRenderer>();
				SprBlink.gameObject.SetActive(false);
			}
		}
		
	}
	
	/// <summary>
	/// Resets the items.
	/// </summary>
	public void ResetItems () {
		if (Ma.DebugMode == true) Debug.Log ("Interface Button (" + index + ") ResetItems Begin");
		// Zeroing first and calling with blink false makes the next count be written fresh, with
		// no floating difference.
		quantity = 0;
		CheckItems (false);
	}
	
	/// <summary>
	/// Checks the items.
	/// </summary>
	public void CheckItems (bool blink) {
		if (Ma.HeroScript == null) return;
		
		int tempQuantity = 0;
		
		if (index == 0) {
			if (Ma.HeroScript != null) {
				if (Ma.HeroScript.pScripts.Count != quantity) {
					tempQuantity = Ma.HeroScript.pScripts.Count;
					// If quantity is 2 and the list now holds 5, this calls Blink(3) and shows
					// "+3". If the list holds 1, it calls Blink(-1) and shows "-1".
					if (blink == true) Blink (tempQuantity - quantity);
					quantity = tempQuantity;
				}
			} else {
				quantity = 0;
			}
			tText.text = quantity + "/" + Ma.Gc.MaxPlayerScripts;
		} else if (index == 1) {
			if (Ma.HeroScript.pMovies.Count != quantity) {
				tempQuantity = Ma.HeroScript.pMovies.Count;
				if (blink == true) Blink (tempQuantity - quantity);
				quantity = tempQuantity;
			}
			// The movie maximum is the base limit plus the hero's own adjustment.
			tText.text = quantity + "/" + (Ma.Gc.MaxPlayerMovies + Ma.HeroScript.GetAdjustMaxMovies ());
		} else if (index == 2) {
			if (Ma.HeroScript.pAds.Count != quantity) {
				tempQuantity = Ma.HeroScript.pAds.Count;
				if (blink == true) Blink (tempQuantity - quantity);
				quantity = tempQuantity;
			}
			tText.text = quantity + "/" + Ma.Gc.MaxPlayerAds;
		} else if (index == 3) {
			// Index 3 shows translated text for the current language instead of a count, so its
			// blink flag has no effect.
			tText.text = Ma.Gts.TheTxt[422, Ma.Gc.Lang];
		}
		if (Ma.DebugMode == true) Debug.Log ("Interface Button (" + index + ") ResetItems Ends");
	}
	
	/// <summary>
	/// Blink the specified quantity.
	/// </summary>
	/// <param name="quantity">Quantity.</param>
	void Blink (int quantity) {
		// A change of zero shows nothing at all.
		if (quantity != 0) {
			SprBlink.gameObject.SetActive(true);
			StartCoroutine (Ma.FadeOutSprite(SprBlink, 1f, 1f, 1f, 0.2f, 0f));
			if (quantity > 0) Ma.La.txtFloating.text = "+" + quantity;
			else Ma.La.txtFloating.text = "" + quantity;
			StartCoroutine (Ma.MoveUpFadeOutTxt(transform.position, 30f));
		}
	}
	
	void OnMouseEnter () {
	}
	void OnMouseExit () {
	}
	void OnMouseDown () {
		if (index == 3) Ma.ShowMenuAbsolute();
	}
	
}
