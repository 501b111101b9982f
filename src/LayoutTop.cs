/*
 * Keeps references to three TextMesh labels in a top bar and moves, shows or hides the whole bar.
 * Awake finds the labels among the direct children by name, and Reposition places the bar from the
 * main camera's orthographic size.
 */
using UnityEngine;

public class LayoutTop : MonoBehaviour
{
	public TextMesh txtAudience;

	public TextMesh txtDay;

	public TextMesh txtMoney;

	public LayoutTop()
	{
	}

	private void Awake()
	{
		// Every child with a Renderer gets the ParrillaFilms sorting layer, even one with another
		// name. Only the three named labels also get order 92 and are stored in fields.
		foreach (Transform transforms in base.transform)
		{
			if (transforms.GetComponent<Renderer>() == null)
			{
				continue;
			}
			transforms.GetComponent<Renderer>().sortingLayerName = "ParrillaFilms";
			if (transforms.gameObject.name == "txtAudience")
			{
				transforms.GetComponent<Renderer>().sortingOrder = 92;
				this.txtAudience = transforms.GetComponent<TextMesh>();
			}
			else if (transforms.gameObject.name == "txtDay")
			{
				transforms.GetComponent<Renderer>().sortingOrder = 92;
				this.txtDay = transforms.GetComponent<TextMesh>();
			}
			else if (transforms.gameObject.name != "txtMoney")
			{
				continue;
			}
			else
			{
				transforms.GetComponent<Renderer>().sortingOrder = 92;
				this.txtMoney = transforms.GetComponent<TextMesh>();
			}
		}
	}

	public void Reposition()
	{
		// y = 324.5 + 2·(size − 360). A size of 360 gives 324.5 and a size of 400 gives 404.5.
		base.transform.position = new Vector3(0f, 324.5f + (Camera.main.orthographicSize - 360f) * 2f, 0f);
	}

	public void ShowLayout()
	{
		base.gameObject.SetActive(true);
	}

	public void HideLayout()
	{
		base.gameObject.SetActive(false);
	}
}
