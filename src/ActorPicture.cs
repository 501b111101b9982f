/*
 * Draws an actor's layered portrait onto child sprite renderers. Awake caches the renderers by
 * child name. Draw looks up each sprite key from the Actor record through resourcesClass and tints
 * hair and beard with DoColor. An add-on image, when registered, is shown together with its clip.
 */
using UnityEngine;

public class ActorPicture : MonoBehaviour
{
	public MainClass Ma;

	SpriteRenderer bodySpr;
	SpriteRenderer faceSpr;
	SpriteRenderer mouthSpr;
	SpriteRenderer eyesSpr;
	SpriteRenderer faceDecSpr;
	SpriteRenderer accesorySpr;
	SpriteRenderer uniformSpr;
	SpriteRenderer hairSpr;
	SpriteRenderer beardSpr;
	SpriteRenderer imageSpr;
	SpriteRenderer clipSpr;

	Actor auxActor;

	/// <summary>
	/// Children are matched by exact name. Draw sets these renderers without null checks, so each
	/// named child used there must exist.
	/// </summary>
	void Awake()
	{
		foreach (Transform child in transform)
		{
			if (child.name == "body") bodySpr = child.GetComponent<SpriteRenderer>();
			else if (child.name == "face") faceSpr = child.GetComponent<SpriteRenderer>();
			else if (child.name == "mouth") mouthSpr = child.GetComponent<SpriteRenderer>();
			else if (child.name == "eyes") eyesSpr = child.GetComponent<SpriteRenderer>();
			else if (child.name == "accesory") accesorySpr = child.GetComponent<SpriteRenderer>();
			else if (child.name == "uniform") uniformSpr = child.GetComponent<SpriteRenderer>();
			else if (child.name == "hair") hairSpr = child.GetComponent<SpriteRenderer>();
			else if (child.name == "beard") beardSpr = child.GetComponent<SpriteRenderer>();
			else if (child.name == "image") imageSpr = child.GetComponent<SpriteRenderer>();
			else if (child.name == "clip") clipSpr = child.GetComponent<SpriteRenderer>();
		}
	}
	
	public void Draw(int actor)
	{
		string auxStr;
		Actor auxAct = Ma.Gc.Actors[actor];

		bodySpr.sprite = Ma.resourcesClass.GetActorLegoByName(auxAct.wSBody);
		faceSpr.sprite = Ma.resourcesClass.GetActorLegoByName(auxAct.wSFace);
		mouthSpr.sprite = Ma.resourcesClass.GetActorLegoByName(auxAct.wSMouth);
		eyesSpr.sprite = Ma.resourcesClass.GetActorLegoByName(auxAct.wSEyes);

		auxStr = auxAct.wSAccesory;
		// An empty key clears the layer instead of looking up a sprite, so the previous actor's
		// accessory does not stay visible.
		if (auxStr!=string.Empty) accesorySpr.sprite = Ma.resourcesClass.GetActorLegoByName(auxStr);
		else accesorySpr.sprite = null;

		uniformSpr.sprite = Ma.resourcesClass.GetActorLegoByName(auxAct.wSUniform);

		auxStr = auxAct.wSHair;
		if (auxStr!=string.Empty) hairSpr.sprite = Ma.resourcesClass.GetActorLegoByName(auxStr);
		else hairSpr.sprite = null;

		auxStr = auxAct.wSAccesory;
		if (auxStr!=string.Empty) accesorySpr.sprite = Ma.resourcesClass.GetActorLegoByName(auxStr);
		else accesorySpr.sprite = null;

		// The tint is set even when the hair sprite was cleared. Code 0 falls through to black in
		// DoColor.
		hairSpr.color = DoColor(auxAct.wIHairColor);

		auxStr = auxAct.wSBeard;
		if (auxStr!=string.Empty)
		{
			beardSpr.sprite = Ma.resourcesClass.GetActorLegoByName(auxStr);
			beardSpr.color = DoColor(auxAct.wIBeardColor);
		}
		else beardSpr.sprite = null;

		// The add-on image request runs before the ModSpritesActors lookup. If aImageActor is not
		// a key there, the image is cleared and the clip hidden.
		Ma.Mods.GetAddonsImage(auxAct.aImageActor,2);

		if (Ma.Gc.ModSpritesActors.ContainsKey(auxAct.aImageActor))
		{
			imageSpr.sprite = Ma.Gc.ModSpritesActors[auxAct.aImageActor];
			clipSpr.gameObject.SetActive(true);
		}
		else
		{
			imageSpr.sprite = null;
			clipSpr.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Maps colour codes 1 to 9 onto Gc colours, and several codes share a colour (6 and 9 give
	/// yellow, for example). Any other code, including 0, gives Cblack.
	/// </summary>
	Color32 DoColor(int col)
	{
		if (col==1) return Ma.Gc.Cyellow;
		else if (col==2) return Ma.Gc.Cred;
		else if (col==3) return Ma.Gc.Cbrown;
		else if (col==4) return Ma.Gc.Cblack;
		else if (col==5) return Ma.Gc.Cpurple;
		else if (col==6) return Ma.Gc.Cyellow;
		else if (col==7) return Ma.Gc.Cred;
		else if (col==8) return Ma.Gc.Cbrown;
		else if (col==9) return Ma.Gc.Cyellow;
		return Ma.Gc.Cblack;
	}
}
