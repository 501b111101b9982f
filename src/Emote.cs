/*
 * Shows a short uppercased text, framed by asterisks, above a player object for two seconds.
 * ShowEmote finds the object named "_Player" plus the id. Update then keeps the emote 150 units
 * above that object, and a coroutine calls HideEmote, which deactivates the emote and clears its
 * tracking state.
 */
using UnityEngine;
using System.Collections;

public class Emote : MonoBehaviour {
	//Declaraci칩n de la variable para manejar la clase MainClass
	public MainClass Ma;
	
	private Transform CharTransform;
	
	private TextMesh theTxt;
	private TextSize Ts;
	public bool isEnabled;
	
	private float posX;
	
	void Awake(){
		
		foreach(Transform child in this.transform){
			
			child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
			
			if(child.name == "EmoteTxt"){
				theTxt = child.GetComponent<TextMesh>() as TextMesh;
				// Every child gets the float layer first; this override must run after that line,
				// or the text would stay on the float layer.
				child.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
				child.GetComponent<Renderer>().sortingOrder = 1010;
			}
			
		}
		
	}
	
	void Start(){
		Ts = new TextSize(theTxt);
	}
	
	void Update(){
		if(isEnabled == true && CharTransform != null){
			//Update position
			PositionEmote();
		}
	}
	
	
	public void ShowEmote(string Text, int PlayerId){
		
		isEnabled = true;
		this.gameObject.SetActive(true);
		theTxt.text = "** " + Text.ToUpper() + " **";
		Ts.FitToWidth(180);
		
		CharTransform = GameObject.Find("_Player"+PlayerId).transform;
		
		StartCoroutine("timeoutEmote");
		
	}
	
	
	void PositionEmote(){
		// The emote moves only when the x changes, so a character that moves only vertically is
		// not followed.
		if(posX != CharTransform.position.x){
			posX = CharTransform.position.x;
			transform.position = new Vector3(posX, CharTransform.position.y+150, 0);
		}
	}
	
	
	IEnumerator timeoutEmote(){
		yield return new WaitForSeconds(2); //2 seconds
		//Hide Speech
		HideEmote();
	}
	
	
	public void HideEmote(){
		if(isEnabled == true){
			
			this.gameObject.SetActive(false);
			isEnabled = false;
			CharTransform = null;
			posX = 0;
			
		}
	}
	
}
