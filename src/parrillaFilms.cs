/*
 * Shows the player's movies as a vertical list of prefab clones, ordered by one of four sort keys.
 * DoFilms builds four SortedLists that map text keys to movie indices, but only while filmsLoaded
 * is false, and then calls DrawFilms. DrawFilms clones the prefab once per movie, walking the
 * chosen list forwards or backwards. SortBy destroys the clones through their shared tag and
 * redraws them. CalcUpDown measures the child colliders to set the scroll limits on Ma.Pa.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParrillaFilms : MonoBehaviour {
 
 public GameObject thePrefab;
 public MainClass Ma;
 
 public int sortHeight = 60;
 private ParrillaFilmItem PFI;
 
 private Bounds theBounds;
 
 public bool filmsLoaded = false;
 private SortedList<string,int> listMovies;
 private SortedList<string,int> listMoviesBlock;
 private SortedList<string,int> listMoviesGenre;
 private SortedList<string,int> listMoviesRating;
 public parrrillaSort Sort1;
 public parrrillaSort Sort2;
 public parrrillaSort Sort3;
 public int sortMovies;
 
 private bool reversed;
 
 /// <summary>
 /// Choosing the active category again flips the order, while a new category resets it to
 /// ascending, so SortBy(2) twice shows genre descending.
 /// </summary>
 public void SortBy(int category) {
 
 RemoveFilms();
 
 if (category==sortMovies) {
 reversed=!reversed;
 } else {
 reversed=false;
 }
 
 sortMovies=category;
 DrawFilms();
 Ma.Pa.goUp();
 
 }

 /// <summary>
 /// The own collider is enabled only while measuring. Bounds grow by each child collider, and the
 /// lower limit becomes the combined height floored plus 0.5 (412.8 gives 412.5). If no child
 /// enlarged the bounds, both limits are 310.5.
 /// </summary>
 void CalcUpDown () {
 
 GetComponent<Collider2D>().enabled=true;
 Ma.Pa.limitUp=310.5f;
 
 theBounds = GetComponent<Collider2D>().bounds;
 foreach (Transform child in transform) {
 if (child.gameObject.GetComponent<Collider2D>()!=null) {
 theBounds.Encapsulate(child.gameObject.GetComponent<Collider2D>().bounds);
 }
 }
 
 if (theBounds.size.y != GetComponent<Collider2D>().bounds.size.y) {
 Ma.Pa.limitDown=theBounds.size.y;

 Ma.Pa.limitDown=Mathf.Floor(Ma.Pa.limitDown)+0.5f;
 
 } else {
 Ma.Pa.limitDown=Ma.Pa.limitUp;
 }
 
 GetComponent<Collider2D>().enabled=false;
 
 }
 
 
 public void RemoveFilms() {
 filmsLoaded=false;
 // Each clone drawn by DrawFilms carries this tag, so this finds them all.
 GameObject[] theMovies=GameObject.FindGameObjectsWithTag("FilmCloned");
 if (theMovies.Length>0) {
 foreach (GameObject currentMovie in theMovies) {
 Destroy(currentMovie);
 }
 }
 }
 
 public void DrawFilms() {

 int f;
 int x;
 int len;
 // The first row sits sortHeight below this object, and row x sits at Ytmp - 36x.
 float Ytmp = transform.position.y-sortHeight;
 
 x=0;
 len = Ma.HeroScript.pMovies.Count;
 
 if (!reversed) {
 for (f=0;f<len;f++) {
  GameObject NewObj = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
  // Only the ParrillaFilmItem component of the prefab is kept.
  Destroy(NewObj.GetComponent<ParrillaAdItem>());
  Destroy(NewObj.GetComponent<ParrillaMarketingItem>());
  Destroy(NewObj.GetComponent<ParrillaFidelityItem>());
  PFI=NewObj.GetComponent<ParrillaFilmItem>();
  PFI.Ma=Ma;
  // Category 0 uses the position keys, 1 uses blocks, 2 uses genre, and any other value uses
  // rating. Index f reads Values in key order.
  if (sortMovies==0) {
   PFI.SetMovie(((Movie)Ma.Gc.Movies[listMovies.Values[f]]).mId);
  } else if (sortMovies==1) {
   PFI.SetMovie(((Movie)Ma.Gc.Movies[listMoviesBlock.Values[f]]).mId);
  } else if (sortMovies==2) {
   PFI.SetMovie(((Movie)Ma.Gc.Movies[listMoviesGenre.Values[f]]).mId);
  } else {
   PFI.SetMovie(((Movie)Ma.Gc.Movies[listMoviesRating.Values[f]]).mId);
  }
  NewObj.name="film_"+((x*len)+f);
  NewObj.transform.parent=transform;
  NewObj.tag="FilmCloned";
  NewObj.transform.position=new Vector2(NewObj.transform.position.x, Ytmp-(x*36));
  x++;
 }  
 } else {
 // This loop walks the keys from last to first, so the largest key becomes the top row.
 for (f=len-1;f>=0;f--) {
  GameObject NewObj = (GameObject)Instantiate(thePrefab, transform.position, Quaternion.identity);
  Destroy(NewObj.GetComponent<ParrillaAdItem>());
  Destroy(NewObj.GetComponent<ParrillaMarketingItem>());
  Destroy(NewObj.GetComponent<ParrillaFidelityItem>());
  PFI=NewObj.GetComponent<ParrillaFilmItem>();
  PFI.Ma=Ma;
  if (sortMovies==0) {
   PFI.SetMovie(((Movie)Ma.Gc.Movies[listMovies.Values[f]]).mId);
  } else if (sortMovies==1) {
   PFI.SetMovie(((Movie)Ma.Gc.Movies[listMoviesBlock.Values[f]]).mId);
  } else if (sortMovies==2) {
   PFI.SetMovie(((Movie)Ma.Gc.Movies[listMoviesGenre.Values[f]]).mId);
  } else {
   PFI.SetMovie(((Movie)Ma.Gc.Movies[listMoviesRating.Values[f]]).mId);
  }
  NewObj.name="film_"+((x*len)+f);
  NewObj.transform.parent=transform;
  NewObj.tag="FilmCloned";
  NewObj.transform.position=new Vector2(NewObj.transform.position.x, Ytmp-(x*36));
  x++;
 }  
 }
 
 filmsLoaded=true;
 
 Sort1.SetActive(sortMovies);
 Sort2.SetActive(sortMovies);
 Sort3.SetActive(sortMovies);
 
 }
 
 public void DoFilms() {
 
 int f;
 // DrawFilms sets filmsLoaded and RemoveFilms clears it, so the lists are rebuilt after each
 // removal.
 if (!filmsLoaded) {
  listMovies=new SortedList<string,int>();
  listMoviesBlock=new SortedList<string,int>();
  listMoviesGenre=new SortedList<string,int>();
  listMoviesRating=new SortedList<string,int>();
  int len = Ma.HeroScript.pMovies.Count;
  
  for (f=0;f<len;f++) {
  Movie currMovie = (Movie)Ma.Gc.Movies[Ma.HeroScript.pMovies[f]];
   // The suffix of position, "0" and id keeps keys unique when names repeat. The value indexes
   // Ma.Gc.Movies.
   listMovies.Add(currMovie.mName+"_"+f+"0"+currMovie.mId, Ma.HeroScript.pMovies[f]);
  }
  
  // Keys compare as text, so a blocks value of 10 sorts before 9, and equal keys fall back to the
  // appended name rank.
  for (f=0;f<len;f++) {
  Movie currMovie = (Movie)Ma.Gc.Movies[listMovies.Values[f]];
   if (!currMovie.mEventMovie) {
   listMoviesBlock.Add((currMovie.mBlocks.ToString())+"_"+f+"0"+currMovie.mId, listMovies.Values[f]);
   } else {
   listMoviesBlock.Add("0_"+f+"0"+currMovie.mId, listMovies.Values[f]);
   }
  if (!currMovie.mEventMovie) {
   listMoviesGenre.Add(Ma.Gc.GenresGc[currMovie.mGenre]+"_"+f+"0"+currMovie.mId, listMovies.Values[f]);
   } else {
   listMoviesGenre.Add("-1_"+f+"0"+currMovie.mId, listMovies.Values[f]);
   }
   if (!currMovie.mEventMovie) {
    // The "9999" prefix makes rating 10 ("99991000") sort after "900", where "1000" alone would
    // sort before it.
    if (currMovie.mRating==10) {
      listMoviesRating.Add("9999"+(currMovie.mRating*100)+"_"+currMovie.mGenre+"_"+f+"0"+currMovie.mId, listMovies.Values[f]);
    } else {
      listMoviesRating.Add((currMovie.mRating*100)+"_"+currMovie.mGenre+"_"+f+"0"+currMovie.mId, listMovies.Values[f]);
    }
   } else {
   listMoviesRating.Add("0_000"+f+"0"+currMovie.mId, listMovies.Values[f]);
   }
  }

  // Position keys are compared as text too, so "_10" sorts before "_2".
  listMovies=new SortedList<string,int>();
  for (f=0;f<len;f++) {
   listMovies.Add("_"+f, Ma.HeroScript.pMovies[f]);
  }

 }
 
 DrawFilms();

 // The first call stores oriY from the position and 360 minus the camera's orthographicSize. Later
 // calls move the list back to that y.
 if (Ma.Pa.oriY==0) {
 Ma.Pa.oriY=transform.position.y-(360-Camera.main.orthographicSize);
 } else {
 transform.position=new Vector3(transform.position.x, Ma.Pa.oriY, 0);
 }
 
 Ma.Pa.ResetUpDown();
 
 
 }
 
}
