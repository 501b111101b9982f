using UnityEngine;

/// <summary>
/// Builds the upgrade catalogue and keeps each player's studio objects in step with the upgrades
/// that player owns. Ma must be assigned before InitUpgrades runs.
/// </summary>
public class Upgrades {
    public MainClass Ma;
    private Transform lights3;
    private Transform lights7;
    private Transform lights11;
	
	// CONSTRUCTOR
	public Upgrades () {
	}
    // Init Upgrades
    public void InitUpgrades(){
        // The lamp objects are found by path once here; a scene without these paths throws before
        // any upgrade is generated.
        lights3 =  GameObject.Find("_Lights/Floor3").transform;
        lights7 = GameObject.Find("_Lights/Floor7").transform;
        lights11 = GameObject.Find("_Lights/Floor11").transform;
        GenerateUpgrades();
    }
    // Generate all the upgrades
    private void GenerateUpgrades(){
        // Every upgrade is inserted at the index equal to its uId, so ids must run 0,1,2... in
        // insertion order or Insert throws or shifts later entries.
        Upgrade TempUpgrade = new Upgrade();
        // Technician add Croma
        TempUpgrade.uId = 0;
        TempUpgrade.uCost = 50000;
        TempUpgrade.uReqFame = 0;
        // A uReqUpgrade of -1 means no prerequisite; BuyUpgrade tests for greater than -1 before
        // indexing pUpgrades with it.
        TempUpgrade.uReqUpgrade = -1;
        TempUpgrade.uSprite = "techBox";
        // Order Box, 24 upgrades, but beginning on 0
        TempUpgrade.uOrder = 0;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician add Projector
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 1;
        TempUpgrade.uCost = 50000;
        TempUpgrade.uReqFame = 0;
        TempUpgrade.uReqUpgrade = -1;
        TempUpgrade.uSprite = "techComputer";
        TempUpgrade.uOrder = 1;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician add Projector 2
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 2;
        TempUpgrade.uCost = 70000;
        TempUpgrade.uReqFame = 150;
        // Requires upgrade 1 first, so the second projector can only follow the first.
        TempUpgrade.uReqUpgrade = 1;
        TempUpgrade.uSprite = "techComputer";
        TempUpgrade.uOrder = 2;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician unlock Producer3
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 3;
        TempUpgrade.uCost = 150000;
        TempUpgrade.uReqFame = 150;
        // Requires upgrade 0, the chroma; the same gate applies to uId 5.
        TempUpgrade.uReqUpgrade = 0;
        TempUpgrade.uSprite = "techFilm";
        TempUpgrade.uOrder = 11;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician unlock Producer4
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 4;
        TempUpgrade.uCost = 300000;
        TempUpgrade.uReqFame = 300;
        // Chains on uId 3, so CheckUpgradesByPlayer shows croma3 only once croma2 was reachable.
        TempUpgrade.uReqUpgrade = 3;
        TempUpgrade.uSprite = "techFilm";
        TempUpgrade.uOrder = 12;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician unlock Actor2
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 5;
        TempUpgrade.uCost = 100000;
        TempUpgrade.uReqFame = 150;
        TempUpgrade.uReqUpgrade = 0;
        TempUpgrade.uSprite = "techStars";
        TempUpgrade.uOrder = 13;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician unlock Actor3
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 6;
        TempUpgrade.uCost = 300000;
        TempUpgrade.uReqFame = 300;
        TempUpgrade.uReqUpgrade = 5;
        TempUpgrade.uSprite = "techStars";
        TempUpgrade.uOrder = 14;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        
        // Technician Ads Upgrade SEL1
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 7;
        TempUpgrade.uCost = 200000;
        TempUpgrade.uReqFame = 150;
        TempUpgrade.uReqUpgrade = -1;
        TempUpgrade.uSprite = "techAntena";
        TempUpgrade.uOrder = 9;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician Ads Upgrade SEL2
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 8;
        TempUpgrade.uCost = 500000;
        TempUpgrade.uReqFame = 300;
        // SEL2 needs SEL1 (uId 7); both trigger the same ad rebuild when bought.
        TempUpgrade.uReqUpgrade = 7;
        TempUpgrade.uSprite = "techAntena";
        TempUpgrade.uOrder = 10;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        
        // Technician Upgrade Movies SL1
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 9;
        TempUpgrade.uCost = 50000;
        TempUpgrade.uReqFame = 50;
        TempUpgrade.uReqUpgrade = -1;
        TempUpgrade.uSprite = "techVHS";
        TempUpgrade.uOrder = 5;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician Upgrade Movies SL2
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 10;
        TempUpgrade.uCost = 70000;
        TempUpgrade.uReqFame = 150;
        // Movie list upgrades chain 9 -> 10 -> 11 -> 12 with rising fame 50, 150, 300, 450.
        TempUpgrade.uReqUpgrade = 9;
        TempUpgrade.uSprite = "techVHS";
        TempUpgrade.uOrder = 6;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician Upgrade Movies SL3
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 11;
        TempUpgrade.uCost = 150000;
        TempUpgrade.uReqFame = 300;
        TempUpgrade.uReqUpgrade = 10;
        TempUpgrade.uSprite = "techVHS";
        TempUpgrade.uOrder = 7;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician Upgrade Movies SL4
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 12;
        TempUpgrade.uCost = 200000;
        TempUpgrade.uReqFame = 450;
        TempUpgrade.uReqUpgrade = 11;
        TempUpgrade.uSprite = "techVHS";
        TempUpgrade.uOrder = 8;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician Upgrade reroll Movies list
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 13;
        TempUpgrade.uCost = 50000;
        TempUpgrade.uReqFame = 0;
        TempUpgrade.uReqUpgrade = -1;
        TempUpgrade.uSprite = "techRerollMovies";
        TempUpgrade.uOrder = 3;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician Upgrade reroll Ad list
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 14;
        TempUpgrade.uCost = 50000;
        TempUpgrade.uReqFame = 0;
        TempUpgrade.uReqUpgrade = -1;
        TempUpgrade.uSprite = "techRerollAds";
        TempUpgrade.uOrder = 4;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
        // Technician CRAZY UPGRADE for SPECIAL Movies list
        TempUpgrade = new Upgrade();
        TempUpgrade.uId = 15;
        TempUpgrade.uCost = 250000;
        TempUpgrade.uReqFame = 300;
        TempUpgrade.uReqUpgrade = -1;
        TempUpgrade.uSprite = "techSpecialMovies";
        TempUpgrade.uOrder = 20;
        Ma.Gc.Upgrades.Insert(TempUpgrade.uId,TempUpgrade);
    }
    /// <summary>
    /// Refreshes all three players; the loop bound must match the 0..2 range CheckUpgradesByPlayer
    /// accepts.
    /// </summary>
    public void CheckUpgrades(){
        // Function checking all players (Human and IA)
        for (int a = 0; a < 3; a++){
            CheckUpgradesByPlayer(a);
        }
        
    }
    /// <summary>
    /// Shows or hides this player's room objects from its upgrade flags; ids outside 0..2 are
    /// ignored silently.
    /// </summary>
    public void CheckUpgradesByPlayer(int idPlayer){
        // Function checking a player state (Human or IA)
        // Limit the test of idPlayer variable
        if (idPlayer < 0 || idPlayer > 2){
            // Stop function
            return;
        }
        // Copy the target player
        Player ThePlayer = Ma.Gc.Players[idPlayer];
        
        // A flag must define when Player pUpgrades[0:Croma] is false
        if (ThePlayer.pUpgrades[0] == false)
        {
            // The player has the "studio" view
            EnableUpgrade(Ma.StudioTrArray[idPlayer]);
            // So... the rest of views are disabled
            DisableUpgrade(Ma.DirectorTrArray[idPlayer]);
            DisableUpgrade(Ma.CromaTrArray[idPlayer]);
            DisableUpgrade(Ma.ActorTrArray[idPlayer]);
            // The school of security is also deactivated
            DisableUpgrade(Ma.SecurityTransformArray[idPlayer]);
            // The follow lamps are deactivated too
            if (idPlayer == 0){
                // Each player's lamps live on a fixed floor: player 0 on floor 3, 1 on floor 7, 2
                // on floor 11.
                DisableUpgrade(lights3);
            }else if(idPlayer == 1){
                DisableUpgrade(lights7);
            }else{
                DisableUpgrade(lights11);
            }
        }else{
            // The player has the rest of views are enabled
            DisableUpgrade(Ma.StudioTrArray[idPlayer]);
            EnableUpgrade(Ma.DirectorTrArray[idPlayer]);
            EnableUpgrade(Ma.CromaTrArray[idPlayer]);
            EnableUpgrade(Ma.ActorTrArray[idPlayer]);
            EnableUpgrade(Ma.SecurityTransformArray[idPlayer]);
            // The follow lamps are activated too
            if (idPlayer == 0){
                EnableUpgrade(lights3);
            }else if(idPlayer == 1){
                EnableUpgrade(lights7);
            }else{
                EnableUpgrade(lights11);
            }
            
            // I need to check the all upgrades editable
            if (ThePlayer.pUpgrades[4] == true){
                // Croma level 3
                Ma.CromaTrArray[idPlayer].GetComponent<SpriteRenderer>().sprite = Ma.resourcesClass.GetUpgradeByName("croma3");
            }else if(ThePlayer.pUpgrades[3] == true){
                // Croma level 2
                Ma.CromaTrArray[idPlayer].GetComponent<SpriteRenderer>().sprite = Ma.resourcesClass.GetUpgradeByName("croma2");
            }else{
                // Croma level 1
                Ma.CromaTrArray[idPlayer].GetComponent<SpriteRenderer>().sprite = Ma.resourcesClass.GetUpgradeByName("croma1");
            }
            // Same highest-first rule: upgrade 6 wins over 5 for the actor sprite.
            if (ThePlayer.pUpgrades[6] == true){
                // Actor level 3
                Ma.ActorTrArray[idPlayer].GetComponent<SpriteRenderer>().sprite = Ma.resourcesClass.GetUpgradeByName("actor3");
            }else if(ThePlayer.pUpgrades[5] == true){
                // Actor level 2
                Ma.ActorTrArray[idPlayer].GetComponent<SpriteRenderer>().sprite = Ma.resourcesClass.GetUpgradeByName("actor2");
            }else{
                // Actor level 1
                Ma.ActorTrArray[idPlayer].GetComponent<SpriteRenderer>().sprite = Ma.resourcesClass.GetUpgradeByName("actor1");
            }
        }
        
        // A flag must define when Player pUpgrades[1] is false, because the IA can change it
        if (ThePlayer.pUpgrades[1] == true){
            // Technician has any Projector
            EnableUpgrade(Ma.WorkerTrArray[idPlayer,0]);
        }else{
            // Technician has not Projector
            DisableUpgrade(Ma.WorkerTrArray[idPlayer,0]);
        }
        
        // A flag must define when Player pUpgrades[2] is false, because the IA can change it
        if (ThePlayer.pUpgrades[2] == true){
            // Technician has a Projector
            EnableUpgrade(Ma.WorkerTrArray[idPlayer,3]);
        }else{
            // Technician has not any Projector
            DisableUpgrade(Ma.WorkerTrArray[idPlayer,3]);
        }
    }
    /// <summary>
    /// Returns 0 on success, 1 already owned, 2 too little fame, 3 prerequisite missing, 4 too
    /// little money. Checks run in that order and only the first failure is reported.
    /// </summary>
    public int BuyUpgrade(int playerId, int theUpgrade){
        Debug.Log("*** Player [" + playerId + "] wants to buy the upgrade ["+theUpgrade+"]");
        Player ThePlayer = Ma.Gc.Players[playerId];
        // If the player isn't the Human Player, the action is true
        if (ThePlayer.isHuman == false){
            Debug.Log("+ BOT + Bought");
            ThePlayer.pUpgrades[theUpgrade] = true;
            return 0;
        }
        
        // theUpgrade indexes both Upgrades and pUpgrades; an id outside either range throws.
        Upgrade TheUpgrade = Ma.Gc.Upgrades[theUpgrade];
        // When the player isn't a bot
        int returnValue = 0;
        if (ThePlayer.pUpgrades[theUpgrade] == true){
            // The player already have the upgrade
            Debug.Log("- ERROR - The player already have the upgrade");
            returnValue = 1;
        }else if(ThePlayer.pFame < TheUpgrade.uReqFame){
            // The player doesnt have enough fame
            Debug.Log("- ERROR - The player doesnt have enough fame");
            returnValue = 2;
        }else if(TheUpgrade.uReqUpgrade > -1 && ThePlayer.pUpgrades[TheUpgrade.uReqUpgrade] == false){
            // The player doesnt have the required upgrade
            Debug.Log("- ERROR - The player doesnt have the required upgrade");
            returnValue = 3;
        }else if(TheUpgrade.uCost > ThePlayer.pMoney){
            // The player doesnt have enough money for the upgrade
            Debug.Log("- ERROR - The player doesnt have enough money for the upgrade");
            returnValue = 4; 
        }else{
            // All conditions are OK, the player can buy the upgrade
            Debug.Log("+ OK + The player bought the upgrade");
            // Set the transaction
            ThePlayer.modifyMoney(-TheUpgrade.uCost,false);
            // And the player has the upgrade
            ThePlayer.pUpgrades[theUpgrade] = true;
            returnValue = 0;
            // Depending the upgrade, the IA can ask for reorg of movies and ads in the table
            if (TheUpgrade.uId == 5){
                // New actor; Force to reset the IA
                Ma.Ac.redoActors(); // This will done the reset of worker who work on it
            }else if(TheUpgrade.uId == 6){
                // New actor; Force to reset the IA
                Ma.Ac.redoActors(); // This will done the reset of worker who work on it
            }else if(TheUpgrade.uId == 7){
                // Upgrade for no negative effects of the ads
                Ma.Ads.RemoveAdsUpgrade(); // Search in all Arr to cancel the ads with respective upgrade (if any negative ads is done, also cancel ticket effect)
                Ma.S_Ads.redoArrAds();
            }else if(TheUpgrade.uId == 8){
                // Upgrade for no negative effects of the ads
                Ma.Ads.RemoveAdsUpgrade(); // Search in all Arr to cancel the ads with respective upgrade (if any negative ads is done, also cancel ticket effect)
                Ma.S_Ads.redoArrAds();
            }else if(TheUpgrade.uId == 9){ 
                Ma.S_Movies.redoArrMovies();
                
                // Only raises the hero's status to 1; a higher status is left as is.
                if (Ma.HeroScript.pStatus < 1) {
                    Ma.HeroScript.pStatus = 1;
                }
            }else if(TheUpgrade.uId == 10){
                Ma.S_Movies.redoArrMovies();
            }else if(TheUpgrade.uId == 11){
                Ma.S_Movies.redoArrMovies();
            }else if(TheUpgrade.uId == 12){
                Ma.S_Movies.redoArrMovies();
            }
            // If the hero pay the upgrade, show a combatLog
            if(ThePlayer.pInt == Ma.HeroScript.pInt){
                // COMBATLOG
                string aux = Ma.Gts.TheCombatlogTxt[11,Ma.Gc.Lang].Replace("%UPGRADE%",Ma.Gts.TheUpgrades[TheUpgrade.uId,Ma.Gc.Lang]);
                aux = aux.Replace("%GOLD%",Ma.FormatGold(TheUpgrade.uCost));
                Ma.GL.SetText(aux);
                // GRAPH
                Ma.Gr.InsertMovement(Ma.HeroScript.pInt,Ma.Gt.tDay,21,TheUpgrade.uCost);
            }
            
        }
        
        return returnValue;
    }
    /// <summary>
    /// Calls SetStatusUnlock on each computer rival that exists and whose status is below
    /// newStatus; rivals already at or above it are left alone.
    /// </summary>
    public void IAUnlockStatus(int newStatus){
        // If the IA is on and the newstatus is bigger, the ia is update
        if (Ma.NPC1IA != null && Ma.NPC1Script.pStatus < newStatus){
            Ma.NPC1IA.SetStatusUnlock();
        }
        // If the IA is on and the newstatus is bigger, the ia is update
        if (Ma.NPC2IA != null && Ma.NPC2Script.pStatus < newStatus){
            Ma.NPC2IA.SetStatusUnlock();
        }
    }
    // DISABLE UPGRADE ON/OFF PORTERING
    private void DisableUpgrade(Transform TR){
        TR.gameObject.SetActive(false);
    }
    // ENABLE UPGRADE ON/OFF PORTERING
    private void EnableUpgrade(Transform TR){
        TR.gameObject.SetActive(true);
    }
}
