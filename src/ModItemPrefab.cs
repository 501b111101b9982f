/*
 * Drives one row in a list of installed mods. Awake finds the child sprites and text meshes by
 * their object names. SetMod fills them from the Mod at a given index in Ma.Gc.InstalledMods and
 * points the priority and enable buttons at that mod's file. Every frame, Update hides the row's
 * renderers and collider once it scrolls outside a band tied to the camera size, and shows them
 * again when it returns or when the row is locked. Mouse events highlight the row and hand its mod
 * to the menu.
 */
using UnityEngine;

public class ModItemPrefab : MonoBehaviour
{
	private TextMesh theTxt;

	private TextMesh theTxtType;

	private TextMesh theTxtPrice;

	private TextMesh theTxtTags;

	private SpriteRenderer theBg;

	private SpriteRenderer thePirate;

	private SpriteRenderer theAward;

	private SpriteRenderer theBgIcon;

	private SpriteRenderer theIcon;

	private SpriteRenderer theFreshness;

	private SpriteRenderer theItemPrice;

	public MainClass Ma;

	private RaycastHit2D hitm;

	private BoxCollider2D BC2D;

	public	int	type;

	public	int	pos;

	public	int	buyResult;

	private	bool	selected;

	public	bool	locked;

	private ModEnableButton itemEnabledBot;

	private SpriteRenderer itemPioUpSpr;

	private SpriteRenderer itemPioDownSpr;

	private SpriteRenderer itemEnabledSpr;

	private BoxCollider2D itemPioUpIMO;

	private BoxCollider2D itemPioDownIMO;

	private ModPriorityBot itemPioUpBot;

	private ModPriorityBot itemPioDownBot;

	private	Mod	theMod;

	private ItemMouseOver itemEnableIMO;

	private Color	colorOri;

	/// <summary>
	/// Tracks whether the child renderers and the collider are currently shown. It starts true so
	/// that the Unload call in Start actually hides the row.
	/// </summary>
	private bool enabled = true;

	private void Awake()
	{
		foreach (Transform transform in this.transform)
		{
			Renderer renderer = transform.GetComponent<Renderer>();
			renderer.sortingOrder = 130;
			renderer.sortingLayerName = "ParrillaFilms";

			if (transform.name == "itemIcon")
			{
				this.theIcon = transform.GetComponent<SpriteRenderer>();
			}
			else
			{
				if (transform.name == "itemBg")
				{
					this.theBg = transform.GetComponent<SpriteRenderer>();
					renderer.sortingOrder = 125;
				}
				else
				{
					if (transform.name == "itemTxt")
					{
						this.theTxt = transform.GetComponent<TextMesh>();
					}
					else
					{
						if (transform.name == "itemTxtType")
						{
							this.theTxtType = transform.GetComponent<TextMesh>();
						}
						else if (transform.name == "itemTxtTags")
						{
							this.theTxtTags = transform.GetComponent<TextMesh>();
						}
						else if (transform.name == "itemFoot")
						{
							renderer.sortingOrder = 126;
						}
						else if (transform.name == "itemPioUp")
						{
							itemPioUpSpr = transform.GetComponent<SpriteRenderer>();
							itemPioUpIMO = transform.GetComponent<BoxCollider2D>();
							itemPioUpBot = transform.GetComponent<ModPriorityBot>();
						}
						else if (transform.name == "itemPioDown")
						{
							itemPioDownSpr = transform.GetComponent<SpriteRenderer>();
							itemPioDownIMO = transform.GetComponent<BoxCollider2D>();
							itemPioDownBot = transform.GetComponent<ModPriorityBot>();
						}
						else if (transform.name == "itemEnabled")
						{
							itemEnabledBot = transform.GetComponent<ModEnableButton>();
							itemEnabledSpr = transform.GetComponent<SpriteRenderer>();
							itemEnableIMO = transform.GetComponent<ItemMouseOver>();
						}
					}
				}
			}
		}
		this.BC2D = this.transform.GetComponent<BoxCollider2D>();
		// The background is the hover highlight, so it starts hidden. colorOri keeps the text's
		// default color for OnMouseExit to restore.
		theBg.gameObject.SetActive(false);
		colorOri = theTxt.color;
	}

	private void Start()
	{
		// Keeps the row hidden until the first Update decides whether it is in view.
		this.Unload();
	}

	private void Update()
	{
		// Locked rows skip the band check and stay shown wherever they are.
		if (locked)
		{
			Load();
		}
		else
		{
			// The visible band moves with the camera size. With orthographicSize 360 the row stays
			// shown for y between -280 and 90; at 300 the band becomes -340 to 30.
			if (transform.position.y > 90f - (360f - Camera.main.orthographicSize) || transform.position.y < -280f - (360f - Camera.main.orthographicSize))
			{
				this.Unload();
				return;
			}
			this.Load();
		}
	}

	/// <summary>
	/// A disabled arrow loses its collider so it ignores clicks, and is drawn at 15% alpha.
	/// </summary>
	public	void	EnableDisablePriority(bool	up,	bool	down)
	{
		if	(up	==	true)
		{
			itemPioUpIMO.enabled = true;
			itemPioUpSpr.color = Ma.Gc.Cwhite;
		}
		else
		{
			itemPioUpIMO.enabled = false;
			itemPioUpSpr.color = new Color	(1f,	1f,	1f,	0.15f);
		}

		if	(down	==	true)
		{
			itemPioDownIMO.enabled = true;
			itemPioDownSpr.color = Ma.Gc.Cwhite;
		}
		else
		{
			itemPioDownIMO.enabled = false;
			itemPioDownSpr.color = new Color	(1f,	1f,	1f,	0.15f);
		}
	}

	private void Load()
	{
		// This guard makes the per-frame calls from Update cheap, because only a hidden row walks
		// its children again.
		if (!this.enabled)
		{
			foreach (Transform obj in this.transform)
			{
				if (obj.GetComponent<Renderer>() != null)
				{
					obj.GetComponent<Renderer>().enabled = true;
				}
			}
			this.BC2D.enabled = true;
			this.enabled = true;
		}
	}

	private void Unload()
	{
		if (this.enabled)
		{
			foreach (Transform obj in this.transform)
			{
				if (obj.GetComponent<Renderer>() != null)
				{
					obj.GetComponent<Renderer>().enabled = false;
				}
			}
			this.BC2D.enabled = false;
			this.enabled = false;
		}
	}

	public void SetMod(int idMod)
	{
		// idMod indexes InstalledMods directly, and a null entry leaves the row as it was. The
		// displayed number is idMod+1, so index 0 shows as <1>.
		this.theMod = Ma.Gc.InstalledMods[idMod];

		if	(theMod	==	null)
		{
			return ;
		}

		// All three buttons get Ma and this mod's file, so they act on the mod shown in this row.
		itemPioUpBot.Ma	=	Ma;
		itemPioUpBot.file	=	theMod.mFile;
		itemPioDownBot.Ma	=	Ma;
		itemPioDownBot.file	=	theMod.mFile;
		itemEnabledBot.Ma	=	Ma;
		itemEnabledBot.file	=	theMod.mFile;
		// This is a placeholder icon. It is replaced only when the mod has a preview key that is
		// already present in ModSpritesConfig.
		theIcon.sprite = Resources.Load<	Sprite	>	(	"noImage40"	);
		this.theTxt.text	=	"<"	+	(idMod+1)	+	"> "	+	Ma.CutTxt(theMod.mName,	30);
		this.theTxtType.text	=	Ma.CutTxt(theMod.mDescription,	35);

		if	(theMod.mIsFromSteam)
		{
			this.theTxtTags.text	=	Ma.Gts.TheTxt[608,	Ma.Gc.Lang];
		}
		else
		{
			this.theTxtTags.text	=	Ma.Gts.TheTxt[609,	Ma.Gc.Lang];
		}

		if	(theMod.mPreviewFileS	!=	string.Empty)
		{
			if	(Ma.Gc.ModSpritesConfig.ContainsKey(theMod.mPreviewFileS))
			{
				theIcon.sprite	=	Ma.Gc.ModSpritesConfig[theMod.mPreviewFileS];
			}
		}

		if	(theMod.mEnabled)
		{
			itemEnabledSpr.sprite = Ma.resourcesClass.GetScreenByName("icoOK");
			itemEnableIMO.description	=	Ma.Gts.TheTxt[607,	Ma.Gc.Lang];
			// doExit runs after the tooltip text is set, in both the enabled and the disabled
			// case.
			itemEnableIMO.doExit();
		}
		else
		{
			itemEnabledSpr.sprite = Ma.resourcesClass.GetScreenByName("icoKO");
			itemEnableIMO.description	=	Ma.Gts.TheTxt[606,	Ma.Gc.Lang];
			itemEnableIMO.doExit();
		}

		// The downloading label overwrites the source tag set above, so this check must stay after
		// it.
		if	(theMod.mDownloading	==	true)
		{
			theTxtTags.text	=	"["	+	Ma.Gts.TheTxt[633,	Ma.Gc.Lang]	+	"...]";
		}
	}

	private void OnMouseEnter()
	{
		this.theBg.gameObject.SetActive(true);
		this.theTxt.color = Ma.Gc.Cpurple;
	}

	private void OnMouseExit()
	{
		this.theBg.gameObject.SetActive(false);
		this.theTxt.color = this.colorOri;
		// Leaving the row clears selected, so a press that began here no longer counts once the
		// pointer moves away.
		selected = false;
	}

	private void OnMouseDown()
	{
		selected	=	true;
		// A press marks the row selected and passes this row's mod to the menu.
		Ma.menu.SetModAvailable(theMod);
	}

	private void OnMouseUp()
	{
		if	(selected	==	false)
		{
			return;
		}
	}
}
