/*
 * Shows a movie's name and block-length sprite on a marker that follows the mouse, and mirrors its
 * on/off state into MovieTip.dragging. Start captures the screen depth once and deactivates the
 * object; after that, Show turns the marker on for a movie id and Hide turns it off.
 */
using UnityEngine;

public class MovieDrag : MonoBehaviour {

	private TextMesh text, textS;
	private SpriteRenderer spr;
	public MainClass Ma;
	private Vector3 screenPoint;

	public bool isEnabled=false;
	public int idMovie;

	private Vector3 dragPos;

	void Awake(){
		foreach (Transform c in this.transform) {
			c.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";
			if(c.name=="parrillaSpr"){
				c.GetComponent<Renderer>().sortingOrder=100;
				spr=c.GetComponent<SpriteRenderer>();
			}else if(c.name=="parrillaTxt"){
				text=c.GetComponent<TextMesh>();
				c.GetComponent<Renderer>().sortingOrder=102;
			}else if(c.name=="parrillaTxtS"){
				textS=c.GetComponent<TextMesh>();
				c.GetComponent<Renderer>().sortingOrder=101;
			}
		}
	}

	void Start () {
		Hide ();
		// Captured once; Update reuses its z as the depth for ScreenToWorldPoint.
		screenPoint= Ma.UICamera.WorldToScreenPoint(this.transform.position);
		this.gameObject.SetActive(false);
	}

	void Update () {
		if(isEnabled){
			dragPos=new Vector3( Input.mousePosition.x, Input.mousePosition.y-10.5f ,screenPoint.z) ;
			transform.position= Ma.UICamera.ScreenToWorldPoint(dragPos);
			// Floors x and y and adds 0.5, so x=12.7 becomes 12.5, snapping the marker to half
			// units; z is only floored.
			transform.position=new Vector3(Mathf.FloorToInt(transform.position.x)+0.5f ,Mathf.FloorToInt(transform.position.y)+0.5f, Mathf.FloorToInt(transform.position.z));
		}
	}

	public void Show(int idM){
		if(idM<0){
			return;
		}
		// A Show while already enabled is ignored, so the dragged id cannot change in the middle
		// of a drag.
		if(!isEnabled){
			idMovie=idM;
			if(Ma.Gc.Movies[idMovie]!=null){
				text.text=textS.text=Ma.CutTxt(Ma.Gc.Movies[idMovie].mName.ToUpper(),30);	
				// A block count other than 1, 2 or 3 keeps whatever sprite was set before.
				if(Ma.Gc.Movies[idMovie].mBlocks==1){
					spr.sprite = Ma.resourcesClass.GetParrillaByName("pItems_L1_On");
				}else if(Ma.Gc.Movies[idMovie].mBlocks==2){
					spr.sprite = Ma.resourcesClass.GetParrillaByName("pItems_L2_On");
				}else if(Ma.Gc.Movies[idMovie].mBlocks==3){
					spr.sprite = Ma.resourcesClass.GetParrillaByName("pItems_L3_On");
				}
				this.gameObject.SetActive(true);
				isEnabled=true;
				Ma.MovieTip.dragging=true;
			}
		}
	}

	public void Hide(){
		// Clears MovieTip.dragging only if the marker was enabled.
		if(isEnabled){
			this.gameObject.SetActive(false);
			isEnabled=false;
			Ma.MovieTip.dragging=false;
		}
	}
}
