/*
 * Drives the in-game TV set, which shows the programme of one of three player channels (playerAct
 * 0..2) at the current game time. Awake caches the child renderers and ShowLogo hides every logo.
 * Everything else goes through the shared Ma hub: text labels, sprite lookup, game time, audience
 * data and sounds. ShowChannel picks one content method (off-air, news, banner, spots, awards,
 * movie or pirate) from the hour, minute and audience block, then refreshes the three thumbnails
 * and the channel-coloured mask. Channel changes reach ShowChannel either directly or through a
 * short snow animation, and three power methods show or hide the set and the shared labels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;


public class TVPicture : MonoBehaviour {
	
	/// <summary>
	/// Shared hub used by every public method. It must be assigned before InitTV, ShowChannel or
	/// the power methods run.
	/// </summary>
	public MainClass Ma;
	SpriteRenderer Spr;
	SpriteRenderer SprMask;
	SpriteRenderer SprIcon;
	SpriteRenderer SprSofa;
	SpriteRenderer SprBgIcon;
	public SpriteRenderer SprSmall0;
	public SpriteRenderer SprSmall1;
	public SpriteRenderer SprSmall2;
	public SpriteRenderer SprLogo0;
	public SpriteRenderer SprLogo1;
	public SpriteRenderer SprLogo2;
	public Transform SonidoIcon;
	Transform PictureBgT;
	Transform PictureIconT;

	/// <summary>
	/// Index of the channel on screen. ChangeChannel keeps it in 0..2, and it indexes Players, the
	/// second dimension of dayBlock, the logo, the mask and the label colour.
	/// </summary>
	public int playerAct;
	/// <summary>
	/// True while TV sound is on; SonidoTV flips it.
	/// </summary>
	public bool sonidoTV = true;
	
	// Use this for initialization
	void Awake () {
		Spr = GetComponent<SpriteRenderer>();
		// FindChild searches only direct children by name, so a renamed child makes GetComponent
		// throw here.
		SprMask = transform.FindChild("tvPictureMask").GetComponent<SpriteRenderer>();
		SonidoIcon = transform.FindChild("tvSonidoIcon");
		
		PictureIconT = transform.FindChild("tvPictureIcon");
		SprIcon = PictureIconT.GetComponent<SpriteRenderer>();
		PictureBgT = transform.FindChild("tvPictureBgIcon");
		
		SprBgIcon = PictureBgT.GetComponent<SpriteRenderer>();
		// The sofa is looked up by scene path, outside this object's own hierarchy.
		SprSofa = GameObject.Find("Layout/sofa").GetComponent<SpriteRenderer>();
		// -1 matches no logo, so all three start hidden.
		ShowLogo(-1);
	}
	void Start() {
		// The mute icon appears only while sound is off.
		SonidoIcon.gameObject.SetActive(false);
	}
	public void InitTV() {
		// Resets the screen to the test-card sprite, with empty labels and no icons.
		Spr.sprite = Ma.resourcesClass.GetTVByName("cartaajuste");
		Ma.La.txtFilm.text = string.Empty;
		Ma.La.txtFilmAux.text = string.Empty;
		Ma.La.txtTvChannel.text = string.Empty;
		SprBgIcon.sprite = SprIcon.sprite = SprMask.sprite = null;
		Ma.Au.hideAudience();
	}
	public void ChangeChannel(bool up) {
		// Wraps around. Going up from 2 gives 3, then 0; going down from 0 gives -1, then 2.
		if (up) playerAct++;
		else playerAct--;
        
		if (playerAct > 2) playerAct = 0;
		else if (playerAct < 0) playerAct = 2;
        
		// Tablets skip the snow effect and redraw at once.
		if (!Ma.Gc.IsTablet) StartCoroutine(ChangeChannelAnimation());
		else ShowChannel(true);
	}
	/// <summary>
	/// Plays noise and shows the snow sprite for 0.05 s, then ShowChannel paints the real content
	/// over it.
	/// </summary>
	IEnumerator ChangeChannelAnimation() {
		Ma.Sounds.TVNoise();
		Spr.sprite = Ma.resourcesClass.GetTVByName("snow");
		yield return new WaitForSeconds(0.05f);
		ShowChannel(true);
	}
	public void ResetChannel(bool animation) {
		// Follows HeroScript.pInt; when already on that channel there is no redraw and no
		// animation.
		if (playerAct != Ma.HeroScript.pInt) {
			playerAct = Ma.HeroScript.pInt;
			if (!animation) ShowChannel(true);
			else StartCoroutine(ChangeChannelAnimation());
		}
	}
	/// <summary>
	/// Used by full-screen content with no movie title. It hides txtFilm and moves the other
	/// labels; widths 1024 and 2048 get their own positions.
	/// </summary>
	void HideBottomBar() {
		Ma.La.txtFilm.transform.gameObject.SetActive(false);
		Ma.La.txtFilmAux.transform.localPosition = new Vector3(-186f, -292f, 0f);
		if ((Ma.scrW == 1024f) || (Ma.scrW == 2048f)) {
			PictureIconT.transform.localPosition = PictureBgT.transform.localPosition = new Vector3(-160f, -103f, 0f);
			Ma.La.txtTvChannel.transform.localPosition = new Vector3(-495f, -318f, 0f);
		} else {
			Ma.La.txtTvChannel.transform.localPosition = new Vector3(-530f, -318f, 0f);
		}
	}
	/// <summary>
	/// ShowChannel calls this first on every redraw, so content methods that need the bar hidden
	/// call HideBottomBar after it.
	/// </summary>
	void ShowBottomBar() {
		Ma.La.txtFilm.transform.gameObject.SetActive(true);
		Ma.La.txtFilmAux.transform.localPosition = new Vector3(-186f, -318f, 0f);
		if ((Ma.scrW == 1024f) || (Ma.scrW == 2048f)) {
			PictureIconT.transform.localPosition = PictureBgT.transform.localPosition = new Vector3(-148f, -67f, 0f);
		    Ma.La.txtTvChannel.transform.localPosition = new Vector3(-495f, -114f, 0f);
		    Ma.La.txtFilm.transform.localPosition = new Vector3(-495f, -318f, 0f);
		} else {
			Ma.La.txtTvChannel.transform.localPosition = new Vector3(-530f, -114f, 0f);
			Ma.La.txtFilm.transform.localPosition = new Vector3(-503f, -318f, 0f);
		}
	}
	/// <summary>
	/// Toggles mute. Muting shows the icon and calls DoBSO(-3); unmuting hides the icon and redraws
	/// through ShowChannel, whose content method calls DoBSO again.
	/// </summary>
	public void SonidoTV() {
		if (sonidoTV ==true) {
			sonidoTV = false;
			SonidoIcon.gameObject.SetActive(true);
			Ma.Sounds.DoBSO(-3);
			if ((Ma.scrW == 1024f) || (Ma.scrW == 2048f))
				SonidoIcon.transform.localPosition = new Vector3(-140f, +80f, 0f);
			else
				SonidoIcon.transform.localPosition = new Vector3(-150f, +80f, 0f);
		}else if (sonidoTV ==false) {
			sonidoTV = true;
			SonidoIcon.gameObject.SetActive(false);
			ShowChannel(true);
		}
	}
	/// <summary>
	/// Hides all three logos, then enables the one for idPlayer; any value outside 0..2 leaves them
	/// all hidden.
	/// </summary>
	void ShowLogo(int idPlayer) {
		SprLogo0.gameObject.SetActive(false);
		SprLogo1.gameObject.SetActive(false);
		SprLogo2.gameObject.SetActive(false);
		if (idPlayer == 0) SprLogo0.gameObject.SetActive(true);
		else if (idPlayer == 1) SprLogo1.gameObject.SetActive(true);
		else if (idPlayer == 2) SprLogo2.gameObject.SetActive(true);
	}
	/// <summary>
	/// The checks run in a fixed order. The first and last hour of the day are off-air, minutes 0–4
	/// show news or a banner, minutes 55–59 show spots, then an awards block, then movies. For
	/// example, minute 57 gives spots even in an awards block. status stays -2 outside the movie
	/// branch, is -1 for a movie slot without a valid movie, and is the genre otherwise.
	/// </summary>
	public void ShowChannel(bool refresh) {
		int idMovie = -1;
		int idSpot = -1;
		int status = -2;
		// chStatus also chooses how MiniChannels fills the thumbnails.
		int chStatus = 0; // 0=movies,1=none, 2=news, 3=adverstisement, 4=awards
		ShowBottomBar();
		ShowLogo(playerAct);
		// The channel name overwrites the label here, so the second line the content methods
		// append with "\n" never builds up over repeated redraws.
		Ma.La.txtTvChannel.text = Ma.Gc.Players[playerAct].pChannelName.ToUpper();
        
		if ((Ma.Gt.tHours == Ma.Gc.THoursMin) || (Ma.Gt.tHours == Ma.Gc.THoursMax)) {
			NoEmission();
			chStatus = 1;
		} else if (Ma.Gt.tMinutes < 5) {
			// A block with bMarketing above -1 shows a banner; otherwise news runs with the
			// block's fidelity id.
			if (Ma.Au.dayBlock[1, playerAct, Ma.Gc.ActBlock].bMarketing > -1) Banner();
			else News(Ma.Au.dayBlock[1, playerAct, Ma.Gc.ActBlock].bFidelity );
			chStatus = 2;
		} else if (Ma.Gt.tMinutes >= 55) {
			idSpot = Ma.Au.giveIdSpot(playerAct);
			Spots(idSpot);
			chStatus = 3;
		} else if (Ma.Au.dayBlock[1, playerAct, Ma.Gc.ActBlock].bBlockAwards) {
			this.Awards();
			chStatus = 4;
		} else {
			idMovie = Ma.Au.giveIdMovie(playerAct);
			status = -1; // normal movie genre
			// Per this branch, giveIdMovie returns a movie index (>-1), -2 for pirate, or another
			// negative value for off-air.
			if (idMovie > -1) {
				MovieChannel(idMovie);
				status = Ma.Gc.Movies[idMovie].mGenre;
			} else if (idMovie == -2) Pirate();
			else NoEmission();
		}
		Ma.Au.setSmiles (status, idMovie);
		MiniChannels(chStatus);
		// Every caller shown passes true, so the colour and mask are always updated.
		if (refresh) { // set mask based on player
			if (playerAct == 0) Ma.La.txtTvChannel.color = Ma.Gc.CchannelBlue;
			else if (playerAct == 1) Ma.La.txtTvChannel.color = Ma.Gc.CchannelGreen;
			else Ma.La.txtTvChannel.color = Ma.Gc.CchannelRed;
			// Builds the mask name from the channel, e.g. "tvMask1" for playerAct 1.
			SprMask.sprite = Ma.resourcesClass.GetScreenByName("tvMask" + playerAct);
		}
	}
	public void TurnOnTv() {
		Spr.transform.gameObject.SetActive(true);
		SprSofa.transform.gameObject.SetActive(true);
		// Only the current channel's logo fades in.
		if (playerAct == 0) StartCoroutine(Ma.FadeInSprite(SprLogo0, 1f, 1f, 1f, 0.5f, 1f));
		else if (playerAct == 1) StartCoroutine(Ma.FadeInSprite(SprLogo1, 1f, 1f, 1f, 0.5f, 1f));
		else if (playerAct == 2) StartCoroutine(Ma.FadeInSprite(SprLogo2, 1f, 1f, 1f, 0.5f, 1f));
        
		StartCoroutine(Ma.FadeInSprite(Spr, 1f, 1f, 1f, 0.5f, 1f));
		StartCoroutine(Ma.FadeInSprite(SprSofa, 1f, 1f, 1f, 0.5f, 1f));
		// Shows the audience display and turns the overlays back on, then a full redraw fills
		// them.
		Ma.Au.showAudience();
        
		SprMask.gameObject.SetActive(true);
		Ma.La.txtTvChannel.transform.gameObject.SetActive(true);
		Ma.La.txtFilm.transform.gameObject.SetActive(true);
		Ma.La.txtFilmAux.transform.gameObject.SetActive(true);
		SprIcon.gameObject.SetActive(true);
		SprBgIcon.gameObject.SetActive(true);
		ShowChannel(true);
	}
	public void TurnOffTv() {
		// Set and sofa stay active here and are hidden only by the fade-out. TurnOffTvNow instead
		// deactivates them at once.
		Spr.transform.gameObject.SetActive(true);
		SprSofa.transform.gameObject.SetActive(true);
		Ma.Au.hideAudience();
		// The current logo is hidden at once with a fully transparent colour, not by deactivation.
		if (playerAct == 0) SprLogo0.color = new Color(0f,0f,0f,0f);
		else if (playerAct == 1) SprLogo1.color = new Color(0f,0f,0f,0f);
		else if (playerAct == 2) SprLogo2.color = new Color(0f,0f,0f,0f);
        
		StartCoroutine(Ma.FadeOutSprite(Spr, 1f, 1f, 1f, 0.2f, 0f));
		StartCoroutine(Ma.FadeOutSprite(SprSofa, 1f, 1f, 1f, 0.2f, 0f));

		SprMask.gameObject.SetActive(false);
		Ma.La.txtTvChannel.transform.gameObject.SetActive(false);
		Ma.La.txtFilm.transform.gameObject.SetActive(false);
		Ma.La.txtFilmAux.transform.gameObject.SetActive(false);
		SprIcon.gameObject.SetActive(false);
		SprBgIcon.gameObject.SetActive(false);
	}
    public void TurnOffTvNow() {
        // Instant power-off: zero alpha plus deactivation, with no coroutines.
        Spr.color = SprSofa.color = new Color(1f, 1f, 1f, 0f);
        Spr.transform.gameObject.SetActive(false);
        SprSofa.transform.gameObject.SetActive(false);
        SprMask.gameObject.SetActive(false);
        Ma.La.txtTvChannel.transform.gameObject.SetActive(false);
        Ma.La.txtFilm.transform.gameObject.SetActive(false);
        Ma.La.txtFilmAux.transform.gameObject.SetActive(false);
        SprIcon.gameObject.SetActive(false);
        SprBgIcon.gameObject.SetActive(false);

    }
	/// <summary>
	/// Status 1 puts the test card on all three thumbnails. Statuses 2, 3 and 4 use each channel's
	/// news, spot or award name. Any other value, including 0 for movies, resolves each channel's
	/// movie separately.
	/// </summary>
	void MiniChannels(int status) {
		if (status == 1) SprSmall2.sprite = SprSmall1.sprite = SprSmall0.sprite = Ma.resourcesClass.GetTVThumbByName("cartaajuste");
		else if (status == 2) {
			SprSmall0.sprite = Ma.resourcesClass.GetTVThumbByName(DoSpriteNameNews(0));
			SprSmall1.sprite = Ma.resourcesClass.GetTVThumbByName(DoSpriteNameNews(1));
			SprSmall2.sprite = Ma.resourcesClass.GetTVThumbByName(DoSpriteNameNews(2));
		} else if (status == 3) {
			SprSmall0.sprite = Ma.resourcesClass.GetTVThumbByName(DoSpriteNameSpots(0));
			SprSmall1.sprite = Ma.resourcesClass.GetTVThumbByName(DoSpriteNameSpots(1));
			SprSmall2.sprite = Ma.resourcesClass.GetTVThumbByName(DoSpriteNameSpots(2));
		} else if (status == 4) {
			SprSmall0.sprite = Ma.resourcesClass.GetTVThumbByName(DoSpriteNameAwards(0));
			SprSmall1.sprite = Ma.resourcesClass.GetTVThumbByName(DoSpriteNameAwards(1));
			SprSmall2.sprite = Ma.resourcesClass.GetTVThumbByName(DoSpriteNameAwards(2));
		} else {
			// For each channel: a movie index gives the lowercased genre plus mImage when mImage >
			// 0, otherwise the DoSpriteName fallback; -2 gives "pirate"; anything else gives the
			// test card.
			int i = Ma.Au.giveIdMovie(0);
			string tmpName; int id;
			if (i > -1) {
				id = Ma.Gc.Movies[i].mImage;
				if (id > 0) tmpName = Ma.Gc.GenresGc[Ma.Gc.Movies[i].mGenre].ToLower() + id.ToString();
				else tmpName = DoSpriteName(i);
			} else if (i == -2) tmpName = "pirate";
			else tmpName = "cartaajuste";
			SprSmall0.sprite = Ma.resourcesClass.GetTVThumbByName(tmpName);
			i = Ma.Au.giveIdMovie(1);
			if (i > -1) {
				id = Ma.Gc.Movies[i].mImage;
				if (id > 0) tmpName = Ma.Gc.GenresGc[Ma.Gc.Movies[i].mGenre].ToLower() + id.ToString();
				else tmpName = DoSpriteName(i);
			} else if (i == -2) tmpName = "pirate";
			else tmpName = "cartaajuste";
			SprSmall1.sprite = Ma.resourcesClass.GetTVThumbByName(tmpName);
			i = Ma.Au.giveIdMovie(2);
			if (i > -1) {
				id = Ma.Gc.Movies[i].mImage;
				if (id > 0) tmpName = Ma.Gc.GenresGc[Ma.Gc.Movies[i].mGenre].ToLower() + id.ToString();
				else tmpName = DoSpriteName(i);
			} else if (i == -2) tmpName = "pirate";
			else tmpName = "cartaajuste";
			SprSmall2.sprite = Ma.resourcesClass.GetTVThumbByName(tmpName);
		}
	}
	/// <summary>
	/// With no mImage, a sprite is picked by idMovie % 4. If the genre text were "Action" and
	/// idMovie 6, the name is "action" + (6 % 4 + 1) = "action3". A negative id returns an empty
	/// string.
	/// </summary>
	string DoSpriteName(int idMovie) {
		if (idMovie > -1) {
			if (Ma.Gc.Movies[idMovie].mImage > 0) return Ma.Gc.GenresGc[Ma.Gc.Movies[idMovie].mGenre].ToLower() + Ma.Gc.Movies[idMovie].mImage.ToString();
			else {
				string tmpName = Ma.Gc.GenresGc[Ma.Gc.Movies[idMovie].mGenre].ToLower();
				int numMovie = idMovie%4;
				return tmpName + (numMovie + 1).ToString();
			}
		} else return string.Empty;
	}
	/// <summary>
	/// The player offset gives channels different clips. For example, hour 10 and player 1 give (11
	/// % 4) + 1 = 4, so "news4"; the range is news1..news4.
	/// </summary>
	string DoSpriteNameNews(int player) {
		int i = (int)((Ma.Gt.tHours + player)%4 + 1);
		return "news" + i;
	}
	string DoSpriteNameAwards(int player) {
		// Uses the award for the current day, raising status 0 to 1 so the name is at least
		// "award1".
		int i = (int)Ma.Gc.Awards[Ma.Gt.tDay].aStatus;
		if (i == 0) i = 1;
		return "award" + i;
	}
	string DoSpriteNameBanner(int player) {
		int i = (int)((Ma.Gt.tHours + player)%4 + 1);
		string tmpName;
		// The b/g/r prefixes line up with the blue, green and red label colours in ShowChannel.
		if (player == 0) tmpName = "bbanner";
		else if (player == 1) tmpName = "gbanner";
		else tmpName = "rbanner";
		return tmpName + i;
	}
	string DoSpriteNameSpots(int player) {
		// Range spot1..spot10. For example, hour 23 and player 2 give 25 % 10 + 1 = 6.
		int i = (int)((Ma.Gt.tHours + player)%10 + 1);
		return "spot" + i;
	}
	/// <summary>
	/// Picks the block to preview. ActBlock -1 gives block 0; under 6 minutes gives the current
	/// block; otherwise the next block if one exists. On the last block after minute 5, hBlock
	/// stays -1 and txtFilmAux stays empty.
	/// </summary>
	void ComingUp() {
		int hBlock = -1;
		int blockb = 0;
		Ma.La.txtFilmAux.text = string.Empty;
		if (Ma.Gc.ActBlock == -1) {
			blockb = Ma.Gc.ActBlock + 1;
			hBlock = Ma.Au.dayBlock[1, playerAct, blockb].bMovie;
		} else if (Ma.Gt.tMinutes < 6) {
			blockb = Ma.Gc.ActBlock;
			hBlock = Ma.Au.dayBlock[1, playerAct, blockb].bMovie;
		} else if (Ma.Gc.ActBlock < (Ma.Gc.TotBlocks - 1)) {
			blockb = Ma.Gc.ActBlock + 1;
			hBlock = Ma.Au.dayBlock[1, playerAct, blockb].bMovie;
		}
		if (hBlock > -1) {
			string s = Ma.Gts.TheTxt[326, Ma.Gc.Lang]; // next\n
			s += "\n\n" + Ma.CutTxt(Ma.Gc.Movies[hBlock].mName, 26);
			s += "\n [" + Ma.Gc.GenresGc[Ma.Gc.Movies[hBlock].mGenre] + "] " + Ma.Gts.TheTxt[185, Ma.Gc.Lang].Replace("%BACT%", Ma.Au.dayBlock[1, playerAct, blockb].bNumeral.ToString());
			// %BMAX% is replaced on the whole string after it is built; %BACT% was filled inside
			// the appended template.
			s = s.Replace("%BMAX%", Ma.Gc.Movies[hBlock].mBlocks.ToString());
			Ma.La.txtFilmAux.text = s.ToUpper();
		}
	}
	void MovieChannel(int idMovie)	{
		string tmpName =  DoSpriteName(idMovie);
		// Rounds the rating up to one decimal: 7.23 becomes ceil(72.3) / 10 = 7.3.
		float r = Mathf.Ceil(Ma.Gc.Movies[idMovie].mRating*10)/10;
		Ma.La.txtFilm.text = "<color='#FFFFFF'>" + Ma.CutTxt(Ma.Gc.Movies[idMovie].mName, 30) + "</color>\n[" + Ma.Gts.GetGenreTxt(Ma.Gc.Movies[idMovie].mGenre) + "] " + r;
		Ma.La.txtFilm.text = Ma.La.txtFilm.text.ToUpper();
		// The audience number is cast to int before FormatGold formats it.
		float l = (float)Ma.Au.dayBlock[1, playerAct, Ma.Gc.ActBlock].bAudienceNum;
		Ma.La.txtFilmAux.text = Ma.Gts.TheTxt[185, Ma.Gc.Lang].Replace("%BACT%", Ma.Au.dayBlock[1, playerAct, Ma.Gc.ActBlock].bNumeral.ToString());
		Ma.La.txtFilmAux.text = Ma.La.txtFilmAux.text.Replace("%BMAX%", Ma.Gc.Movies[idMovie].mBlocks.ToString());
		Ma.La.txtFilmAux.text += "\n" + Ma.Gts.TheTxt[180, Ma.Gc.Lang].Replace("%NUM%", Ma.FormatGold((int)l));
		// Event movies get the live icon instead of the genre icon.
		if (Ma.Gc.Movies[idMovie].mEventMovie == false) SprIcon.sprite = Ma.resourcesClass.GetScreenByName("icoCat" + Ma.Gc.Movies[idMovie].mGenre);
		else SprIcon.sprite = Ma.resourcesClass.GetScreenByName("icoCatLive");
		SprBgIcon.sprite = Ma.resourcesClass.GetScreenByName("tipMovieBgIcon" + playerAct);
		Ma.Sounds.DoBSO(Ma.Gc.Movies[idMovie].mGenre);
		// Setting the sprites 
		Spr.sprite = Ma.resourcesClass.GetTVByName(tmpName);
        
		//MODS images
		Movie m = Ma.Gc.Movies[idMovie];
		if (m != null) {
			// The built-in sprite set above is replaced when the mod cache holds an entry for
			// mImageTV after Ma.Mods is queried.
			Ma.Mods.GetAddonsImage(m.mImageTV, 0);
			if (Ma.Gc.ModSpritesMoviesTV.ContainsKey(m.mImageTV)) Spr.sprite = Ma.Gc.ModSpritesMoviesTV[m.mImageTV];
		}        
	}
	void NoEmission() {
		Spr.sprite = Ma.resourcesClass.GetTVByName("cartaajuste");
		Ma.La.txtFilm.text = string.Empty;
		Ma.La.txtFilmAux.text = string.Empty;
		// Appended under the channel name that ShowChannel wrote.
		Ma.La.txtTvChannel.text += "\n" + Ma.Gts.TheTxt[161, Ma.Gc.Lang]; // emision ended
		SprIcon.sprite = SprBgIcon.sprite = null;
		Ma.Sounds.DoBSO(-3);
		ComingUp();
		HideBottomBar();
	}
	void Pirate() {
		Spr.sprite = Ma.resourcesClass.GetTVByName("pirate");
		Ma.La.txtFilm.text = string.Empty;
		Ma.La.txtFilmAux.text = string.Empty;
		Ma.La.txtTvChannel.text += "\n" + Ma.Gts.TheTxt[219,Ma.Gc.Lang]; // emision pirate
		SprIcon.sprite = SprBgIcon.sprite = null;
		HideBottomBar();
		Ma.Sounds.DoBSO(-3);
	}
	void News(int idFidelity) {
		Spr.sprite = Ma.resourcesClass.GetTVByName(DoSpriteNameNews(playerAct));
		Ma.La.txtFilm.text = string.Empty;
		Ma.La.txtFilmAux.text = string.Empty;
		SprIcon.sprite = SprBgIcon.sprite = null;
		Fidelity f = null;

		// A valid fidelity id with a loaded list shows the target genre and a tag; otherwise the
		// generic news line.
		if (idFidelity > -1 && Ma.Gc.Fidelitys != null) {
			f = Ma.Gc.Fidelitys[idFidelity];
			Ma.La.txtTvChannel.text += "\n" + Ma.Gts.GetGenreTxt(f.fTarget) + " <" + Ma.Gts.TheTxt[444, Ma.Gc.Lang] + ">";
		} else {
			Ma.La.txtTvChannel.text += "\n" + Ma.Gts.TheTxt[162, Ma.Gc.Lang]; // news & information	
		}
		Ma.Sounds.DoBSO(-1);

		if (f != null) {
			// Same mod-override pattern as movies, using the news cache and a different category
			// argument.
			Ma.Mods.GetAddonsImage(f.fImageTV, 5);
			if (Ma.Gc.ModSpritesNewsTV.ContainsKey(f.fImageTV)) {
				Spr.sprite = Ma.Gc.ModSpritesNewsTV[f.fImageTV];
			}
		}

		ComingUp();
		HideBottomBar();
	}
	void Awards() {
		Spr.sprite = Ma.resourcesClass.GetTVByName(DoSpriteNameAwards(playerAct));
		// The template's %GENRE% and %PRIZE% placeholders are filled from today's award.
		string txtaward = Ma.Gts.TheTxt[265, Ma.Gc.Lang];
		txtaward = txtaward.Replace("%GENRE%", Ma.Gts.GetGenreTxt(Ma.Gc.Awards[Ma.Gt.tDay].aGenre).ToUpper());
		txtaward = txtaward.Replace("%PRIZE%", Ma.Aw.AwardNameFromStatus(Ma.Gc.Awards[Ma.Gt.tDay].aStatus, Ma.Gc.Lang));
		// Awards neither calls HideBottomBar nor ComingUp, so the bottom bar stays visible with
		// the award text in txtFilm.
		Ma.La.txtFilm.text = txtaward; 
		Ma.La.txtFilmAux.text = string.Empty; 
		// icon
		SprIcon.sprite = Ma.resourcesClass.GetScreenByName("tvPrize");
		SprBgIcon.sprite = null;
		Ma.Sounds.DoBSO(-4);
	}
	void Banner() {
		Spr.sprite = Ma.resourcesClass.GetTVByName(DoSpriteNameBanner(playerAct));
		Ma.La.txtFilm.text = string.Empty;
		Ma.La.txtFilmAux.text = string.Empty;
		// Banner is the news-slot variant chosen when the block has marketing set.
		Ma.La.txtTvChannel.text += "\n" + Ma.Gts.TheTxt[237, Ma.Gc.Lang]; // advertisement error
		SprIcon.sprite = SprBgIcon.sprite = null;
		ComingUp();
		HideBottomBar();
		Ma.Sounds.DoBSO(-1);
	}
	void Spots(int idSpot) {
		Spr.sprite = Ma.resourcesClass.GetTVByName(DoSpriteNameSpots(playerAct));
		Ma.La.txtFilm.text = string.Empty;
		Ma.La.txtFilmAux.text = string.Empty;
		Ma.La.txtTvChannel.text += "\n" + Ma.Gts.TheTxt[192, Ma.Gc.Lang]; // Comercial
		SprIcon.sprite = SprBgIcon.sprite = null;
		Ma.Sounds.DoBSO(-2);

		// Only a valid, non-null ad can replace the rotating spot sprite with its mod image.
		if (idSpot > -1) {
			Ad ad = Ma.Gc.Ads[idSpot];
			if (ad != null) {
				Ma.Mods.GetAddonsImage(ad.aImageTV, 3);
				if (Ma.Gc.ModSpritesAdsTV.ContainsKey(ad.aImageTV)) {
					Spr.sprite = Ma.Gc.ModSpritesAdsTV[ad.aImageTV];
				}
			}
		}

		// Like news, spots preview the upcoming movie and hide the title bar.
		ComingUp();
		HideBottomBar();
	}
}
