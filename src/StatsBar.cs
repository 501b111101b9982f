/*
 * Audience bar that shows the stats tooltip while hovered.
 */
using UnityEngine;

public class StatsBar : MonoBehaviour {

    private int bar;
    private int block;

    public MainClass Ma;

	// Use this for initialization
	void Awake () {
        // "Bar1" under "Audience3" gives bar 1, block 3; bar is passed as ShowTip's player index.
        bar = int.Parse(transform.name.Replace("Bar", string.Empty));
        block = int.Parse(transform.parent.name.Replace("Audience", string.Empty));
    }

    void OnMouseEnter() {
        Ma.StatsTip.ShowTip(Ma.S_Stats.GetDay(), bar, block);
    }

    void OnMouseExit() {
        Ma.StatsTip.HideTip();
    }
}
