using UnityEngine;

/// <summary>
/// Dismiss button; the dismissal happens only after the shared confirm dialog is accepted.
/// </summary>
public class WorkerDismiss : MonoBehaviour {
    
    public MainClass Ma;
    public int workerId;
    private Vector2 mousePosition;
    private bool locked;
    private string auxText;
    private ScreenWorkerWorking SWW;

    void Awake () {
        // GETTED PARENT
        SWW = transform.parent.GetComponent<ScreenWorkerWorking>();
    }
    void Update(){
        // CONFIRM SCREEN WORKER DISMISS
        if (Ma.IsConfirmScreen == false) {
            // Nothing, this script only have function when confirm screen is showed
            return;
        }else{
            // IT'S SHOWING THE SCREEN
            if (Ma.ConfirmScreenName == "WorkerDismiss" && locked) {
                if (Ma.Confirm.confirmStatus == 1){
                    locked = false;
                    // The worker id is read from the parent screen at confirm time, not when the
                    // dialog opened.
                    Ma.Wo.DismissWorker(SWW.theWorker.wId);
                }
                // Resets the dialog on accept or cancel so it fires only once.
                if (Ma.Confirm.confirmStatus != 0){
                    Ma.Confirm.ResetStatus();
                    locked = false;
                }
            }
        }
    }
    void OnMouseDown() {
        // NOT CONFIRM
        locked = true;
        Ma.ConfirmScreenName = "WorkerDismiss";
        auxText = Ma.Gts.TheTxt[156,Ma.Gc.Lang];
        auxText = auxText.Replace("%WORKER%",SWW.theWorker.wTotalName);
        auxText = auxText.Replace("%MON%",Ma.FormatGold(SWW.theWorker.wSalary));
        Ma.Confirm.Show();
        Ma.Confirm.SetText(auxText);
        // BLOCK THE SKYMOUSE TO AVOID PROBLEMS SELLING AND GO TO THE FRONT
        Ma.HeroMove.BlockRay();
    }
}
