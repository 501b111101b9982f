/*
 * Drives one card in the worker hiring screen, showing a worker or reporter. Awake links to the
 * MainClass on "_Main" and caches child renderers by name. Draw or DrawReporter fills the card,
 * while SetWorkerId must have set theWorker before hovering or hiring, since those read it. A
 * click, on release on desktop or on a second tap on tablet, opens the shared confirm dialog and
 * locks this card; Update then polls the dialog and, on acceptance with enough money, hires the
 * worker, closes the screen and tips, replaces the card and records a money movement.
 */
using UnityEngine;

public class WorkerItem : MonoBehaviour {

    public SpriteRenderer pSpr;
    public SpriteRenderer bgSpr;
    public SpriteRenderer starsSpr;
    public MainClass Ma;
    WorkerPicture WPS;
    TextMesh tName;
    TextMesh tType;
    TextMesh tSalary;
    public int workerId;
    public int pos;
    public int desk;
    public int posArray;
    Vector2 mousePosition;
    public bool pSprActive;
    private bool tipEnabled=true;
    string auxText;
    bool locked;
    Worker theWorker;


    /// <summary>
    /// Children with renderers go to the FloatLayout layer at order 33, except Bg (32) and Name
    /// (35); any child without a Renderer is taken as the WorkerPicture holder.
    /// </summary>
    void Awake () {
        pSprActive = true;
        Ma = GameObject.Find("_Main").GetComponent<MainClass>();
        pSpr = transform.GetComponent<SpriteRenderer>();
        foreach (Transform child in transform)
        {
            if (child.GetComponent<Renderer>() != null)
            {
                child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                child.GetComponent<Renderer>().sortingOrder = 33;
                if (child.name == "Bg")
                {
                    child.GetComponent<Renderer>().sortingOrder = 32;
                    bgSpr = child.GetComponent<SpriteRenderer>();
                }
                else if (child.name == "Name")
                {
                    tName = child.GetComponent<TextMesh>();
                    child.GetComponent<Renderer>().sortingOrder = 35;
                }
                else if (child.name == "Type")
                {
                    tType = child.GetComponent<TextMesh>();
                }
                else if (child.name == "Salary")
                {
                    tSalary = child.GetComponent<TextMesh>();
                }
                else if (child.name == "Stars")
                {
                    starsSpr = child.GetComponent<SpriteRenderer>();
                }
            }
            else
            {
                WPS = child.GetComponent<WorkerPicture>();
                WPS.Ma = Ma;
            }
        }
        
	}

    public void SetWorkerId()
    {
        theWorker = Ma.Gc.Workers[workerId];
    }
	
	// Update is called once per frame
	void Update () {
        // ConfirmScreenName is shared by all cards, so locked picks out the one card that opened
        // the dialog.
        if(Ma.ConfirmScreenName == "WorkerItem")
        {
            if(locked)
            {
                if(Ma.Confirm.confirmStatus==1)
                {
                    // modifyMoney returns false when the charge is not made; then nothing is
                    // hired, but the answer is still consumed below.
                    if(Ma.HeroScript.modifyMoney(-theWorker.wSalary, false))
                    {
                        locked = false;
                        Ma.Wo.HireWorker(Ma.HeroScript.pInt, workerId, Ma.S_Workers.Desk, true);
                        Ma.S_Workers.HideScreen();
                        Ma.WorkerTip.HideTip();
                        Ma.WorkerTipText.HideTip();
                        Ma.Wo.ReplaceWorker(posArray);
                        Ma.Gr.InsertMovement(Ma.HeroScript.pInt, Ma.Gt.tDay, 2, theWorker.wSalary);
                    }                  
                }
                // Any nonzero status, accepted or not, is reset so the same answer is not handled
                // again on the next frame.
                if(Ma.Confirm.confirmStatus != 0)
                {
                    Ma.Confirm.ResetStatus();
                    locked = false;
                }
            }
            
        }
	}

    void Unload()
    {
    }

    void Load()
    {
        this.gameObject.SetActive(true);
        this.transform.GetComponent<BoxCollider2D>().enabled=true;
    }

    public void SetVisibility(bool state)
    {
        Renderer[] childs = GetComponentsInChildren<Renderer>();
        foreach (Renderer child in childs)
        {
            child.enabled = state;
        }
    }

    public void SetText(bool resell)
    {

    }

    public void IsolatePhoto(bool tip)
    {
        // Clears texts, stars and card background so only the picture remains; passing false also
        // stops tips and hover icon changes.
        tName.text = tSalary.text = tType.text = string.Empty;
        starsSpr.sprite = null;

        pSpr.sprite = null;

        tipEnabled = tip;
        if (!tip)
        {
            ItemMouseOver myIMO = GetComponent<ItemMouseOver>();
            myIMO.iconChange = false;
        }

    }

    public void IsolateReporter()
    {
        starsSpr.sprite = null;

        pSpr.sprite = null;

        tipEnabled = false;

        ItemMouseOver myIMO = GetComponent<ItemMouseOver>();
        myIMO.iconChange = false;
    }


    public void Draw()
    {
        
        Worker theWorker = Ma.Gc.Workers[workerId];
        tName.text = theWorker.wTotalName;
        tType.text = Ma.Gts.TypeWorker[theWorker.wType,Ma.Gc.Lang].ToUpper();
        // Salary shows as the formatted amount, "$ / " and text entry 32 in the current language.
        tSalary.text = Ma.FormatGold(theWorker.wSalary) + "$ / " + Ma.Gts.TheTxt[32, Ma.Gc.Lang];
        // Sprite names are built from the data, e.g. wType 2 gives "workerPortrait2" and wLevel 3
        // gives "starsmini3".
        bgSpr.sprite = Ma.resourcesClass.GetScreenByName("workerPortrait" +theWorker.wType);
        starsSpr.sprite = Ma.resourcesClass.GetScreenByName("starsmini" + theWorker.wLevel);
        tipEnabled = true;
        WPS.Draw(workerId,true);
    }

    public void DrawReporter()
    {
        WPS.Draw(workerId, false);
        Reporter theWorker = Ma.Gc.Reporters[workerId];
        tName.text = theWorker.wTotalName;
        // The reporter caption is upper-cased and wrapped in double quotes; stars are left as they
        // were.
        tType.text = "\"" + Ma.Gts.TheReporters[theWorker.wId, Ma.Gc.Lang].ToUpper()+"\"";
        tSalary.text = Ma.FormatGold(theWorker.wSalary) + "$";
        bgSpr.sprite = Ma.resourcesClass.GetScreenByName("workerPortraitStreet");

    }

    public void Refresh()
    {
        Worker theWorker = Ma.Gc.Workers[workerId];
        tSalary.text = Ma.FormatGold(theWorker.wSalary) + "$ / " + Ma.Gts.TheTxt[32, Ma.Gc.Lang];
        starsSpr.sprite = Ma.resourcesClass.GetScreenByName("starsmini" + theWorker.wLevel);
    }

    public void PSprActivation(bool state)
    {
        pSprActive = state;
    }

    /// <summary>
    /// Both color methods change pSpr only while pSprActive is true, which PSprActivation controls.
    /// </summary>
    void DoColorOn()
    {
        if (pSprActive)
        {
            pSpr.sprite = Ma.resourcesClass.GetScreenByName("movieItemOff");
        }
    }

    void DoColorOff()
    {
        if (pSprActive)
        {
            pSpr.sprite = Ma.resourcesClass.GetScreenByName("movieItemOn");
        }
    }

    void OnMouseDown()
    {
        // On tablet the first tap highlights and remembers this card in TabletWorkerItem; a second
        // tap on the same card starts the hire.
        if (Ma.Gc.IsTablet)
        {
            DoColorOn();
            if (Ma.Gc.TabletWorkerItem == workerId)
            {
                DoActionHire();
            }
            else
            {
                Ma.Gc.TabletWorkerItem = workerId;
            }
            return;
        }
    }

    void OnMouseUp()
    {
        if (Ma.Gc.IsTablet)
        {
            return;
        }
        DoActionHire();
    }


    void DoActionHire()
    {
        // The hire dialog opens only when no confirm screen is showing, the workers screen is
        // enabled and the worker is available.
        if (Ma.IsConfirmScreen == false)
        {
            if (Ma.S_Workers.screenEnabled)
            {
                if (Ma.Wo.AvailableWorker(workerId))
                {
                    locked = true;
                    Ma.ConfirmScreenName = "WorkerItem";
                    Ma.Confirm.Show();
                    auxText = Ma.Gts.TheTxt[26, Ma.Gc.Lang];
                    // Text entry 26 is a template whose %NOM%, %PRO% and %MON% are replaced by
                    // name, upper-cased type and formatted salary.
                    auxText = auxText.Replace("%NOM%",theWorker.wTotalName);
                    auxText = auxText.Replace("%PRO%", Ma.Gts.TypeWorker[theWorker.wType, Ma.Gc.Lang].ToUpper()); 
                    auxText = auxText.Replace("%MON%", Ma.FormatGold(theWorker.wSalary));
                    Ma.Confirm.SetText(auxText);
                }
            }
        }
    }

    void OnMouseEnter()
    {
        if(!tipEnabled)
        {
            return;
        }
        
        if (!Ma.Gc.IsTablet)
        {
            DoColorOn();
        }
        // A worker of type 0 uses WorkerTip; every other type uses WorkerTipText.
        if (theWorker.wType!=0)
        {
            Ma.WorkerTipText.ShowTip(workerId);
        }
        else
        {
            Ma.WorkerTip.ShowTip(workerId);
        }
    }

    void OnMouseExit()
    {
        if (!tipEnabled)
        {
            return;
        }
        // Leaving the card drops the pending tablet selection, so a later tap counts as a first
        // tap again.
        if (Ma.Gc.TabletWorkerItem == workerId)
        {
            Ma.Gc.TabletWorkerItem = -1;
        }
        DoColorOff();
        Ma.WorkerTip.HideTip();
        Ma.WorkerTipText.HideTip();

    }
}
