/*
 * Shows the production status of one script over a director picture: a progress bar and time left
 * while producing, an email icon while paused, and a done marker when finished. Update polls the
 * script every frame, and the skillEnabled, skillEnabledDone and isPaused flags stop the show and
 * hide calls from repeating on each frame. theScript is assigned only by DoWorking from idScript,
 * so a caller must set idScript and call DoWorking before Update does anything. ClearWorking
 * detaches the script again.
 */
using UnityEngine;

public class DirectorPicture : MonoBehaviour
{
    public MainClass Ma;

    TextMesh skillTimeTxt;
    SpriteRenderer skillBarBarSpr;
    SpriteRenderer skillDone;

    // Parents
    Transform skillBar;
    Transform productionEmail;
    Transform productionTable;

    bool skillEnabled;
    bool skillEnabledDone;

    Script theScript;

    bool isPaused;
    /// <summary>
    /// Index into Ma.Gc.Scripts; -1 means no script is attached.
    /// </summary>
    public int idScript = -1;

    void Awake()
    {
        foreach (Transform T in gameObject.transform)
        {
            if (T.name == "skillDone")
            {
                skillDone = T.GetComponent<SpriteRenderer>();
            }
            else if (T.name == "skillBar")
            {
                skillBar = T;
                // The bar's first child is the fill sprite that Update scales.
                skillBarBarSpr = T.GetChild(0).GetComponent<SpriteRenderer>();
            }
            else if (T.name == "skillTime")
            {
                T.GetComponent<Renderer>().sortingLayerName = "Building";
                T.GetComponent<Renderer>().sortingOrder = 4;
                skillTimeTxt = T.GetComponent<TextMesh>();
            }
            else if (T.name == "productionEmail")
            {
                productionEmail = T;
            }
            else if (T.name == "productionTable")
            {
                productionTable = T;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Si estoy en un juego
        if (Ma.IsPlaying && theScript != null)
        {
            if (theScript.sInProduction)
            {
                if (theScript.sProductionFinished)
                {
                    if (!skillEnabledDone)
                    {
                        DoDone();
                    }
                }
                else if (theScript.sProductionPaused)
                {
                    // Runs on every frame while paused; it only sets states, so the repeats change
                    // nothing.
                    DoProductionPaused(true);
                }
                else
                {
                    if (!skillEnabled)
                    {
                        DoWorking();
                    }

                    // Leaving pause shows the timer again and hides the email icon.
                    if (isPaused)
                    {
                        DoProductionPaused(false);
                    }

                    skillTimeTxt.text = Ma.FormatTimeMin2Str((int)theScript.sProductionTimeLeft);


                    // The X scale is the elapsed fraction: a total of 120 with 30 left gives 1 -
                    // 0.25 = 0.75.
                    skillBarBarSpr.transform.localScale = new Vector2((1 - (theScript.sProductionTimeLeft / theScript.sProductionTimeTotal)) / 1f, 1);
                }

                productionTable.gameObject.SetActive(true);
            }
            else
            {
                // Once the script leaves production everything is hidden and theScript is set to
                // null, so Update stops until DoWorking attaches a script again.
                ClearWorking();
            }
        }
    }

    public void DoProductionPaused(bool statePause)
    {
        if (statePause)
        {
            isPaused = true;
            skillTimeTxt.transform.gameObject.SetActive(false);
            productionEmail.gameObject.SetActive(true);
        }
        else
        {
            isPaused = false;
            skillTimeTxt.gameObject.SetActive(true);
            productionEmail.gameObject.SetActive(false);
        }
    }

    public void DoWorking()
    {
        // With idScript at -1, the current script is kept.
        if (idScript > -1)
        {
            theScript = Ma.Gc.Scripts[idScript];
        }

        productionEmail.gameObject.SetActive(false);
        skillTimeTxt.gameObject.SetActive(true);
        skillBar.gameObject.SetActive(true);
        skillEnabled = true;
    }

    public void EndWorking()
    {
        productionEmail.gameObject.SetActive(false);
        skillTimeTxt.gameObject.SetActive(false);
        skillBar.gameObject.SetActive(false);
        skillEnabled = false;
    }

    public void DoDone()
    {
        if (skillEnabled)
        {
            EndWorking();
        }

        productionEmail.gameObject.SetActive(false);
        skillDone.gameObject.SetActive(true);
        skillEnabledDone = true;
    }

    public void EndDone()
    {
        skillDone.gameObject.SetActive(false);
        skillEnabledDone = false;
        // Hiding the done marker also hides the table that Update shows during production.
        productionTable.gameObject.SetActive(false);
    }

    public void ClearWorking()
    {
        EndWorking();
        EndDone();
        idScript = -1;
        theScript = null;
    }
}
