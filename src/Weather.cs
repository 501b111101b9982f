using UnityEngine;

/// <summary>
/// Holds the per-day weather codes: 1 sun, 2 rain, 3 snow.
/// </summary>
public class Weather{
    public MainClass Ma;
    private Transform Clouds;
	
	// CONSTRUCTOR
	public Weather () {
	}

    // Init Weather
    public void InitWeather(){
        if (Clouds == null){
            Clouds = GameObject.Find("Elements/background/clouds").transform;
        }
        // Global var, set every day to sunny
        for(int a = 0; a < Ma.Gc.Weather.Length; a++){
            // Resets every day to sunny; SetWeather later overwrites the whole array.
            Ma.Gc.Weather[a] = 1;
        }
    }
    public void DisableClouds(){
        Clouds.gameObject.SetActive(false);
    }
    public void EnableClouds(){
        Clouds.gameObject.SetActive(true);
    }
    public void WeatherGraph(bool fromLoad){
        int mday = Ma.Gt.tDay;
        if (fromLoad == true){
            // After loading, the previous day's entry is shown.
            mday--;
        }
        // Developer add, mday can't be smaller than zero, because crash
        if (mday < 0){
            mday = 0;
        }
        // Presentation for the day (day = index)
        int auxWeather = Ma.Gc.Weather[mday];
       
        if (Ma.DebugMode){
            UnityEngine.Debug.Log ("[WEATHER] ++ Weather type for " + Ma.Gt.tDay + " is " + auxWeather);
        }
        // Any code other than 1 or 2 is drawn as snow.
        if (auxWeather == 1){
            // Sunny
            Ma.Bg.SetSun();
            EnableClouds();
        }else if (auxWeather == 2){
            // Rainy
            Ma.Bg.SetRain();
            DisableClouds();
        }else{
            // Snow
            Ma.Bg.SetSnow();
            DisableClouds();
        } 
    }
    // Checkout this event
    public void SetWeather(){
        int tmp;
        bool flagWeather;
        for(int a = 0; a < Ma.Gc.Weather.Length; a++){
            flagWeather = false;
            // On even days from the second one, the weather follows the event genre
            if ((a > 1) && (a % 2 == 0) ){
                // Always select 2 next days from today and compare with the list of events
                int pDay = (a-2)/2;
                if (pDay < Ma.Gc.EventsSorted.Count){
                    // Villan Mus = 0
                    if (Ma.Gc.EventsSorted[pDay].eGenre == 0){
                        Ma.Gc.Weather[a] = 1;
                        flagWeather = true;
                    }
                    // Spiderman Mus = 9
                    if (Ma.Gc.EventsSorted[pDay].eGenre == 9){
                        Ma.Gc.Weather[a] = 1;
                        flagWeather = true;
                    }
                    // Terror Mus = 1 or Comics = 4
                    if (Ma.Gc.EventsSorted[pDay].eGenre == 1){
                       Ma.Gc.Weather[a] = 2;
                        flagWeather = true;
                    }
                    if (Ma.Gc.EventsSorted[pDay].eGenre == 4){
                        Ma.Gc.Weather[a] = 2;
                        flagWeather = true;
                    }
                    // Fairytales Mus = 10
                    if (Ma.Gc.EventsSorted[pDay].eGenre == 10){
                       Ma.Gc.Weather[a] = 3;
                        flagWeather = true;
                    }
                }
            }
            
            if (!flagWeather){
                // The rest of situations will be based on probabilities
                tmp = Random.Range(1,10);
                if (tmp > 6){
                    // Snow
                    Ma.Gc.Weather[a] = 3;
                }else if (tmp > 3){
                    // Rainy
                    Ma.Gc.Weather[a] = 2;
                }else{
                    // Sunny
                    Ma.Gc.Weather[a] = 1;
                }
            }
        } 
    }
    /// <summary>
    /// Returns null for a day past the array end or for an unknown code. A negative day throws.
    /// </summary>
    public Sprite GetGraph(int day){
        // Function to return the sprite depending the weather
        // w == 1 ==> Sun
        // w == 2 ==> Rain
        // w == 3 ==> Snow
        if (day < Ma.Gc.Weather.Length){
            int w = Ma.Gc.Weather[day];
            
            if (w == 1){
                return Ma.resourcesClass.GetItemByName("weather0");
            }else if (w == 2){
                return Ma.resourcesClass.GetItemByName("weather1");
            }else if (w == 3){
                return Ma.resourcesClass.GetItemByName("weather2");
            }
        }
        return null;
    }
    /// <summary>
    /// Maps codes 1..3 to 0..2 and returns -1 when the day is out of range or the code is unknown.
    /// </summary>
    public int GetIndex(int day){
        // Function to return the index depending the weather
        // w == 1 ==> Sun
        // w == 2 ==> Rain
        // w == 3 ==> Snow
        if (day < Ma.Gc.Weather.Length){
            int w = Ma.Gc.Weather[day];
            
            if (w == 1){
                return 0;
            }else if (w == 2){
                return 1;
            }else if(w == 3){
                return 2;
            }
        }
        return -1;
    }
}
