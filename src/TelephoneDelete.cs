/*
 * Clicking deletes the email numbered emailId, then clears and exits its hover text; once
 * emailTotal reaches zero while the phone is opened, ShowPhone is called.
 */
using UnityEngine;

public class TelephoneDelete : MonoBehaviour {
	
	public MainClass Ma;
	public int emailId; 
	private ItemMouseOver IMO;

	void Awake()
	{
		IMO = this.GetComponent<ItemMouseOver>();
	}

	void OnMouseDown () {
		Ma.Em.DeleteEmail(emailId);
		IMO.description = string.Empty;
		IMO.doExit();
		if(Ma.Telephone.emailTotal == 0)
		{
			if(Ma.Telephone.opened)
			{
				Ma.Telephone.ShowPhone();
			}
		}
	}

}
