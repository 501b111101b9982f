/*
 * Draws one block's statistics panel: three horizontal audience bars, up to three audience-type
 * icons and an optional trend arrow with a tooltip. Awake finds the child objects by name and must
 * run before DoAudience or DoStats. DoAudience reads the block's audience ids from Ma.Gc. DoStats
 * reads the players' audience figures and scales the bars against Ma.S_Stats.audienceMax, can also
 * add increments into Ma.S_Stats, and finally refreshes Ma.StatsTip.
 */
using UnityEngine;

public class ScreenStatsBar : MonoBehaviour
{
    public MainClass Ma;
	Transform[] bArray = new Transform[3];
	float[] bAudience = new float[3];
	TextMesh tHour;
	SpriteRenderer sArrow, sAu0, sAu1, sAu2, sArrowBG;
	ItemMouseOver sArrowMO, sAu0MO, sAu1MO, sAu2MO;

	/// <summary>
	/// When false, DoStats hides the arrow and adds nothing to the increment totals.
	/// </summary>
	public bool calcAudienceIncrements=false;
		
	void Awake()
	{
		foreach (Transform child in transform) {
			if(child.GetComponent<Renderer>()!=null){
				child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				child.GetComponent<Renderer>().sortingOrder = 41;
				if(child.name=="Bar0"){
					bArray[0] = child;               
				}else if(child.name=="Bar1"){
					bArray[1] = child;  
				}else if(child.name=="Bar2"){
					bArray[2] = child;  
				}else if(child.name=="FameBg"){
					sArrowBG = child.GetComponent<SpriteRenderer>();  
					sArrowMO = child.GetComponent<ItemMouseOver>();
				}else if(child.name=="FameArrow"){
					sArrow = child.GetComponent<SpriteRenderer>();   
					child.GetComponent<Renderer>().sortingOrder = 42;
				}else if(child.name=="Population0"){
					sAu0 = child.GetComponent<SpriteRenderer>();  
					sAu0MO = child.GetComponent<ItemMouseOver>();
				}else if(child.name=="Population1"){
					sAu1 = child.GetComponent<SpriteRenderer>();   
					sAu1MO = child.GetComponent<ItemMouseOver>();
				}else if(child.name=="Population2"){
					sAu2 = child.GetComponent<SpriteRenderer>();  
					sAu2MO = child.GetComponent<ItemMouseOver>();
				}
			}
		}
	}

	public void DoAudience(int day, int block){
		int i, aNow;
		int total=0;
		// Clearing all three first leaves unused icons empty when the block has fewer audiences.
		sAu0.sprite=sAu1.sprite=sAu2.sprite=null;
		total=0;

		// Entries of -1 are skipped and valid ones are packed in order, so ids [-1, 4, 2] put 4 in
		// slot 0, 2 in slot 1 and leave slot 2 empty.
		for(i=0;i<3;i++){
			aNow=Ma.Gc.DayGameAudience[day, block, i];
			if(aNow>-1){
				total+=1;
				if(total==1){
					sAu0.sprite = Ma.resourcesClass.GetAudienceByName("s_"+Ma.Gc.AudienceGc[aNow]);
					sAu0MO.description = Ma.Gts.Text4Audience(aNow);
				}else if(total==2){
					sAu1.sprite = Ma.resourcesClass.GetAudienceByName("s_"+Ma.Gc.AudienceGc[aNow]);
					sAu1MO.description = Ma.Gts.Text4Audience(aNow);
				}else{
					sAu2.sprite = Ma.resourcesClass.GetAudienceByName("s_"+Ma.Gc.AudienceGc[aNow]);
					sAu2MO.description = Ma.Gts.Text4Audience(aNow);
				}
			}
		}
	}

	public void DoStats(int bDay, int bBlock){
		int i;
		float h;

		if(calcAudienceIncrements){
			int incNow = Ma.Gc.DayPlayerAudienceIncrements[bDay, Ma.HeroScript.pInt, bBlock];

			// A value of -2 is passed as 30, which DoArrow's fallback shows as the double-down
			// arrow with "-2"; values not listed here leave the arrow as it was.
			if(incNow==-2){
				DoArrow(30);
			}else if(incNow==0){
				DoArrow(0);
			}else if(incNow==1){
				DoArrow(1);
			}else if(incNow==2){
				DoArrow(2);
			}else if(incNow==3){
				DoArrow(3);
			}else if(incNow==-1){
				DoArrow(-1);
			}
			
			// All three players' increments are added, and each call adds again, so running
			// DoStats twice for one block counts it twice.
			Ma.S_Stats.inc0 += Ma.Gc.DayPlayerAudienceIncrements[bDay, 0, bBlock];
			Ma.S_Stats.inc1 += Ma.Gc.DayPlayerAudienceIncrements[bDay, 1, bBlock];
			Ma.S_Stats.inc2 += Ma.Gc.DayPlayerAudienceIncrements[bDay, 2, bBlock];
		}else{
			DoArrow(-100);
		}
	
		// For block ActBlock of day index tDay-1, in its first five minutes, the bars are drawn
		// empty instead of being read from DayPlayerAudience.
		if(Ma.Gt.tMinutes<5 && bDay == (Ma.Gt.tDay-1) && bBlock==Ma.Gc.ActBlock){
			bAudience[0] = bAudience[1] = bAudience[2] = 0;
		}else{
			bAudience[0] = Ma.Gc.DayPlayerAudience[bDay, 0, bBlock, 0];
			bAudience[1] = Ma.Gc.DayPlayerAudience[bDay, 1, bBlock, 0];
			bAudience[2] = Ma.Gc.DayPlayerAudience[bDay, 2, bBlock, 0];
		}
		
		for(i=0;i<3;i++){
			// Width is the share of audienceMax scaled to 60.5, e.g. 50 of 100 gives 30.25; the
			// 0.5 floor keeps an empty bar visible, and the rows sit at y 4, -5 and -14.
			h=60.5f*(bAudience[i]/Ma.S_Stats.audienceMax);
			if(h<0.5f){
				h=0.5f;
			}
			bArray[i].localScale = new Vector3(h, 1.4f, 0);
			bArray[i].localPosition = new Vector3(0, 4+(-9)*i, 0);    
		}

		Ma.StatsTip.RefreshTip();

	}

	/// <summary>
	/// -100 hides the arrow and its background; any other value picks a sprite and a signed number
	/// for %NUM% in text 417, e.g. 2 gives "+2" and -1 gives "-1".
	/// </summary>
	void DoArrow(int direction){
		if(direction==-100){
			sArrow.sprite = null;
			sArrowMO.description = string.Empty;
			sArrowBG.gameObject.SetActive(false);
		}else{
			sArrowBG.gameObject.SetActive(true);
			int i;

			if(direction==0){
				sArrow.sprite = Ma.resourcesClass.GetScreenByName("statArrowEqual");  
				i=0;
			}else if(direction==1){
				sArrow.sprite = Ma.resourcesClass.GetScreenByName("statArrowUp");   
				i=1;
			}else if(direction==2){
				sArrow.sprite = Ma.resourcesClass.GetScreenByName("statArrowUp2");   
				i=2; 
			}else if(direction==3){
				sArrow.sprite = Ma.resourcesClass.GetScreenByName("statArrowUp3");   
				i=3;
			}else if(direction==-1){
				sArrow.sprite = Ma.resourcesClass.GetScreenByName("statArrowDown");   
				i=-1;
			}else{
				sArrow.sprite = Ma.resourcesClass.GetScreenByName("statArrowDown2");  
				i=-2;
			}
			string p;
			if(i==0){
				p="0";
			}else if(i>0){
				p="+"+i;
			}else{
				p=i.ToString();
			}
			sArrowMO.description = Ma.Gts.TheTxt[417,Ma.Gc.Lang].Replace("%NUM%", p);
		}
	}
}
