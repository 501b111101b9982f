/*
 * Draws one audience type's fan standings: a label and icon, one vertical bar per player that
 * grows up or down with the sign of its fan value, and a tooltip with each channel's name and
 * percentage. Awake binds the children by name. DoStats then needs audience and Ma set, reads
 * Ma.Gc.Players[j].fanAudience, and for the hero's player also stores the value in audienceVal and
 * colors the label.
 */
using UnityEngine;

public class ScreenStatsFanBar : MonoBehaviour
{
	public MainClass Ma;
	Transform[] bArray = new Transform[3];
	ItemMouseOver[] imoArray = new ItemMouseOver[3];
	SpriteRenderer Population;
	TextMesh PopulationTxt;
	public int audience;
	public float audienceVal;
	
	int yPositive=5;
	int yNegative=2;
	
	public Transform audienceTransform;
	public Transform audienceDeleteTransform;
		
	void Awake()
	{
		foreach (Transform child in transform) {
			if(child.GetComponent<Renderer>()!=null){
				child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				child.GetComponent<Renderer>().sortingOrder = 41;
				if(child.name=="Bar0"){
					bArray[0] = child;      
					imoArray[0] = child.GetComponent<ItemMouseOver>(); 
				}else if(child.name=="Bar1"){
					bArray[1] = child;  
					imoArray[1] = child.GetComponent<ItemMouseOver>(); 
				}else if(child.name=="Bar2"){
					bArray[2] = child;  
					imoArray[2] = child.GetComponent<ItemMouseOver>(); 
				}else if(child.name=="PopulationTxt"){
					PopulationTxt = child.GetComponent<TextMesh>();   
				}else if(child.name=="Population"){
					Population = child.GetComponent<SpriteRenderer>();
					audienceTransform = child;
				}else if(child.name=="PopulationDelete"){
					audienceDeleteTransform = child;
					child.GetComponent<Renderer>().sortingOrder = 42;
				}
				
			}
		}
	}
	
	public void DoStats(){
		int j;
		float k, l, m;

		PopulationTxt.text = Ma.Gts.Text4Audience(audience);
		Population.sprite = Ma.resourcesClass.GetAudienceByName("s_"+Ma.Gc.AudienceGc[audience]);

		// The delete marker shows only in custom mode when this audience's option, at index
		// 4+audience, is -1.
		if(Ma.Gc.CustomMode && Ma.Gc.CustomOptions[4+audience]==-1){
			audienceDeleteTransform.gameObject.SetActive(true);
		}else{
			audienceDeleteTransform.gameObject.SetActive(false);
		}

		for(j=0;j<3;j++){

			l = Ma.Gc.Players[j].fanAudience[audience];	

			if(l!=0f){
				m = l*100f/Ma.Gc.MaxFanVal;
			}else{
				m = 0;	
			}
			// The percentage shown is l*10/MaxFanVal, e.g. 50 fans with MaxFanVal 100 gives 5.
			m = l*10f/Ma.Gc.MaxFanVal;	

			if(j==0){
				imoArray[j].description = "<color=\'#"+Ma.Gc.CchannelBlueHex+"\'>"+Ma.Gc.Players[j].pChannelName;
			}else if(j==1){
				imoArray[j].description = "<color=\'#"+Ma.Gc.CchannelGreenHex+"\'>"+Ma.Gc.Players[j].pChannelName;
			}else{
				imoArray[j].description = "<color=\'#"+Ma.Gc.CchannelRedHex+"\'>"+Ma.Gc.Players[j].pChannelName;
			}
			imoArray[j].description += "</color>\n"+Ma.Gts.TheTxt[295,Ma.Gc.Lang]+" "+m.ToString()+"%";
			
			// Height is 0.445 per fan unit by magnitude, and anything below 0.1 snaps to 0, so a
			// value of 0.2 (height 0.089) draws no bar.
			k=0.445f*Mathf.Abs(l);
			
			if(k<0.1f && k>-0.01f ){
				k=0;
			}
			
			// Negative values flip the y scale and anchor at yNegative, so the bar extends
			// downward; the columns are 22 apart on x.
			if(l>=0){
				bArray[j].localScale = new Vector3(2.5f, k, 0);
				bArray[j].localPosition = new Vector3((j*22), yPositive, 0 );
			}else{
				bArray[j].localScale = new Vector3(2.5f, -k, 0);
				bArray[j].localPosition = new Vector3((j*22), yNegative, 0 );
			}

			// Only the hero's column adds its percentage under the label and sets the label color.
			if(j==Ma.HeroScript.pInt){
				audienceVal = l;	
				PopulationTxt.text += "\n<color=\'#B6925D\'>("+m+"%)</color>";

				if(j==0){
					PopulationTxt.color = Ma.Gc.Cblue;
				}else if(j==1){
					PopulationTxt.color = Ma.Gc.Cgreen;
				}else if(j==2){
					PopulationTxt.color = Ma.Gc.Cred;
				}
			}
			
			
		}

	}
		
}
