/*
 * Shows a floating speech bubble that follows a target at an offset given by the caller. setText
 * sizes the bubble from the text length and rows, activates it and types the text out in a
 * coroutine. Update places the bubble beside the target each frame its position changes. objTalk,
 * when set, is shown only while the text is being typed. With autoHide, a restartable five-second
 * coroutine calls hideBocadillo, which clears the text and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BocadilloFloating:MonoBehaviour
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
	/// Only the text renderer is set up, on FloatLayout at order 101. The other children keep their
	/// own sorting.
	/// </summary>
	void Awake ()
	{
		foreach (Transform childs in this.transform)
		{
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
				childs.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				childs.GetComponent<Renderer>().sortingOrder = 101;
			}
		}
	}

	void Start ()
	{
		this.gameObject.SetActive(false);
	}
	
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
	/// Hiding a visible bubble first empties theText, so any non-empty text rebuilds the bubble.
	/// </summary>
	public void setText (string text, float rows, Transform target, float xAdjust, float yAdjust, bool autoH)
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
			// theSize is length*rows/1.1 + 10. For 11 characters on one row that gives 20, and bC
			// is then scaled to 16 wide.
			theSize = (text.Length/sizeMod) + 10;
			
			bC.localScale = new Vector2((theSize*0.5f)+6,bC.localScale.y);
			
			bD.position = new Vector2(bC.transform.position.x + bC.GetComponent<Renderer>().bounds.size.x,bC.transform.position.y);
			
			this.transform.position = new Vector3(-1000,-1000,0);
			this.gameObject.SetActive(true);
			
			StartCoroutine(animateText(text));
		}
		
		visible = true;
		
		if(autoHide)
		{
			// Stopping by name and then restarting gives a fresh five seconds on every call.
			StopCoroutine("timeoutBocadillo");
			StartCoroutine("timeoutBocadillo");
		}
	}
	
	IEnumerator timeoutBocadillo()
	{
		yield return new WaitForSeconds(5f);
		hideBocadillo();
	}
	
	/// <summary>
	/// There is no tag check here, so every text is typed out uppercased, one character per 0.02
	/// seconds. A 20-character text takes 21 steps.
	/// </summary>
	IEnumerator animateText(string text)
	{
		int index = 0;
		int max = text.Length+1;
		
		Ts = new TextSize(bTexto);

		bTexto.text = string.Empty;

		if(objTalk!=null)
		{
			objTalk.gameObject.SetActive(true);
		}

		while (index<max)
		{
			bTexto.text = text.Substring(0,index).ToUpper();
			index++;
			
			Ts.FitToWidth(theSize);
			yield return new WaitForSeconds(0.02f);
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
