/*
 * Drives one checkbox on the production screen. Awake finds the children by name, moves every
 * child renderer to the "FloatLayout" sorting layer at order 40, and keeps the label's starting
 * colour in Co. A click sends numOption to Ma.S_Production.DoCheckbox. Activate and DeActivate
 * switch the colours and the check sprite, and Activate also tells S_Production whether to show
 * advanced details. Disable blocks hover and click and sets a tooltip on ItemMouseOver.
 */
using UnityEngine;

public class ProductionSpecialCheckbox : MonoBehaviour {

	/* ================================= */
	/*   PRODUCTION SPECIAL CHECKBOX     */
	/* ================================= */

	public MainClass Ma;

	public int numOption;

	public ItemMouseOver IMO;

	private SpriteRenderer checkSprite;
	private SpriteRenderer audienceSprite;

	private TextMesh labelTxt;
	private TextMesh descriptionTxt;

	/// <summary>
	/// Starting label colour; DeActivate and OnMouseExit restore the label, description and
	/// audience sprite to it.
	/// </summary>
	private Color32 Co;

	/// <summary>
	/// While true, hovering and leaving do not change colours, so the green from Activate stays.
	/// </summary>
	private bool active;

	private bool disabled;

	void Awake () {
		
		// Set inactive
		active = false;
	
		// Set sprites
		checkSprite = GetComponent<SpriteRenderer>();
		IMO = GetComponent<ItemMouseOver>();

		foreach(Transform ChildObject in transform) 
		{
			// Every child is expected to have a Renderer, because the result of GetComponent is
			// used without a check.
			ChildObject.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
			ChildObject.GetComponent<Renderer>().sortingOrder = 40;

			if(ChildObject.name == "labelTxt"){ 
				labelTxt = ChildObject.GetComponent<TextMesh>();
				// If no child is named "labelTxt", Co keeps its default value of 0,0,0,0.
				Co = labelTxt.color;
			}else if(ChildObject.name == "descriptionTxt"){ 
				descriptionTxt = ChildObject.GetComponent<TextMesh>();
			}else if(ChildObject.name == "audience"){ 
				audienceSprite = ChildObject.GetComponent<SpriteRenderer>();
			}
		}
	}

	void Start () {
	}

	public void SetPrice (){
		// Runs only while the label is empty, so the label is built once and later calls leave it
		// as it is. Options outside 1–5 get only the price suffix.
		if(labelTxt.text == string.Empty){
			if(numOption == 1){
				labelTxt.text = Ma.Gts.TheTxt[546, Ma.Gc.Lang];
			}else if(numOption == 2){
				labelTxt.text = Ma.Gts.TheTxt[547, Ma.Gc.Lang];
			}else if(numOption == 3){
				labelTxt.text = Ma.Gts.TheTxt[535, Ma.Gc.Lang];
			}else if(numOption == 4){
				labelTxt.text = Ma.Gts.TheTxt[536, Ma.Gc.Lang];
			}else if(numOption == 5){
				labelTxt.text = Ma.Gts.TheTxt[537, Ma.Gc.Lang];
			}
			// Puts the formatted Ma.Gc.CostSpecialMovie into the template's %MONEY% and appends it
			// in a smaller rich-text size.
			labelTxt.text += "  <size=100>(" + Ma.Gts.TheTxt[552, Ma.Gc.Lang].Replace("%MONEY%", Ma.FormatGold(Ma.Gc.CostSpecialMovie)) + ")</size>";
		}
	}

	public void Activate (){
		active = true;
		if(labelTxt != null){
			labelTxt.color = Ma.Gc.Cgreen;	
		}
		if(descriptionTxt != null){
			descriptionTxt.color = Ma.Gc.Cgreen;
		}
		if(audienceSprite != null){
			audienceSprite.color = Ma.Gc.Cwhite;
		}
		checkSprite.sprite = Ma.resourcesClass.GetScreenByName("checkboxOn");
		
		// Option 0 turns advanced production details off; any other option turns them on.
		if(numOption == 0){
			Ma.S_Production.SetAdvancedProductionDetails(false);
		}else{
			Ma.S_Production.SetAdvancedProductionDetails(true);
		}
	}
	public void DeActivate (){
		active = false;
		if(labelTxt != null){
			labelTxt.color = Co;
		}
		if(descriptionTxt != null){
			descriptionTxt.color = Co;
		}
		if(audienceSprite != null){
			audienceSprite.color = Co;
		}
		checkSprite.sprite = Ma.resourcesClass.GetScreenByName("checkboxOff");
	}	

	public void Enable () {
		disabled = false;
		// Clears the tooltip that Disable sets.
		IMO.description = string.Empty;
	}

	public void Disable () {
		disabled = true;
		IMO.description = Ma.Gts.TheTxt[553, Ma.Gc.Lang];
	}

	/// <summary>
	/// Brightens the texts to white only while the box is unchecked.
	/// </summary>
	void OnMouseOver() {
		if(disabled){ return; }

		if(!active){
			if(labelTxt != null){
				labelTxt.color = Ma.Gc.Cwhite;	
			}
			if(descriptionTxt != null){
				descriptionTxt.color = Ma.Gc.Cwhite;
			}
			if(audienceSprite != null){
				audienceSprite.color = Ma.Gc.Cwhite;
			}
		}
	}
	
	void OnMouseExit() {
		if(disabled){ return; }
		
		if(!active){
			if(labelTxt != null){
				labelTxt.color = Co;	
			}
			if(descriptionTxt != null){
				descriptionTxt.color = Co;
			}
			if(audienceSprite != null){
				audienceSprite.color = Co;
			}
		}
	}

	void OnMouseDown () {
		if(disabled){ return; }

		Ma.S_Production.DoCheckbox(numOption);
	}
}
