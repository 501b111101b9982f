/*
 * When Ma.Gc.Lang is 2, each field whose value differs from the default -0.01 replaces one scale
 * or position component, and the other components are kept.
 */
using UnityEngine;

public class TranslatorResizeDe : MonoBehaviour {
	public MainClass Ma;
	public float sizeW = -0.01f;
	public float sizeH = -0.01f;
	public float posX = -0.01f;
	public float posY = -0.01f;
	// Use this for initialization
	void Start () {
		if(Ma.Gc.Lang == 2)
		{
			if(sizeW != -0.01f)
			{
				// Assigning a Vector2 sets z to 0; the width and height steps each read the
				// current other axis, so both overrides hold.
				this.transform.localScale = new Vector2(sizeW, transform.localScale.y);
			}
			if(sizeH != -0.01f)
			{
				this.transform.localScale = new Vector2(transform.localScale.x, sizeH);
			}
			if(posX != -0.01f)
			{
				this.transform.localPosition = new Vector2(posX, transform.localPosition.y);
			}
			if(posY != -0.01f)
			{
				this.transform.localPosition = new Vector2(transform.localPosition.x, posY);
			}

		}
	}

}
