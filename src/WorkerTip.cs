/*
 * Shows a worker tooltip that follows the mouse. Awake caches the named children and puts every
 * renderer on one sorting layer. ShowTip activates the tip and draws it once; HideTip hides it and
 * lets the next ShowTip redraw; Update moves it only when the mouse has moved. Draw has two
 * layouts: worker type 0 gets twelve skill bars in two columns, other types a star sprite and a
 * description with the background stretched to fit.
 */
using UnityEngine;

public class WorkerTip : MonoBehaviour
{
	public bool visible;
	public MainClass Ma;
	public Transform theBg;
	
	TextMesh theNameTxt;
	
	TextMesh theLevelIzqTxt;
	TextMesh theLevelDerTxt;

	SpriteRenderer theStars;
	
	SpriteRenderer SprC1;
	SpriteRenderer SprC2;
	SpriteRenderer SprC3;
	SpriteRenderer SprC4;
	SpriteRenderer SprC5;
	SpriteRenderer SprC6;
	SpriteRenderer SprC7;
	SpriteRenderer SprC8;
	SpriteRenderer SprC9;
	SpriteRenderer SprC10;
	SpriteRenderer SprC11;
	SpriteRenderer SprC12;

	float dist;
	
	Vector3 offsetTip;
	Vector3 offsetTipPlain;
	
	TextSize Ts;
	
	float bgHeight;
	Vector3 bgScale;
	bool drew;
	bool isPlain;
	
	Vector3 screenPoint;
	Vector3 mousePoint;
	
	void Awake()
	{
		offsetTip = new Vector3(120, 80, 0);
		offsetTipPlain = new Vector3(120, 20, 0);
		
		foreach (Transform child in transform)
		{
			// Each child needs a Renderer; the backgrounds are set one order lower so the text and
			// bars draw over them.
			child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
			child.GetComponent<Renderer>().sortingOrder = 150;

			if (child.name == "TipBg")
			{
				child.GetComponent<Renderer>().sortingOrder = 149;
				theBg = child;
				bgScale = theBg.localScale;
				// bgHeight is the background's height at its starting scale, the base for
				// stretching it in Draw.
				bgHeight = theBg.GetComponent<Renderer>().bounds.size.y;
			}
			else if (child.name == "TipTitleBg")
			{
				child.GetComponent<Renderer>().sortingOrder = 149;
			}
			else if (child.name == "TipTitle")
			{
				theNameTxt = child.GetComponent<TextMesh>();
			}
			else if (child.name == "TipLevelIzq")
			{
				theLevelIzqTxt = child.GetComponent<TextMesh>();
			}
			else if (child.name == "TipLevelDer")
			{
				theLevelDerTxt = child.GetComponent<TextMesh>();
			}
			else if (child.name == "TipStars")
			{
				theStars = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat1")
			{
				SprC1 = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat2")
			{
				SprC2 = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat3")
			{
				SprC3 = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat4")
			{
				SprC4 = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat5")
			{
				SprC5 = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat6")
			{
				SprC6 = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat7")
			{
				SprC7 = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat8")
			{
				SprC8 = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat9")
			{
				SprC9 = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat10")
			{
				SprC10 = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat11")
			{
				SprC11 = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "TipCat12")
			{
				SprC12 = child.GetComponent<SpriteRenderer>();
			}
		}
	}
	
	void Start()
	{
		HideTip();
		// TextSize is built in Start because the text it wraps is found in Awake.
		Ts = new TextSize(theLevelIzqTxt);
	}
	
	void Update()
	{
		// ShowTip sets mousePoint to zero so the first frame after showing repositions the tip.
		if (Input.mousePosition != mousePoint)
		{
			PosTip();
			mousePoint = Input.mousePosition;
		}
	}
	
	void PosTip()
	{
		// The cursor is shifted 120 left and 15 up in screen pixels, and the z saved in ShowTip
		// gives ScreenToWorldPoint its depth; the layout's offset is added afterwards in world
		// units.
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x - 120, Input.mousePosition.y + 15, screenPoint.z);
		Vector3 curPosition = Ma.UICamera.ScreenToWorldPoint(curScreenPoint);
		
		if (isPlain)
		{
			transform.position = curPosition + offsetTipPlain;
		}
		else
		{
			transform.position = curPosition + offsetTip;
		}

		if (Ma.Gc.IsTablet)
		{
			// On tablets the tip moves to the side away from the screen edge: with scrW 1024 a
			// cursor at x 600 is in the right half, so the tip shifts left by TabletTipOffset +
			// 100 and down 90.
			if (Input.mousePosition.x > Ma.scrW * 0.5f)
			{
				transform.position += new Vector3(-Ma.Gc.TabletTipOffset - 100, -90, 0);
			}
			else
			{
				transform.position += new Vector3(Ma.Gc.TabletTipOffset - 20, -90, 0);
			}

			if (isPlain)
			{
				transform.position += new Vector3(0, 30, 0);
			}
		}

		Vector3 roundedPosition = transform.position;
		roundedPosition.Set(Mathf.Floor(transform.position.x), Mathf.Floor(transform.position.y), Mathf.Floor(transform.position.z));
	}
	
	void Draw(int workerId)
	{
		Worker auxWorker = Ma.Gc.Workers[workerId];
		
		if (auxWorker.wType == 0)
		{
			isPlain = false;
			// The plain layout stretches the background, so this layout restores the scale saved
			// in Awake.
			theBg.transform.localScale = bgScale;
			theNameTxt.text = Ma.Gts.TheTxt[74, Ma.Gc.Lang];
			
			theLevelIzqTxt.text = string.Empty;
			// Bars SprC1 to SprC12 take skCat entries in the order 10, 7, 0, 3, 1, 4 on the left
			// and 8, 2, 6, 9, 5, 11 on the right, one text line each.
			theLevelIzqTxt.text += auxWorker.skCat[10] + "\n";
			CalcSize(auxWorker.skCat[10], 10, SprC1);
			theLevelIzqTxt.text += auxWorker.skCat[7] + "\n";
			CalcSize(auxWorker.skCat[7], 10, SprC2);
			theLevelIzqTxt.text += auxWorker.skCat[0] + "\n";
			CalcSize(auxWorker.skCat[0], 10, SprC3);
			theLevelIzqTxt.text += auxWorker.skCat[3] + "\n";
			CalcSize(auxWorker.skCat[3], 10, SprC4);
			theLevelIzqTxt.text += auxWorker.skCat[1] + "\n";
			CalcSize(auxWorker.skCat[1], 10, SprC5);
			theLevelIzqTxt.text += auxWorker.skCat[4] + "\n";
			CalcSize(auxWorker.skCat[4], 10, SprC6);

			theLevelDerTxt.text = string.Empty;
			theLevelDerTxt.text += auxWorker.skCat[8] + "\n";
			CalcSize(auxWorker.skCat[8], 10, SprC7);
			theLevelDerTxt.text += auxWorker.skCat[2] + "\n";
			CalcSize(auxWorker.skCat[2], 10, SprC8);
			theLevelDerTxt.text += auxWorker.skCat[6] + "\n";
			CalcSize(auxWorker.skCat[6], 10, SprC9);
			theLevelDerTxt.text += auxWorker.skCat[9] + "\n";
			CalcSize(auxWorker.skCat[9], 10, SprC10);
			theLevelDerTxt.text += auxWorker.skCat[5] + "\n";
			CalcSize(auxWorker.skCat[5], 10, SprC11);
			theLevelDerTxt.text += auxWorker.skCat[11] + "\n";
			CalcSize(auxWorker.skCat[11], 10, SprC12);
		}
		else
		{
			isPlain = true;
			theNameTxt.text = Ma.Gts.TheTxt[75, Ma.Gc.Lang];
			theStars.sprite = Ma.resourcesClass.GetScreenByName("stars" + auxWorker.wLevel);
			// DesWorker is indexed by wLevel - 1, so levels start at 1.
			theLevelIzqTxt.text = Ma.Gts.DesWorker[auxWorker.wType, auxWorker.wLevel - 1, Ma.Gc.Lang].ToUpper();
			// The text is fitted to 190 wide and the background scaled to its height plus 16: with
			// bgHeight 100 and text 60 tall, the y scale is 76/100 = 0.76.
			Ts.FitToWidth(190);
			theBg.transform.localScale = new Vector2(1, (16 + theLevelIzqTxt.transform.GetComponent<Renderer>().bounds.size.y) / bgHeight);
		}
	}
	
	void CalcSize(float number, float max, SpriteRenderer spr)
	{
		// The bar is scaled to number/max along x with no clamping: 7 out of 10 gives 0.7, 12
		// gives 1.2.
		spr.transform.localScale = new Vector2(number / max, 1);
	}
	
	public void ShowTip(int workerId)
	{
		screenPoint = Ma.UICamera.WorldToScreenPoint(transform.position);
		mousePoint = Vector3.zero;
		visible = true;
		gameObject.SetActive(true);
		// Drawing happens once per show; a second ShowTip with another id keeps the first drawing
		// until HideTip.
		if (!drew)
		{
			Draw(workerId);
			drew = true;
		}
	}
	
	public void HideTip()
	{
		// Clearing drew makes the next ShowTip draw again.
		drew = false;
		visible = false;
		gameObject.SetActive(false);
	}
}
