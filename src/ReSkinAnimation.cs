using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script controller for animations that need to be changed
/// in terms of era, only for characters
/// </summary>
public class ReSkinAnimation : MonoBehaviour {
	
	public string spriteSheetName;
	private Dictionary<string, Sprite> subSpritesNames = new Dictionary<string, Sprite> ();
	private Sprite[] subSprites;
	private SpriteRenderer theRenderer;
	private bool modified;
	
	void Awake() {
		if (spriteSheetName != string.Empty) {
			modified = true;
			theRenderer = GetComponent<SpriteRenderer>();
			subSprites = Resources.LoadAll<Sprite> ("characters/" + spriteSheetName);
			for (int j = 0; j < subSprites.Length; j++) {
				// Keyed by sub-sprite name. If two sprites share a name, the later one wins.
				subSpritesNames [subSprites [j].name] = subSprites [j];
			}
		}
	}
	
	void LateUpdate() {
		if (!modified) return;
		// LateUpdate runs after animation has set this frame's sprite. That sprite is swapped for
		// the one with the same name from this sheet. A name the sheet lacks throws
		// KeyNotFoundException.
		theRenderer.sprite = subSpritesNames [theRenderer.sprite.name];
	}
	
	
}
