/*
 * Runs the loan office dialog. ShowScreen either answers with a speech bubble while loans are
 * blocked, or blocks the hero, pauses, shows the mask and calls SetText. With no loan active
 * (pLoanStatus -1), SetText fixes a deadline three days ahead and fills three offers with amounts
 * and interest. With a loan active it reports the deadline through TalkClock and closes at once.
 * GetLoan passes the deadline fixed in SetText to NewLoan and, on success, reports it the same
 * way. HideScreen undoes the pause, mask, modal flag and hero block.
 */
using System;
using UnityEngine;
using Random = System.Random;

public class ScreenLoan : MonoBehaviour
{
    public MainClass Ma;

    private TextSize TS;
    private TextMesh tMessage, tLoan1, tLoan2, tLoan3;
    private LoanBot LB1, LB2, LB3;
    private Transform VincentTransform;
    /// <summary>
    /// Starts true so the HideScreen call in Start runs its full teardown.
    /// </summary>
    public bool screenEnabled = true;
    /// <summary>
    /// Set when the offer is shown, so the deadline is counted from opening the screen, not from
    /// choosing a loan.
    /// </summary>
    private int expireDay;
    private int expireHour;
    private int expireMinutes;

    void Awake()
    {
        foreach (Transform item in transform)
        {
            if (item.GetComponent<Renderer>() != null)
            {
                item.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
                item.GetComponent<Renderer>().sortingOrder = 41;

                if (item.name == "Message") tMessage = item.GetComponent<TextMesh>();
                else if (item.name == "Loan1") tLoan1 = item.GetComponent<TextMesh>();
                else if (item.name == "Loan2") tLoan2 = item.GetComponent<TextMesh>();
                else if (item.name == "Loan3") tLoan3 = item.GetComponent<TextMesh>();
                else if (item.name == "Loan1Bot") LB1 = item.gameObject.GetComponent<LoanBot>();
                else if (item.name == "Loan2Bot") LB2 = item.gameObject.GetComponent<LoanBot>();
                else if (item.name == "Loan3Bot") LB3 = item.gameObject.GetComponent<LoanBot>();


            }
        }
        // Speech bubbles from this screen are anchored to this transform.
        VincentTransform = GameObject.Find("Items/Vincent").transform;
    }

    void Start()
    {
        // Built in Start, after Awake has found tMessage.
        TS = new TextSize(tMessage);
        HideScreen();
    }

    void SetText()
    {
        if (Ma.HeroScript.pLoanStatus == -1)
        {
            // The day is simply incremented. Opened on day 5 at 14:30, the deadline is day 8 at
            // 14:30.
            expireDay = Ma.Gt.tDay + 3;
            expireHour = Ma.Gt.tHours;
            expireMinutes = Ma.Gt.tMinutes;

            // Text 178 becomes "8 - <time> H.", which then fills %TIME% in text 19.
            string tLoanText = Ma.Gts.TheTxt[178, Ma.Gc.Lang].Replace("%NUM%", expireDay.ToString() + " - " + Ma.Gt.FormatTimeFunction(expireHour, expireMinutes) + " H.");
            tMessage.text = Ma.Gts.TheTxt[19, Ma.Gc.Lang].Replace("%TIME%", tLoanText);
            TS.FitToWidth(410);
            // All three offers start from template 190 and get their own figures below.
            tLoan1.text = tLoan2.text = tLoan3.text = Ma.Gts.TheTxt[190, Ma.Gc.Lang];
            // Amounts come from columns 7, 8 and 9 for the current difficulty and pStatus.
            // Interest is floor(amount × rate), so 1000 at 0.15 gives 150.
            int LoanMoney = (int)Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty, Ma.HeroScript.pStatus, 7];
            int LoanInterest = (int)Mathf.Floor(LoanMoney * Ma.Gc.LoanInterest[0]);
            int LoanMoney2 = (int)Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty, Ma.HeroScript.pStatus, 8];
            int LoanInterest2 = (int)Mathf.Floor(LoanMoney2 * Ma.Gc.LoanInterest[1]);
            int LoanMoney3 = (int)Ma.Gc.GameDificultyValues[Ma.Gc.GameDificulty, Ma.HeroScript.pStatus, 9];
            int LoanInterest3 = (int)Mathf.Floor(LoanMoney3 * Ma.Gc.LoanInterest[2]);

            tLoan1.text = tLoan1.text.Replace("%LOANMONEY%", Ma.FormatGold(LoanMoney) + "$");
            tLoan1.text = tLoan1.text.Replace("%LOANINTEREST%", Ma.FormatGold(LoanInterest) + "$");
            tLoan2.text = tLoan2.text.Replace("%LOANMONEY%", Ma.FormatGold(LoanMoney2) + "$");
            tLoan2.text = tLoan2.text.Replace("%LOANINTEREST%", Ma.FormatGold(LoanInterest2) + "$");
            tLoan3.text = tLoan3.text.Replace("%LOANMONEY%", Ma.FormatGold(LoanMoney3) + "$");
            tLoan3.text = tLoan3.text.Replace("%LOANINTEREST%", Ma.FormatGold(LoanInterest3) + "$");
            // Each LoanBot receives the hero's current pStatus.
            LB1.status = LB2.status = LB3.status = Ma.HeroScript.pStatus;
        }
        else
        {
            // A loan already exists, so the screen shows the deadline in a bubble and closes.
            TalkClock();
        }
    }

    public void GetLoan(int status, int type)
    {

        // A negative status or a type outside 0 to 2 is ignored.
        if (status > -1 && type > -1 && type < 3)
        {
            // If NewLoan returns false, nothing happens and the screen stays open.
            if (Ma.HeroScript.NewLoan(status, type, expireDay, expireHour, expireMinutes) == true)
            {
                TalkClock();
            }
        }
    }

    public void TalkClock()
    {
        // Reads the deadline stored on the hero rather than the local fields, so it reports the
        // loan actually held.
        string tLoanText = Ma.Gts.TheTalks[14, Ma.Gc.Lang].Replace("%TIME%", Ma.Gts.TheTxt[178, Ma.Gc.Lang].Replace("%NUM%", Ma.HeroScript.pLoanExpireDay.ToString()) + " - " + Ma.Gt.FormatTimeFunction(Ma.HeroScript.pLoanExpireHour, Ma.HeroScript.pLoanExpireMinutes) + " H.");
        // objTalk is cleared before each setText call.
        Ma.bocadillo.objTalk = null;
        Ma.bocadillo.setText(tLoanText, 3, VincentTransform, 35, 25, true);
        // When reached from SetText, this undoes the pause and mask that ShowScreen has just
        // applied.
        HideScreen();
    }

    /// <summary>
    /// Shows talk 15 in a bubble and closes the screen.
    /// </summary>
    public void TalkNoBusiness()
    {
        Ma.bocadillo.objTalk = null;
        Ma.bocadillo.setText(Ma.Gts.TheTalks[15, Ma.Gc.Lang], 3, VincentTransform, 35, 25, true);
        HideScreen();
    }

    public void ShowScreen()
    {
        if (screenEnabled == true) return;

        // Before pLoanUnblockDay, only talk 24 is shown; the screen stays hidden and the hero is
        // not blocked.
        if (Ma.Gt.tDay < Ma.HeroScript.pLoanUnblockDay)
        {
            string tLoanText = Ma.Gts.TheTalks[24, Ma.Gc.Lang].Replace("%NUM%", Ma.HeroScript.pLoanUnblockDay.ToString());
            Ma.bocadillo.objTalk = null;
            Ma.bocadillo.setText(tLoanText, 3, VincentTransform, 35, 25, true);
            return;
        }

        Ma.HeroScript.pBlocked = true;
        Ma.HeroAnimator.SetInteger("Direction", 0);
        Ma.IsModalScreen = true;
        gameObject.SetActive(true);
        screenEnabled = true;
        Ma.ShowMask();
        Ma.SetPause(true, false, false);
        // Must come last: SetText may call HideScreen, which only runs its teardown once
        // screenEnabled is true.
        SetText();
    }

    public void HideScreen()
    {
        if (screenEnabled == false) return;
        Ma.SetPause(false, false, false);
        screenEnabled = false;
        Ma.HideMask();
        Ma.IsModalScreen = false;
        gameObject.SetActive(false);

        // Guarded because HeroScript may be null.
        if (Ma.HeroScript != null && Ma.HeroScript.pBlocked == true)
            Ma.HeroScript.pBlocked = false;
    }

}
