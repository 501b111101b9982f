/*
 * In Awake, moves each direct child's Renderer to the configured sorting layer and order. An empty
 * sortingLayer leaves the children unchanged.
 */
using UnityEngine;
 
public class RenderingLayer : MonoBehaviour
{
	public string sortingLayer = string.Empty;
	public int sortingOrder;
	
	private Renderer theRenderer;	
	
	void Awake()
	{
		if(sortingLayer != string.Empty)
		{
			foreach(Transform ChildObject in transform) 
			{
				theRenderer = ChildObject.GetComponent<Renderer>();
				if(theRenderer != null)
				{
					theRenderer.sortingLayerName = sortingLayer;
					theRenderer.sortingOrder = sortingOrder;
				}
			}
		}
	}
}
