/*
 * Category button with a text label and an icon: a click passes its category to the menu's
 * SetTheme. Select and Deselect are called from outside, and hover colour changes are skipped
 * while selected.
 */
using UnityEngine;

public class MenuChannelButton : MonoBehaviour {

	public MainClass Ma;

	private TextMesh label;
	private SpriteRenderer Spr;
	private Color cOver;
	private Color cOut = new Color(1f,1f,1f,1f);	
	private Color32 cSelected = new Color32(96,186,216,255);
	private BoxCollider2D BC;
	private Renderer theRenderer;
	public int category;
	public bool selected;



	void Awake(){
		// Every child needs a Renderer, since its sorting layer is set without a check.
		foreach(Transform child in transform){
			child.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";
			child.GetComponent<Renderer>().sortingOrder = 51;
			if(child.name == "Text"){
				label = child.GetComponent<TextMesh>();
				theRenderer = child.GetComponent<Renderer>();
			}else if(child.name == "Icon"){
				Spr = child.GetComponent<SpriteRenderer>();
			}
		}
		BC = GetComponent<BoxCollider2D>();
	}

	void Start(){
		// The colour authored on the Text child becomes the hover colour, and the label rests at
		// white.
		cOver = label.color;
		label.color = cOut;
		SetText();
	}



	public void SetText(){
		// A negative category shows text entry 451 and a star icon. Otherwise it shows the genre
		// text and a sprite such as icoCat3.
		if(category>-1){
			label.text = Ma.Gts.GetGenreTxt(category);
			Spr.sprite = Ma.resourcesClass.GetScreenByName("icoCat"+category);
		}else{
			label.text = Ma.Gts.TheTxt[451,Ma.Gc.Lang];
			Spr.sprite = Ma.resourcesClass.GetScreenByName("icoStarWhite");
		}

		// A 200x30 label gives a 240x30 box offset to (120, 6), so the box extends right from the
		// pivot.
		BC.size = new Vector2(theRenderer.bounds.size.x+40f,theRenderer.bounds.size.y);
		BC.offset = new Vector2(BC.size.x*0.5f,BC.size.y*0.5f-9f);
	}

	public void Select(){
		selected = true;
		label.color = cSelected;
	}

	public void Deselect(){
		selected = false;
		label.color = cOut;
	}

	private void OnMouseDown(){
		Ma.menu.SetTheme(category);
	}

	private void OnMouseEnter(){
		if(!selected){
			label.color = cOver;
		}
	}

	private void OnMouseExit(){
		if(!selected){
			label.color = cOut;
		}
	}


	public MenuChannelButton()
	{
	}
}
