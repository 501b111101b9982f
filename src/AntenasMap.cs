/*
 * Maps the mouse position over this object's collider to a cell of a grid of antenna sites, and
 * shows a popup for free sites. A click on a free site opens a confirmation dialog, and Update
 * completes the purchase once that dialog reports back. The hover state (theAntena, antenaActual
 * and its coordinates) is set in GetAntenaCasilla. OnMouseDown and Update read it, so a hover must
 * come before a click.
 */
using UnityEngine;

 
	public class AntenasMap: MonoBehaviour {

 		public MainClass Ma;
		public Texture2D cursorTexture;
		public Texture2D cursorOff;
		private CursorMode cursorMode;
		private BoxCollider2D thisCollider;
		private Antena theAntena;
		private float iniY;
		private float endY;
		private float stepWidth;
		private float stepHeight;
		private int antenaActualX;
		private int antenaActualY;
		private bool locked;
		private int antenaActual=-1;
		private int antenaCost;
		private Vector2 vectorAdjustCamera;

		void Awake() {
			thisCollider= GetComponent<BoxCollider2D>();
			// Cell size is the map size divided by the cell count; a width of 800 with 8 columns
			// gives cells 100 units wide.
			stepWidth=Ma.Gc.AntenaMapWidth/Ma.Gc.AntenaMapX;
			stepHeight=Ma.Gc.AntenaMapHeigt/Ma.Gc.AntenaMapY;
		}


		void Update() {
			// Only runs after OnMouseDown set locked; status 1 buys, and any nonzero status resets
			// the dialog and unlocks.
			if (locked) {
				if (Ma.ConfirmScreenName == "AntenaBuy") {
					if (Ma.Confirm.confirmStatus == 1 && theAntena.owner==-1) {
						locked=false;
						antenaCost=Ma.ATs.GetAntenaCost(Ma.HeroScript.pInt, theAntena);
						// If the money change returns false, the no-gold message is shown and
						// nothing is bought.
						if (Ma.HeroScript.modifyMoney(-antenaCost, false)) {
							Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay,21, antenaCost);
							string logTxt=Ma.Gts.TheCombatlogTxt[27,Ma.Gc.Lang];
							logTxt=logTxt.Replace("%GOLD%",Ma.FormatGold(antenaCost));
							Ma.GL.SetText(logTxt);
							Ma.ATs.BuyAntena(Ma.HeroScript.pInt, antenaActualX, antenaActualY);
						} else {
							Ma.La.NoGold();
						}
					} 
					if (Ma.Confirm.confirmStatus!=0) {
						Ma.Confirm.ResetStatus();
						locked=false;
					}
				} 
			}
		}

		void GetAntenaCasilla(Vector2 mousePosition) {

			// Points within one unit of the left, right or bottom edge hide the popup; y runs
			// negative downward.
			if (mousePosition.x < 1 || mousePosition.x > Ma.Gc.AntenaMapWidth - 1 || mousePosition.y < -Ma.Gc.AntenaMapHeigt+1) {
				Hide();
				return;
			}
 			// Negating y makes rows count downward; index is column plus columns times row, so
 			// column 2, row 3 on an 8-wide map gives 26.
 			int newAntenaX=Mathf.FloorToInt(mousePosition.x/stepWidth);
			int newAntenaY=Mathf.FloorToInt(-mousePosition.y/stepHeight);
			int antenaCalc=newAntenaX+Ma.Gc.AntenaMapX*newAntenaY;
			
			if (antenaCalc!=antenaActual) {
				if (newAntenaX<Ma.Gc.AntenaMapX && newAntenaY<Ma.Gc.AntenaMapY) {
					if (newAntenaX<0 || newAntenaY<0 ) return;
					if (Ma.Gc.AntenaMap[newAntenaX,newAntenaY]==null) return;
					theAntena = Ma.Gc.AntenaMap[newAntenaX, newAntenaY]; 
					antenaActualX=newAntenaX;
					antenaActualY=newAntenaY;

					// Only free sites become the selection; an owned site clears it, so clicking
					// an owned site does nothing.
					if (theAntena.owner==-1) {
						antenaActual=antenaCalc;
					} else {
						antenaActual=-1;
					}
 				}
			}
 			if (theAntena.owner==-1) {
					Ma.S_Antenas.PosIcon(newAntenaX, newAntenaY, true);
					Ma.S_Antenas.SetPopup(theAntena);
					Ma.S_Antenas.ShowPopup();
			}
 		}

		void Hide() {
			antenaActual=-1;
			Ma.S_Antenas.HidePopup();
		}

		void OnMouseOver() {	
			if (Ma.IsConfirmScreen) return;
			Vector3 local=transform.InverseTransformDirection(Camera.main.ScreenToWorldPoint(Input.mousePosition));
			// These offsets shift the point so it matches the map coordinates that
			// GetAntenaCasilla checks.
			Vector2 calcPos=new Vector2(local.x+430,local.y-421.5f);
			GetAntenaCasilla (calcPos);
 		}


		void OnMouseDown() {
			if (Ma.IsConfirmScreen) return;
			if (Ma.S_Antenas.availableAntenas<1) {
				Ma.La.NoAvailableAntenas();
				return;
			}
 			// antenaActual is above -1 only while a free site is hovered.
 			if (antenaActual>-1) {
				locked=true;
				Ma.ConfirmScreenName= "AntenaBuy";  
				Ma.Confirm.Show();
				string txt=Ma.Gts.TheTxt[526,Ma.Gc.Lang];
				int ac=Ma.ATs.GetAntenaCost(Ma.HeroScript.pInt, theAntena);
				int pt=Ma.ATs.GetAntenaPotency(Ma.HeroScript.pInt, theAntena);
				txt=txt.Replace("%NUM%",Ma.FormatAudience(pt));
				txt=txt.Replace("%MONEY%",Ma.FormatGold(ac));
				Ma.Confirm.SetText(txt);
			}
  		}

		void OnMouseExit() {			
 			// Clearing the selection keeps a later click from buying a site no longer hovered.
 			Hide();
  		}
	}
