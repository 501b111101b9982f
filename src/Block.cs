/*
 * Holds one block's state: slot indices where -1 means empty (movie, marketing, ad, fidelity), a
 * lock flag per kind plus an awards lock, and audience figures. The reset methods clear one kind
 * or all, and isBlocked turns a type code into the matching lock test.
 */
using UnityEngine;

[System.Serializable]
public class Block {

    public int bMovie = -1, bMarketing = -1, bAd = -1;
    public int bNumeral, bNumeralAd, bNumeralMarketing, bNumeralFidelity, bNumeralEpisode;
    public bool bShowAudience, bBlockAwards;
    public bool bBlockedMarketing, bBlocked, bBlockedAd;
    public bool bPirateFail;
    public int bAudienceNum;
    public float bAudiencePer;
    public int bFidelity = -1, bFidelityAudience = -1;
    public bool bBlockAdOk, bBlockMarketingOk;
    public int bBanAudience1 = -1, bBanAudience2 = -1;

    // Constructor
    public Block(){

    }

    #region FUNCTIONS
    /// <summary>
    /// Type 0 tests the marketing lock, 1 the main lock and 2 the ad lock. An awards block counts
    /// as locked for every type, and any other code returns false.
    /// </summary>
    public bool isBlocked(int type){

        if (bBlockAwards) return true;

        if (type == 0 && bBlockedMarketing) return true;
        if (type == 1 && bBlocked) return true;
        if (type == 2 && bBlockedAd) return true;

        return false;

    }
    /// <summary>
    /// Clears every slot index and lock flag, but leaves the audience, fidelity-audience, ban and
    /// other numeral fields untouched.
    /// </summary>
    public void resetBlock(){

        this.bMovie = -1;
        this.bMarketing = -1;
        this.bAd = -1;
        this.bFidelity = -1;

        this.bBlocked = false;
        this.bBlockedAd = false;
        this.bBlockedMarketing = false;
        this.bPirateFail = false;
        this.bBlockAwards = false;

        this.bNumeral = 0;
    }
    public void resetMovie(){
        this.bMovie = -1;
        this.bBlocked = false;
        this.bNumeral = 0;
    }
    public void resetAd(){
        this.bAd = -1;
        this.bBlockedAd = false;
    }
    public void resetMarketing(){
        this.bMarketing = -1;
        this.bBlockedMarketing = false;
    }
    public void resetFidelity(){
        this.bFidelity = -1;
        this.bFidelityAudience = -1;
        bBlockedMarketing = false;
    }
    /// <summary>
    /// Sets both the awards lock and the main lock with numeral 1. resetMovie clears only the main
    /// lock, while resetBlock clears both.
    /// </summary>
    public void setAward(){
        this.bBlockAwards = true;
        this.bBlocked = true;
        this.bNumeral = 1;
    }
    #endregion
}
