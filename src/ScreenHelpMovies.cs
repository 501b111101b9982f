/*
 * Shows a help panel for the movie listings, whose text names each subcategory label in its
 * display colour. Awake puts every child renderer on the "ParrillaFilms" sorting layer and caches
 * the description mesh. Start hides the panel. ShowScreen activates it, rebuilds the description
 * through SetHelp and records "helpmoviestutorial" in Ma.NameModalScreen.
 */
using System;
using UnityEngine;
using Random = System.Random;

public class ScreenHelpMovies : MonoBehaviour
{
    public MainClass Ma;
    private TextMesh textDescription;
    private TextSize TSDescription;
    /// <summary>
    /// Starts true so the HideScreen call in Start gets past its guard and deactivates the object;
    /// after that each method returns early when the panel is already in the requested state.
    /// </summary>
    private bool screenEnabled = true;

    void Awake()
    {
        foreach (Transform item in transform)
        {
            if (item.GetComponent<Renderer>() != null)
            {
                // Every renderer child first gets order 250; Bg and BgMask are then lowered to 245
                // and 240 so they draw behind the text.
                item.GetComponent<Renderer>().sortingOrder = 250;
                item.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";

                if (item.name == "TxtType")
                {
                    // TxtType keeps order 250 and is not cached.
                    continue;
                }
                else if (item.name == "TxtDescription")
                {
                    textDescription = item.GetComponent<TextMesh>();
                    TSDescription = new TextSize(textDescription);
                }
                else if (item.name == "Bg")
                    item.GetComponent<Renderer>().sortingOrder = 245;
                else if (item.name == "BgMask")
                    item.GetComponent<Renderer>().sortingOrder = 240;
            }
        }
    }

    void Start()
    {
        HideScreen();
    }

    public void SetHelp()
    {
        // Text entry 565 in the current language is the template, rebuilt on every show, so it
        // follows the language in use at that moment.
        string tdesc = Ma.Gts.TheTxt[565, Ma.Gc.Lang];

        // The cult label uses -1 and the other labels use 1 to 5. string.Replace leaves the text
        // unchanged when a token is absent.
        tdesc = tdesc.Replace("%LBL_CULT%", Ma.Mo.GetSubCategoryColorString(-1, true, true, false));
        tdesc = tdesc.Replace("%LBL_16%", Ma.Mo.GetSubCategoryColorString(1, true, true, false));
        tdesc = tdesc.Replace("%LBL_XXX%", Ma.Mo.GetSubCategoryColorString(2, true, true, false));
        tdesc = tdesc.Replace("%LBL_GLAM%", Ma.Mo.GetSubCategoryColorString(3, true, true, false));
        tdesc = tdesc.Replace("%LBL_CAR%", Ma.Mo.GetSubCategoryColorString(4, true, true, false));
        tdesc = tdesc.Replace("%LBL_ANI%", Ma.Mo.GetSubCategoryColorString(5, true, true, false));

        textDescription.text = tdesc;
        // Runs after the text is assigned, because fitting measures the final string against a
        // width of 630.
        TSDescription.FitToWidth(630f);
    }

    public void ShowScreen()
    {
        if (screenEnabled == true) return;
        gameObject.SetActive(true);
        screenEnabled = true;
        SetHelp();
        Ma.NameModalScreen = "helpmoviestutorial";
    }

    public void HideScreen()
    {
        if (screenEnabled == false) return;
        screenEnabled = false;
        gameObject.SetActive(false);
    }
}
