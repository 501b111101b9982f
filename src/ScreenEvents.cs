/*
 * Shows a modal screen with the current event's headline and three reporter portraits. Awake finds
 * the headline and bottom texts and the three reporter anchors, and Start hides the screen.
 * ShowScreen opens only when the screen is closed, the npcEvents object is active and the event
 * has no reporter assigned yet. It blocks the hero, pauses the game and calls SetReporters, which
 * clones one worker prefab per anchor. HideScreen destroys the clones by tag and undoes the pause,
 * mask and blocking.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Linq;

public class ScreenEvents : MonoBehaviour
{		
	public MainClass Ma;
	private TextMesh textHeadline;
	private TextMesh textBottom;
	private TextSize TSDescription;
	
	public GameObject thePrefab;
	
	private Transform reporter1;
	private Transform reporter2;
	private Transform reporter3;
	
	/// <summary>
	/// Starts true so the HideScreen call in Start gets past its guard.
	/// </summary>
	private bool screenEnabled=true;
	
		
	void Awake(){
	
		foreach (Transform child in transform) {
			if(child.GetComponent<Renderer>()!=null)
			{
				child.GetComponent<Renderer>().sortingOrder = 23;
				child.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";
				
				if (child.name == "TxtHeadline") {
					textHeadline=child.GetComponent<TextMesh>();
				}					
				else if (child.name == "TxtDescription") {
				}
				else if (child.name == "TxtBottom") {
					textBottom=child.GetComponent<TextMesh>();										
				}
			}
			else if (child.name == "Reporter1") {
				reporter1=child;
			}
			else if (child.name == "Reporter2") {
				reporter2=child;
			}
			else if (child.name == "Reporter3") {
				reporter3=child;
			}
		}
	}

	// Use this for initialization
	void Start () {
		HideScreen();		
	}
	
	/// <summary>
	/// The headline is TheEvents column 0 for the active event. The bottom text and the headline
	/// are each fitted to a width of 440, reusing one field. The three clones use ids Reporter1 to
	/// Reporter3, each sits at the origin of its anchor, and each is tagged WorkerCloned so
	/// RemoveReporters finds it.
	/// </summary>
	public void SetReporters(){
		textHeadline.text = Ma.Gts.TheEvents[Ma.Gc.ActEvent.eId,0,Ma.Gc.Lang].ToUpper();
		TSDescription = new TextSize(textBottom); TSDescription.FitToWidth(440);
		TSDescription = new TextSize(textHeadline); TSDescription.FitToWidth(440);
		
		GameObject worker;
		WorkerItem w;
		
		worker = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
		w =(WorkerItem)worker.GetComponent(typeof(WorkerItem));
		w.Ma = Ma;					
		w.workerId=Ma.Gc.ActEvent.Reporter1;	
		w.PSprActivation(false);
		w.DrawReporter();
		w.IsolateReporter();
		worker.transform.parent = reporter1;
		worker.name="theReporter1";
		worker.tag="WorkerCloned";
		worker.transform.localPosition = new Vector2(0, 0);
		
		worker = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
		w =(WorkerItem)worker.GetComponent(typeof(WorkerItem));
		w.Ma = Ma;					
		w.workerId=Ma.Gc.ActEvent.Reporter2;	
		w.PSprActivation(false);
		w.DrawReporter();
		w.IsolateReporter();
		worker.transform.parent = reporter2;
		worker.name="theReporter2";
		worker.tag="WorkerCloned";
		worker.transform.localPosition = new Vector2(0, 0);
		
		worker = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
		w =(WorkerItem)worker.GetComponent(typeof(WorkerItem));
		w.Ma = Ma;					
		w.workerId=Ma.Gc.ActEvent.Reporter3;	
		w.PSprActivation(false);
		w.DrawReporter();
		w.IsolateReporter();
		worker.transform.parent = reporter3;					
		worker.name="theReporter3";
		worker.tag="WorkerCloned";
		worker.transform.localPosition = new Vector2(0, 0);
	}
	
	public void RemoveReporters(){
		//remove instantiated workers from hierarchy
		GameObject[] WorkerList = GameObject.FindGameObjectsWithTag("WorkerCloned");
		if(WorkerList.Length>0){
			foreach (GameObject c in WorkerList){ 
				Destroy(c);
			}				
		}
	}
	
	public void ShowScreen(){	
		
		if(screenEnabled)return;
		
		if(!Ma.Ev.npcEvents.gameObject.activeSelf){
			return;
		}
		// Once a reporter has been assigned, the screen no longer opens for this event.
		if(Ma.Gc.ActEvent.ReporterAssigned>-1)return;
		
	
		Ma.HeroScript.pBlocked=true;
		
		Ma.HeroAnimator.SetInteger("Direction", 4);
		
		Ma.IsModalScreen = true;		
		
		gameObject.SetActive(true);
		
		screenEnabled = true;
		
		Ma.ShowMask();
		Ma.NameModalScreen="events";
		Ma.bocadillo.hideBocadillo();
		SetReporters();
		Ma.SetPause(true,false,false);
	}
	
	/// <summary>
	/// RemoveReporters runs before this object is deactivated, because the tag search skips
	/// inactive objects and the clones are its children.
	/// </summary>
	public void HideScreen(){
		if(!screenEnabled)return;
		
		RemoveReporters();
		screenEnabled = false;
		Ma.HideMask();
		Ma.IsModalScreen = false;
		Ma.MovieTip.HideTip();
		if(Ma.HeroScript!=null && Ma.HeroScript.pBlocked)
			Ma.HeroScript.pBlocked=false;
		gameObject.SetActive(false);
		Ma.SetPause(false,false,false);
	}
}
