/*
 * Shows a speech bubble over an audience member. setText reads the target's AudienceSprite for an
 * extra offset and an audience value, sizes the bubble for three rows, and types the text out in a
 * coroutine. Update keeps the bubble at the target plus the offset and hides it once
 * Ma.Gt.tMinutes reaches hideTime. hideBocadillo calls StopTalk on the target, sets audienceNow to
 * -1 and deactivates the bubble.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BocadilloAudience:MonoBehaviour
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
	
	Vector3 adjust;
	Vector3 pos;
	Vector3 posAux;
	float sizeMod;

	int hideTime;

	AudienceSprite objTargetAudience;

	/// <summary>
	/// Holds the audience value of the current target, or -1 after hideBocadillo.
	/// </summary>
	public int audienceNow;

	/// <summary>
	/// Only the text child gets sorting settings here, on the FloatLayout layer at order 8.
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
				childs.GetComponent<Renderer>().sortingOrder = 8;
			}
		}
	}
	
	void Start ()
	{
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Uses the same position rounding as the other bubbles. The hide check runs every frame while
	/// visible, even when the position is unchanged.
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

			if(Ma.Gt.tMinutes>=hideTime)
			{
				hideBocadillo();
			}
		}
	}

	/// <summary>
	/// Empty text returns at once and leaves any visible bubble as it is.
	/// </summary>
	public void setText (string text, Transform objTargetTransform)
	{
		if(text==string.Empty)
			return;

		float xAdjust = 0;
		float yAdjust = 84;
		int theRows = 3;

		if(visible)
		{
			hideBocadillo();
		}
		
		if(theText!=text)
		{
			theText = text;
			
			objTarget = objTargetTransform;

			// The target must carry an AudienceSprite. Its bocAdjustX and bocAdjustY are added to
			// the fixed (0, 84) offset.
			objTargetAudience = objTarget.GetComponent<AudienceSprite>();

			audienceNow = objTargetAudience.audience;

			xAdjust = xAdjust + objTargetAudience.bocAdjustX;
			yAdjust = yAdjust + objTargetAudience.bocAdjustY;

			adjust = new Vector3(xAdjust,yAdjust,0);
			
			sizeMod = 1.1f/theRows;
			
			bTexto.text = text.ToUpper();
			// With three rows, theSize is length*3/1.1 + 14. For 11 characters that gives 44, and
			// bC is then scaled to 32 wide.
			theSize = (text.Length/sizeMod) + 14;

			bC.localScale = new Vector2(theSize*0.5f+10,bC.localScale.y);
			
			Renderer render = bC.GetComponent<Renderer>();

			bD.position = new Vector2(bC.transform.position.x + render.bounds.size.x,bC.transform.position.y);
			
			this.transform.position = new Vector3(-1000,-1000,0);
			this.gameObject.SetActive(true);

			// Example: at minute 40 with tSpeed 3 this gives 58, which the cap below turns into
			// 55.
			hideTime = Ma.Gt.tMinutes + 6 * Ma.Gt.tSpeed;

			if(hideTime>55)
			{
				hideTime = 55;
			}
			
			StartCoroutine(animateText(text));
		}
		
		visible = true;
	}
	
	IEnumerator timeoutBocadillo()
	{
		yield return new WaitForSeconds(8f);
		hideBocadillo();
	}
	
	IEnumerator animateText(string text)
	{
		int index = 0;
		int max = text.Length+1;
		
		Ts = new TextSize(bTexto);
		
		bTexto.text = string.Empty;
		
		while (index<max)
		{
			bTexto.text = text.Substring(0,index).ToUpper();
			index++;
			
			Ts.FitToWidth(theSize);
			yield return new WaitForSeconds(0.02f);
		}

		// StopTalk is called on the target once the full text is shown.
		if(objTargetAudience!=null)
		{
			objTargetAudience.StopTalk();
		}
	}
	
	/// <summary>
	/// The target reset runs even when the bubble is hidden, so calling this on an idle bubble
	/// still sets audienceNow to -1.
	/// </summary>
	public void hideBocadillo()
	{
		StopCoroutine("timeoutBocadillo");

		if(objTargetAudience!=null)
		{
			objTargetAudience.StopTalk();
		}

		objTargetAudience = null;

		audienceNow = -1;

		hideTime = 0;

		if(visible)
		{
			theText = string.Empty;
			this.gameObject.SetActive(false);

			visible = false;
		}
	}
}
