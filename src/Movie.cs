using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class Movie {

	public int mId;
	public string mName;
	public string mNameOriginal;

	public string mName_en;
	public string mName_es;
	public string mName_ru;
	public string mName_de;
	public string mName_fr;
	public string mName_pt;

	public string mArgument;
	public string mArgument_en;
	public string mArgument_es;
	public string mArgument_ru;
	public string mArgument_de;
	public string mArgument_fr;
	public string mArgument_pt;

	/// <summary>
	/// 2 marks a TV series, which shows its episode count.
	/// </summary>
	public int mType=1;
	public int mProductionType=1;
	public string mYear;
	/// <summary>
	/// A percentage, shown as "NN%" in the tooltip.
	/// </summary>
	public int mFresh=100;
	public int mGenre;
	/// <summary>
	/// Length in schedule blocks; the drag label has sprites only for 1 to 3.
	/// </summary>
	public int mBlocks=1;
	public float mRating;
	public int mCost;
	public int mEpisodes;
	public int mEpisodeAct;
	/// <summary>
	/// 1 adds the cult tag to the tooltip.
	/// </summary>
	public int mCult;
	public bool mBestAward;
	/// <summary>
	/// Above zero, names a special category added to the genre line.
	/// </summary>
	public int mSpecial;
	public int mOwner=-1;
	public int mPirate;
	public int mPirateCheck;
	public int[] mProductionValues= new int[10];	//Tecnologia,Efectos Especiales,Maquillaje,Sonido,Fotografía,Dirección artistica,Peluquería,Vestuario
	public int mAwards=-1;
	public int mAwardsStatus=-1;
	public int mImage;
	public string mImageTV=string.Empty;
	public string mImagePoster=string.Empty;
	public int[] mMovieAwards = new int[5];
	public int mAwardDay=-1;
	public bool mBlocked;
	/// <summary>
	/// Player-made films build their description from templates rather than mArgument.
	/// </summary>
	public bool mByplayer;
	public int mByplayerId=-1;
	public bool mEventMovie;
	public string mSpeech=string.Empty;
	public string mSpeech_en=string.Empty;
	public string mSpeech_es=string.Empty;
	public string mSpeech_de=string.Empty;
	public string mSpeech_ru=string.Empty;
	public int mSpeechHour;
	public int mSpeechMinute;

	//Sagas
	public int sActor1=-1;  //Crea un secuela de protagonismo masculino
	public int sActor2=-1;  //Crea un secuela de protagonismo femenino
	public int sRole1=-1;  //Rol tipo 1
	public int sRole2=-1;  //Rol tipo 2
	public int sEra=-1;     //Epoca de la serie original
	public int mNumeral = 1;//Numeral de la película
	/// <summary>
	/// Read only for sequels, whose mNumeral is not 1; must then be a valid movie index.
	/// </summary>
	public int mPreSequelMovieId=-1;//Id de la pelicula de la que parte la secuela
	public float sScriptRating,sActor1Rating,sActor2Rating,sResourcesRating ;
	public bool mPreSequel;

	public bool mModifiedByAddon;
}
