/*
 * Holds a reporter's data and builds a random portrait. Portrait turns wSex into "M" or "W" and
 * wRace into "W" or "B", then picks part indices and joins them into sprite names such as
 * "bodyWW1". Random picks happen only when wSex is not 0; with wSex 0, most indices keep whatever
 * value they already had. Some parts get a name only when their index is above 0.
 */
using UnityEngine;

[System.Serializable]
public class Reporter {
	
	// GENERAL:
	
	public int wId;
	
	public string wName;
	
	public string wSurname;
	
	public string wTotalName;
	
	public int wSex;
	
	public string wSSex; //M, W
	
	public int wRace;
	
	public string wSRace; //W, B
	
	public int wSalary;
	
	public int[] wCat;//Reporter Stats
	
	// PORTRAIT:

	public int wIBody;
	
	public string wSBody = string.Empty;
	
	public int wIFace;
	
	public string wSFace = string.Empty;
	
	public int wIMouth;
	
	public string wSMouth = string.Empty;
	
	public int wIEyes;
	
	public string wSEyes = string.Empty;
	
	public int wIFaceDec;
	
	public string wSFaceDec = string.Empty;
	
	public int wIGlasses;
	
	public string wSGlasses = string.Empty;
	
	public int wIUniformDetail;
	
	public string wSUniformDetail = string.Empty;
	
	public int wIUniform;
	
	public string wSUniform = string.Empty;
	
	public int wIUniformColor;
	
	public int wIHair;
	
	public string wSHair = string.Empty;
	
	public int wIHairColor;
	
	public int wIHat;
	
	public string wSHat = string.Empty;
	
	public int wIHatColor;
	
	
	public void Portrait(){
				
				
		if(wSex == 0){
			wSSex = "M";
		}else{
			wSSex = "W";
		}
		
		if(wRace == 0){
			wSRace = "W";
		}else{
			wSRace = "B";
		}
		
		
		// Body:
		
		wIBody = 1;
		wSBody = "body"+wSSex+wSRace+wIBody;
		// END Body
		
		// Face BASICs:
		
		wIFace = Random.Range(0,2)+1;
		wSFace = "face"+wSSex+wSRace+wIFace;
		
		// END Face BASICs
		
		// Mouth:
		
		if(wSex == 0){
		}else{
			// Mouth 1–7; with wSex 0 the index keeps its current value.
			wIMouth = Random.Range(0, 7)+1;
		}
		wSMouth = "mouth"+wSSex+wIMouth;
		// END Mouth
		
		// Eyes:
		
		if(wSex == 0){
		}else{
			if(wRace == 0){
				// Eyes 1–10 for race 0 and 1–5 for race 1. Any other race code keeps the current
				// index.
				wIEyes = Random.Range(0, 10)+1;
			}else if(wRace == 1){
				wIEyes = Random.Range(0, 5)+1;
			}
		}
		wSEyes = "eyes"+wSSex+wSRace+wIEyes;
		
		// END Eyes
		
		// FaceDec:
		
		int r;
		if(wSex == 0){
		}else{
			r = Random.Range(0, 10);
			// A roll of 7–9 out of 0–9 gives a 30% chance of the face decoration.
			if(r > 6){
				wIFaceDec = 1;
			}
		}
		if(wIFaceDec > 0){
			wSFaceDec = "faceDec"+wSSex+wIFaceDec;
		}
		
		// END FaceDec
		
		// Glasses:
		
		if(wSex == 0){
		}else{
			r = Random.Range(0, 10);
			// A roll of 8–9 gives a 20% chance of glasses, chosen from types 1–6.
			if(r > 7){
				wIGlasses = Random.Range(0, 6)+1;
			}
		}
		if(wIGlasses > 0){
			wSGlasses = "glasses"+wSSex+wIGlasses;
		}
		
		// END Glasses
		
		// Uniform and uniform color:
		
		bool valid = false;
		// Draws again while the result is uniform 1 with colour 4; uniform colour is drawn for
		// both sexes.
		while(!valid){
		
			if(wSex == 0){
			}else{
				wIUniform = Random.Range(0, 5)+1;
			}
			
			wIUniformColor = Random.Range(0,8)+1;
		
			if(wIUniform == 1 && wIUniformColor == 4){
				valid = false;
			}else{
				valid = true;
			}
		}
		
		// Uniform:
		wSUniform = "uniform"+wSSex+wIUniform;
		// END Uniform
		
		// UniformDetail:
		wIUniformDetail = wIUniform;
		// The detail sprite always uses the same index as the uniform.
		wSUniformDetail = "uniformDetail"+wSSex+wIUniform;
		// END UniformDetail
		
		
		// Hair:
		
		if(wSex == 0){
		}else{
			wIHair = Random.Range(0, 4)+1;
		}
		wSHair = "hair"+wSSex+wIHair;		
		
		//HairColors:
		wIHairColor = wIUniformColor;
		// Starting equal forces at least one draw. Hair colour is 1–5, never the uniform colour,
		// and race 1 never gets colour 1.
		while(wIHairColor == wIUniformColor){
			wIHairColor = Random.Range(0, 5)+1;
			if(wRace == 1 && wIHairColor == 1){
				wIHairColor = wIUniformColor;
			}
		}
		
		// Hat:
		
		if(wSex == 0){
		}else{
			r = Random.Range(0, 10);
			// Only a roll of 9 gives a hat, a 10% chance; its colour 1–8 is drawn on its own.
			if(r > 8){
				wIHat = 1;
			}
		}
		if(wIHat > 0){
			wSHat = "hat"+wSSex+wIHat;
			wIHatColor = Random.Range(0, 8)+1;
		}
		
		// END Hat
	}
	
}
