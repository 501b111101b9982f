/*
 * Shows the scenery pieces that match the genre of the active event. hideAll deactivates every
 * piece and paints the sign white. doDecoration calls it first, so pieces from an earlier genre do
 * not linger, then activates the current genre's objects and, for genre 4, tints the sign red.
 * With no active event, or with genres 1, 5, 7, 8 and 11, nothing is turned on.
 */
using UnityEngine;

public class Decoration : MonoBehaviour {

    public MainClass Ma;

    public Transform Decoration_Comedy;
    public Transform Decoration_Documentary;
    public Transform Decoration_Sports;
    public Transform Decoration_Romance;
    public Transform Decoration_Scifi_OvniBig;
    public Transform Decoration_Scifi_OvniSmall;
    public Transform Decoration_Action_Zeppelin;
    public Transform Decoration_Action_Ateam;
    public Transform Decoration_Horror_Niebla;
    public Transform Decoration_Horror_NPC;
    /// <summary>
    /// The sign is not deactivated here; only its colour is reset and changed.
    /// </summary>
    public SpriteRenderer Decoration_Letrero_Empire;

    // Use this for initialization
    void Start()
    {
        // Starts the scene with all pieces hidden, which needs Ma to be assigned because hideAll
        // reads its white colour.
        hideAll();
    }

    public void hideAll()
    {
        Decoration_Comedy.gameObject.SetActive(false);
        Decoration_Documentary.gameObject.SetActive(false);
        Decoration_Sports.gameObject.SetActive(false);
        Decoration_Romance.gameObject.SetActive(false);
        Decoration_Scifi_OvniBig.gameObject.SetActive(false);
        Decoration_Scifi_OvniSmall.gameObject.SetActive(false);
        Decoration_Action_Zeppelin.gameObject.SetActive(false);
        Decoration_Action_Ateam.gameObject.SetActive(false);
        Decoration_Horror_Niebla.gameObject.SetActive(false);
        Decoration_Horror_NPC.gameObject.SetActive(false);
        Decoration_Letrero_Empire.color = (Color)Ma.Gc.Cwhite;
    }

    public void doDecoration()
    {
        hideAll();

        if (Ma.Gc.ActEvent == null)
        {
            return;
        }

        // eGenre is a plain integer code, and a value outside 0 to 11 matches no case and leaves
        // everything hidden.
        switch (Ma.Gc.ActEvent.eGenre)
        {
            case 0: // Comedia
                Decoration_Comedy.gameObject.SetActive(true);
                break;
            // Genre 1 turns nothing on; the Zeppelin and Ateam pieces are activated by genre 10.
            case 1: // Accion

                break;
            case 2: // Cifi
                Decoration_Scifi_OvniBig.gameObject.SetActive(true);
                Decoration_Scifi_OvniSmall.gameObject.SetActive(true);
                break;
            case 3: // Documental
                Decoration_Documentary.gameObject.SetActive(true);
                break;
            case 4: // Horror
                Decoration_Horror_Niebla.gameObject.SetActive(true);
                Decoration_Horror_NPC.gameObject.SetActive(true);
                Decoration_Letrero_Empire.color = (Color)Ma.Gc.Cred; // Cambiar color a el letrero
                break;
            case 5: // Drama
                
                break;
            case 6: // Deportes
                Decoration_Sports.gameObject.SetActive(true);
                break;
            case 7: // Suspenso
                
                break;
            case 8: // Tragedia
                break;
            case 9: // Romance
                Decoration_Romance.gameObject.SetActive(true);
                break;
            case 10: // Aventura
                Decoration_Action_Zeppelin.gameObject.SetActive(true);
                Decoration_Action_Ateam.gameObject.SetActive(true);
                break;
            case 11: // Rural
                
                break;

        }
    }
}
