/*
 * Turns clicks on an arrow object into scrolling of one of three lists reached through MainClass,
 * picked by type, and resets that list's buttons when the pointer leaves. Disable stops both
 * responses and turns off the ItemMouseOver hover effects; Enable turns them back on.
 */
using UnityEngine;

public class ProdBotDirection : MonoBehaviour {
    public MainClass Ma;
    public int direction;
    public int type; //0=producing; 1=workers; 2=mods
    ItemMouseOver IMO;
    bool enabled=true;
    // Use this for initialization
	void Awake () {
        // Enable and Disable use this reference, so the object needs an ItemMouseOver component
        // and Awake must run before either is called.
        IMO = GetComponent<ItemMouseOver>();
	}
    void OnMouseDown()
    {
        if (!enabled)
            return;
        // A type other than 0, 1 or 2 makes a click do nothing.
        if(type==0)
        {
            // Direction 0 scrolls down and 1 scrolls up; any other value is ignored.
            if (direction == 0)
                Ma.S_Production.moveDown();
            else if (direction == 1)
                Ma.S_Production.moveUp();
        }
        else if (type == 1)
        {
            if (direction == 0)
                Ma.S_WorkerWorking.moveDown();
            else if (direction == 1)
                Ma.S_WorkerWorking.moveUp();
        }
        else if (type == 2)
        {
            if (direction == 0)
                Ma.menu.moveDownMods();
            else if (direction == 1)
                Ma.menu.moveUpMods();
        }
    }
    void OnMouseExit()
    {
        if (!enabled)
            return;
        if (type == 0)
            Ma.S_Production.ResetLibraryButtons();
        else if (type == 1)
            Ma.S_WorkerWorking.ResetLibraryButtons();
        else if (type == 2)
            Ma.menu.ResetModInstalledButtons();
    }

    public void Enable()
    {
        enabled = true;
        IMO.overlayColor = true;
        IMO.iconChange = true;
    }
    /// <summary>
    /// Clears the flag that OnMouseDown and OnMouseExit check first, so both return at once until
    /// Enable runs.
    /// </summary>
    public void Disable()
    {
        enabled = false;
        IMO.overlayColor = false;
        IMO.iconChange = false;
    }
}
