/*
 * Central audio controller: it collects the music and effect sources under its "BSO" and "Effects"
 * child groups and remembers each one's authored volume, then rescales those by the player's
 * volume settings. Background music changes go through TransitionSound, which keeps one current
 * track in SndActive. DoBSO maps numeric content codes onto tracks and skips a code equal to the
 * last one it stored. Short effects are Play/Stop wrappers, and Update watches the rain clip's
 * playback time to trigger thunder.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sounds : MonoBehaviour {
 
	public AudioSource SndActive;
	public AudioSource BSONews;
	public AudioSource BSOComedy;
	public AudioSource BSODrama;
	public AudioSource BSOScifi;
    public AudioSource BSODocumentary;
	public AudioSource BSOHorror;
	public AudioSource BSOWestern;
	public AudioSource BSOSport;
	public AudioSource BSOFantasy;
	public AudioSource BSOMusical;
	public AudioSource BSORomance;
	public AudioSource BSOAction;
	public AudioSource BSOGameshow;
	public AudioSource BSOSpots;
	public AudioSource BSOAwards;
	public AudioSource SndMain;
	public AudioSource SndLoop;
	public AudioSource SndWinLose;
	public AudioSource SndCoins;
	public AudioSource SndBomb;
	public AudioSource SndRain;
	public AudioSource SndMenu;
	public AudioSource SndElevatorStart;
	public AudioSource SndElevatorStop;
	public AudioSource SndElevatorBell;
	public AudioSource SndNoise;
	public AudioSource SndPolice;
    public AudioSource SndClaps;
    public AudioSource SndScriptOk;
    public AudioSource SndScriptKo;
	public AudioSource SndEmail;
    public AudioSource SndError;
	public AudioSource SndKeyboard;
	public AudioSource SndTypewriter;

	public MainClass Ma;

	/// <summary>
	/// Last code passed to DoBSO; -10 matches no code, so the first request passes the repeat
	/// check.
	/// </summary>
	private int BSOActive = -10;
	bool paused = false;

	// Use this for initialization
	void Awake () {
		// Base volumes are captured once here, so later volume changes scale from the authored
		// value rather than compounding. A child in these groups without an AudioSource yields a
		// null key, which Dictionary.Add rejects with an exception.
		musicDic = new Dictionary<AudioSource, float>();
		effectDic = new Dictionary<AudioSource, float>();
		SndActive = SndMain;
		foreach (Transform child in transform) {
			if (child.name == "Effects") {
				foreach (Transform snd in child){
					AudioSource Audio = snd.GetComponent<AudioSource> (); 
					effectDic.Add(Audio, Audio.volume);
				}
			}
			if (child.name == "BSO") {
				foreach (Transform snd in child){
					AudioSource Audio = snd.GetComponent<AudioSource> (); 
					musicDic.Add(Audio, Audio.volume);
				}
			}
		}
		// Music starts muted; effect volumes are applied in Start.
		DoVolumeSound (0);
	}

    void Start() {
        DoVolumeEffect(1);
    }

	// Update is called once per frame
	void Update () {
		if (Ma.IsPlaying && !paused) {
			// The weather array is indexed by tDay - 1, so day 0 has no entry to read.
			if (Ma.Gt.tDay == 0) return;
			// With that day's weather value at 2, thunder fires while the rain clip is between
			// 12.9 and 13.0 seconds in, tying it to the same point of each pass through the clip.
			if (Ma.Gc.Weather [Ma.Gt.tDay - 1] == 2 && GetRainTime () > 12.9 && GetRainTime () < 13.0) {
				Ma.Bg.Thunder ();
			}
		}
	}

    float[] arrayMusicVolume;
	float[] arrayEffectVolume;
    List<AudioSource> listMusic;
    List<AudioSource> listEffect;
	Dictionary<AudioSource, float> musicDic;
	Dictionary<AudioSource, float> effectDic;

	/// <summary>
	/// Passing 1 scales every music source by ConfigVolumeSound as a percentage; any other value
	/// mutes them. Example: authored 0.8 with a setting of 50 gives 0.8 * 0.5 = 0.4.
	/// </summary>
	public void DoVolumeSound(int volume){
		float factor;
        if (volume == 1) factor = Ma.ConfigVolumeSound * 0.01f;
		else factor = 0f;

		foreach (AudioSource music in musicDic.Keys) {
            music.volume = musicDic [music] * factor;
        }
	}

	public void DoVolumeEffect(int volume){
        float factor;
        if (volume == 1) factor = Ma.ConfigVolumeEffects * 0.01f;
		else factor = 0f;
		foreach (AudioSource effect in effectDic.Keys) {
            effect.volume = effectDic[effect] * factor;
        }
	}

	public void Pause(bool state){
	}


	public void StartStopSound(){
		if (SndActive != null) {
            SndActive.Stop ();
		}
	}

	public void StartStopSoundEffects(){
		if (Ma.Gc.Weather [Ma.Gt.tDay - 1] == 2) {
			StopRain ();
		}
	}

	public void StopSoundActive(){
		SndActive.Stop();
	}

	public void StartSoundActive(){
		SndActive.Play();
	}

	public void ResetToLoop(){
		// Storing -3 makes a later DoBSO(-3) count as a repeat.
		BSOActive = -3;
		TransitionSound (SndLoop);
	}

	/// <summary>
	/// Codes: -4 awards, -3 loop, -2 spots, -1 news, 0 to 11 the genre tracks; any other code falls
	/// back to the loop.
	/// </summary>
	public void DoBSO(int type){
        if(Ma.gameFinished) return;

		if(!Ma.TvPicture.sonidoTV){
			// With TV sound off, -4 and any code above -3 are stored as -3 without touching the
			// music, so a later genre request differs from the stored code and switches.
			if (type > -3 || type == -4) {
				BSOActive = -3;
				return;			
			}
		}
		    
		// BSOActive is still updated below when ConfigSoundBSO is off.
		if (Ma.ConfigSoundBSO && BSOActive != type) {
			if (type == -4) TransitionSound (BSOAwards);
			else if (type == -3) TransitionSound (SndLoop);
			else if (type == -2) TransitionSound (BSOSpots);
			else if (type == -1) TransitionSound(BSONews);
            else if (type == 0) TransitionSound(BSOComedy);
			else if (type == 1) TransitionSound(BSODrama);
			else if (type == 2) TransitionSound(BSOScifi);
			else if (type == 3) TransitionSound(BSODocumentary);
			else if (type == 4) TransitionSound(BSOHorror);
			else if (type == 5) TransitionSound(BSOWestern);
			else if (type == 6) TransitionSound(BSOSport);
			else if (type == 7) TransitionSound(BSOFantasy);
			else if (type == 8) TransitionSound(BSOMusical);
			else if (type == 9) TransitionSound(BSORomance);
			else if (type == 10) TransitionSound(BSOAction);
			else if (type == 11) TransitionSound(BSOGameshow);
			else TransitionSound (SndLoop);
		}	
		BSOActive = type;
	}

	public void SoundWinLose(){
		Debug.Log ("SOUND WIN LOSE");
		TransitionSound (SndWinLose);
	}

	public void SoundMenu(){
		SndMenu.Stop ();
		SndMenu.Play ();
	}

	public void StartRain(){
		SndRain.Play ();
	}

	public void StopRain(){
		SndRain.Stop ();
	}

	public void FadeRain(int direction){
	}

	public float GetRainTime(){
		return SndRain.time;
	}

	public void ElevatorStart(){
		SndElevatorStart.Play ();
	}

	public void ElevatorStopNow(){
		SndElevatorStart.Stop ();
	}

	public void ElevatorStop(bool bell){
		SndElevatorStop.Play ();
		SndElevatorStart.Stop ();
		if (bell) ElevatorBell ();
	}

	public void ElevatorBell(){
		SndElevatorBell.Play ();
	}

	public void Claps(){
		SndClaps.Play ();
	}

	public void ClapsStop(){
		SndClaps.Stop ();
	}

	public void TVNoise(){
		SndNoise.Play ();
	}

	public void Keyboard(){
		SndKeyboard.Play ();
	}

	public void Typewriter(){
		SndTypewriter.Play ();
	}

	public void TypewriterStop(){
		SndTypewriter.Stop ();
	}

	public void Police(){
		SndPolice.Play ();
	}

	public void SoundError(){
		SndError.Play ();
	}

	public IEnumerator FadeInOutRain (int direction){
		yield return new WaitForSeconds (0f);
	}

	public void StartMainSound(){
		SndMain.Play ();
	}

	public void StopMainSound(){
		SndMain.Stop ();
	}

	/// <summary>
	/// SndActive must already hold a source, which Awake sets to SndMain; the new track then
	/// becomes the one StopSoundActive, StartSoundActive and StartStopSound act on.
	/// </summary>
	public void TransitionSound(AudioSource Snd){
		SndActive.Stop ();
		Snd.Play ();
		SndActive = Snd;
	}

	public void SoundCoins(){
		SndCoins.Play ();
	}

	public void SoundScriptOk(){
		SndScriptOk.Play ();
	}

    public void SoundScriptKo() {
        SndScriptKo.Play();
    }

	public void SoundEmail(){
		SndEmail.Play ();
	}

}
