/*
 * Renders a worker figure from named child sprites and shows its task progress. Awake caches the
 * child renderers once. Draw fills a portrait from either a Worker or a Reporter entry.
 * DrawWorking builds the at-desk pose and stores the Worker in auxWorker, the state that Update,
 * DoWorking and EndWorking all read. Each frame Update polls that worker and switches between a
 * progress bar with time text, a done marker, or neither, using skillEnabled and skillEnabledDone
 * so each switch runs once. Animators for the computer, body and shirt start after a random delay,
 * and EndWorking stops them only for human-owned workers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WorkerPicture : MonoBehaviour
{
	public MainClass Ma;
	
	SpriteRenderer compSpr;
	SpriteRenderer bodySpr;
	SpriteRenderer bodyWSpr;
	SpriteRenderer bodyBSpr;
	SpriteRenderer shirtSSpr;
	SpriteRenderer shirtLSpr;
	SpriteRenderer shirtDetailSpr;
	SpriteRenderer pantsSpr;
	SpriteRenderer faceSpr;
	SpriteRenderer mouthSpr;
	SpriteRenderer eyesSpr;
	SpriteRenderer faceDecSpr;
	SpriteRenderer glassesSpr;
	SpriteRenderer uniformSpr;
	SpriteRenderer uniformDetailSpr;
	SpriteRenderer hairSpr;
	SpriteRenderer hatSpr;
	
	Animator bodyAni;
	Animator shirtAni;
	Animator compAni;

	TextMesh skillTimeTxt;
	
	SpriteRenderer skillBarBarSpr;
	SpriteRenderer skillBarBgSpr;
	SpriteRenderer skillBarTopSpr;
	SpriteRenderer skillDone;
	
	Transform skillBar;
	Transform skillStar;
	
	Worker auxWorker;
	/// <summary>
	/// Tint of the time text for an ultimate task; colorPlain is used for any other task.
	/// </summary>
	Color32 colorUltimate = new Color32(180, 138, 10, 255);
	Color32 colorPlain = new Color32(185, 90, 155, 255);
	/// <summary>
	/// skillEnabled is true while the progress bar is shown and skillEnabledDone while the done
	/// marker is; Update checks them so DoWorking and DoDone run once per change of state instead
	/// of every frame.
	/// </summary>
	bool skillEnabled = false;
	bool skillEnabledDone = false;
	/// <summary>
	/// Set by DoNewsworker; once true, Update leaves the skill displays alone.
	/// </summary>
	bool isNewsWorker = false;

	// Use this for initialization
	void Awake ()
	{
		// Children are matched by exact name and any other child is ignored; a missing child
		// leaves its field null.
		foreach (Transform child in transform)
		{
			if (child.name == "computer")
			{
				compSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "body")
			{
				bodySpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "bodyW")
			{
				bodyWSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "bodyB")
			{
				bodyBSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "shirtS")
			{
				shirtSSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "shirtL")
			{
				shirtLSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "shirtDetail")
			{
				shirtDetailSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "pants")
			{
				pantsSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "face")
			{
				faceSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "mouth")
			{
				mouthSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "eyes")
			{
				eyesSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "faceDec")
			{
				faceDecSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "glasses")
			{
				glassesSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "uniform")
			{
				uniformSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "uniformDetail")
			{
				uniformDetailSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "hair")
			{
				hairSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "hat")
			{
				hatSpr = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "skillDone")
			{
				skillDone = child.GetComponent<SpriteRenderer>();
			}
			else if (child.name == "skillStar")
			{
				skillStar = child;
			}
			else if (child.name == "skillBar")
			{
				skillBar = child;
				// The skill bar's own children are taken by position, so it needs at least three,
				// ordered fill, background, top.
				skillBarBarSpr = child.GetChild(0).GetComponent<SpriteRenderer>();
				skillBarBgSpr = child.GetChild(1).GetComponent<SpriteRenderer>();
				skillBarTopSpr = child.GetChild(2).GetComponent<SpriteRenderer>();
			}
			else if (child.name == "skillTime")
			{
				skillTimeTxt = child.GetComponent<TextMesh>();
			}
		}
	}
	
	void Update ()
	{
		// Update does nothing until DrawWorking has set auxWorker.
		if (!isNewsWorker && auxWorker != null)
		{
			if (auxWorker.wWorking == 1)
			{
				// A finished task shows the done marker; DoDone hides the bar first if it is still
				// up.
				if (auxWorker.wWorkingFinished == 1)
				{
					if (!skillEnabledDone)
					{
						DoDone();
					}
				}
				else
				{
					if (!skillEnabled)
					{
						DoWorking();
					}

					// Time left is truncated to a whole number before formatting.
					skillTimeTxt.text = Ma.FormatTimeMin2Str( (int)auxWorker.wWorkingTimeLeft );
					// The fill grows toward full as time runs out: with 60 total and 15 left, the
					// x scale is 1 - 15/60 = 0.75.
					skillBarBarSpr.transform.localScale = new Vector2((1f - auxWorker.wWorkingTimeLeft/auxWorker.wWorkingTimeTotal)/1f, 1f);
				}
			}
			else
			{
				// Runs every frame while idle. EndWorking reads the owner's player entry only when
				// the worker has an owner.
				ClearWorking();
			}
		}
	}
	
	public void Remove()
	{
		// ClearWorking runs only if Awake found the done marker, since EndDone switches it off.
		if (skillDone != null)
		{
			ClearWorking();
		}
		gameObject.SetActive(false);
		// The picture has no computer animator until DrawWorking fetches it again.
		compAni = null;
	}
	
	/// <summary>
	/// isWorker picks whether the index is read from Workers or Reporters; both branches set the
	/// same renderers from same-named fields. The local auxWorker hides the field, so Draw leaves
	/// the worker Update tracks unchanged.
	/// </summary>
	public void Draw(int worker, bool isWorker)
	{
		string auxiliarString;

		if (isWorker)
		{
			Worker auxWorker = Ma.Gc.Workers[worker];
			
			bodySpr.sprite = Ma.resourcesClass.GetWorkerByName(auxWorker.wSBody);
			faceSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxWorker.wSFace);
			mouthSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxWorker.wSMouth);
			eyesSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxWorker.wSEyes);
			
			auxiliarString = auxWorker.wSFaceDec;
			// An empty name means there is none, so the sprite is cleared instead of looked up.
			if (auxiliarString != string.Empty)
			{
				faceDecSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxiliarString);
			}
			else
			{
				faceDecSpr.sprite = null;
			}
			
			auxiliarString = auxWorker.wSGlasses;
			if (auxiliarString != string.Empty)
			{
				glassesSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxiliarString);
			}
			else
			{
				glassesSpr.sprite = null;
			}
			
			uniformDetailSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxWorker.wSUniformDetail);

			// Uniform 3 gives the detail a random tint: Random.Range(0, 9) with ints returns 0 to
			// 8, so the code is 1 to 9, each mapped by DoColor; other uniforms keep it white.
			if (auxWorker.wIUniform == 3)
			{
				uniformDetailSpr.color = (Color)DoColor(Random.Range(0, 9) + 1);
			}
			else
			{
				uniformDetailSpr.color = (Color)Ma.Gc.Cwhite;
			}

			uniformSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxWorker.wSUniform);
			uniformSpr.color = (Color)DoColor(auxWorker.wIUniformColor);
			hairSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxWorker.wSHair);
			hairSpr.color = (Color)DoColor(auxWorker.wIHairColor);
			
			auxiliarString = auxWorker.wSHat;
			if (auxiliarString != string.Empty)
			{
				hatSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxiliarString);
				// The hat colour is set only when there is a hat.
				hatSpr.color = (Color)DoColor(auxWorker.wIHatColor);
			}
			else
			{
				hatSpr.sprite = null;
			}
		}
		else
		{
			Reporter reporter = Ma.Gc.Reporters[worker];
			
			bodySpr.sprite = Ma.resourcesClass.GetWorkerByName(reporter.wSBody);
			faceSpr.sprite = Ma.resourcesClass.GetWorkerByName(reporter.wSFace);
			mouthSpr.sprite = Ma.resourcesClass.GetWorkerByName(reporter.wSMouth);
			eyesSpr.sprite = Ma.resourcesClass.GetWorkerByName(reporter.wSEyes);
			
			auxiliarString = reporter.wSFaceDec;
			if (auxiliarString != string.Empty)
			{
				faceDecSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxiliarString);
			}
			else
			{
				faceDecSpr.sprite = null;
			}
			
			auxiliarString = reporter.wSGlasses;
			if (auxiliarString != string.Empty)
			{
				glassesSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxiliarString);
			}
			else
			{
				glassesSpr.sprite = null;
			}
			
			uniformDetailSpr.sprite = Ma.resourcesClass.GetWorkerByName(reporter.wSUniformDetail);

			if (reporter.wIUniform == 3)
			{
				uniformDetailSpr.color = (Color)DoColor(Random.Range(0, 9) + 1);
			}
			else
			{
				uniformDetailSpr.color = (Color)Ma.Gc.Cwhite;
			}

			uniformSpr.sprite = Ma.resourcesClass.GetWorkerByName(reporter.wSUniform);
			uniformSpr.color = (Color)DoColor(reporter.wIUniformColor);
			hairSpr.sprite = Ma.resourcesClass.GetWorkerByName(reporter.wSHair);
			hairSpr.color = (Color)DoColor(reporter.wIHairColor);
			
			auxiliarString = reporter.wSHat;
			if (auxiliarString != string.Empty)
			{
				hatSpr.sprite = Ma.resourcesClass.GetWorkerByName(auxiliarString);
				hatSpr.color = (Color)DoColor(reporter.wIHatColor);
			}
			else
			{
				hatSpr.sprite = null;
			}
		}
	}

	/// <summary>
	/// The flag is set first so Update ignores this picture; then the pose is built, the skill
	/// displays hidden and the animators started whatever the owner.
	/// </summary>
	public void DoNewsworker(int worker)
	{
		isNewsWorker = true;
		DrawWorking(worker);
		skillTimeTxt.gameObject.SetActive(false);
		skillBar.gameObject.SetActive(false);
		skillStar.gameObject.SetActive(false);
		skillEnabled = false;
		StartCoroutine(StartAnimator());
	}

	/// <summary>
	/// Sets up the at-desk pose. The body, hat and shirt the worker wears are shown and the others
	/// hidden, so a reused picture fits its new worker.
	/// </summary>
	public void DrawWorking(int worker)
	{
		gameObject.SetActive(true);
		
		auxWorker = Ma.Gc.Workers[worker];
		
		// The computer Animator is fetched on each call, so a picture cleared by Remove gets it
		// back.
		compAni = compSpr.transform.GetComponent<Animator>();
		
		// wRace 0 uses the bodyW child and any other value bodyB; only the chosen one is shown and
		// its Animator becomes bodyAni.
		if (auxWorker.wRace == 0)
		{
			bodyWSpr.sprite = Ma.resourcesClass.GetWorkerByName("WorkerSBodyW");
			bodyAni = bodyWSpr.transform.GetComponent<Animator>();
			bodyWSpr.gameObject.SetActive(true);
			bodyBSpr.gameObject.SetActive(false);
		}
		else
		{
			bodyBSpr.sprite = Ma.resourcesClass.GetWorkerByName("WorkerSBodyB");
			bodyAni = bodyBSpr.transform.GetComponent<Animator>();
			bodyBSpr.gameObject.SetActive(true);
			bodyWSpr.gameObject.SetActive(false);
		}

		// The hair sprite name is the prefix followed by the text of wSSex and then wIHair.
		hairSpr.sprite = Ma.resourcesClass.GetWorkerByName("WorkerSHair" + auxWorker.wSSex + auxWorker.wIHair);
		// Tints here go through Renderer.material, which Unity copies per renderer on first
		// access, so each picture's colour stays its own.
		hairSpr.GetComponent<Renderer>().material.color = (Color)DoColor(auxWorker.wIHairColor);
		if (auxWorker.wSHat != string.Empty)
		{
			hatSpr.sprite = Ma.resourcesClass.GetWorkerByName("Worker" + auxWorker.wSHat);
			hatSpr.GetComponent<Renderer>().material.color = (Color)DoColor(Ma.Gc.Workers[worker].wIHatColor);
			hatSpr.gameObject.SetActive(true);
		}
		else
		{
			hatSpr.gameObject.SetActive(false);
		}

		// For wSex 0 the shirt and pants sprites are left as they were.
		if (auxWorker.wSex == 0)
		{
		}
		else if (auxWorker.wIUniform == 3)
		{
			// Uniform 3 uses the short shirt, 2 no shirt, any other the long shirt, with the
			// detail sprite added for 1; shirtAni is set only in the branches that show a shirt.
			shirtSSpr.sprite = Ma.resourcesClass.GetWorkerByName("WorkerSshirtS");
			shirtSSpr.GetComponent<Renderer>().material.color = (Color)DoColor(auxWorker.wIUniformColor);
			shirtAni = shirtSSpr.transform.GetComponent<Animator>();
			shirtSSpr.gameObject.SetActive(true);
			shirtLSpr.gameObject.SetActive(false);
		}
		else if (auxWorker.wIUniform == 2)
		{
			shirtLSpr.gameObject.SetActive(false);
			shirtSSpr.gameObject.SetActive(false);
		}
		else
		{
			shirtLSpr.sprite = Ma.resourcesClass.GetWorkerByName("WorkerSshirtL");
			shirtLSpr.GetComponent<Renderer>().material.color = (Color)DoColor(auxWorker.wIUniformColor);
			shirtAni = shirtLSpr.transform.GetComponent<Animator>();
			shirtLSpr.gameObject.SetActive(true);
			shirtSSpr.gameObject.SetActive(false);
			if (auxWorker.wIUniform == 1)
			{
				shirtDetailSpr.gameObject.SetActive(true);
				shirtDetailSpr.sprite = Ma.resourcesClass.GetWorkerByName("WorkerDetailSTREK");
			}
		}

		if (auxWorker.wSex == 0)
		{
		}
		else if (auxWorker.wIUniform == 1 || auxWorker.wIUniform == 3)
		{
			// Uniforms 1 and 3 get pants and the others a skirt; the tint below applies in every
			// case, wSex 0 included.
			pantsSpr.sprite = Ma.resourcesClass.GetWorkerByName("WorkerSBodyPants");
		}
		else
		{
			pantsSpr.sprite = Ma.resourcesClass.GetWorkerByName("WorkerSBodySkirt");
		}

		pantsSpr.GetComponent<Renderer>().material.color = (Color)DoColor(auxWorker.wIUniformColor);

		if (auxWorker != null)
		{
			// Atencion: Los que no son humanos no se paran.
			if (auxWorker.wOwner > -1 && Ma.Gc.Players[auxWorker.wOwner].isHuman == false)
			{
				// wOwner above -1 guards the Players index. Workers of non-human owners start
				// animating here and EndWorking never stops them; human-owned ones start in
				// DoWorking.
				StartCoroutine(StartAnimator());
			}
		}
	}
	
	/// <summary>
	/// The ultimate look differs in text colour, bar sprites and the star; the animators start
	/// after StartAnimator's delay.
	/// </summary>
	public void DoWorking()
	{
		skillTimeTxt.gameObject.SetActive(true);
		skillBar.gameObject.SetActive(true);
		skillEnabled = true;
		if (auxWorker.wWorkingUltimate)
		{
			skillTimeTxt.color = (Color)colorUltimate;
			skillBarBarSpr.sprite = Ma.resourcesClass.GetItemByName("skillBarUltimate_Bar");
			skillBarBgSpr.sprite = Ma.resourcesClass.GetItemByName("skillBarUltimate_Bg");
			skillBarTopSpr.sprite = Ma.resourcesClass.GetItemByName("skillBarUltimate_Top");
			skillStar.gameObject.SetActive(true);
		}
		else
		{
			skillTimeTxt.color = (Color)colorPlain;
			skillBarBarSpr.sprite = Ma.resourcesClass.GetItemByName("skillBar_Bar");
			skillBarBgSpr.sprite = Ma.resourcesClass.GetItemByName("skillBar_Bg");
			skillBarTopSpr.sprite = Ma.resourcesClass.GetItemByName("skillBar_Top");
			skillStar.gameObject.SetActive(false);
		}
		
		StartCoroutine("StartAnimator");
	}
	
	public void EndWorking()
	{
		// Only human-owned workers stop animating, matching DrawWorking, which starts the others
		// at once.
		if (auxWorker.wOwner > -1 && Ma.Gc.Players[auxWorker.wOwner].isHuman)
		{
			StopAnimator();
		}
		skillTimeTxt.gameObject.SetActive(false);
		skillBar.gameObject.SetActive(false);
		skillStar.gameObject.SetActive(false);
		skillEnabled = false;
	}
	
	public void DoDone()
	{
		// The bar is hidden first so the done marker never shows beside it.
		if (skillEnabled)
		{
			EndWorking();
		}
		skillDone.gameObject.SetActive(true);
		skillEnabledDone = true;
	}
	
	public void EndDone()
	{
		skillDone.gameObject.SetActive(false);
		skillEnabledDone = false;
	}
	
	/// <summary>
	/// Resets both displays and flags, so Update's next change of state calls DoWorking or DoDone
	/// again.
	/// </summary>
	public void ClearWorking()
	{	
		EndWorking();
		EndDone();
	}

	// ---------------------- CYCLES ----------------------
	
	void StopAnimator()
	{
		compAni.enabled = false;
		// shirtAni stays null until a shirt has been drawn, hence the checks; compAni and bodyAni
		// come from DrawWorking.
		if (shirtAni != null) shirtAni.enabled = false;
		bodyAni.enabled = false;
	}
	
	IEnumerator StartAnimator()
	{
		// With int arguments Random.Range excludes the upper bound, so the delay is a whole 0, 1,
		// 2 or 3 seconds, staggering pictures that start together.
		float dest = Random.Range(0, 4);

		yield return new WaitForSeconds(dest);
		compAni.enabled = true;
		if (shirtAni != null) shirtAni.enabled = true;
		bodyAni.enabled = true;
		
		// Rebind resets each Animator so its cycle starts from the beginning.
		compAni.Rebind();
		if (shirtAni != null) shirtAni.Rebind();
		bodyAni.Rebind();
	}

	Color32 DoColor(int col)
	{
		// Codes 1 to 9 map to named colours; any other value, 0 included, falls back to black, the
		// same as 4.
		if (col == 1) return Ma.Gc.Cyellow;
		else if (col == 2) return Ma.Gc.Cred;
		else if (col == 3) return Ma.Gc.Cbrown;
		else if (col == 4) return Ma.Gc.Cblack;
		else if (col == 5) return Ma.Gc.Cpurple;
		else if (col == 6) return Ma.Gc.Cgreen;
		else if (col == 7) return Ma.Gc.Corange;
		else if (col == 8) return Ma.Gc.Cwhite;
		else if (col == 9) return Ma.Gc.Ccyan;
		else return Ma.Gc.Cblack;
	}
}
