/*
 * Shows a speech bubble that follows a target transform. setText sizes the bubble from the text
 * length and row count, activates it and starts a coroutine that types the text out. Update keeps
 * the bubble at the target plus an offset, rounding the position up and moving x onto a .5 value.
 * hideBocadillo clears the stored text and deactivates the object. With autoHide, the bubble hides
 * itself five seconds after the latest setText call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Bocadillo:MonoBehaviour
{
	public MainClass Ma;
	Transform bI;
	Transform bC; //cuerpo
	Transform bD; //derecha
	TextMesh bTexto;
	TextSize Ts;
	float theSize;
	Transform objTarget;
	string theText = string.Empty;
	bool visible;
	bool autoHide;
	
	Vector3 adjust;
	Vector3 pos;
	Vector3 posAux;
	float sizeMod;

	public Transform objTalk;


	/// <summary>
	/// Every child needs a Renderer. All children go on the Building layer at order 50, and the
	/// text is raised to 51 so it draws over the bubble.
	/// </summary>
	void Awake ()
	{
		foreach (Transform childs in this.transform)
		{
			childs.GetComponent<Renderer>().sortingLayerName = "Building";
			childs.GetComponent<Renderer>().sortingOrder = 50;

			if (childs.name == "bI") //izquierda
			{
			}
			else if (childs.name == "bC") //cuerpo
			{
				bC = childs;
			}
			else if (childs.name == "bD") //derecha
			{
				bD = childs;
			}
			else if (childs.name == "bTexto") //Texto
			{
				bTexto = childs.GetComponent<TextMesh>();
				childs.GetComponent<Renderer>().sortingOrder = 51;
			}
		}
	}

	void Start ()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Example: a target-plus-offset of (12.3, 40.2) becomes (13.5, 41). x keeps its value only
	/// when x % 10 is exactly 5.
	/// </summary>
	void Update ()
	{
		if(visible)
		{
			posAux = objTarget.position + adjust;
			
			if(posAux!=pos)
			{
				pos = posAux;

				if(pos.x%10!=5)
				{
					pos = new Vector3( Mathf.Ceil(pos.x) + 0.5f,Mathf.Ceil(pos.y),0);
				}

				if(pos.y%10>0)
				{
				   pos = new Vector3( pos.x,Mathf.Ceil(pos.y),0);
				}
				this.transform.position = pos;
			}
		}
	}

	/// <summary>
	/// After hideBocadillo the stored text is empty, so an empty argument also returns true then.
	/// </summary>
	public bool IsText (string txt)
	{
		if(theText == txt)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Hiding a visible bubble first empties theText, so the rebuild below runs for any non-empty
	/// text. visible is set to true even when the rebuild is skipped.
	/// </summary>
	public void setText (string text, float rows, Transform target, float xAdjust = 0, float yAdjust = 0, bool autoH = true)
	{
		if(visible)
		{
			hideBocadillo();
		}
		
		if(theText!=text)
		{
			theText = text;
			autoHide = autoH;

			objTarget = target;

			adjust = new Vector3(xAdjust,yAdjust,0);
			
			sizeMod = 1.1f/rows;
			
			bTexto.text = text.ToUpper();
			// theSize is length*rows/1.1 + 9. For 22 characters on one row that is 29, and bC is
			// then scaled to 34 wide.
			theSize = (text.Length/sizeMod) + 9;
			
			bC.localScale = new Vector2(theSize+5,bC.localScale.y);
			
			bD.position = new Vector2(bC.transform.position.x + bC.GetComponent<Renderer>().bounds.size.x,bC.transform.position.y);
			
			// The bubble is parked far away before activation, and only Update places it beside
			// the target.
			this.transform.position = new Vector3(-1000,-1000,0);
			this.gameObject.SetActive(true);
			
			StartCoroutine(animateText(text));
		}
		
		visible = true;
		
		if(autoHide)
		{
			// Stopping by name before restarting resets the five-second countdown on each call.
			StopCoroutine("timeoutBocadillo");
			StartCoroutine("timeoutBocadillo");
		}
	}

	IEnumerator timeoutBocadillo()
	{
		yield return new WaitForSeconds(5f);
		hideBocadillo();
	}

	IEnumerator animateText(string text)
	{
		int index = 0;
		// The +1 lets the last step show the whole string, since index runs from 0 (empty) to
		// text.Length.
		int max = text.Length+1;

		Ts = new TextSize(bTexto);

		bTexto.text = string.Empty;

		if(objTalk!=null)
		{
			objTalk.gameObject.SetActive(true);
		}

		// Text opening with a size or color tag is shown whole and not uppercased, because typing
		// it out would expose half-written markup.
		if(text.Length>=5 && (text.Substring(0,5).ToUpper()=="<SIZE" || text.Substring(0,5).ToUpper()=="<COLO"))
		{
			bTexto.text = text;
			
			Ts.FitToWidth(theSize + 50);
			yield return new WaitForSeconds(0.02f);
		}
		else
		{
			while (index<max)
			{
				bTexto.text = text.Substring(0,index).ToUpper();
				index++;
				
				Ts.FitToWidth(theSize);
				yield return new WaitForSeconds(0.02f);
			}
		}

		if(objTalk!=null)
		{
			objTalk.gameObject.SetActive(false);
		}
	}

	public void hideBocadillo()
	{
		if(visible)
		{
			theText = string.Empty;
			// Deactivating the object also stops animateText and the timeout if they are still
			// running.
			this.gameObject.SetActive(false);
			
			visible = false;

			if(objTalk!=null)
			{
				objTalk.gameObject.SetActive(false);
			}
		}
	}
}
