/*
 * Acts as one sort button of the schedule screens. Awake puts every child on the ParrillaFilms
 * layer, caches the "tSort" text (order 31, its starting color kept as the off color) and "Bg"
 * (order 30), and reads the on color from Ma.Gc, so Ma must be set before Awake. A click passes
 * this button's category to whichever of Pa, S_Movies or S_Ads is active, checked in that order,
 * and SetActive highlights only the button whose category matches.
 */
using UnityEngine;

public class parrrillaSort : MonoBehaviour {

    public MainClass Ma;

    public bool active;
    public int category;
    private TextMesh tSort;
    private SpriteRenderer Bg;
    private Color colOff;
    private Color colOn;

	void Awake () {
        foreach (Transform child in transform)
        {
            // Every child must have a Renderer, or this line fails.
            child.GetComponent<Renderer>().sortingLayerName="ParrillaFilms";
            if(child.name=="tSort")
            {
                child.GetComponent<Renderer>().sortingOrder = 31;
                tSort = child.GetComponent<TextMesh>();
                colOff = tSort.color;
            }
            else if (child.name == "Bg")
            {
                child.GetComponent<Renderer>().sortingOrder = 30;
                Bg = child.GetComponent<SpriteRenderer>();
            }
        }

        colOn = Ma.Gc.Cwhite;
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnMouseUp()
    {
        if(Ma.Pa.gameObject.activeSelf)
        {
            Ma.Pa.SortBy(category);
        }
        else if (Ma.S_Movies.gameObject.activeSelf)
        {
            Ma.S_Movies.redoBySort(category);
        }
        else if (Ma.S_Ads.gameObject.activeSelf)
        {
            Ma.S_Ads.redoBySort(category);
        }
        
    }

    public void SetActive(int cat)
    {
        if(cat==category)
        {
            active = true;
            Bg.sprite = Ma.resourcesClass.GetParrillaByName("parrillaSortBotOn");
            tSort.color = colOn;
        }
        else
        {
            active = false;
            Bg.sprite = Ma.resourcesClass.GetParrillaByName("parrillaSortBotOff");
            tSort.color = colOff;
        }
    }

    void OnMouseEnter()
    {
        // Hover swaps the background only on inactive buttons, so the active button keeps its on
        // look.
        if(!active)
        {
            Bg.sprite = Ma.resourcesClass.GetParrillaByName("parrillaSortBotOn");
        }
    }

    void OnMouseExit()
    {
        if (!active)
        {
            Bg.sprite = Ma.resourcesClass.GetParrillaByName("parrillaSortBotOff");
        }
    }
}
