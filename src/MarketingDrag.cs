/*
 * Shows a label for a marketing entry that follows the mouse while enabled. MarketingTip.Drag
 * calls Show, which fills both text meshes with the entry's localized name and sets the tip's
 * dragging flag. Hide clears that flag again, and MarketingTip.StopDrag calls Hide.
 */
using UnityEngine;

public class MarketingDrag : MonoBehaviour
{
  public bool isEnabled;

  public int idMk;

  private TextMesh text;

  private TextMesh textS;

  private SpriteRenderer spr;

  private Vector3 screenPoint;
  
  private Vector3 dragPos;

  public MainClass Ma;
  
  public MarketingDrag()
  {
  }

  /// <summary>
  /// Finds the sprite and both text meshes by child name and draws them on one sorting layer, with
  /// the text above the sprite.
  /// </summary>
  private void Awake()
  {
	  foreach (Transform child in base.transform)
	  {
		  child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
		  if (child.name == "parrillaSpr")
		  {
			  child.GetComponent<Renderer>().sortingOrder = 100;
			  this.spr = child.GetComponent<SpriteRenderer>();
		  }
		  if (child.name == "parrillaTxt")
		  {
			  text = child.GetComponent<TextMesh>();
			  child.GetComponent<Renderer>().sortingOrder = 101;
		  }
		  if (child.name == "parrillaTxtS")
		  {
			  textS = child.GetComponent<TextMesh>();
			  child.GetComponent<Renderer>().sortingOrder = 101;
		  }
	  }
  }

  private void Start()
  {
	  this.Hide();
	  // The screen depth is read once here and reused as z for every drag conversion in Update.
	  this.screenPoint = Ma.UICamera.WorldToScreenPoint(base.transform.position);
	  base.gameObject.SetActive(false);
  }

  private void Update()
  {
	  if (this.isEnabled)
	  {
		  this.dragPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y - 10.5f, this.screenPoint.z);
		  base.transform.position = Ma.UICamera.ScreenToWorldPoint(this.dragPos);
		  // Snaps to the centre of a whole world unit: x 3.7 becomes 3.5 and y -1.2 becomes -1.5.
		  base.transform.position = new Vector3(Mathf.FloorToInt(base.transform.position.x) + .5f, Mathf.FloorToInt(base.transform.position.y) + .5f, Mathf.FloorToInt(base.transform.position.z));
	  }
  }

  public void Show(int idM)
  {
	  // Negative ids are ignored, as are calls made while a drag is already shown.
	  if (idM < 0)
	  {
		  return;
	  }
	  else if (!this.isEnabled)
	  {
		  this.idMk = idM;
		  if (Ma.Gc.Marketings[this.idMk] != null)
		  {
			  // Names come in rows of five per HeroScript.pInt value: with pInt 1, id 7 reads name
			  // row 2.
			  string s = Ma.CutTxt(Ma.Gts.TheMarketings[this.idMk - 5 * Ma.HeroScript.pInt, Ma.Gc.Lang], 14);
			  this.textS.text = s;
			  this.text.text = s;
			  this.spr.sprite = Ma.resourcesClass.GetParrillaByName("pItems_S_On");
			  base.gameObject.SetActive(true);
			  this.isEnabled = true;
			  Ma.MarketingTip.dragging = true;
		  }
	  }
  }

  public void Hide()
  {
	  if (this.isEnabled)
	  {
		  base.gameObject.SetActive(false);
		  this.isEnabled = false;
		  Ma.MarketingTip.dragging = false;
	  }
  }
}
