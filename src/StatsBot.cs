/*
 * Clicks send this object's category to the stats screen.
 */
using UnityEngine;

public class StatsBot : MonoBehaviour {

    public MainClass Ma;
    public int category;

    void OnMouseUp() {
        Ma.S_Stats.ChangeOption(category);
    }	

}
