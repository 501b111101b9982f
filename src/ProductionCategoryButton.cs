/*
 * Shows one production category's points. Awake moves child renderers onto the FloatLayout layer
 * and finds the Points and Category text meshes. SetPoints writes the number and, when asked,
 * colours both texts blue for positive values or gray otherwise.
 */
using UnityEngine;

public class ProductionCategoryButton : MonoBehaviour {

	private MainClass Ma;
	private TextMesh tPoints;
	private TextMesh tCategory;
	public int theCategory;

	void Awake () {
		foreach(Transform child in transform) {
			if(child.GetComponent<Renderer>()!=null) {
				child.GetComponent<Renderer>().sortingLayerName = "FloatLayout";
				child.GetComponent<Renderer>().sortingOrder = 41;
				// Points is drawn at order 42 so it sits above the other children at 41.
				if(child.name=="Points") {
					child.GetComponent<Renderer>().sortingOrder = 42;
					tPoints = child.GetComponent<TextMesh>();
				} else if(child.name=="Category") {
					tCategory = child.GetComponent<TextMesh>();
				}
			}
		}
		
		Ma = transform.parent.GetComponent<ScreenProduction>().Ma;
	}
	
	public void SetPoints (int points,bool changeColor) {
		tPoints.text = points.ToString();
		if(changeColor) {
			if(points>0) {
				tCategory.color = Ma.Gc.Cblue;
				tPoints.color = Ma.Gc.Cblue;
			} else {
				tCategory.color = Ma.Gc.Cgray;
				tPoints.color = Ma.Gc.Cgray;
			}
		}
	}
}
