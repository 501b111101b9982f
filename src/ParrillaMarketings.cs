/*
 * Builds a vertical list of the hero's marketing rows followed by fidelity rows, each a tagged
 * child clone. DoMarketings fills two sorted lists when marketingsLoaded is false, then
 * DrawMarketings instantiates the rows and sets marketingsLoaded. RemoveMarketings destroys the
 * clones and clears that flag, so the next DoMarketings rebuilds the lists from current game data.
 * SortBy clears, stores the category, then redraws from the existing lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParrillaMarketings : MonoBehaviour {

    public GameObject thePrefab;
    public GameObject thePrefabFidelity;
    public MainClass Ma;
    ParrillaMarketingItem PMI;
    ParrillaFidelityItem PFI;
    private Bounds theBounds;
    public bool marketingsLoaded;

    /// <summary>
    /// Keys are id strings, so rows follow string order ("10" before "9"); values index into
    /// Ma.Gc.Marketings or Ma.Gc.Fidelitys.
    /// </summary>
    SortedList <string,int> listMarketings;
    SortedList <string,int> listFidelitys;

    public int sortMarketings;
    public int sortHeight=60;

	// Use this for initialization
	void Start () {
        listFidelitys = new SortedList<string, int>();
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void SortBy(int category)
    {
        RemoveMarketings();
        sortMarketings = category;
        DrawMarketings();        
    }

    public void RemoveMarketings()
    {
        marketingsLoaded = false;
        // The tag search covers the whole scene, so any object tagged MarketingCloned or
        // FidelityCloned is destroyed, not only children of this object.
        GameObject[] go = GameObject.FindGameObjectsWithTag("MarketingCloned");
        if (go.Length > 0)
        {
            foreach (GameObject theGO in go)
            {
                Destroy(theGO);
            }
        }
        GameObject[] go2 = GameObject.FindGameObjectsWithTag("FidelityCloned");
        if (go2.Length > 0)
        {
            foreach (GameObject theGO in go2)
            {
                Destroy(theGO);
            }
        }
        // SortBy assigns sortMarketings after this call, so the reset only sticks when
        // RemoveMarketings is called directly.
        sortMarketings = 0;
    }

    /// <summary>
    /// listMarketings is only created by DoMarketings, so that must run first; its count sets the
    /// number of marketing rows.
    /// </summary>
    void DrawMarketings()
    {
        int i, p, MaN;
        float newY = transform.position.y-20;

        GameObject dummy;
        Marketing theMarketing;
        Fidelity theFidelity;

        float nextY=0;

        // MARKTINGS

        MaN = listMarketings.Count;
        p = 0;

        for (i = 0; i < MaN; i++)
        {
            // The prefab carries several item scripts; the ones not used for this row type are
            // removed so only the marketing item stays.
            dummy = Instantiate(thePrefab, transform.position, Quaternion.identity) as GameObject;
            Destroy(dummy.GetComponent<ParrillaFilmItem>());
            Destroy(dummy.GetComponent<ParrillaAdItem>());
            Destroy(dummy.GetComponent<ParrillaFidelityItem>());
            PMI = dummy.GetComponent<ParrillaMarketingItem>();
            PMI.Ma = Ma;
            // Seleccionar en función del MarketingId
            theMarketing = Ma.Gc.Marketings[listMarketings.Values[i]];
            PMI.SetMarketing(theMarketing.maId);
            dummy.name = "mk_" + (p * MaN + i);
            dummy.transform.parent = transform;
            dummy.tag = "MarketingCloned";
            // p stays 0, so row i sits 36 units below the previous one, starting 20 below this
            // object; e.g. with y 100, three rows land at 80, 44 and 8.
            dummy.transform.position = new Vector2(dummy.transform.position.x, newY - (i + p * 10) * 36);            
            // After the loop nextY is count * 36 (108 for three rows), the offset where fidelity
            // rows start; with no marketings it stays 0.
            nextY = (i+p*10+1)*36;
        }

        // FIDELITY

        MaN = listFidelitys.Count;
        
        for (i = 0; i < MaN; i++)
        {
            dummy = Instantiate(thePrefabFidelity, transform.position, Quaternion.identity) as GameObject;
            Destroy(dummy.GetComponent<ParrillaFilmItem>());
            Destroy(dummy.GetComponent<ParrillaAdItem>());
            Destroy(dummy.GetComponent<ParrillaMarketingItem>());
            PFI = dummy.GetComponent<ParrillaFidelityItem>();
            PFI.Ma = Ma;
            theFidelity = Ma.Gc.Fidelitys[listFidelitys.Values[i]];
            PFI.SetFidelity(theFidelity.fId);
            dummy.name = "fi_" + (p * MaN + i);
            dummy.transform.parent = transform;
            dummy.tag = "FidelityCloned";
            // Continuing the example, the first fidelity row lands at 80 - 108 = -28.
            dummy.transform.position = new Vector2(dummy.transform.position.x, newY - nextY - (i + p * 10) * 36);
        }


        marketingsLoaded = true;
    }

    public void DoMarketings()
    {
        if(!marketingsLoaded)
        {
            int i;
            listMarketings = new SortedList<string, int>(); 
            
            
            int listMaN = Ma.HeroScript.pMarketings.Count;
            for (i = 0; i < listMaN; i++)
            {
                Marketing theMarketing = Ma.Gc.Marketings[Ma.HeroScript.pMarketings[i]];                
                // SortedList.Add throws on a duplicate key, so the same maId twice in pMarketings
                // would stop the build.
                listMarketings.Add(theMarketing.maId.ToString(), Ma.HeroScript.pMarketings[i]);
            }

            listFidelitys = new SortedList<string, int>();

            listMaN = Ma.Gc.Fidelitys.Count;
            for (i = 0; i < listMaN; i++)
            {
                // Only non-null fidelities owned by the current hero (pInt) with at least one
                // block are listed, keyed by fId and storing their array index.
                if(Ma.Gc.Fidelitys[i] != null)
                {
                    if(Ma.Gc.Fidelitys[i].fOwner == Ma.HeroScript.pInt)
                    {
                        if(Ma.Gc.Fidelitys[i].fBlocks > 0)
                        {
                            Fidelity theFidelity = Ma.Gc.Fidelitys[i];
                            listFidelitys.Add(theFidelity.fId.ToString(), i);
                        }
                    }
                }
            }
           
        }

        DrawMarketings();
    }
}
