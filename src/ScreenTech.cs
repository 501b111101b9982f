/*
 * Runs the modal upgrade screen. ShowScreen blocks the hero, shows the mask and fills tUpgrades
 * with one prefab per upgrade the hero can take next, and HideScreen undoes these steps. Entries
 * are tagged UpgradeCloned so that RemoveUpgrades can find and destroy them before each rebuild.
 * screenEnabled guards both calls against running twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenTech : MonoBehaviour {
	public MainClass Ma;
	public GameObject thePrefab;
	Transform tUpgrades;
	SortedList<int, int> listUpgrades;

	bool locked;
	/// <summary>
	/// Starts true so that the HideScreen call in Start is not skipped by its guard.
	/// </summary>
	public bool screenEnabled = true;
	/// <summary>
	/// Vertical spacing between listed upgrades.
	/// </summary>
	float tam = 36;

	public NPC_Doc DocNPC;

	TextMesh tUpgradesWarning;
	TextSize TS;
	
	void Awake()
	{
		foreach (Transform child in transform) {
			if(child.GetComponent<Renderer>() != null){
				child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				child.GetComponent<Renderer>().sortingOrder = 41;
				if(child.name=="TxtUpgradesWarning"){
					tUpgradesWarning = child.GetComponent<TextMesh>();
					TS = new TextSize(tUpgradesWarning);
				}
			}else if(child.name=="tUpgrades"){
				tUpgrades = child;
			}
		}
	}
	void Start(){
		TS.FitToWidth(270f);
		HideScreen();
	}


	public void DoUpgrades(){     
		int i;
		float tempX = 30;
		float tempY = 0;
		int j2 = Ma.Gc.Upgrades.Count;

		int v1 = 0;

		// The SortedList orders ids by uOrder; two upgrades with the same uOrder make Add throw.
		listUpgrades = new SortedList<int,int>();

		for (i=0; i<j2; i++) {

			Upgrade up = Ma.Gc.Upgrades[i];
			listUpgrades.Add(up.uOrder,up.uId );
		}

		for (i=0; i<j2; i++) {
			// The id is used as an index into Upgrades, so each upgrade's uId must equal its
			// position in that list.
			Upgrade up = Ma.Gc.Upgrades[listUpgrades.Values[i]];
			if(Ma.HeroScript.pUpgrades[up.uId]==false){
				
				// A requirement of -1 or 0 means no prerequisite; otherwise that upgrade must
				// already be owned. Ids 7 and 8 are never listed.
				if(up.uReqUpgrade==-1 || up.uReqUpgrade==0 || Ma.HeroScript.pUpgrades[up.uReqUpgrade]==true){
					
					if(up.uId!=7 && up.uId!=8){
						
						GameObject upgrade = Instantiate(thePrefab,transform.position, Quaternion.identity) as GameObject;
						UpgradeItemPrefab upgradeItem = upgrade.GetComponent<UpgradeItemPrefab>();
						upgradeItem.Ma = Ma;
						upgradeItem.SetUpgrade(up.uId);
						upgrade.transform.parent = tUpgrades.transform;
						upgrade.name = "upgrade_"+i;
						upgrade.tag = "UpgradeCloned";
						// v1 counts only the listed entries, so rows stack without gaps: the third
						// one goes to y 30-72 = -42.
						upgrade.transform.localPosition = new Vector2( tempY, tempX-(tam*v1) );
						
						v1+=1;
					}
				
				}
			}
			
		}
				
	}

	public void ResetUpgrades(){
		RemoveUpgrades();
		DoUpgrades();
	}
		
	public void RemoveUpgrades(){
		GameObject[] gos;
		
		// Finds active tagged objects in the whole scene, not only under tUpgrades.
		gos = GameObject.FindGameObjectsWithTag("UpgradeCloned");
		if(gos.Length>0){
			foreach(GameObject go in gos){
				Destroy(go);
			}

		}
		
	}

	bool AllUpgraded(){
		bool isUpgraded=true;

		int i;
		int j2 = Ma.Gc.Upgrades.Count;

		for(i=0;i<j2;i++){
			// Checks pUpgrades at 0..Count-1, which includes ids 7 and 8.
			if(Ma.HeroScript.pUpgrades[i]==false){
				isUpgraded=false;
				break;
			}
		}
		return isUpgraded;
	}

			
	//---------------------------------------------------------------------

	public void ShowScreen(){
		if( screenEnabled ){ return; }
		// With nothing left to take, the NPC reacts and the screen is closed instead of opened.
		if(AllUpgraded()){
			DocNPC.FullUpgraded();
			HideScreen();
			return;
		}


		RemoveUpgrades ();
		
		Ma.HeroScript.pBlocked = true;
		Ma.HeroAnimator.SetInteger("Direction", 0); 
		
		Ma.IsModalScreen = true;
		gameObject.SetActive(true);
		screenEnabled = true;
		Ma.ShowMask();
		
		DoUpgrades();

		if(Ma.ConfigTutorial && Ma.Gc.TutorialActive==7){
			Ma.S_Tutorial.CheckTutorial(7);
		}

	}

	public void HideScreen(){
		if(!screenEnabled){ return; }

		RemoveUpgrades ();

		screenEnabled = false;
		Ma.HideMask();

		Ma.IsModalScreen = false;
		// Refreshes interface button 1 only while a game is running.
		if(Ma.IsPlaying){
			Ma.InterfaceButtonArray[1].CheckItems(true);
		}

		gameObject.SetActive(false);
		if(Ma.HeroScript!=null){
			if(Ma.HeroScript.pBlocked){
				Ma.HeroScript.pBlocked = false;
			}
		}
	
	}

}
