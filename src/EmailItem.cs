/*
 * Shows one email of the current player as an inbox row with sender, subject, a hover description
 * with day and time, and a delete control. SetData looks up the Email in pEmails[emId] on its
 * first call and fills the row. Clicking opens the email screen and marks the email read through
 * Ma.Em. Ma and emId must be set before SetData runs.
 */
using UnityEngine;

public class EmailItem : MonoBehaviour {
	private SpriteRenderer eBg;
	public MainClass Ma;
	private TextSize Ts;
	private TextMesh eSender;
	private TextMesh eSubject;
	private ItemMouseOver IMO;
	public int emId;
	private Email Em;
	private Vector2 mousePosition;
	private RaycastHit2D hitm;
	private TelephoneDelete eDelete;
	
	/// <summary>
	/// Every child needs a Renderer. All go on the Default layer, with the background at -9, texts
	/// at -8 and delete at -7.
	/// </summary>
	void Awake (){
		foreach (Transform child in transform){
			child.GetComponent<Renderer> ().sortingLayerName = "Default";
			child.GetComponent<Renderer> ().sortingOrder = -8;
			if(child.name==("emailSender")){
				eSender = child.GetComponent<TextMesh>();
			}else if(child.name==("emailSubject")){
				eSubject = child.GetComponent<TextMesh>();
			}else if(child.name==("emailBg")){
				eBg = child.GetComponent<SpriteRenderer>();
				child.GetComponent<Renderer> ().sortingOrder = -9;
			}else if(child.name==("emailDelete")){
				eDelete = child.GetComponent<TelephoneDelete>();
				child.GetComponent<Renderer> ().sortingOrder = -7;
			}
		}
		IMO = transform.GetComponent<ItemMouseOver>();
	}
	
	public void SetData(){
		// The email is looked up only once; later calls reuse it even if emId changes.
		if(Em==null){
			Em = Ma.Gc.Players[Ma.HeroScript.pInt].pEmails[emId];
		}
		// If the sender or subject is missing, the email is deleted and the row text is left
		// unchanged.
		if(Em.eSender==null || Em.eSubject==null){
			Ma.Em.DeleteEmail(emId);
			return;
		}
		eSender.text = Ma.CutTxt(Em.eSender.ToUpper(), 16);
		eSubject.text = Ma.CutTxt(Em.eSubject.ToUpper(), 16);
		IMO.description = Em.eSender.ToUpper();
		IMO.description += "\n"+Em.eSubject.ToUpper();
		string hrtx;
		// Hours of 24 and above show as next-day hours, so 25 shows as "01".
		if(Em.eHour>=24){ hrtx = "0"+(Em.eHour-24); 
		}else{ hrtx = ""+Em.eHour;
		}
		IMO.description += "\n"+Ma.Gts.TheTxt[32, Ma.Gc.Lang].ToUpper()+" "+Em.eDay+" "+hrtx+":"+Ma.FormatMin(Em.eMinute);
		if(Em.eOpened){
			eBg.sprite = Ma.resourcesClass.GetScreenByName("emailOpened");
		}else{
			eBg.sprite = Ma.resourcesClass.GetScreenByName("email");
		}
		// An email whose action is still unanswered hides delete. Otherwise the delete control
		// gets Ma and the email's eId.
		if(Em.eAction && !Em.eActionAnswered){
			eDelete.gameObject.SetActive(false);
		}else{
			eDelete.gameObject.SetActive(true);
			eDelete.Ma = Ma;
			eDelete.emailId=Em.eId;
		}
	}
	
	void OnMouseOver(){
		// Runs every frame while hovered. OnMouseExit restores the opened or unopened background.
		IMO.doExit();
		eBg.sprite = Ma.resourcesClass.GetScreenByName("emailHover");
	}
	
	void OnMouseExit(){
		if(Em.eOpened){
			eBg.sprite = Ma.resourcesClass.GetScreenByName("emailOpened");
		}else{
			eBg.sprite = Ma.resourcesClass.GetScreenByName("email");
		}
	}
	
	void OnMouseDown (){
		// The screen opens and loads this email before ReadEmail marks it read.
		Ma.S_Email.ShowScreen();
		Ma.S_Email.SetEmail(emId);
		Ma.Em.ReadEmail(emId);
	}
}
