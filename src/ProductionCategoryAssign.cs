/*
 * Makes a plus or minus button auto-repeat. Pressing tints it and calls PointsOperation at once,
 * then every 0.14 seconds until release. It expects a ProductionCategoryButton parent and a
 * ScreenProduction grandparent.
 */
using UnityEngine;
using System.Collections;

public class ProductionCategoryAssign : MonoBehaviour {

	public bool isMore;
	private ScreenProduction SP;
	private SpriteRenderer Spr;
	private Color32 COn,COff;
	
	private int theCategory;

    void Awake () {
	
		SP = transform.parent.parent.GetComponent<ScreenProduction>();
		Spr = GetComponent<SpriteRenderer>();
		COff = Spr.color;
		theCategory = transform.parent.GetComponent<ProductionCategoryButton>().theCategory;
    }
	
	void Start () {
		COn = new Color32(81,174,201,255);
	}
	
	void OnMouseDown () {
		Spr.color = COn;
		StartCoroutine("sumPoints");
	}
	
	void OnMouseUp () {
		Spr.color = COff;
		StopCoroutine("sumPoints");
	}
	
	IEnumerator sumPoints () {
		SP.PointsOperation(isMore,theCategory);
		yield return new WaitForSeconds (0.14f);
		// Restarting by name lets StopCoroutine("sumPoints") in OnMouseUp end the chain.
		StartCoroutine("sumPoints");
	}
	
}
