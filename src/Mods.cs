using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// Add-ons: writes the bundled lists out as editable add-on templates, builds the installed mod
/// list (local folders under FolderAddons and Steam items), switches mods on and orders them, and
/// loads the images that add-on folders hold. The add-on data itself is merged by the getXAddon
/// methods of Movies, Actors, Ads and Fidelitys.
/// </summary>
public class Mods {

	public MainClass Ma;

	// File names inside one add-on folder.
	public string ModFileActors = "Actors.xml";
	public string ModFileAds = "Ads.xml";
	public string ModFileMovies = "Movies.xml";
	public string ModFileNews = "News.xml";

	// The English template goes beside Translation_custom.xml under its own name, so the player's
	// custom file is never overwritten; copying the template to that name starts a translation.
	private string fileTranslationTemplate = "Translation_template.xml";
	// Optional picture in a mod folder, shown in the mods menu.
	private string filePreview = "preview.png";

	// Image files of the registered add-on folders, by file name with and without extension. A
	// folder registered later (higher priority) replaces an earlier one's image of the same name.
	private Dictionary<string, string> addonImages = new Dictionary<string, string>();

	// ADDON TEMPLATES
	// Each entry is written with its list index as Id, so the file used as an add-on edits that
	// entry; an empty Id appends a new one.
	public void GenerateAddonActorsXML() {
		XmlWriter w = BeginAddonXML(ModFileActors, "Actors");
		for (int i = 0; i < Ma.Gc.Actors.Count; i++) {
			Actor a = Ma.Gc.Actors[i];
			if (a == null) continue;
			w.WriteStartElement("Actor");
			AddValue(w, "Id", i);
			AddValue(w, "Name", a.aName);
			AddValue(w, "Surname", a.aSurname);
			AddValue(w, "Sex", a.aSex);
			AddValue(w, "Level", a.aLevel);
			// Genre0 first: the reader allocates the skills array on it.
			for (int g = 0; g < Ma.Gc.MaxGenres; g++) {
				AddValue(w, "Genre" + g, (int)a.skCat[g]);
			}
			AddValue(w, "ImageActor", a.aImageActor);
			w.WriteEndElement();
		}
		EndAddonXML(w);
	}

	public void GenerateAddonAdsXML() {
		XmlWriter w = BeginAddonXML(ModFileAds, "Ads");
		for (int i = 0; i < Ma.Gc.Ads.Count; i++) {
			Ad ad = Ma.Gc.Ads[i];
			if (ad == null) continue;
			w.WriteStartElement("Ad");
			AddValue(w, "Id", i);
			AddValue(w, "Name", ad.aName);
			AddValue(w, "Argument", ad.aArgument);
			AddValue(w, "Percent", ad.aPercent);
			AddValue(w, "Target", ad.aTarget);
			AddValue(w, "Blocks", ad.aBlocks);
			AddValue(w, "Gold", ad.aGold);
			AddValue(w, "Penalty", ad.aPenalty);
			AddValue(w, "Expire", ad.aExpire);
			AddValue(w, "MinStatus", ad.aMinStatus);
			AddValue(w, "MaxStatus", ad.aMaxStatus);
			AddValue(w, "ImageTV", ad.aImageTV);
			AddValue(w, "ImagePoster", ad.aImagePoster);
			w.WriteEndElement();
		}
		EndAddonXML(w);
	}

	public void GenerateAddonNewsXML() {
		XmlWriter w = BeginAddonXML(ModFileNews, "News");
		for (int i = 0; i < Ma.Gc.Fidelitys.Count; i++) {
			Fidelity f = Ma.Gc.Fidelitys[i];
			if (f == null) continue;
			w.WriteStartElement("Item");
			AddValue(w, "Id", i);
			AddValue(w, "Argument", f.fArgument);
			AddValue(w, "Genre", f.fTarget);
			AddValue(w, "ImageTV", f.fImageTV);
			w.WriteEndElement();
		}
		EndAddonXML(w);
	}

	public void GenerateAddonMoviesXML() {
		XmlWriter w = BeginAddonXML(ModFileMovies, "Movies");
		for (int i = 0; i < Ma.Gc.Movies.Count; i++) {
			Movie m = Ma.Gc.Movies[i];
			if (m == null) continue;
			// getMoviesAddon reads every child of a Movie element and needs a value attribute on each.
			w.WriteStartElement("Movie");
			AddValue(w, "Id", i);
			AddValue(w, "Name", m.mName);
			AddValue(w, "Argument", m.mArgument);
			AddValue(w, "Year", m.mYear);
			AddValue(w, "Genre", m.mGenre);
			AddValue(w, "Type", m.mType);
			AddValue(w, "Episodes", m.mEpisodes);
			AddValue(w, "Rating", m.mRating.ToString(CultureInfo.InvariantCulture));
			AddValue(w, "Blocks", m.mBlocks);
			AddValue(w, "Cult", m.mCult);
			AddValue(w, "Special", m.mSpecial);
			AddValue(w, "Pirate", m.mPirate);
			AddValue(w, "Speech", m.mSpeech);
			AddValue(w, "ImageTV", m.mImageTV);
			AddValue(w, "ImagePoster", m.mImagePoster);
			w.WriteEndElement();
		}
		EndAddonXML(w);
	}

	private XmlWriter BeginAddonXML(string fileName, string root) {
		string folder = Application.persistentDataPath + "/" + Ma.Gc.FolderResources;
		Directory.CreateDirectory(folder);
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		settings.IndentChars = "\t";
		settings.OmitXmlDeclaration = true;
		settings.Encoding = new UTF8Encoding(false);
		XmlWriter w = XmlWriter.Create(folder + "/" + fileName, settings);
		w.WriteStartElement(root);
		return w;
	}

	private void EndAddonXML(XmlWriter w) {
		w.WriteEndElement();
		w.Close();
	}

	private void AddValue(XmlWriter w, string tag, string value) {
		w.WriteStartElement(tag);
		w.WriteAttributeString("value", value ?? string.Empty);
		w.WriteEndElement();
	}

	private void AddValue(XmlWriter w, string tag, int value) {
		AddValue(w, tag, value.ToString(CultureInfo.InvariantCulture));
	}

	// TRANSLATION TEMPLATE
	// One line per English text in the format GeneralTexts reads: id and value on the same line,
	// no XML escapes (the reader decodes none) and line breaks as a literal \n.
	public void GenerateAddonTextsXML() {
		GeneralTexts g = Ma.Gts;
		// Same order as GeneralTexts.TranslationArrays, which gives each table's id prefix.
		Array[] tables = { g.TheTxt, g.TheTips, g.TheMenuTxt, g.TheCombatlogTxt, g.TheQuotes, g.TheTalks, g.TheHelp,
			g.TheQuests, g.TheQuestsSender, g.TheUpgrades, g.TheUpgradesMO, g.TheMarketings, g.TheMarketingsDesc,
			g.TheEmails, g.TheEmailsSubject, g.TheFansOpinion, g.TheProductEvents, g.TheMovieNames, g.TheEstreno,
			g.TheCritics, g.TheEvents, g.TheReporters, g.TheTutorials, g.TypeWorker, g.DesWorker, g.TheSK,
			g.TheChars, g.TheBads, g.TheBadPlans, g.TheRelations, g.TheInfo, g.TheObjects, g.TheVehicles,
			g.ThePlaces, g.TheSports };
		StringBuilder sb = new StringBuilder();
		sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<texts>\n");
		for (int t = 0; t < tables.Length; t++) {
			Array table = tables[t];
			int rank = table.Rank;
			// The last index is the language slot and stays 0 (English).
			int[] idx = new int[rank];
			int count = table.Length / table.GetLength(rank - 1);
			for (int n = 0; n < count; n++) {
				int rest = n;
				for (int d = rank - 2; d >= 0; d--) {
					idx[d] = rest % table.GetLength(d);
					rest /= table.GetLength(d);
				}
				string txt = (string)table.GetValue(idx);
				if (txt == null) continue;
				string id = g.TranslationArrays[t];
				for (int d = 0; d < rank - 1; d++) {
					id += "_" + idx[d];
				}
				sb.Append("\t<text id=\"" + id + "\" value=\"" + txt.Replace("\n", "\\n") + "\"/>\n");
			}
		}
		sb.Append("</texts>\n");
		string folder = Application.persistentDataPath + "/" + Ma.Gc.FolderTranslations;
		Directory.CreateDirectory(folder);
		File.WriteAllText(folder + "/" + fileTranslationTemplate, sb.ToString());
	}

	// LOGOS
	// The three PNGs in FolderLogos (seeded transparent, the player may replace them) become the
	// channel logos of players 0 (blue), 1 (green) and 2 (red).
	public void Workshop_LoadLogos() {
		string folder = Application.persistentDataPath + "/" + Ma.Gc.FolderLogos + "/";
		SetLogo(folder + Ma.Gc.LogoBlue, Ma.La.LogoF0, Ma.La.LogoF0s, Ma.TvPicture.SprLogo0);
		SetLogo(folder + Ma.Gc.LogoGreen, Ma.La.LogoF1, Ma.La.LogoF1s, Ma.TvPicture.SprLogo1);
		SetLogo(folder + Ma.Gc.LogoRed, Ma.La.LogoF2, Ma.La.LogoF2s, Ma.TvPicture.SprLogo2);
	}

	private void SetLogo(string path, SpriteRenderer layoutLogo, SpriteRenderer layoutLogoS, SpriteRenderer tvLogo) {
		if (!File.Exists(path)) return;
		layoutLogo.sprite = layoutLogoS.sprite = tvLogo.sprite = LoadSprite(path);
	}

	private Texture2D LoadTexture(string path) {
		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(File.ReadAllBytes(path));
		return texture;
	}

	private Sprite LoadSprite(string path) {
		Texture2D texture = LoadTexture(path);
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1);
	}

	// MOD LIST
	/// <summary>
	/// Rebuilds Gc.InstalledMods from the folders under FolderAddons and the Steam items. A mod
	/// already in the list (same mFile) keeps its switch and its place; a new one is added last,
	/// switched off. Priorities are renumbered 0..n-1 in list order, so they stay unique.
	/// </summary>
	public void Workshop_LoadMods() {
		List<Mod> previous = Ma.Gc.InstalledMods ?? new List<Mod>();
		List<Mod> found = new List<Mod>();
		Mod theMod;

		string addonsFolder = Application.persistentDataPath + "/" + Ma.Gc.FolderAddons;
		if (Directory.Exists(addonsFolder)) {
			string[] folders = Directory.GetDirectories(addonsFolder);
			Array.Sort(folders, StringComparer.Ordinal);
			foreach (string folder in folders) {
				string name = Path.GetFileName(folder);
				string file = addonsFolder + "/" + name;
				// The same Mod object is kept, so the menu's shown mod stays the listed one.
				theMod = FindMod(previous, file) ?? new Mod();
				theMod.mFile = file;
				theMod.mName = name;
				theMod.mDescription = file;
				theMod.mAuthorName = Environment.UserName;
				theMod.mUrl = string.Empty;
				theMod.mTags = LocalTags(file);
				theMod.mDownloading = false;
				theMod.mIsFromSteam = false;
				found.Add(theMod);
			}
		}

		if (Ma.STEAM.modList != null) {
			foreach (Mod item in Ma.STEAM.modList) {
				theMod = FindMod(previous, item.mFile) ?? new Mod();
				theMod.mFile = item.mFile;
				theMod.mName = item.mName;
				theMod.mDescription = item.mDescription;
				theMod.mAuthorId = item.mAuthorId;
				theMod.mAuthorName = item.mAuthorId.ToString();
				theMod.mUrl = item.mUrl;
				theMod.mTags = item.mTags;
				theMod.mDownloading = item.mDownloading;
				theMod.mIsFromSteam = true;
				found.Add(theMod);
			}
		}

		foreach (Mod m in found) {
			m.mVersion = Directory.GetLastWriteTime(m.mFile).ToString("yyyy.MM.dd");
			SetPreview(m);
		}
		// Stable sort: kept mods by their old priority, then new ones in the order found.
		List<Mod> sorted = found.OrderBy(m => previous.Contains(m) ? m.mPriority : int.MaxValue).ToList();
		for (int i = 0; i < sorted.Count; i++) {
			sorted[i].mPriority = i;
		}
		Ma.Gc.InstalledMods = sorted;
		Ma.menu.DoModListCo();
	}

	private Mod FindMod(List<Mod> mods, string file) {
		if (mods == null) return null;
		return mods.Find(m => m != null && m.mFile == file);
	}

	// Tags of a local mod, named as the Steam upload names them, from the add-on files it holds.
	private string[] LocalTags(string folder) {
		List<string> tags = new List<string>();
		if (File.Exists(folder + "/" + ModFileMovies)) tags.Add("movies");
		if (File.Exists(folder + "/" + ModFileAds)) tags.Add("advertisement");
		if (File.Exists(folder + "/" + ModFileActors)) tags.Add("actors");
		if (File.Exists(folder + "/" + ModFileNews)) tags.Add("news");
		return tags.ToArray();
	}

	// The preview goes into Gc.ModSpritesConfig at 120 px (key mPreviewFile) and 40 px (key
	// mPreviewFileS); both keys stay empty without a preview file.
	private void SetPreview(Mod theMod) {
		theMod.mPreviewFile = theMod.mPreviewFileS = string.Empty;
		string path = theMod.mFile + "/" + filePreview;
		if (!File.Exists(path)) return;
		if (!Ma.Gc.ModSpritesConfig.ContainsKey(path)) {
			Ma.Gc.ModSpritesConfig.Add(path, PreviewSprite(path, 120));
			Ma.Gc.ModSpritesConfig.Add(path + "_s", PreviewSprite(path, 40));
		}
		theMod.mPreviewFile = path;
		theMod.mPreviewFileS = path + "_s";
	}

	private Sprite PreviewSprite(string path, int size) {
		Texture2D texture = LoadTexture(path);
		TextureScale.Bilinear(texture, size, size);
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1);
	}

	public void ModEnable(string file) {
		Mod theMod = FindMod(Ma.Gc.InstalledMods, file);
		if (theMod == null) return;
		theMod.mEnabled = !theMod.mEnabled;
		GameControl.control.SavePrefs(true);
		Ma.menu.RefreshModAvailable();
		// Redraws the rows without moving the scroll position.
		Ma.menu.sortedByPriority = true;
		Ma.menu.DoModListCo();
	}

	/// <summary>
	/// Moves the mod one place up (towards the start, loaded earlier) or down. The list order is
	/// the load order, so priorities are renumbered from it.
	/// </summary>
	public void MoveModPriority(string file, bool up) {
		List<Mod> mods = Ma.Gc.InstalledMods;
		int i = mods.FindIndex(m => m != null && m.mFile == file);
		int j = up ? i - 1 : i + 1;
		if (i < 0 || j < 0 || j >= mods.Count) return;
		Mod theMod = mods[i];
		mods[i] = mods[j];
		mods[j] = theMod;
		for (int k = 0; k < mods.Count; k++) {
			if (mods[k] != null) mods[k].mPriority = k;
		}
		GameControl.control.SavePrefs(true);
		Ma.menu.sortedByPriority = true;
		Ma.menu.DoModListCo();
	}

	// ADDON IMAGES
	/// <summary>
	/// Loads the add-on image of that name into the dictionary of its kind (0 movie TV, 1 movie
	/// poster, 2 actor, 3 ad TV, 4 ad poster, 5 news TV), unless it is there already or no
	/// registered folder holds it.
	/// </summary>
	public void GetAddonsImage(string imageName, int type) {
		Dictionary<string, Sprite> sprites = AddonSprites(type);
		if (string.IsNullOrEmpty(imageName) || sprites == null || sprites.ContainsKey(imageName)) return;
		string path;
		if (addonImages.TryGetValue(imageName, out path)) {
			sprites.Add(imageName, LoadSprite(path));
		}
	}

	private Dictionary<string, Sprite> AddonSprites(int type) {
		switch (type) {
			case 0: return Ma.Gc.ModSpritesMoviesTV;
			case 1: return Ma.Gc.ModSpritesMoviesPosters;
			case 2: return Ma.Gc.ModSpritesActors;
			case 3: return Ma.Gc.ModSpritesAdsTV;
			case 4: return Ma.Gc.ModSpritesAdsPosters;
			case 5: return Ma.Gc.ModSpritesNewsTV;
		}
		return null;
	}

	// Registers the PNG and JPG files of an add-on folder (and its sub-folders) for GetAddonsImage.
	public void ProcessImageAddons(string addonFolder) {
		if (!Directory.Exists(addonFolder)) return;
		foreach (string file in Directory.GetFiles(addonFolder, "*", SearchOption.AllDirectories)) {
			string ext = Path.GetExtension(file).ToLower();
			if (ext == ".png" || ext == ".jpg" || ext == ".jpeg") {
				addonImages[Path.GetFileNameWithoutExtension(file)] = file;
				addonImages[Path.GetFileName(file)] = file;
			}
		}
	}
}
