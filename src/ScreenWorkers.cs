/*
 * Shows a modal screen for hiring workers, using WorkerItem objects that already sit under this
 * object instead of creating new ones. Awake lays those items out in two columns and stores them
 * in clonedWI, and Start then hides the screen. ShowScreen blocks and pauses the hero, shows the
 * mask and fills each stored item from Ma.Gc.AvailableWorkers through DoWorkers. HideScreen undoes
 * these steps. screenEnabled starts true so that the HideScreen call in Start gets past its guard.
 */
using UnityEngine;
                                                           
public class ScreenWorkers : MonoBehaviour {
	
	public MainClass Ma;
	public GameObject thePrefab;
	WorkerItem WI;
	Transform parentWorkers;

	int[] arrWorkers;
	
	public int Desk;
	GameObject[] GOWorkers;
	WorkerItem[] clonedWI;
	public bool screenEnabled = true;

	/// <summary>
	/// Vertical distance between two rows of worker items.
	/// </summary>
	int tam=67;

	
	void Awake() {
		clonedWI = new WorkerItem[10];
		initScreen();
		
	}
	// Use this for initialization
	void Start () {
		HideScreen();
		
	}
	
	
	void initScreen() {
		bool leftSide = true;
		float anchoMov = 134;
		float firstPosLeft = -121.5f;
		float firstPosRight = 122.5f;
		int i = 0;
		float firstY = 0;

		// Passing true also collects inactive children, so items hidden in the scene still get a
		// slot and a position.
		WorkerItem[] myChildren = GetComponentsInChildren<WorkerItem>(true);
		foreach (WorkerItem child in myChildren) {	
			Transform childTrans = child.transform;
			childTrans.tag="WorkerCloned";
			child.pos = i;
			child.Ma=Ma;
			clonedWI[i]=child;
			if (i == 0) {
				// The first child sets the top row, 134 above its scene position, and each later
				// row is tam lower.
				firstY = (childTrans.position.y+anchoMov);
			}
			if (leftSide) {
				// Even indexes go to the left column and odd ones to the right, and a row is
				// floor(i/2); for i=3 this gives x 122.5 and y firstY-67.
				childTrans.position=new Vector3(firstPosLeft, (firstY)-tam*Mathf.Floor(i*.5f),-1);
			} else {
				childTrans.position=new Vector3(firstPosRight, (firstY)-tam*Mathf.Floor(i*.5f),-1);
			}
			leftSide = !leftSide;
			i++;
		}
		
	}
	
	public void ShowScreen(int desk) {
		// Returns if the screen is already showing.
		if (screenEnabled)
			return;
		Desk = desk;
		Ma.HeroScript.pBlocked=true;
		Ma.HeroAnimator.SetInteger("Direction", 4);
		Ma.IsModalScreen = true;
		gameObject.SetActive(true);
		screenEnabled=true;
		Ma.ShowMask();
		if (parentWorkers==null) {
			// The parent is looked up on first show only and kept for later calls.
			parentWorkers = GameObject.Find("LayoutFloating/ScreenWorkers/WorkersHire").transform;
		}
		DoWorkers();
		if (Ma.ConfigTutorial && Ma.Gc.TutorialActive ==4) {
			Ma.S_Tutorial.CheckTutorial(4);
		}
		Ma.SetPause(true, false, false);
	}
	
	public void HideScreen() {

		// Returns if already hidden, so repeated calls do nothing.
		if (screenEnabled == false) return;
		screenEnabled = false;
		Ma.HideMask();
		Ma.IsModalScreen=false;	
		RemoveWorkers();
		gameObject.SetActive(false);
		if (Ma.HeroScript!=null)
			Ma.HeroScript.pBlocked=false;
		Ma.SetPause(false,false,false);
	}
	
	public void RemoveWorkers() {	
	}
	
	public void DoWorkers() {
		if (Ma.DebugMode) {
			Debug.Log("TOTAL AVAILABLE WORKERS ARRAY ->"+Ma.Gc.AvailableWorkers.Length);
			Debug.Log("FIRST ONE ->"+Ma.Gc.AvailableWorkers[0]);
		}
		for (int i=0; i < Ma.Gc.MaxAvailableWorkers; i++) {
			if (clonedWI[i]!=null) {
				// Slot i shows the worker at the same index of AvailableWorkers.
				clonedWI[i].workerId = Ma.Gc.AvailableWorkers[i];
				clonedWI[i].SetWorkerId();
				clonedWI[i].posArray = i;
				clonedWI[i].Draw();
			}
		}
		// Picks up the items tagged WorkerCloned in initScreen.
		GOWorkers = GameObject.FindGameObjectsWithTag("WorkerCloned");
		
	}
	
}
