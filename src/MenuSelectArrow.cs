/*
 * On click, forwards value to the menu call chosen by type: 0 fame, 1 audience, 2 bans, 3 money.
 * Any other type does nothing.
 */
using UnityEngine;

public class MenuSelectArrow : MonoBehaviour {

	public MainClass Ma;
	public int type;
	public int value;

	private void OnMouseDown(){
		if(type==0){
			Ma.menu.DoFameValue(value);
		}else if(type==1){
			Ma.menu.DoAudienceValue(value);
		}else if(type==2){
			Ma.menu.DoBansValue(value);
		}else if(type==3){
			Ma.menu.DoMoneyValue(value);
		}
	}
}
