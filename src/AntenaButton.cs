using UnityEngine;

/// <summary>
/// Map cell button that shows the antenna popup on hover.
/// </summary>
public class AntenaButton : MonoBehaviour {
	//MAIN object to manage reference
  public MainClass Ma;

	//The position in antena map
	public int antenaX;
	public int antenaY;
	public Antena theAntena;
	
  void OnMouseOver() {
      // Hover is ignored while a confirmation screen is up, so the popup does not cover it.
      if (Ma.IsConfirmScreen) {
        return;
      }
      Ma.S_Antenas.PosIcon(antenaX, antenaY, false);
      Ma.S_Antenas.SetPopup(theAntena);
      Ma.S_Antenas.ShowPopup();
  }

}
