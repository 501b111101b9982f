/*
 * Shows the result of one award as a pop-up panel, with five categories (movie, director, script
 * and two actor rows) each listing a winner and two runners-up. Awake finds the text meshes, the
 * five mask sprites and the exit button by child name and assigns their sorting orders. ShowScreen
 * fills the texts from the award at index awardDay, blocks the hero and pauses the game, then
 * hides the exit button. HideMasks then uncovers the categories one by one until FinishAnimation
 * shows the exit again. HideScreen undoes the blocking and the pause.
 */
using UnityEngine;
using System.Collections;

public class ScreenAwards : MonoBehaviour
{	
    /// <summary>
    /// Index into Ma.Gc.Awards; SetAward reads the award to display from here, so it must be set
    /// before ShowScreen.
    /// </summary>
    public int awardDay;
	public MainClass Ma;
	private TextMesh txtTitle;
	/// <summary>
	/// Rows are categories in SetAward order (movie, director, script, actor1, actor2); columns are
	/// first, second and third place.
	/// </summary>
	private TextMesh[,] TWinners = new TextMesh[5,3];
	private TextMesh[] TAwardDescription = new TextMesh[5];
	/// <summary>
	/// Cover sprites, one per category row, that HideMasks fades out in index order.
	/// </summary>
	private SpriteRenderer[]  TAWM = new SpriteRenderer[5];
	private Transform AwardsExit;
	/// <summary>
	/// Starts true so the HideScreen call in Start passes its guard and deactivates the panel.
	/// </summary>
	public bool screenEnabled = true;
	/// <summary>
	/// Maximum length for first-place names; the other two places allow the longer cutLengthSmall.
	/// </summary>
	int cutLength = 40;
	int cutLengthSmall = 70;

	Coroutine maskCoroutine;
	Coroutine fadeCoroutine;
	/// <summary>
	/// Index of the mask that HideMasks is fading, from 0 to 5.
	/// </summary>
	int maskActive;

	void Awake()
	{
		foreach (Transform child in transform) 
		{
			if (child.GetComponent<Renderer>() != null)
			{
				child.GetComponent<Renderer>().sortingLayerName="FloatLayout";
				child.GetComponent<Renderer>().sortingOrder=41;

				// Sorting orders inside this branch: the title at 42 sits above the rest at 41,
				// and mask 1 at 55 down to mask 5 at 51 keeps every mask above all the texts.
				if (child.name == "txtTitle") 
				{
					txtTitle=child.GetComponent<TextMesh>();
					child.GetComponent<Renderer>().sortingOrder=42;
				}
				else if (child.name == "AwardsMask1") 
				{
					child.GetComponent<Renderer>().sortingOrder=55;
					TAWM[0]=child.GetComponent<SpriteRenderer>();
				}
				else if (child.name == "AwardsMask2") 
				{
					child.GetComponent<Renderer>().sortingOrder=54;
					TAWM[1]=child.GetComponent<SpriteRenderer>();
				}
				else if (child.name == "AwardsMask3") 
				{
					child.GetComponent<Renderer>().sortingOrder=53;
					TAWM[2]=child.GetComponent<SpriteRenderer>();
				}
				else if (child.name == "AwardsMask4") 
				{
					child.GetComponent<Renderer>().sortingOrder=52;
					TAWM[3]=child.GetComponent<SpriteRenderer>();
				}
				else if (child.name == "AwardsMask5") 
				{
					child.GetComponent<Renderer>().sortingOrder=51;
					TAWM[4]=child.GetComponent<SpriteRenderer>();
				}
				else if (child.name == "AwardsExit") 
				{
					AwardsExit=child;
				}
			}
			else
			{
				// Containers have no renderer; "Award1".."Award5" and
				// "AwardWinner1".."AwardWinner5" map to row i-1.
				for (int i=1;i<6;i++)
				{
					if (child.name == "Award"+i) 
					{
						foreach (Transform child2 in child) 
						{
							child2.GetComponent<Renderer>().sortingLayerName="FloatLayout";
							child2.GetComponent<Renderer>().sortingOrder=42;
							
							if (child2.name == "AwardDescription") 
							{
								TAwardDescription[i-1]=child2.GetComponent<TextMesh>();
							}
						}					
					}
					else if (child.name == "AwardWinner"+i) 
					{
						foreach (Transform child2 in child) 
						{
							child2.GetComponent<Renderer>().sortingLayerName="FloatLayout";
							child2.GetComponent<Renderer>().sortingOrder=42;
							
							if (child2.name == "AwardW1") 
							{
								TWinners[i-1,0]=child2.GetComponent<TextMesh>();
							}
							else if (child2.name == "AwardW2") 
							{
								TWinners[i-1,1]=child2.GetComponent<TextMesh>();
							}
							else if (child2.name == "AwardW3") 
							{
								TWinners[i-1,2]=child2.GetComponent<TextMesh>();
							}
						}					
					}
				}
			}
		}
	}

	void Start()
	{
		HideScreen();
	}

	/// <summary>
	/// Player 0 is blue and player 1 green; any other value, including -1, gives red.
	/// </summary>
	Color32 GetColor(int player)
	{
		if (player == 0)
		{
			return Ma.Gc.Cblue;
		}
		else if (player == 1)
		{
			return Ma.Gc.Cgreen;
		}
		else
		{
			return new Color32(191,20,20,255);
		}
	}

	void SetAward()
	{
		int i;
		string text1;
		string text2;
		Award theAward=Ma.Gc.Awards[awardDay];

		for (i=0;i<5;i++)
		{
			// Make all masks opaque again so that a repeated showing starts with every category
			// covered.
			TAWM[i].color = new Color32(255,255,255,255);
		}

		text1=Ma.Gts.TheTxt[275,Ma.Gc.Lang].Replace ("%PRIZE%",Ma.Aw.AwardNameFromStatus(theAward.aStatus,Ma.Gc.Lang));
		text1=text1.Replace ("%GENRE%",Ma.Gts.GetGenreTxt(theAward.aGenre).ToUpper());
		txtTitle.text=text1;
		
		// Template for the five category descriptions, filled in the loop at the end.
		text1=Ma.Gts.TheTxt[274,Ma.Gc.Lang];

		TWinners[0,0].text=Ma.CutTxt(Ma.Gc.Movies[theAward.aBMovie[0]].mName.ToUpper(),cutLength);
		TWinners[0,0].color=GetColor(theAward.aBMovieOwner[0]);

		TWinners[0,1].text=Ma.CutTxt(Ma.Gc.Movies[theAward.aBMovie[1]].mName.ToUpper(),cutLengthSmall);
		TWinners[0,1].color=GetColor(theAward.aBMovieOwner[1]);
		
		// A third-place index of -1 means there is no third entry, and "--" is shown.
		if (theAward.aBMovie[2]>-1)
		{
			TWinners[0,2].text=Ma.CutTxt(Ma.Gc.Movies[theAward.aBMovie[2]].mName.ToUpper(),cutLengthSmall);
		}
		else
		{
			TWinners[0,2].text="--";
		}
		TWinners[0,2].color=GetColor(theAward.aBMovieOwner[2]);

		TWinners[1,0].text=Ma.Gc.Players[theAward.aBDirector[0]].pName.ToUpper();
		// The director entries are player indices, so they are passed directly to GetColor.
		TWinners[1,0].color=GetColor(theAward.aBDirector[0]);
		
		TWinners[1,1].text=Ma.Gc.Players[theAward.aBDirector[1]].pName.ToUpper();
		TWinners[1,1].color=GetColor(theAward.aBDirector[1]);
		
		if (theAward.aBMovie[2]>-1)
		{
			TWinners[1,2].text=Ma.Gc.Players[theAward.aBDirector[2]].pName.ToUpper();
		}
		else
		{
			TWinners[1,2].text="--";
		}
		TWinners[1,2].color=GetColor(theAward.aBDirector[2]);
		
		TWinners[2,0].text=Ma.CutTxt(Ma.Gc.Movies[theAward.aBScript[0]].mName.ToUpper(),cutLength);
		TWinners[2,0].color=GetColor(theAward.aBScriptOwner[0]);
		
		TWinners[2,1].text=Ma.CutTxt(Ma.Gc.Movies[theAward.aBScript[1]].mName.ToUpper(),cutLengthSmall);
		TWinners[2,1].color=GetColor(theAward.aBScriptOwner[1]);
		
		if (theAward.aBScript[2]>-1)
		{
			TWinners[2,2].text=Ma.CutTxt(Ma.Gc.Movies[theAward.aBScript[2]].mName.ToUpper(),cutLengthSmall);
		}
		else
		{
			TWinners[2,2].text="--";
		}
		TWinners[2,2].color=GetColor(theAward.aBScriptOwner[2]);

		TWinners[3,0].text=Ma.Gc.Actors[theAward.aBActor1[0]].aTotalName.ToUpper();
		TWinners[3,0].color=GetColor(theAward.aBActor1Owner[0]);
		
		TWinners[3,1].text=Ma.Gc.Actors[theAward.aBActor1[1]].aTotalName.ToUpper();
		TWinners[3,1].color=GetColor(theAward.aBActor1Owner[1]);
		
		if (theAward.aBActor1[2]>-1)
		{
			TWinners[3,2].text=Ma.Gc.Actors[theAward.aBActor1[2]].aTotalName.ToUpper();
		}
		else
		{
			TWinners[3,2].text="--";
		}
		TWinners[3,2].color=GetColor(theAward.aBActor1Owner[2]);

		TWinners[4,0].text=Ma.Gc.Actors[theAward.aBActor2[0]].aTotalName.ToUpper();
		TWinners[4,0].color=GetColor(theAward.aBActor2Owner[0]);
		
		TWinners[4,1].text=Ma.Gc.Actors[theAward.aBActor2[1]].aTotalName.ToUpper();
		TWinners[4,1].color=GetColor(theAward.aBActor2Owner[1]);
		
		if (theAward.aBActor2[2]>-1)
		{
			TWinners[4,2].text=Ma.Gc.Actors[theAward.aBActor2[2]].aTotalName.ToUpper();
		}
		else
		{
			TWinners[4,2].text="--";
		}
		TWinners[4,2].color=GetColor(theAward.aBActor2Owner[2]);

		for (i=0;i<5;i++)
		{
			// Gold uses every third column of AwardValues for the award status, e.g. row i=2 reads
			// column 6; fame comes from AwardFame[i].
			text2=text1.Replace ("%GOLD%",Ma.FormatGold((int)Ma.Gc.AwardValues[theAward.aStatus,i*3]));
			text2=text2.Replace ("%FAME%",Ma.Gc.AwardFame[i].ToString());
			
			TAwardDescription[i].text=text2;
		}

		maskActive=0;
		maskCoroutine=StartCoroutine(HideMasks());

		Ma.Sounds.Claps();
	}
	
	/// <summary>
	/// Fades mask maskActive, waits 2 seconds (1 on tablets), then starts a fresh coroutine for the
	/// next mask and stores its handle in maskCoroutine. After the fifth mask it calls
	/// FinishAnimation.
	/// </summary>
	IEnumerator HideMasks()
	{	
		fadeCoroutine=StartCoroutine(Ma.FadeOutSprite(TAWM[maskActive],1,1,1,1,0));
		if (!Ma.Gc.IsTablet)
		{
			yield return new WaitForSeconds(2);
		}
		else
		{
			yield return new WaitForSeconds(1);
		}

		maskActive++;

		if (maskActive < 5)
		{
			if (maskCoroutine != null)
			{
				StopCoroutine(maskCoroutine);
			}
			if (fadeCoroutine != null)
			{
				StopCoroutine(fadeCoroutine);
			}
			maskCoroutine=StartCoroutine(HideMasks());
		}
		else
		{
			FinishAnimation();
		}
	}

	/// <summary>
	/// Hides the exit button while the masks animate, so the screen can only be left once
	/// FinishAnimation has run.
	/// </summary>
	void BlockGame()
	{
		AwardsExit.gameObject.SetActive(false);
		Ma.IsAwardsScreen=true;
		Ma.SetPause(true,false,true);
	}

	void UnblockGame()
	{
		AwardsExit.gameObject.SetActive(true);
		Ma.IsAwardsScreen=false;
	}

	/// <summary>
	/// Public so the reveal can be cut short: it stops both coroutines and makes every mask fully
	/// transparent at once.
	/// </summary>
	public void FinishAnimation()
	{
		if (maskCoroutine != null)
		{
			StopCoroutine(maskCoroutine);
		}
		if (fadeCoroutine != null)
		{
			StopCoroutine(fadeCoroutine);
		}
		UnblockGame();

		for (int i=0;i<5;i++)
		{
			TAWM[i].color = new Color32(255,255,255,0);
		}
	}

	public void ShowScreen()
	{
		// Already shown; a second call would restart the reveal.
		if (screenEnabled)
		{
			return;
		}

		// Screen widths 1024 and 2048 get a different position for the exit button.
		if (Ma.scrW == 1024 || Ma.scrW == 2048)
		{
			AwardsExit.localPosition=new Vector3(-459,268,0);
		}
		else
		{
			AwardsExit.localPosition=new Vector3(-515,276,0);
		}

		Ma.HeroScript.pBlocked=true;
		Ma.HeroAnimator.SetInteger("Direction",0);
		Ma.IsModalScreen = true;

		gameObject.SetActive(true);
		screenEnabled=true;
		
		Ma.ShowMask();

		// SetAward has to run before BlockGame, because it starts the mask coroutine that later
		// calls UnblockGame.
		SetAward();
		BlockGame();
	}

	public void HideScreen()
	{
		if (!screenEnabled)
		{
			return;
		}

		screenEnabled=false;

		Ma.HideMask();

		Ma.IsModalScreen = false;	
		gameObject.SetActive(false);
		if (Ma.HeroScript != null && Ma.HeroScript.pBlocked) 
		{
			Ma.HeroScript.pBlocked=false;
		}
		// Unpausing and stopping the applause only happen while the game is being played.
		if (Ma.IsPlaying)
		{
			Ma.SetPause(false,false,true);
			Ma.Sounds.ClapsStop();
		}
	}
}
