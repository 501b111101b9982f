/*
 * Lets the player pick an elevator floor by clicking: a press marks this object selected, leaving
 * it clears the mark, and a release while still selected sends GoElevator with this floor to
 * Ma.El.
 */
using UnityEngine;

public class elevatorFloor : MonoBehaviour {

    public int floor;
    public MainClass Ma;
    bool selected;

    void OnMouseDown()
    {
        selected = true;
    }

    void OnMouseExit()
    {
        selected = false;
    }

    void OnMouseUp()
    {
        if (selected)
        {
            if(Ma.ConfigTutorial)
            {
                if (Ma.Gc.TutorialActive == 1)
                {
                    // In tutorial step 1 only floor pInt * 4 + 1 advances the tutorial, e.g. pInt
                    // 2 gives floor 9; GoElevator is sent either way.
                    if (floor == Ma.HeroScript.pInt * 4 + 1)
                    {
                        Ma.Gc.TutorialActive = 2;
                    }
                    
                }
            }
            Ma.El.SendMessage("GoElevator", floor);
        }       
    }   
}
