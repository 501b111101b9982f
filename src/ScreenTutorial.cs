using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
#if UNITY_5
using UnityEngine.EventSystems;
#endif
using System;

public class ScreenTutorial : MonoBehaviour {
	
	public MainClass Ma;
	private TextMesh textType;
	private TextMesh textDescription1;
	private TextMesh textFeatured;
	
	private TextSize TSDescription;
	private TextSize TSFeatured;
	
	private SpriteRenderer iconFeatured;
	private SpriteRenderer iconTutorial;
	
	public Transform arrow0;
	public Transform arrow1_0;
	public Transform arrow1_1;
	public Transform arrow1_2;
	public Transform arrow2_0;
	public Transform arrow2_1;
	public Transform arrow2_2;
	public Transform arrow3_0;
	public Transform arrow3_1;
	public Transform arrow3_2;
	public Transform arrow4_0;
	public Transform arrow4_00;
	public Transform arrow4_1;
	public Transform arrow4_11;
	public Transform arrow4_2;
	public Transform arrow4_22;
	public Transform arrow5;
	public Transform arrow5_0;
	public Transform arrow6;
	public Transform arrow6_0;
	public Transform arrow7;
	public Transform arrow7_0;
	
	
	private bool screenEnabled = true;


	void Awake (){
		
		foreach (Transform child in transform) {
						
			if (child.GetComponent<Renderer>() != null){
				
				child.GetComponent<Renderer>().sortingOrder=210;
				child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
				
				if (child.name=="TxtType") {
					textType = child.GetComponent<TextMesh>();
				} else if (child.name=="TxtDescription1") {
					textDescription1 = child.GetComponent<TextMesh>();
					TSDescription = new TextSize(textDescription1);
				} else if (child.name=="TxtDescription2") {
				} else if (child.name=="TxtDescription3") {
				} else if (child.name=="TxtFeatured") {
					textFeatured = child.GetComponent<TextMesh>();	
					TSFeatured = new TextSize(textFeatured);
				} else if (child.name=="TxtNum") {
				} else if (child.name=="IconFeatured") {
					iconFeatured = child.GetComponent<SpriteRenderer>();
				} else if (child.name=="IconTutorial") {
					iconTutorial = child.GetComponent<SpriteRenderer>();
				} else if (child.name=="Bg") {
					child.GetComponent<Renderer>().sortingOrder=205;
				} else if (child.name=="BgMask") {
					child.GetComponent<Renderer>().sortingOrder=200;
				}
				
			}
			
		}
		
	}
	
	
	// Use this for initialization
	void Start () {
		
		InitTutorial();
		HideScreen();
		
	}
	
	void InitTutorial (){
		
	}
	
	
	public void CheckTutorial (int num){
		
		if (Ma.ConfigTutorial && Ma.Gc.TutorialDone[num]==false){
			
			Ma.Gc.TutorialDone[num]=true;
			SetTutorial(num);
			if (num==0){
				//First one
				Ma.Gc.TutorialActive=0;
			} else if (num<7){
				Ma.Gc.TutorialActive=num+1;
			} else if (num==7){
				//Last one
				Ma.Gc.TutorialActive=-1;
			}
			
		}
		
	}
	
	
	public void SetTutorial (int num){
		
		if (Ma.ConfigTutorial){
		
		textType.text = "<color='#506f8f'>"+Ma.Gts.TheTxt[365,Ma.Gc.Lang]+":</color> "+Ma.Gts.TheTutorials[num,0,Ma.Gc.Lang];
		
		string tempText = "<1> <color='#b0d0f2'>"+Ma.Gts.TheTutorials[num,1,Ma.Gc.Lang]+"</color>";
		tempText+="\n\n<2> <color='#b0d0f2'>"+Ma.Gts.TheTutorials[num,2,Ma.Gc.Lang]+"</color>";
		tempText+="\n\n<3> <color='#b0d0f2'>"+Ma.Gts.TheTutorials[num,3,Ma.Gc.Lang]+"</color>";
		
		tempText = tempText.Replace ("[%CON%]","<color='#FFFFFF'>");
		tempText = tempText.Replace ("[%COFF%]","</color>");
		
		tempText = tempText.Replace ("[%MANFLOOR%]",(Ma.HeroScript.pInt*4+1).ToString());
		
		tempText = tempText.Replace ("%MAXFAME%",Ma.Gc.MaxFame.ToString());
		
		textDescription1.text = tempText;
		
		TSDescription.FitToWidth(400);
		
		string _tempText = Ma.Gts.TheTutorials[num,4,Ma.Gc.Lang];
		
		_tempText = _tempText.Replace ("[%MANFLOOR%]",(Ma.HeroScript.pInt*4+1).ToString());
		
		textFeatured.text = _tempText;
		
		TSFeatured.FitToWidth(340);
		
		ShowIconTutorial();
		
		//Hack for props
		Transform tempTransf = iconFeatured.transform;
		tempTransf.localPosition = new Vector3 (tempTransf.localPosition.x, -70, tempTransf.localPosition.z);
		//End of hack
		
		iconFeatured.sprite = GetSprite (num);
		
		//Hack
		if (num==11){
			tempTransf.localPosition = new Vector3 (tempTransf.localPosition.x, -90.5f, tempTransf.localPosition.z);
		} else if (num==12){
			tempTransf.localPosition = new Vector3 (tempTransf.localPosition.x, -90.5f, tempTransf.localPosition.z);
		}
		//end
		
		ShowScreen();
		
		}
		
	}
	
	public Sprite GetSprite (int num){
		
		if (num == 0){
			return Ma.resourcesClass.GetItemByName ("tutorial_elevator");
		} else if (num == 1){
			return Ma.resourcesClass.GetItemByName ("tutorial_management");
		} else if (num == 2){
			return Ma.resourcesClass.GetItemByName ("tutorial_stats");
		} else if (num == 3){
			return Ma.resourcesClass.GetItemByName ("tutorial_workers");
		} else if (num == 4){
			return Ma.resourcesClass.GetItemByName ("tutorial_movies");
		} else if (num == 5){
			return Ma.resourcesClass.GetItemByName ("tutorial_ads");
		} else if (num == 6){
			return Ma.resourcesClass.GetItemByName ("tutorial_tech");
		} else if (num == 7){
			return Ma.resourcesClass.GetItemByName ("tutorial_management");
		} else if (num == 10){
			return Ma.resourcesClass.GetItemByName ("techBox");
		} else if (num == 11){
			return Ma.resourcesClass.GetActorByName ("npcMovies"+Ma.HeroScript.pInt);
		} else if (num == 12){
			return Ma.resourcesClass.GetActorByName ("npcEvents"+Ma.HeroScript.pInt);
		} else if (num == 13){
			return Ma.resourcesClass.GetItemByName ("tutorial_audience");
		} else if (num == 14){
			return Ma.resourcesClass.GetItemByName ("tutorial_quests");
		} else if (num == 15){
			return Ma.resourcesClass.GetItemByName ("tutorial_pirate");
		} else if (num == 16){
			return Ma.resourcesClass.GetItemByName ("tutorial_loan");
		} else {
			return null;	
		}
		
	}
	
	
	public void ShowArrow (){
		
		HideArrows();
		
		Ma.S_MiniTutorial.HideScreen();
		
		if (Ma.Gc.TutorialActive>-1){
			
			bool HideArrow0 = false;
			int CurrentFloor = Ma.HeroScript.pFloor;
			
			//show mini tutorial always until point 7
			if (Ma.Gc.TutorialActive>-1 && Ma.Gc.TutorialActive<8){
				Ma.S_MiniTutorial.ShowScreen(Ma.Gc.TutorialActive);
			}
			
			if (Ma.Gc.TutorialActive==0){
				HideArrow0 = true;	
			} else if (Ma.Gc.TutorialActive==2 && CurrentFloor != Ma.HeroScript.pInt*4+1){
				HideArrow0 = true;
			} else if (Ma.Gc.TutorialActive==3 && CurrentFloor != Ma.HeroScript.pInt*4+1){
				HideArrow0 = true;
			} else if (Ma.Gc.TutorialActive==4 && CurrentFloor != Ma.HeroScript.pInt*4+2){
				HideArrow0 = true;
			} else if (Ma.Gc.TutorialActive==5 && CurrentFloor != -1){
				HideArrow0 = true;
			} else if (Ma.Gc.TutorialActive==6 && CurrentFloor != 8){
				HideArrow0 = true;
			} else if (Ma.Gc.TutorialActive==7 && CurrentFloor != 4){
				HideArrow0 = true;
			}
			
			// ARROW 0
			if (HideArrow0){
				arrow0.gameObject.SetActive(true);
				arrow0.transform.position = new Vector3(arrow0.transform.position.x,Ma.Hero.transform.position.y+70,0);
			} else {
				arrow0.gameObject.SetActive(false);
			}
			
			if (Ma.Gc.TutorialActive==1 || Ma.Gc.TutorialActive==2){
				if (Ma.HeroScript.pInt == 0){
					arrow1_0.gameObject.SetActive(true);
				} else if (Ma.HeroScript.pInt == 1){
					arrow1_1.gameObject.SetActive(true);
				} else {
					arrow1_2.gameObject.SetActive(true);
				}
			}
			
			if ( (!HideArrow0) || Ma.El.HeroInElevator ){
			
				if (Ma.Gc.TutorialActive==2){
					if (Ma.HeroScript.pInt == 0){
						arrow2_0.gameObject.SetActive(true);
					} else if (Ma.HeroScript.pInt == 1){
						arrow2_1.gameObject.SetActive(true);
					} else {
						arrow2_2.gameObject.SetActive(true);
					}
				}
				
				if (Ma.Gc.TutorialActive==3){
					if (Ma.HeroScript.pInt == 0){
						arrow3_0.gameObject.SetActive(true);
					} else if (Ma.HeroScript.pInt == 1){
						arrow3_1.gameObject.SetActive(true);
					} else {
						arrow3_2.gameObject.SetActive(true);
					}
				}
				
				if (Ma.Gc.TutorialActive==4){
					if (Ma.HeroScript.pInt == 0){
						arrow4_0.gameObject.SetActive(true);
						arrow4_00.gameObject.SetActive(true);
					} else if (Ma.HeroScript.pInt == 1){
						arrow4_1.gameObject.SetActive(true);
						arrow4_11.gameObject.SetActive(true);
					} else {
						arrow4_2.gameObject.SetActive(true);
						arrow4_22.gameObject.SetActive(true);
					}
				}
				
				if (Ma.Gc.TutorialActive==5){
					arrow5.gameObject.SetActive(true);
					arrow5_0.gameObject.SetActive(true);
				}
					
				if (Ma.Gc.TutorialActive==6){
					arrow6.gameObject.SetActive(true);
					arrow6_0.gameObject.SetActive(true);
				}
				
				if (Ma.Gc.TutorialActive==7){
					arrow7.gameObject.SetActive(true);
					arrow7_0.gameObject.SetActive(true);
				}
				
			}
			
		}
		
	}
	
	
	public void HideArrows (){
		
		arrow0.gameObject.SetActive(false);
		
		arrow1_0.gameObject.SetActive(false);
		arrow1_1.gameObject.SetActive(false);
		arrow1_2.gameObject.SetActive(false);
		
		arrow2_0.gameObject.SetActive(false);
		arrow2_1.gameObject.SetActive(false);
		arrow2_2.gameObject.SetActive(false);
		
		arrow3_0.gameObject.SetActive(false);
		arrow3_1.gameObject.SetActive(false);
		arrow3_2.gameObject.SetActive(false);
		
		arrow4_0.gameObject.SetActive(false);
		arrow4_00.gameObject.SetActive(false);
		
		arrow4_1.gameObject.SetActive(false);
		arrow4_11.gameObject.SetActive(false);
		
		arrow4_2.gameObject.SetActive(false);
		arrow4_22.gameObject.SetActive(false);
		
		arrow5.gameObject.SetActive(false);
		arrow5_0.gameObject.SetActive(false);
		
		arrow6.gameObject.SetActive(false);
		arrow6_0.gameObject.SetActive(false);
		
		arrow7.gameObject.SetActive(false);
		arrow7_0.gameObject.SetActive(false);
		
	}
	
	
	public void ShowIconTutorial(){
		
		if (Ma.ConfigTutorial){
			iconTutorial.sprite = Ma.resourcesClass.GetItemByName("tutorial_more_off");
		} else {
			iconTutorial.sprite = Ma.resourcesClass.GetItemByName("tutorial_more_on");
		}
		
	}
	
	
	public void DoConfigTutorial(){
		
		Ma.ConfigTutorial = !Ma.ConfigTutorial;
		
		if (Ma.ConfigTutorial){
			ShowArrow();
		} else {
			HideArrows();
			Ma.S_MiniTutorial.HideScreen();
		}
		
		GameControl.control.SavePrefs(true);
		
	}
	
	
	public void ShowScreen(){
		
		if (screenEnabled) return;
		
		Ma.HeroScript.pBlocked = true;
		Ma.HeroAnimator.SetInteger("Direction", 0);
		
		Ma.IsTutorialScreen=true;
		gameObject.SetActive (true);
		screenEnabled = true;
		Ma.NameModalScreen = "tutorial";
		Ma.bocadillo.hideBocadillo();
		
		Ma.SetPause(true,true,false);
		
	}
	
	
	public void HideScreen (){
		
		if (!screenEnabled) return;
		
		screenEnabled = false;
		Ma.IsTutorialScreen=false;
		Ma.MovieTip.HideTip();
		
		// While this menu opened Android back button can block a menu option, we need to unblock here
		if (Ma.HeroScript!=null && !Ma.IsModalScreen && Ma.HeroScript.pBlocked){
			Ma.HeroScript.pBlocked=false;
		}
		
		Ma.SetPause(false,false,false);
		
		if (Ma.ConfigTutorial && Ma.IsPlaying){
			ShowArrow();
		} else {
			HideArrows();
		}
			
		gameObject.SetActive (false);
	}
	
	
}
