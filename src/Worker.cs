using UnityEngine;

/// <summary>
/// Serializable, so these public fields are kept by Unity serialization.
/// </summary>
[System.Serializable]
public class Worker {
    // Photo.............
    // Person............
    public int wId;
    public string wName;
    public string wSurname;
    public string wTotalName;
    public int wSex;
    public string wSSex;
    public int wRace;
    public string wSRace;
    public int wType;
    public int wSalary;
    /// <summary>
    /// -1 for owner and desk means unassigned.
    /// </summary>
    public int wOwner = -1;
    public int wDesk = -1;
    public int wWorking = 0;
    public int wWorkingType = 0;
    public bool wWorkingScriptPreSequel = false;
    public int wWorkingScriptId = -1;
    public int wWorkingScriptGenre = -1;
    public float wWorkingTimeLeft = 0;
    public float wWorkingTimeTotal = 0;
    public int wWorkingScriptPreSequelId = -1;
    public int wWorkingFinished = 0;
    public bool wWorkingUltimate = false;
    public int wLevel = 1;
    //  Icon........
    public int wIBody = 0;
    public string wSBody = "";
    public int wIFace = 0;
    public string wSFace = "";
    public int wIMouth = 0;
    public string wSMouth = "";
    public int wIEyes = 0;
    public string wSEyes = "";
    public int wIFaceDec = 0;
    public string wSFaceDec = "";
    public int wIGlasses = 0;
    public string wSGlasses = "";
    public int wIUniformDetail = 0;
    public string wSUniformDetail = "";
    public int wIUniform = 0;
    public string wSUniform = "";
    public int wIUniformColor = 0;
    public int wDayHired = 0;
    public int wIHair = 0;
    public string wSHair = "";
    public int wIHairColor = 0;
    public int wIHat = 0;
    public string wSHat = "";
    public int wIHatColor = 0;
    // Skill Category
    public float[] skCat;
    
	// CONSTRUCTOR
	public Worker () {}
    
    /// <summary>
    /// The raise uses the new level. Salary 1000 going to level 2 becomes 1000 + 1000*0.15*2 =
    /// 1300; the cast truncates.
    /// </summary>
    public void LevelUp(){
        // Improve explotation
        wLevel++;
        // Salary obviously fix
        wSalary = wSalary + (int)(wSalary*0.15f*wLevel);
    }
    /// <summary>
    /// Builds sprite names from sex and race codes plus random part indices. Parts for wSex 0 stay
    /// at their field values, which start at 0 or 1.
    /// </summary>
    public void Portrait(){
        // Truncated string Male or Female
        if (wSex == 0){
            wSSex = "M";
        }else{
            wSSex = "W";
        }
        // Truncated string White or Black
        if (wRace == 0){
            wSRace = "W";
        }else{
            wSRace = "B";
        }
        // Body, only one image
        wIBody = 1;
        wSBody = "body"+wSSex+wSRace+wIBody;
        // random.Range - Face
        wIFace = Random.Range(0,2)+1;
        wSFace = "face"+wSSex+wSRace+wIFace;
        // random.Range - Mouth
        if (wSex == 0){
            // D'o not need to be random, only one image
        }else{
            // Gives 1..7; with an exclusive top, the +1 keeps index 0 unused.
            wIMouth = Random.Range(0,7)+1;
        }
        wSMouth = "mouth"+wSSex+wIMouth;
        // random.Range - Eyes
        if (wSex == 0){
            
        }else{
            if (wRace == 0){ // White Eyes
                wIEyes = Random.Range(0,10)+1;
            }else if (wRace == 1){ // Black Eyes
                wIEyes = Random.Range(0,5)+1;
            }
        }
        wSEyes = "eyes"+wSSex+wSRace+wIEyes;
        // random.Range - FaceDec
        if (wSex == 0){
            // D'o not need to be random, 0 is for non dec
        }else{
            int tmp = Random.Range(0,10);
            // tmp is 0..9, so values 7-9 give a three in ten chance.
            if (tmp > 6){
                wIFaceDec = 1;
            }
        }
        if (wIFaceDec > 0){
            wSFaceDec = "faceDec"+wSSex+wIFaceDec;
        }
        // random.Range - Glasses
        if (wSex == 0){
            // D'o not need to be random, 0 is for no glasses
        }else{
            int tmp = Random.Range(0,10);
            if (tmp > 7){
                wIGlasses = Random.Range(0,6)+1;
            }
        }
        if (wIGlasses > 0){
            wSGlasses = "glasses"+wSSex+wIGlasses;
        }
        
        // random.Range - Uniform and color
        bool flagTordera = false;
        // Redraws until the combination uniform 1 with colour 4 is avoided.
        while (!flagTordera){
            // Gender only for random.Range
            if (wSex == 0){
                // D'o not need to be random, only one image
            }else{
                wIUniform = Random.Range(0,5)+1;
            }
            wIUniformColor = Random.Range(0,8)+1;
            // Detect "Tordura" with a manually combination... without shame... more elegant... pffffff
            if (wIUniform == 1 && wIUniformColor == 4){
                flagTordera = false;
            }else{
                flagTordera = true;
            }
        }
        
        wSUniform = "uniform"+wSSex+wIUniform;
        // The detail sprite always uses the uniform's index.
        wIUniformDetail = wIUniform;
        wSUniformDetail = "uniformDetail"+wSSex+wIUniform;
        // random.Range - Hair
        if (wSex == 0){
            // D'o not need to be random, only one image
        }else{
            wIHair = Random.Range(0,4)+1;
        }
        wSHair = "hair"+wSSex+wIHair;
        // Hair color must differ from the uniform color
        wIHairColor = wIUniformColor;
        // Starting equal forces at least one draw. With uniform colour 6..8 the first draw always
        // differs. For a worker with wRace 1, colour 1 is reset to the uniform colour so the loop
        // draws again.
        while (wIHairColor == wIUniformColor){
            wIHairColor = Random.Range(0,5)+1;
            // Black workers never get hair color 1
            if(wRace == 1 && wIHairColor == 1){ wIHairColor = wIUniformColor; }
        }
        // random.Range - Hat
        if (wSex == 0){
            // D'o not need to be random, 0 is for no hat
        }else{
            int tmp = Random.Range(0,10);
            // Only a tmp of 9 gives a hat, a one in ten chance.
            if (tmp > 8){
                wIHat = 1;
            }
        }
        if (wIHat > 0){
            wSHat = "hat"+wSSex+wIHat;
            wIHatColor = Random.Range(0,8)+1;
        }
        
        // Type 6 overrides glasses and uniform colour after the random draws, so this call must
        // stay last.
        if(wType == 6){
            DoHacker();
        }
        
    }
    public void DoHacker() // hacker antifaz
    {
        wIGlasses =1;
        wSGlasses ="antifaz";
        wIUniformColor = 0;	
    }
}
