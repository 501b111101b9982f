using UnityEngine;
using System.Collections;

/// <summary>
/// Bottom-screen phone that moves scheduled emails into the inbox, keeps the unread/total counts,
/// and pages the list four items at a time.
/// </summary>
public class Telephone : MonoBehaviour {
	
	// commons vars
	public MainClass Ma;
	public Transform status;
	public Transform statusOn;
	public Transform botUp;
	public Transform botDown;
	public TextMesh statusText;
	public TextMesh statusNumText;
	private ItemMouseOver IMO;
	public GameObject thePrefab;
	public GameObject cloneContainer;
	private TextSize Ts;
	private Vector3 closePosition;
	private Vector3 openPosition;
	public bool opened;
	private int emailPage;
	private int emailUnsetLen;
	private int emailDistance = 41;
	private int emailNum = 4;
	public int emailUnread;
	public int emailTotal;
	Vector2 mousePosition;
	RaycastHit2D hitm;
	EmailItem EM;
	ItemMouseOver theTip;
	ItemMouseOver botTip;

	bool initialized;

	void Awake()
	{
		IMO = this.GetComponent<ItemMouseOver>();
	}

	// Use this for initialization
	void Start () {
		TelephonePos();

		theTip = transform.GetComponent<ItemMouseOver>();
		theTip.description = Ma.Gts.TheTxt[41,Ma.Gc.Lang].ToUpper();

		botTip = botUp.GetComponent<ItemMouseOver>();
		botTip.description = Ma.Gts.TheTxt[45,Ma.Gc.Lang].ToUpper();

		botTip = botDown.GetComponent<ItemMouseOver>();
		botTip.description = Ma.Gts.TheTxt[45,Ma.Gc.Lang].ToUpper();

		statusNumText.text = "[0/0]";

		statusNumText.GetComponent<Renderer>().sortingLayerName = statusText.GetComponent<Renderer>().sortingLayerName = "Default";
		statusNumText.GetComponent<Renderer>().sortingOrder = statusText.GetComponent<Renderer>().sortingOrder = 1;

		Ts = new TextSize(statusText);
		botUp.gameObject.SetActive(false);
		botDown.gameObject.SetActive(false);

		InitEmail();

	}

	void OnEnable()
	{
		DoCoroutine();
	}

	void DoCoroutine()
	{
		StartCoroutine(EmailCoroutine());
	}

	/// <summary>
	/// Re-arms itself through DoCoroutine, so the counts refresh every half second while the object
	/// stays enabled.
	/// </summary>
	IEnumerator EmailCoroutine () {
		yield return new WaitForSeconds(.5f);

		ShowCountEmails();

		DoCoroutine();
	}

	public void RefreshIMO()
	{
		IMO.doExit();
	}

	void OnMouseUp()
	{
		if(Ma.Gt.tSpeed == 0)
		{
			return;
		}
		ShowPhone();
	}

	/// <summary>
	/// Pages run from newest (0) upward, so "previous" means a higher page index.
	/// </summary>
	public void PrevPage()
	{
		ShowEmails(emailPage+1);
	}

	public void NextPage()
	{
		ShowEmails(emailPage-1);
	}
	
	public void TelephonePos()
	{
		float aux = transform.position.x;
		float aux2 = transform.position.y;
		float aux3 = transform.position.z;

		float yaux = 0f;

		float testScrW = Ma.scrW;
		// A 2048-wide screen is treated as 1024 for placement, so the phone lands at the same x as
		// on a 1024 screen.
		if(testScrW == 2048) testScrW = 1024;

		// Keeps the phone 122 units left of the right edge on a half-pixel x; for width 1024 this
		// gives ceil(512-122)-0.5 = 389.5.
		aux = Mathf.Ceil(testScrW*0.5f - 122f) - 0.5f;
		transform.position = new Vector3(aux,aux2, aux3);
		// The current position is whichever state the phone is in; the other state lies 238 units
		// away vertically.
		if(!opened)
		{
			closePosition = new Vector3(aux,aux2,aux3);
			openPosition = new Vector3(aux,aux2 + 238 + yaux,aux3);
		}else{
			openPosition = new Vector3(aux,aux2,aux3);
			closePosition = new Vector3(aux,aux2 - 238 - yaux,aux3);
		}
	}

	public void CheckEmail()
	{
		Email E;
		bool bReadEmail = false;
		emailUnsetLen = Ma.Gc.Players[Ma.HeroScript.pInt].pEmailsUnsent.Count;
		// Walks backwards so that RemoveAt(i) does not shift entries that have yet to be checked.
		for(int i = emailUnsetLen-1; i >=0 ; i--)
		{
			if(Ma.Gc.Players[Ma.HeroScript.pInt].pEmailsUnsent[i] != null)
			{
				// Day, hour and minute are each compared with <= separately, not as one timestamp,
				// so day 2 at 10:50 is still held at day 3 09:00 because 50 > 0.
				if(Ma.Gc.Players[Ma.HeroScript.pInt].pEmailsUnsent[i].eDay <= Ma.Gt.tDay)
				{
					if(Ma.Gc.Players[Ma.HeroScript.pInt].pEmailsUnsent[i].eHour <= Ma.Gt.tHours)
					{
						if(Ma.Gc.Players[Ma.HeroScript.pInt].pEmailsUnsent[i].eMinute <= Ma.Gt.tMinutes)
						{
							bReadEmail = true;
						}
					}
				}

				// bReadEmail is never cleared inside the loop, so once one email is due, every
				// email checked after it in the same pass is delivered too.
				if(bReadEmail)
				{
					E = Ma.Gc.Players[Ma.HeroScript.pInt].pEmailsUnsent[i];
					E.eSent = true;

					// The id is the inbox index at insertion, so inserting at Count appends it and
					// id matches position.
					E.eId = Ma.Gc.Players[Ma.HeroScript.pInt].pEmails.Count;

					Ma.Gc.Players[Ma.HeroScript.pInt].pEmails.Insert(E.eId, E);
					Ma.Gc.Players[Ma.HeroScript.pInt].pEmailsUnsent.RemoveAt(i);

					ShowCountEmails();
					Ma.Em.AlertEmail();

					if(opened)
					{
						ShowEmails(emailPage);
					}
				}
			}
		}
	}

	void InitEmail()
	{
		ResetEmail();

		if(emailTotal == 0)
		{
			statusText.text = Ma.Gts.TheTxt[43,Ma.Gc.Lang].ToUpper();
		}else
		{
			statusText.text = string.Empty;
		}
		Ts.FitToWidth(80f);
	}

	public void ShowCountEmails()
	{
		if(Ma.HeroScript != null)
		{
			emailTotal = 0;
			emailUnread = 0;
			int num = Ma.Gc.Players[Ma.HeroScript.pInt].pEmails.Count;	
			for(int i = 0; i < num; i++)
			{
				// Null and deleted entries count toward neither total nor unread.
				if(Ma.Gc.Players[Ma.HeroScript.pInt].pEmails[i] != null && !Ma.Gc.Players[Ma.HeroScript.pInt].pEmails[i].eDeleted)
				{
					emailTotal++;
					if(!Ma.Gc.Players[Ma.HeroScript.pInt].pEmails[i].eOpened)
					{
						emailUnread++;
					}
				}
			}
			statusNumText.text = Ma.Gts.TheTxt[44,Ma.Gc.Lang].ToUpper() +" ["+emailUnread+"/"+emailTotal+"]";
			if(emailUnread > 0)
			{
				statusNumText.color = Ma.Gc.Cgreen;
				// A nonzero unread count switches on the alert icon, but only while the phone is
				// closed.
				IncomingEmail();
			}else
			{
				statusNumText.color = Ma.Gc.Clightgray;
			}
		}
	}

	public void ShowPhone()
	{
		if(Ma.Gt.tPaused)
		{
			return;
		}

		if(opened)
		{
			transform.position = closePosition;
			theTip.description = Ma.Gts.TheTxt[41,Ma.Gc.Lang].ToUpper();
			opened = false;
			HideEmails();
			botUp.gameObject.SetActive(false);
			botDown.gameObject.SetActive(false);

			if(Ma.S_Email.screenEnabled)
			{
				Ma.S_Email.HideScreen();
			}
		}else
		{
			transform.position = openPosition;
			theTip.description = Ma.Gts.TheTxt[42,Ma.Gc.Lang].ToUpper();
			opened = true;
			ShowEmails(0);

			botUp.gameObject.SetActive(true);
			botDown.gameObject.SetActive(true);
		}
	}

	public void RefeshEmail()
	{
		ShowCountEmails();
		ShowEmails(emailPage);
	}
	/// <summary>
	/// The page index is clamped: a negative page is ignored, and one past the last shrinks until
	/// it is valid.
	/// </summary>
	void ShowEmails(int page)
	{
		GameObject E;
		int count = 0;
		int origin = Ma.HeroScript.pEmails.Count;
		int num = 0;
		for(int i = origin-1; i >=0 ; i--)
		{
			if(!Ma.HeroScript.pEmails[i].eDeleted)
			{
				num++;
			}
		}
		if(page < 0)
		{
			return;
		}
		// Last page index is (num-1)/4; with 9 live emails that is 2, and with 0 emails it is 0.
		if(page > (num-1)/emailNum)
		{
			ShowEmails(page-1);
			return;
		}
		InitEmail();
		emailPage = page;
		Vector3 pos = new Vector3(transform.position.x, transform.position.y-61.5f, -1);
		HideEmails();
		// Newest emails first; count counts only live emails, so deleted ones never leave gaps in
		// a page.
		for(int i = origin-1; i >=0 ; i--)
		{
			if(count < ((page+1)*emailNum) && Ma.Gc.Players[Ma.HeroScript.pInt].pEmails[i] != null && !Ma.Gc.Players[Ma.HeroScript.pInt].pEmails[i].eDeleted)
			{
				if(count >= page * emailNum)
				{
					//creo el email en posicion count - (page * emailNum)
					E = (GameObject) Instantiate(thePrefab, transform.position, Quaternion.identity);
					EM = E.GetComponent<EmailItem>();
					EM.Ma = Ma;
					EM.emId = i;
					EM.SetData();
					E.transform.parent = cloneContainer.transform.parent;
					E.name = "em_"+ (page*emailNum + i);
					E.tag = "EmailCloned";
					// Rows sit 41 units apart, starting 64 units below the phone centre.
					E.transform.position = new Vector3(pos.x, pos.y - 2.5f + ((count - (page * emailNum)) * -emailDistance), -1);
				}
				count++;
			}
		}
	}

	public void HideEmails()
	{
		// Page items are found by tag, so every clone must carry "EmailCloned" to be destroyed.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("EmailCloned");
		if(gos.Length>0)
		{
			foreach (GameObject itemGo in gos)
			{
					Destroy(itemGo);
			}
		}
	}

	public void IncomingEmail()
	{
		if(!opened)
		{
			status.gameObject.SetActive(false);
			statusOn.gameObject.SetActive(true);
		}
	}
	void ResetEmail()
	{
		status.gameObject.SetActive(true);
		statusOn.gameObject.SetActive(false);
	}
}
