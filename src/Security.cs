/*
 * Makes a guard sprite react when the hero passes. A coroutine checks every half second whether
 * the hero is on the guard's floor and within 75 horizontal units. SetStatus runs only when that
 * answer changes, which statusOff tracks. When alerted, the guard shows one speech-bubble line if
 * it belongs to the hero's player, and another line plus the stop sprite otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Security : MonoBehaviour {
    
    public int floor;
    public int owner;
    public MainClass Ma;
    private float theX;
    private SpriteRenderer Spr;
    public Transform charTalk;

    private string securityOn = "security_stop";
    private string securityOff = "security";

    /// <summary>
    /// True while the guard is idle.
    /// </summary>
    private bool statusOff = true;

    // Use this for initialization
    void Start() {
        // The guard's x is read once, so later moves of the guard are not followed.
        theX = transform.position.x;
        Spr = GetComponent<SpriteRenderer>();
    }

    void OnEnable()
    {
        // OnEnable runs before Start, but the coroutine waits 0.5 s before its first check, by
        // which time Start has set theX and Spr.
        DoCoroutine();
    }

    void DoCoroutine()
    {
        StartCoroutine(DistanceCoroutine());
    }

    IEnumerator DistanceCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (Ma.IsPlaying && Ma.Hero)
            {
                if (floor == Ma.HeroScript.pFloor)
                {
                    if (Mathf.Abs(theX - Ma.Hero.transform.position.x) < 75)
                    {
                        if (statusOff) SetStatus(false);
                    }
                    else
                    {
                        if (!statusOff) SetStatus(true);
                    }
                }
                else
                {
                    if (!statusOff) SetStatus(true);
                }
            }
        }
    }

    /// <summary>
    /// true returns the guard to idle: normal sprite and hidden bubble. The stop sprite is used
    /// only for another player's guard; the hero's own guard just talks.
    /// </summary>
    void SetStatus(bool state) {
        statusOff = state;

        if (state) {            
            Spr.sprite = Ma.resourcesClass.GetItemByName(securityOff);
            Ma.bocadillo.hideBocadillo();
        }
        else {
            Ma.bocadillo.objTalk = null;
            if (owner == Ma.HeroScript.pInt) {
                Ma.bocadillo.objTalk = charTalk;                
                Ma.bocadillo.setText(Ma.Gts.TheTalks[6, Ma.Gc.Lang], 3f, transform, 15f, 25f, true);
            } else {
                Spr.sprite = Ma.resourcesClass.GetItemByName(securityOn);
                Ma.bocadillo.objTalk = charTalk;                
                Ma.bocadillo.setText(Ma.Gts.TheTalks[5, Ma.Gc.Lang], 3f, transform, 15f, 25f, false);
            }
        }
    }
}
