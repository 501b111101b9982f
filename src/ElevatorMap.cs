/*
 * Draws a floor map of the building as a modal overlay. The hero's mark and one marker for each of
 * the three players are placed by floor, and a text line lists the players' channel names. Awake
 * caches the child transforms by name and sets their draw order, and Start hides the map. Show and
 * Hide switch it together with the shared modal flag, the mask, the hero block and the tutorial
 * arrows. Show places the markers from the current floors each time it opens, and they are not
 * moved again until the next Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElevatorMap : MonoBehaviour {

    public MainClass Ma;
    
    private SpriteRenderer spriteRenderer;
    private Transform elevatorMark;
    private Transform elevatorMarkText;
    private Transform elevatorF0;
    private Transform elevatorF1;
    private Transform elevatorF2;
    private TextMesh elevatorFloors;
    
    /// <summary>
    /// Starts true so that the Hide call in Start passes its guard and really deactivates the map.
    /// Show acts only when this flag is false and Hide only when it is true, so repeated calls do
    /// nothing.
    /// </summary>
    private bool mapEnabled = true;
    
    /// <summary>
    /// X positions of the three marker columns, 25 units apart. When players share a floor, their
    /// markers sit side by side in these columns.
    /// </summary>
    private float posH0 = 230.5f;
    private float posH1 = 255.5f;
    private float posH2 = 280.5f;

    void Awake() {
        foreach( Transform child in transform ) {
            // Every child is drawn on the same layer at order 22. The mark text, the floors text
            // and the arrows are raised above that below.
            child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
            child.GetComponent<Renderer>().sortingOrder = 22;
            
            if( child.name == "elevatorMark") {
                elevatorMark = child;
            }else if( child.name == "elevatorMarkText" ) {
                elevatorMarkText = child;
                child.GetComponent<Renderer>().sortingOrder = 23;
            }else if( child.name == "elevatorFloors" ) {
                child.GetComponent<Renderer>().sortingOrder = 24;
                elevatorFloors = child.GetComponent<TextMesh>();
            }else if( child.name == "elevatorF0" ) {
                elevatorF0 = child;
            }else if( child.name == "elevatorF1" ) {
                elevatorF1 = child;
            }else if( child.name == "elevatorF2" ) {
                elevatorF2 = child;
            }else if( child.name.Contains("arrow") ) {
                child.GetComponent<Renderer>().sortingOrder = 30;
            }
        }
    }

    // Use this for initialization
    void Start () {
		Hide();
    }

    void PositionMark() {
        // Each floor is 26 units tall from a base of -376, so floor 0 sits at -376 and floor 3 at
        // -298. The label is placed 5 units above the mark.
        float yPos = -376 + (Ma.HeroScript.pFloor * 26);
        elevatorMark.localPosition = new Vector3 (elevatorMark.localPosition.x, yPos, elevatorMark.localPosition.z);
        elevatorMarkText.localPosition = new Vector3 (elevatorMarkText.localPosition.x, yPos+5, elevatorMarkText.localPosition.z);
        
        int bPlayerFloor = Ma.Gc.Players[0].pFloor;
        float elevatorPosH = posH0;
        
        elevatorF0.localPosition = new Vector3 (elevatorPosH, -376 + (bPlayerFloor * 26), 0f);
        
        // Player 0 always takes the first column. Player 1 moves to the second column only when it
        // is on player 0's floor.
        int rPlayerFloor = Ma.Gc.Players[1].pFloor;
        if( rPlayerFloor == bPlayerFloor ) {
            elevatorPosH = posH1;
        }else {
            elevatorPosH = posH0;
        }
        
        elevatorF1.localPosition = new Vector3 (elevatorPosH, -376 + (rPlayerFloor * 26), 0f);

        int pPlayerFloor = Ma.Gc.Players[2].pFloor;
        // Player 2 takes the third column only when all three share a floor. It takes the second
        // when it shares a floor with exactly one of the others, and the first otherwise. For
        // example, floors 2, 4 and 2 put the players in columns 0, 0 and 1.
        if( pPlayerFloor == rPlayerFloor ) {
            if( pPlayerFloor == bPlayerFloor ) {
                elevatorPosH = posH2;
            }else {
                elevatorPosH = posH1;
            }
        }else if( pPlayerFloor == bPlayerFloor ){
            elevatorPosH = posH1;
        }else{
            elevatorPosH = posH0;
        }

        elevatorF2.localPosition = new Vector3 (elevatorPosH, -376 + (pPlayerFloor * 26), 0f);
    }
    
    void DoElevatorFloors() {
        // Text entry 301 for the current language holds placeholders, which are replaced by the
        // channel names of players 0, 1 and 2 in that order.
        string theMessage = Ma.Gts.TheTxt[301, Ma.Gc.Lang].Replace( "%BLUEPLAYER%", Ma.Gc.Players[0].pChannelName );
        theMessage = theMessage.Replace( "%GREENPLAYER%", Ma.Gc.Players[1].pChannelName );
        theMessage = theMessage.Replace( "%REDPLAYER%", Ma.Gc.Players[2].pChannelName );
        elevatorFloors.text = theMessage;
    }

    public void Show() {
        if( !mapEnabled ) {
            Ma.S_Email.HideScreen();
            Ma.IsModalScreen = true;
            mapEnabled = true;
            Ma.ShowMask();
            // The hero is blocked and the markers are positioned before the object is activated,
            // so the map opens with the current floors.
            Ma.HeroScript.pBlocked = true;
            PositionMark();
            gameObject.SetActive( true );
            DoElevatorFloors();
            if( Ma.ConfigTutorial ) {
                Ma.S_Tutorial.HideArrows();
                // The tutorial step check runs only while TutorialActive is 0.
                if( Ma.Gc.TutorialActive == 0 ) {
                    Ma.S_Tutorial.CheckTutorial( 1 );
                }
                Ma.S_Tutorial.ShowArrow();
            }
        }
    }

    public void Hide() {
        if( mapEnabled ) {
            Ma.IsModalScreen = false;
            mapEnabled = false;
            Ma.HideMask();
            gameObject.SetActive( false ); 
            if( Ma.ConfigTutorial ) {
                Ma.S_Tutorial.HideArrows();
            }
        }
    }
    
    public bool MapEnabled {
        get{ return mapEnabled; }
        set{ mapEnabled = value; }
    }
}
