/*
 * Remote button: on non-tablets, hover swaps in stateOn and exit restores the sprite captured in
 * Awake. A click does nothing at speed zero or when paused; otherwise type 1 and type 2 change the
 * channel with true and false, type 0 calls SonidoTV, and other types do nothing.
 */
using UnityEngine;

public class TvControl : MonoBehaviour {
	
	Sprite stateOff;
	SpriteRenderer Spr;
	public Sprite stateOn;
	public MainClass Ma;
	public int type;
	
	void Awake()
	{  
		Spr = transform.GetComponent<SpriteRenderer>();
		stateOff = Spr.sprite;
	} 
	
	void OnMouseEnter() 
	{
		if(!Ma.Gc.IsTablet)
		{
			Spr.sprite = stateOn;
		}		
	}
	
	void OnMouseExit() 
	{
		if(!Ma.Gc.IsTablet)
		{
			Spr.sprite = stateOff;
		}
	}
	
	void OnMouseDown()
	{
		if(Ma.Gt.tSpeed == 0 || Ma.Gt.tPaused)
		{
			return;
		}
		switch(type)
		{
		case 1:
		{
			Ma.TvPicture.ChangeChannel(true); 
			break;
		}
		case 2:
		{
			Ma.TvPicture.ChangeChannel(false);
			break;
		}
		case 0:
		{
			Ma.TvPicture.SonidoTV();
			break;
		}
		}
	}
}
