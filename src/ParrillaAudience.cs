/*
 * Shows the audience icons for one schedule block on one of three days, with a background sized to
 * how many icons appear. Awake finds the child renderers named bg and bloque1 to bloque3, puts
 * them on the FloatLayout sorting layer, gives each face component the shared MainClass, and
 * builds two tint colors. setAudience reads the block's entries from that day's table and decides
 * from a lookahead count whether the block is visible. It then marks banned audiences, fills hover
 * text and may place a fidelity icon in the first free slot. Awake must run first, because it sets
 * every field setAudience uses.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParrillaAudience : MonoBehaviour {

	MainClass Ma;
	SpriteRenderer pBg, pB1, pB2, pB3;
	ItemMouseOver IMO1, IMO2, IMO3;
	parrillaAudienceFace PAF1, PAF2, PAF3;
	Color32 ColorTransparent, ColorFull;

	// Use this for initialization
	void Awake () {
		// Children are matched by exact name. If one is missing, its fields stay null and the PAF
		// Ma assignments below throw.
		foreach (Transform layer in transform) {
			if(layer.name == "bg"){
				layer.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				// The background uses order 20 and the icons use 21, so the icons draw on top of
				// it.
				layer.GetComponent<Renderer>().sortingOrder = 20;
				pBg = layer.GetComponent<SpriteRenderer>();
			}else if(layer.name == "bloque1"){
				layer.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				layer.GetComponent<Renderer>().sortingOrder = 21;
				pB1 = layer.GetComponent<SpriteRenderer>();
				IMO1 = layer.GetComponent<ItemMouseOver>();
				PAF1 = layer.GetComponent<parrillaAudienceFace>();
			}else if(layer.name == "bloque2"){
				layer.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				layer.GetComponent<Renderer>().sortingOrder = 21;
				pB2 = layer.GetComponent<SpriteRenderer>();
				IMO2 = layer.GetComponent<ItemMouseOver>();
				PAF2 = layer.GetComponent<parrillaAudienceFace>();
			}else if(layer.name == "bloque3"){
				layer.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				layer.GetComponent<Renderer>().sortingOrder = 21;
				pB3 = layer.GetComponent<SpriteRenderer>();
				IMO3 = layer.GetComponent<ItemMouseOver>();
				PAF3 = layer.GetComponent<parrillaAudienceFace>();
			}
		}

		Ma = GameObject.Find("_Main").GetComponent<MainClass>();

		PAF1.Ma = Ma; PAF2.Ma = Ma; PAF3.Ma = Ma;

		// Dimmed grey tint, used for every day-0 block and for day-1 blocks at or before ActBlock.
		ColorTransparent = new Color32(150,150,150,105);
		ColorFull = new Color32(255,255,255,255);

	}

	/// <summary>
	/// day picks the table (0 dayAudience0, 1 dayAudience1, anything else dayAudience2) and bloque
	/// is the row in that table.
	/// </summary>
	public void setAudience(int day, int bloque){

		bool visible;
		bool iBan1, iBan2, iBan3;
		// Per-slot flags for a banned audience, read later to append text 442 to that slot's hover
		// text.
		iBan1 = iBan2 = iBan3 = false;

		int a1, a2, a3;
		// Raw entries of the block's three columns, where -1 means empty. They are compared
		// against the fidelity audience further down.
		a1 = a2 = a3 = -1;

		int visibleAudience = 0; // Audiencias qué se muestran.

		PAF1.blockNum = PAF2.blockNum = PAF3.blockNum = bloque;
		Block nowBlock;

		// The Block is looked up for the hero's pInt, so ban and fidelity data belong to that
		// player.
		nowBlock = Ma.Au.dayBlock[day, Ma.HeroScript.pInt, bloque];

		// Reset every slot to s_none and hide its ban and fidelity marks, so nothing from a
		// previous call stays on screen.
		pB1.sprite = Ma.resourcesClass.GetAudienceByName("s_none");
		pB2.sprite = Ma.resourcesClass.GetAudienceByName("s_none");
		pB3.sprite = Ma.resourcesClass.GetAudienceByName("s_none");

		PAF1.ShowBan(false, ColorFull);
		PAF2.ShowBan(false, ColorFull);
		PAF3.ShowBan(false, ColorFull);

		PAF1.ShowFidelity(false, ColorFull);
		PAF2.ShowFidelity(false, ColorFull);
		PAF3.ShowFidelity(false, ColorFull);

		int visTemp;
		// Lookahead in blocks. For example, MinVisibleBlocks 3 plus a bonus of 1 plus 2 on Amateur
		// gives 6.
		visTemp = Ma.Gc.MinVisibleBlocks;
		visTemp += Ma.Wo.GetBonusAudienceBlocks(Ma.HeroScript.pInt);
		if(Ma.Gc.GameDificulty == (int)GameMaster.GameDificulty.Amateur){
			visTemp += 2;
		}
		// Day 0 is always visible. With ActBlock 5 and visTemp 6, day 1 shows blocks up to 11.
		// With TotBlocks 10, day 2 shows blocks up to 5-10+6 = 1.
		if( day == 0 || (day == 1 && bloque <= Ma.Gc.ActBlock + visTemp) || (day == 2 && bloque <= (Ma.Gc.ActBlock - Ma.Gc.TotBlocks + visTemp) ) ){
			visible = true;
		}else{
			visible = false;
		}
		// The result is also stored on the Block itself.
		nowBlock.bShowAudience = visible;

		// Counts the non-negative entries and packs them into slots in column order. A lone entry
		// in column 2 therefore goes into slot 1.
		int tBlocks = 0; // 1, 2, 3

		if( day == 0 ){ // Broadcast
			PAF1.audienceType = PAF2.audienceType = PAF3.audienceType = -1;
			pB3.color = pB2.color = pB1.color = ColorTransparent;
			a1 = Ma.Au.dayAudience0[bloque,0];
			a2 = Ma.Au.dayAudience0[bloque,1];
			a3 = Ma.Au.dayAudience0[bloque,2];
			for(int i=0; i<=2; i++){
				if(Ma.Au.dayAudience0[bloque, i] > -1){
					tBlocks++;
					if(visible){
						if(tBlocks == 1){
							pB1.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[Ma.Au.dayAudience0[bloque, i]]);
							PAF1.audienceType = Ma.Au.dayAudience0[bloque,i];
							PAF1.audienceBlock = bloque;
							visibleAudience = PAF1.audienceType;
							// An entry counts as banned when it equals either of the block's two
							// ban fields.
							if(nowBlock.bBanAudience1 == visibleAudience || nowBlock.bBanAudience2 == visibleAudience){
								PAF1.ShowBan(true, ColorTransparent);
								iBan1 = true;
							}else{
								PAF1.ShowBan(false, ColorTransparent);
							}
						}else if(tBlocks == 2){
							pB2.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[Ma.Au.dayAudience0[bloque, i]]);
							PAF2.audienceType = Ma.Au.dayAudience0[bloque,i];
							PAF2.audienceBlock = bloque;
							visibleAudience = PAF2.audienceType;
							if(nowBlock.bBanAudience1 == visibleAudience || nowBlock.bBanAudience2 == visibleAudience){
								PAF2.ShowBan(true, ColorTransparent);
								iBan2 = true;
							}else{
								PAF2.ShowBan(false, ColorTransparent);
							}
						}else{
							pB3.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[Ma.Au.dayAudience0[bloque, i]]);
							PAF3.audienceType = Ma.Au.dayAudience0[bloque,i];
							PAF3.audienceBlock = bloque;
							visibleAudience = PAF3.audienceType;
							if(nowBlock.bBanAudience1 == visibleAudience || nowBlock.bBanAudience2 == visibleAudience){
								PAF3.ShowBan(true, ColorTransparent);
								iBan3 = true;
							}else{
								PAF3.ShowBan(false, ColorTransparent);
							}
						}
					}
				}
			}
		}else if(day == 1){ // OpenAir
			// Blocks at or before ActBlock are dimmed, and later ones are shown at full colour.
			if(bloque <= Ma.Gc.ActBlock){
				pB3.color = pB2.color = pB1.color = ColorTransparent;
			}else{
				pB3.color = pB2.color = pB1.color = ColorFull;
			}
			PAF1.audienceType = PAF2.audienceType = PAF3.audienceType = -1;
			a1 = Ma.Au.dayAudience1[bloque,0];
			a2 = Ma.Au.dayAudience1[bloque,1];
			a3 = Ma.Au.dayAudience1[bloque,2];
			for(int i=0; i<=2; i++){
				if(Ma.Au.dayAudience1[bloque, i] > -1){
					tBlocks++;
					if(visible){
						if(tBlocks == 1){
							pB1.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[Ma.Au.dayAudience1[bloque, i]]);
							PAF1.audienceType = Ma.Au.dayAudience1[bloque,i];
							PAF1.audienceBlock = bloque;
							visibleAudience = PAF1.audienceType;
							if(nowBlock.bBanAudience1 == visibleAudience || nowBlock.bBanAudience2 == visibleAudience){
								// pB1.color is passed here. All three slots share the same tint at
								// this point.
								PAF1.ShowBan(true, pB1.color);
								iBan1 = true;
							}else{
								PAF1.ShowBan(false, pB1.color);
							}
						}else if(tBlocks == 2){
							pB2.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[Ma.Au.dayAudience1[bloque, i]]);
							PAF2.audienceType = Ma.Au.dayAudience1[bloque,i];
							PAF2.audienceBlock = bloque;
							visibleAudience = PAF2.audienceType;
							if(nowBlock.bBanAudience1 == visibleAudience || nowBlock.bBanAudience2 == visibleAudience){
								PAF2.ShowBan(true, pB1.color);
								iBan2 = true;
							}else{
								PAF2.ShowBan(false, pB1.color);
							}
						}else{
							pB3.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[Ma.Au.dayAudience1[bloque, i]]);
							PAF3.audienceType = Ma.Au.dayAudience1[bloque,i];
							PAF3.audienceBlock = bloque;
							visibleAudience = PAF3.audienceType;
							if(nowBlock.bBanAudience1 == visibleAudience || nowBlock.bBanAudience2 == visibleAudience){
								PAF3.ShowBan(true, pB1.color);
								iBan3 = true;
							}else{
								PAF3.ShowBan(false, pB1.color);
							}
						}
					}
				}
			}
		}else{ // Friendly
			// On this day audienceType stays -1 and no ban check runs, so iBan flags stay false
			// and only sprites are set.
			PAF1.audienceType = PAF2.audienceType = PAF3.audienceType = -1;
			pB3.color = pB2.color = pB1.color = ColorFull;
			a1 = Ma.Au.dayAudience2[bloque,0];
			a2 = Ma.Au.dayAudience2[bloque,1];
			a3 = Ma.Au.dayAudience2[bloque,2];
			for(int i=0; i<=2; i++){
				if(Ma.Au.dayAudience2[bloque, i] > -1){
					tBlocks++;
					if(visible){
						if(tBlocks == 1){
							pB1.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[Ma.Au.dayAudience2[bloque, i]]);
						}else if(tBlocks == 2){
							pB2.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[Ma.Au.dayAudience2[bloque, i]]);
						}else{
							pB3.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[Ma.Au.dayAudience2[bloque, i]]);
						}
					}
				}
			}
		}

		// Filling text hover.
		if(visible){
			// Each hover text comes from the table column with the same index as its slot object.
			if(day == 0){
				IMO1.description = Ma.Gts.Text4Audience(Ma.Au.dayAudience0[bloque, 0]);
				IMO2.description = Ma.Gts.Text4Audience(Ma.Au.dayAudience0[bloque, 1]);
				IMO3.description = Ma.Gts.Text4Audience(Ma.Au.dayAudience0[bloque, 2]);
			}else if(day == 1){
				IMO1.description = Ma.Gts.Text4Audience(Ma.Au.dayAudience1[bloque, 0]);
				IMO2.description = Ma.Gts.Text4Audience(Ma.Au.dayAudience1[bloque, 1]);
				IMO3.description = Ma.Gts.Text4Audience(Ma.Au.dayAudience1[bloque, 2]);
			}else{
				IMO1.description = Ma.Gts.Text4Audience(Ma.Au.dayAudience2[bloque, 0]);
				IMO2.description = Ma.Gts.Text4Audience(Ma.Au.dayAudience2[bloque, 1]);
				IMO3.description = Ma.Gts.Text4Audience(Ma.Au.dayAudience2[bloque, 2]);
			}
			// Banned slots get localized text 442, appended in angle brackets on a new line.
			if(iBan1){
				IMO1.description += "\n<" + Ma.Gts.TheTxt[442, Ma.Gc.Lang] + ">";
			}
			if(iBan2){
				IMO2.description += "\n<" + Ma.Gts.TheTxt[442, Ma.Gc.Lang] + ">";
			}
			if(iBan3){
				IMO3.description += "\n<" + Ma.Gts.TheTxt[442, Ma.Gc.Lang] + ">";
			}
		}else{
			// Blocks that are not visible get empty hover text.
			IMO1.description = IMO2.description = IMO3.description = string.Empty;
		}

		// The entry count picks the background. A count of 0 falls through to the last branch,
		// which shows three slots with s_none sprites.
		if(tBlocks == 1){
			pBg.sprite = Ma.resourcesClass.GetAudienceByName("s_audience1");

			pB1.gameObject.SetActive(true);
			pB2.gameObject.SetActive(false);
			pB3.gameObject.SetActive(false);

			// The fidelity audience fills slot 2 only if the block is visible, the audience is
			// set, it is not already listed and it is not banned. For example, with a1=4,
			// a2=a3=-1, fidelity 7 and no bans, slot 2 shows audience 7. This check is not limited
			// to particular days.
			if(visible && nowBlock.bFidelityAudience > -1 && nowBlock.bFidelityAudience != a1 && nowBlock.bFidelityAudience != a2 && nowBlock.bFidelityAudience != a3 && nowBlock.bFidelityAudience != nowBlock.bBanAudience1 && nowBlock.bFidelityAudience != nowBlock.bBanAudience2){
				pB2.gameObject.SetActive(true);
				pB2.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[nowBlock.bFidelityAudience]);
				PAF2.audienceType = nowBlock.bFidelityAudience;
				PAF2.audienceBlock = bloque;
				PAF2.ShowFidelity(true, pB1.color);
				IMO2.description = Ma.Gts.Text4Audience(nowBlock.bFidelityAudience) + "\n<" + Ma.Gts.TheTxt[443, Ma.Gc.Lang] + ">";
			}
		}else if(tBlocks == 2){
			pBg.sprite = Ma.resourcesClass.GetAudienceByName("s_audience2");

			pB1.gameObject.SetActive(true);
			pB2.gameObject.SetActive(true);
			pB3.gameObject.SetActive(false);

			// Same rule as the one-entry case, but the fidelity icon uses the free third slot.
			if(visible && nowBlock.bFidelityAudience > -1 && nowBlock.bFidelityAudience != a1 && nowBlock.bFidelityAudience != a2 && nowBlock.bFidelityAudience != a3 && nowBlock.bFidelityAudience != nowBlock.bBanAudience1 && nowBlock.bFidelityAudience != nowBlock.bBanAudience2){
				pB3.gameObject.SetActive(true);
				pB3.sprite = Ma.resourcesClass.GetAudienceByName("s_" + Ma.Gc.AudienceGc[nowBlock.bFidelityAudience]);
				PAF3.audienceType = nowBlock.bFidelityAudience;
				PAF3.audienceBlock = bloque;
				PAF3.ShowFidelity(true, pB1.color);
				IMO3.description = Ma.Gts.Text4Audience(nowBlock.bFidelityAudience) + "\n<" + Ma.Gts.TheTxt[443, Ma.Gc.Lang] + ">";
			}
		}else{
			// All three slots are taken, so no fidelity icon is added.
			pBg.sprite = Ma.resourcesClass.GetAudienceByName("s_audience3");

			pB1.gameObject.SetActive(true);
			pB2.gameObject.SetActive(true);
			pB3.gameObject.SetActive(true);
		}

		// Every face receives the packed entry count. A fidelity icon added above is not included
		// in that count.
		PAF1.blocks = PAF2.blocks = PAF3.blocks = tBlocks;
	}


}
