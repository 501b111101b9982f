/*
 * Places a tooltip for a marketing entry beside the mouse and hands over to MarketingDrag when a
 * drag starts. ShowTip and HideTip change visibility only while no drag is active. Drag sets the
 * dragging flag, hides the tip and shows the drag label. StopDrag clears the flag and hides that
 * label. MarketingDrag also writes the public dragging field, so both classes share it.
 */
using UnityEngine;

public class MarketingTip : MonoBehaviour
{
  private TextSize Ts;

  private Transform theBg;

  private bool visible;

  public bool dragging;

  private float dist;

  private Vector3 inputPos = Vector3.zero;

  private Vector3 screenPoint;

  private Vector3 currentPos;

  private Vector3 currentScreenPoint;

  private Vector3 offsetTip;

  private Color originalColor;
  
  public int idMk;

  Transform myTransform;

  public MainClass Ma;
  
  private void Awake()
  {
	// World-space offset added to the tip's position only when no drag is active.
	this.offsetTip = new Vector3(10f, 80f, 0);
 foreach (Transform child in base.transform)
 {
  child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
  child.GetComponent<Renderer>().sortingOrder = 101;
  if (child.name == "TipBg")
  {
   child.GetComponent<Renderer>().sortingOrder = 100;
   this.theBg = child;
  }
 }
 // Keeps the background's starting colour so StopDrag can restore it.
 this.originalColor = this.theBg.GetComponent<Renderer>().material.color;
 this.myTransform = base.transform;
  }

  private void Start()
  {
	  HideTip();
  }

  private void Update()
  {
	  // Moves the tip only after the mouse has moved since the last PosTip, which records inputPos
	  // at its end.
	  if (this.visible && Input.mousePosition != this.inputPos)
	  {
		  this.PosTip();
	  }
  }

  public void PosTip()
  {
	  this.screenPoint = Ma.UICamera.WorldToScreenPoint(myTransform.position);
	  this.dist = 0f;
	  // The tip flips to the cursor's left when fewer than 310 pixels remain to the right: mouse x
	  // 900 on a 1024-wide screen gives 900-310 = 590.
	  if (Input.mousePosition.x + 310 > Screen.width)
	  {
		  this.currentScreenPoint = new Vector3(Input.mousePosition.x - 310, Input.mousePosition.y - this.dist - 30f, this.screenPoint.z);
	  }
	  else
	  {
		  this.currentScreenPoint = new Vector3(Input.mousePosition.x + 20f, Input.mousePosition.y - this.dist - 30f, this.screenPoint.z);
	  }
	  this.currentPos = Ma.UICamera.ScreenToWorldPoint(this.currentScreenPoint);
	  if (!this.dragging)
	  {
		  myTransform.position = this.currentPos + this.offsetTip;
	  }
	  else
	  {
		  myTransform.position = this.currentPos;
	  }
	  // Flooring keeps the tip on whole world units.
	  myTransform.position = new Vector3(Mathf.Floor(myTransform.position.x), Mathf.Floor(myTransform.position.y), Mathf.Floor(myTransform.position.z));
	  this.inputPos = Input.mousePosition;
  }

  public void ShowTip(int id)
  {
	  this.idMk = id;
	  if (Ma.Gc.Marketings[this.idMk] == null)
	  {
		  return;
	  }
	  // While a drag is active, the tip stays hidden even for a valid id.
	  if (!this.dragging)
	  {
		  this.visible = true;
		  base.gameObject.SetActive(true);
	  }
  }

  public void HideTip()
  {
	  if (!this.dragging)
	  {
		  this.visible = false;
		  base.gameObject.SetActive(false);
	  }
  }

  public void StopDrag()
  {
	  this.dragging = false;
	  this.theBg.GetComponent<Renderer>().material.color = this.originalColor;
	  Ma.marketingDrag.Hide();
  }

  public void Drag()
  {
	  if (!this.dragging)
	  {
		  this.dragging = true;
	  }
	  // The tip hides itself and the drag label takes its place, using the id stored by the last
	  // ShowTip.
	  base.gameObject.SetActive(false);
	  Ma.marketingDrag.Show(this.idMk);
  }
}
