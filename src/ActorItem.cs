/*
 * Shows one actor as a clickable card with name, fame requirement, salary, star level and photo,
 * and lets the player cast that actor into a free role of the script open on the actors screen.
 * Awake finds the child renderers by name. Draw fills them from Ma.Gc.Actors[actorId], and the
 * mouse handlers show a tooltip and start a hire. DoActionHire opens the shared confirm dialog and
 * sets locked. Update then checks Ma.Confirm each frame and, if the player accepts, writes the
 * actor into sActor1 or sActor2.
 */
using UnityEngine;

public class ActorItem : MonoBehaviour {
	public SpriteRenderer pSpr;
	public SpriteRenderer bgSpr;
	public SpriteRenderer starsSpr;
	public SpriteRenderer photoSpr;
	public MainClass Ma;
	private TextMesh tName;
	private TextMesh tType;
	private TextMesh tSalary;
	public int actorId;
	public int pos;
	public int desk;
	public int posArray;
	private Vector2 mousePosition;
	public bool pSprActive;
	private string auxText;
	private bool locked;
	private Actor theActor;
	private Color32 Co;
	private ActorPicture APS;
	public bool justTip;
	private bool tipEnabled = true;
	private Color32 colorLocked;
	
	/// <summary>
	/// actorId starts at -1, so Start skips its lookup unless a caller assigns an id first.
	/// Children with a Renderer go on FloatLayout at order 33, Bg one step behind and Name one step
	/// ahead. A child without a Renderer is taken as the ActorPicture holder.
	/// </summary>
	void Awake (){
		actorId = -1;
		colorLocked = new Color32(253,171,171,255);
		pSprActive=true;
		Ma=GameObject.Find("_Main").GetComponent<MainClass>();
		pSpr = GetComponent<SpriteRenderer>();
		foreach (Transform child in transform){
			if(child.GetComponent<Renderer>()!=null){
				child.GetComponent<Renderer> ().sortingLayerName = "FloatLayout";
				child.GetComponent<Renderer> ().sortingOrder = 33;
				if(child.name==("Bg")){
					child.GetComponent<Renderer> ().sortingOrder = 32;
					bgSpr = child.GetComponent<SpriteRenderer>();
				}else if(child.name==("Photo")){
					child.GetComponent<Renderer> ().sortingOrder = 33;
					photoSpr = child.GetComponent<SpriteRenderer>();
				}else if(child.name==("Name")){
					tName = child.GetComponent<TextMesh>();
					child.GetComponent<Renderer> ().sortingOrder = 35;
				}else if(child.name==("Type")){
					tType = child.GetComponent<TextMesh>();
					// Keeps the Type text's own colour so FameUnlock can restore it after FameLock
					// tints it red.
					Co = (Color32)tType.color;
				}else if(child.name==("Salary")){
					tSalary = child.GetComponent<TextMesh>();
				}else if(child.name==("Stars")){
					starsSpr = child.GetComponent<SpriteRenderer>();
				}
			}else{
				APS = child.GetComponent<ActorPicture>();
				APS.Ma = Ma;
			}
		}
		
	}
	
	void Start(){
		// theActor is cached only here, so it stays null if actorId was still -1 at Start. Update
		// and DoActionHire both read it.
		if(actorId>-1){
			theActor = Ma.Gc.Actors[actorId];
		}
		transform.GetComponent<BoxCollider2D>().enabled = true;
		
	}
	
	void Update(){
		// All cards share the "ActorItem" dialog name, so only the card that set locked reacts.
		// Status 1 puts the actor in sActor1 if that slot is empty (unless it already holds the
		// actor as sActor2), otherwise in sActor2. Any non-zero status then resets the dialog, so
		// a refusal just closes it.
		if(!justTip){
			if(Ma.ConfirmScreenName=="ActorItem"){
				if(locked){
					if(Ma.Confirm.confirmStatus==1){
						locked=false;
						if(Ma.Gc.Scripts[Ma.S_Actors.theScript.sId].sActor1==-1){
							if(Ma.Gc.Scripts[Ma.S_Actors.theScript.sId].sActor2!=theActor.aId){
								Ma.Gc.Scripts[Ma.S_Actors.theScript.sId].sActor1=theActor.aId;
							}
						}else{
							if(Ma.Gc.Scripts[Ma.S_Actors.theScript.sId].sActor1!=theActor.aId){
								Ma.Gc.Scripts[Ma.S_Actors.theScript.sId].sActor2=theActor.aId;
							}
						}
						Ma.S_Actors.RefreshScript();
					}
					if(Ma.Confirm.confirmStatus!=0){
						Ma.Confirm.ResetStatus();
						locked=false;
					}
				}
			}
		}
	}
	
	public void FameLock(){
		tType.color = Ma.Gc.Cred;
		pSpr.color = colorLocked;
	}
	
	public void FameUnlock(){
		tType.color = Co;
		pSpr.color = Ma.Gc.Cwhite;
	}
	
	/// <summary>
	/// Shows the effective requirement, floored at 0. For example, fame 50 with a bonus of 10 shows
	/// 40, the same threshold DoActionHire checks.
	/// </summary>
	public void SetFame(int fame){
		fame -= Ma.Wo.GetBonusFameActor(Ma.HeroScript.pInt);
		if(fame < 0){ fame = 0; }
		tType.text = Ma.Gts.TheTxt[93, Ma.Gc.Lang] + " " +fame;
	}
	
	public void SetCost(int cost){
		// The bonus is a percent discount rounded up. A salary of 1000 with bonus 15 gives 1000 -
		// ceil(150) = 850, and 7 with bonus 10 gives 7 - ceil(0.7) = 6. The hire dialog's %MON%
		// uses the same formula.
		cost -= Mathf.CeilToInt(0.01f*cost*Ma.Wo.GetBonusCostActor(Ma.HeroScript.pInt));
		if(cost < 0){ cost = 0; }
		tSalary.text = Ma.FormatGold(cost) + "$/" + Ma.Gts.TheTxt[92, Ma.Gc.Lang];
	}
	
	public void Draw(){
		// This local variable hides the field, so Draw does not set the cached theActor.
		Actor theActor = Ma.Gc.Actors[actorId];
		tName.text = theActor.aTotalName;
		SetFame(theActor.aFame);
		SetCost(theActor.aSalary);
		
		bgSpr.sprite = Ma.resourcesClass.GetScreenByName("workerPortraitActor");
		starsSpr.sprite = Ma.resourcesClass.GetScreenByName("starsmini"+theActor.aLevel);

		// Ids 0 to 29 have their own photo sprite; all higher ids share actorItems_30.
		if(theActor.aId<30){
			photoSpr.sprite = Ma.resourcesClass.GetActorByName("actorItems_"+theActor.aId);
		}else{
			photoSpr.sprite = Ma.resourcesClass.GetActorByName("actorItems_30");
		}
		
		APS.Draw(actorId);
	}
	
	/// <summary>
	/// Updates only salary and stars; name, fame and photo keep what Draw last set.
	/// </summary>
	public void Refresh(){
		Actor theActor = Ma.Gc.Actors[actorId];
		SetCost(theActor.aSalary);
		starsSpr.sprite = Ma.resourcesClass.GetScreenByName("starsmini"+theActor.aLevel);
	}
	
	public void PSprActivation(bool state){
		pSprActive = state;
	}
	
	/// <summary>
	/// Leaves only the photo. With tip false, OnMouseEnter and OnMouseExit return before touching
	/// the tooltip, and the ItemMouseOver icon change is turned off.
	/// </summary>
	public void IsolatePhoto(bool tip){
		tName.text = tSalary.text = tType.text = "";
		starsSpr.sprite = null;
		pSpr.sprite = null;
		tipEnabled = tip;
		if(!(tip)){
			ItemMouseOver IMO = this.GetComponent<ItemMouseOver>();
			IMO.iconChange = false;
		}
	}

	/// <summary>
	/// Hover sprite; both colour helpers do nothing when pSprActive is false.
	/// </summary>
	private void DoColorOn(){
		if(pSprActive){
			pSpr.sprite = Ma.resourcesClass.GetScreenByName("movieItemOff");
		}
	}
	
	private void DoColorOff(){
		if(pSprActive){
			pSpr.sprite = Ma.resourcesClass.GetScreenByName("movieItemOn");
		}
	}
	
	void OnMouseDown (){
		// On a tablet, the first tap selects this card through TabletWorkerItem and a second tap
		// on the same card hires. On desktop, OnMouseUp hires instead.
		if(Ma.Gc.IsTablet){
			if(!justTip){
				DoColorOn();
				if(Ma.Gc.TabletWorkerItem == actorId){
					DoActionHire();
				}else{
					Ma.Gc.TabletWorkerItem = actorId;
				}
			}
		}else{
			
		}
	}
	
	void OnMouseUp (){
		if(Ma.Gc.IsTablet){
			
		}else{
			DoActionHire();
		}
	}
	
	private void DoActionHire(){
		if(!justTip){
			// Goes ahead only when no dialog is open, the actors screen is enabled, the actor
			// holds neither role, at least one role is empty and AvailableActor agrees.
			if(!Ma.IsConfirmScreen){
				if(Ma.S_Actors.screenEnabled){
					
						if( (Ma.Gc.Scripts[Ma.S_Actors.theScript.sId].sActor1!=actorId)&&(Ma.Gc.Scripts[Ma.S_Actors.theScript.sId].sActor2!=actorId) ){
						
							if( (Ma.Gc.Scripts[Ma.S_Actors.theScript.sId].sActor1==-1)||(Ma.Gc.Scripts[Ma.S_Actors.theScript.sId].sActor2==-1) ){
								if(Ma.Ac.AvailableActor(actorId)){
							
									// Fame above the player's fame plus bonus is refused with
									// NoFame.
									if(Ma.Gc.Actors[actorId].aFame>(Ma.HeroScript.pFame + Ma.Wo.GetBonusFameActor(Ma.HeroScript.pInt))){
										Ma.La.NoFame();
									}else{
										locked = true;
										Ma.ConfirmScreenName = "ActorItem";
										Ma.Confirm.Show();
										auxText = Ma.Gts.TheTxt[94, Ma.Gc.Lang];
                                    			auxText = auxText.Replace("%ACTOR%", theActor.aTotalName);
										// The role text follows the slot that Update fills: text
										// 95 when sActor1 is free, otherwise text 96.
										if(Ma.Gc.Scripts[Ma.S_Actors.theScript.sId].sActor1==-1){
											auxText = auxText.Replace("%ROLE%", Ma.Gts.TheTxt[95, Ma.Gc.Lang]);
										}else{
											auxText = auxText.Replace("%ROLE%", Ma.Gts.TheTxt[96, Ma.Gc.Lang]);
										}
										auxText = auxText.Replace("%MON%", Ma.FormatGold(theActor.aSalary - Mathf.CeilToInt(0.01f*theActor.aSalary*Ma.Wo.GetBonusCostActor(Ma.HeroScript.pInt))) );
										Ma.Confirm.SetText(auxText);
									}
								
								}
							}
							
						}
					}
			}
		}
	}
	
	void OnMouseEnter(){
		if(!justTip){
			if(tipEnabled){
				if(!Ma.Gc.IsTablet){
					DoColorOn();
				}
			}else{
				return;
			}
		}
		// justTip cards skip highlighting but still show the tooltip.
		Ma.ActorTip.ShowTip(actorId);
	}
	
	void OnMouseExit(){
		if(!justTip){
			if(tipEnabled){
				// Clears the tablet selection, so a later tap selects again instead of hiring.
				if(Ma.Gc.TabletWorkerItem == actorId){
					Ma.Gc.TabletWorkerItem = -1;
				}
				DoColorOff();
			}else{
				return;
			}
		}
		Ma.ActorTip.HideTip();
	}
	
}
