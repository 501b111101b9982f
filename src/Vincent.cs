using UnityEngine;

/// <summary>
/// Swaps the pair's sprite to the shooting frame while the hero stands near them on the same floor,
/// and back when the hero leaves.
/// </summary>
public class Vincent : MonoBehaviour {

    public int floor;
    public MainClass Ma;
    private float theX;
    private SpriteRenderer Spr;
    public bool shoot;
    private string vincentOn = "Vincent&Jules_shoot";
    private string vincentOff = "Vincent&Jules";
    private bool statusOff = true;
    void Start () {
        theX = transform.position.x;
        Spr = GetComponent<SpriteRenderer>();
    }
	
	void Update () {
        // Avoid to crach
        if(Ma.Hero == null){
            return;
        }
        // If the Hero is in the same floor
        if(floor == Ma.HeroScript.pFloor){
            // And the hero is very near to Vincent and Jules
            if(Mathf.Abs(theX-Ma.Hero.transform.position.x) < 45){
                // Check if the vincent is shooting
                if (shoot){
                    // Shooting - Change to ON
                    SetStatus(false);
                }
            }else{
                // Go out of here -- Change to OFF
                if (statusOff == false){
                    SetStatus(true);
                }
            }
        }else{
            // Go out of here -- Force in case of bugs
            if (statusOff == false){
                SetStatus(true);
            }
        }
	}
    // Function to start the shooting
    public void doShoot(){
        shoot = true;
        // Clearing objTalk first lets the bubble attach to this transform.
        Ma.bocadillo.objTalk = null;
        Ma.bocadillo.setText(Ma.Gts.TheTalks[13,Ma.Gc.Lang],3,this.transform,35,25,false);
    }
    // Function that turn on and off the animation
    private void SetStatus(bool state){
        statusOff = state;
        if (state){
            Spr.sprite = Ma.resourcesClass.GetItemByName(vincentOff);
            // Returning to idle also clears shoot, so a new doShoot call is needed before the next
            // shooting frame.
            shoot = false;
            Ma.bocadillo.hideBocadillo();
        }else{
            Spr.sprite = Ma.resourcesClass.GetItemByName(vincentOn);
        }
    }
}
