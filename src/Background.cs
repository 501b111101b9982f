/*
 * Tints the backdrop sprite by time of day and swaps its sprite, particle objects and rain sound
 * for sun, rain, snow and thunder weather. Brightness is carried by the SpriteRenderer's alpha, so
 * any step that forces the color, as DoThunder does, must be followed by UpdateBackground to
 * restore it. On tablets the rain and snow objects stay off, while the sprites and sounds still
 * change.
 */
using UnityEngine;
using System.Collections;

public class Background : MonoBehaviour {
	public MainClass Ma;

	private SpriteRenderer Spr;
	private float minHour;
	private float maxHour;
	private float maxIntensity = 1f;
	private float actHour;
	private float minIntensity = 0f;
	private float globalIntensity; //0 (oscuro) 1 (luminoso)
	
	public Sprite spriteSun;
	public Sprite spriteRain;
	public Sprite spriteThunder;
	public Sprite spriteSnow;
	public Transform snowFloor;
	public Transform Rain;
	public Transform Snow;
	
	void Awake()
	{
		Spr = gameObject.GetComponent<SpriteRenderer>();
	}
	
	void Start()
	{
		// Full brightness lasts until two hours after the first hour of the day, and full darkness
		// starts three hours before the last.
		minHour = Ma.Gc.THoursMin + 2;
		maxHour = Ma.Gc.THoursMax - 3;
		
		UpdateBackground(Ma.GetActHour());
	}
	
	public void SetSun() {
		Spr.sprite = spriteSun;
		Rain.gameObject.SetActive(false);
		Snow.gameObject.SetActive(false);
		snowFloor.gameObject.SetActive(false);
		Ma.Sounds.StopRain();
	}
	
	public void SetRain() {
		Spr.sprite = spriteRain;
		if (!Ma.Gc.IsTablet)
			Rain.gameObject.SetActive(true);
		Snow.gameObject.SetActive(false);
		snowFloor.gameObject.SetActive(false);
		Ma.Sounds.StartRain();
	}
	public void SetThunder() {
		Spr.sprite = spriteThunder;
	}
	public void Thunder() {
		if (!Ma.Gc.IsTablet)
			StartCoroutine(DoThunder());
	}
	
	public void SetSnow() {
		Spr.sprite = spriteSnow;
		Rain.gameObject.SetActive(false);
		if (!Ma.Gc.IsTablet) {
			Snow.gameObject.SetActive(true);
			snowFloor.gameObject.SetActive(true);
		}
		Ma.Sounds.StopRain();
	}
	
	/// <summary>
	/// Flashes twice: each time alpha is forced to 1 on the thunder sprite, then rain and the
	/// time-of-day alpha return. The waits are 4, 4 and 8 times the last frame's duration, so each
	/// lasts only a few frames.
	/// </summary>
	public IEnumerator DoThunder()
	{
		// Thunder
		SetThunder();
		Spr.color = new Color(1f, 1f, 1f, 1f);
		yield return new WaitForSeconds(4f*Time.deltaTime);
		
		// Rain
		SetRain();
		UpdateBackground(Ma.GetActHour());
		yield return new WaitForSeconds(4f*Time.deltaTime);
		
		// Thunder
		SetThunder();
		Spr.color = new Color(1f, 1f, 1f, 1f);
		yield return new WaitForSeconds(8f*Time.deltaTime);
		
		// Rain
		SetRain();
		UpdateBackground(Ma.GetActHour());
		
		yield return new WaitForSeconds(0f);
	}
	// se actualiza con la llamada UpdateBackground(Ma.GetActHour()).
	public void UpdateBackground(float HourInTotal) {  
		if (HourInTotal <= minHour){
			globalIntensity = maxIntensity;
		}
		else if (HourInTotal >= maxHour){
			globalIntensity = minIntensity;
		}
		else{
			// Fades linearly between the two hours. For example, with minHour 8 and maxHour 17,
			// hour 12.5 gives 1 - 4.5 / 9 = 0.5.
			globalIntensity = maxIntensity - maxIntensity*((HourInTotal - minHour) / (maxHour - minHour));
		}
		
		Spr.color = new Color(1f, 1f, 1f, globalIntensity);
	}
}
