/*
 * Shows a floating skill tooltip for an actor that follows the mouse. ShowTip activates it and
 * draws the actor once, until HideTip resets the drew flag. Update calls PosTip to reposition it
 * only when the mouse has moved. Draw fills two text columns of six skCat values each, with bars
 * scaled by CalcSize. While the S_Actors screen is active, Draw also writes overlay columns that
 * repeat only the selected genre's value.
 */
using UnityEngine;

public class ActorTip : MonoBehaviour
{
	public MainClass Ma;

	TextMesh theNameTxt;
	TextMesh theLevelIzqTxt;
	TextMesh theLevelDerTxt;
	TextMesh theLevelIzqOverTxt;
	TextMesh theLevelDerOverTxt;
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
	SpriteRenderer theStars;

	public bool visible;
	
	public Transform theBg;
	
	Vector3 screenPoint;
	Vector3 mousePoint;
	Vector3 offsetTip;
	Vector3 offsetTipPlain;
	
	bool drew;
	
	bool isPlain;

	void Awake()
	{
		// World-unit offsets added to the converted cursor position. The plain layout sits 60
		// units lower.
		offsetTip = new Vector3(120,80,0);
		offsetTipPlain = new Vector3(120,20,0);

		foreach (Transform child in transform)
		{
			// Every child must have a Renderer. All children go on one sorting layer at order 150;
			// backgrounds drop to 149 and overlay texts rise to 151. This draws highlights over
			// the base numbers and both over the backgrounds.
			child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
			child.GetComponent<Renderer>().sortingOrder = 150;

			if (child.name == "TipBg")
			{
				child.GetComponent<Renderer>().sortingOrder = 149;
				theBg = child;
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
			else if (child.name == "TipLevelIzqOver")
			{
				child.GetComponent<Renderer>().sortingOrder = 151;
				theLevelIzqOverTxt = child.GetComponent<TextMesh>();
			}
			else if (child.name == "TipLevelDerOver")
			{
				child.GetComponent<Renderer>().sortingOrder = 151;
				theLevelDerOverTxt = child.GetComponent<TextMesh>();
			}
			else if (child.name == "TipStars")
			{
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
	}

	void Update()
	{
		// PosTip runs only when the mouse moves, because the position is compared with the last
		// one handled. ShowTip zeroes mousePoint to force one placement.
		if (Input.mousePosition != mousePoint)
		{
			PosTip();
			mousePoint = Input.mousePosition;
		}
	}
	
	void PosTip()
	{
		// The cursor is shifted 120 left and 15 up in screen space, using the depth saved in
		// ShowTip, before conversion through the UI camera.
		Vector3 cursorScreenPoint = new Vector3(Input.mousePosition.x-120, Input.mousePosition.y + 15, screenPoint.z);
		Vector3 cursorPosition = Ma.UICamera.ScreenToWorldPoint(cursorScreenPoint);
		
		if (isPlain) transform.position = cursorPosition + offsetTipPlain;
		else transform.position = cursorPosition + offsetTip;
		
		if (Ma.Gc.IsTablet)
		{
			// On tablets the tip moves left when the cursor is past mid-width and right otherwise,
			// and 100 units down in both cases.
			if (Input.mousePosition.x>Ma.scrW*0.5f) transform.position += new Vector3(-Ma.Gc.TabletTipOffset-100,-100,0);
			else transform.position += new Vector3(Ma.Gc.TabletTipOffset-20,-100,0);
		}

		Vector3 v=transform.position;
		v.Set(Mathf.Floor(transform.position.x),Mathf.Floor(transform.position.y),Mathf.Floor(transform.position.z));
		transform.position = v;
	}

	/// <summary>
	/// Builds six lines in the same index order as Draw's columns, but only the line for genre
	/// holds a number. For direction 0 and genre 3 this gives three empty lines, then the value of
	/// skCat[3], then two empty lines. The figure therefore lines up with skCat[3] in the base
	/// column.
	/// </summary>
	string DoText(Actor actor, int direction, int genre)
	{
		string theNum = string.Empty;
		if (direction==0)
		{
			if (genre==10) theNum += actor.skCat[10];
			theNum += "\n";
			if (genre==7) theNum += actor.skCat[7];
			theNum += "\n";
			if (genre==0) theNum += actor.skCat[0];
			theNum += "\n";
			if (genre==3) theNum += actor.skCat[3];
			theNum += "\n";
			if (genre==1) theNum += actor.skCat[1];
			theNum += "\n";
			if (genre==4) theNum += actor.skCat[4];
			theNum += "\n";
		}
		else
		{
			if (genre==8) theNum += actor.skCat[8];
			theNum += "\n";
			if (genre==2) theNum += actor.skCat[2];
			theNum += "\n";
			if (genre==6) theNum += actor.skCat[6];
			theNum += "\n";
			if (genre==9) theNum += actor.skCat[9];
			theNum += "\n";
			if (genre==5) theNum += actor.skCat[5];
			theNum += "\n";
			if (genre==11) theNum += actor.skCat[11];
			theNum += "\n";
		}
		return theNum;
	}

	void Draw(int actorId)
	{
		Actor actor;
		int idGenre = -1;

		actor = Ma.Gc.Actors[actorId];
		isPlain = false;
		theNameTxt.text = Ma.Gts.TheTxt[74,Ma.Gc.Lang];

		// Overlay columns are filled only while the S_Actors screen is active, using its selected
		// genre. Otherwise they are cleared.
		if (Ma.S_Actors.gameObject.activeSelf) 
		{
			idGenre = Ma.S_Actors.theScript.sGenre;
			theLevelIzqOverTxt.text = DoText(actor, 0, idGenre);
			theLevelDerOverTxt.text = DoText(actor, 1, idGenre);
		}
		else
		{
			theLevelIzqOverTxt.text = string.Empty;
			theLevelDerOverTxt.text = string.Empty;
		}

		theLevelIzqTxt.text = string.Empty;
		// The left column order is 10, 7, 0, 3, 1, 4 and the right is 8, 2, 6, 9, 5, 11. SprC1 to
		// SprC12 follow the same order, one bar per line.
		theLevelIzqTxt.text += actor.skCat[10] + "\n";
		CalcSize(actor.skCat[10],10,SprC1);
		theLevelIzqTxt.text += actor.skCat[7] + "\n";
		CalcSize(actor.skCat[7],10,SprC2);
		theLevelIzqTxt.text += actor.skCat[0] + "\n";
		CalcSize(actor.skCat[0],10,SprC3);
		theLevelIzqTxt.text += actor.skCat[3] + "\n";
		CalcSize(actor.skCat[3],10,SprC4);
		theLevelIzqTxt.text += actor.skCat[1] + "\n";
		CalcSize(actor.skCat[1],10,SprC5);
		theLevelIzqTxt.text += actor.skCat[4] + "\n";
		CalcSize(actor.skCat[4],10,SprC6);

		theLevelDerTxt.text = string.Empty;
		theLevelDerTxt.text += actor.skCat[8] + "\n";
		CalcSize(actor.skCat[8],10,SprC7);
		theLevelDerTxt.text += actor.skCat[2] + "\n";
		CalcSize(actor.skCat[2],10,SprC8);
		theLevelDerTxt.text += actor.skCat[6] + "\n";
		CalcSize(actor.skCat[6],10,SprC9);
		theLevelDerTxt.text += actor.skCat[9] + "\n";
		CalcSize(actor.skCat[9],10,SprC10);
		theLevelDerTxt.text += actor.skCat[5] + "\n";
		CalcSize(actor.skCat[5],10,SprC11);
		theLevelDerTxt.text += actor.skCat[11] + "\n";
		CalcSize(actor.skCat[11],10,SprC12);
	}
	
	/// <summary>
	/// Sets the bar width as a share of max. With max 10, a value of 7.5 gives an x scale of 0.75,
	/// and values above 10 stretch past full width.
	/// </summary>
	void CalcSize(float number, float max, SpriteRenderer spr)
	{
		spr.transform.localScale = new Vector2(number/max,1);
	}

	public void ShowTip(int workerId)
	{
		gameObject.SetActive(true);
		
		screenPoint = Ma.UICamera.WorldToScreenPoint(transform.position);
		mousePoint = Vector3.zero;

		// Draws only on the first ShowTip after HideTip, so repeated calls while visible keep the
		// first actor's data.
		if (!drew)
		{
			Draw(workerId);
			drew = true;
		}
	}
	
	public void HideTip()
	{
		drew = false;
		gameObject.SetActive(false);
	}
}
