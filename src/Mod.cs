/*
 * Serializable record of one mod: id, state flags, descriptive text, author, version, tags, file
 * paths, priority and a URL that defaults to empty.
 */
using UnityEngine;

[System.Serializable]
public class Mod
{
	public int mId;
	public bool mEnabled;
	public bool mDownloading;

	public string mName;
	public string mDescription;
	public ulong mAuthorId;
	public string mAuthorName;
	public string mVersion;
	public string[] mTags;
	public string mFile;
	public string mPreviewFile;
	public string mPreviewFileS;
	public string mUrl = string.Empty;
	public int mPriority;
	public bool mIsFromSteam;
}
