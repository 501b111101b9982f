using UnityEngine;
using UnityEngine.UI;

public class InputFunctions : MonoBehaviour {

	/// <summary>
	/// Marks this InputField as the one left empty: its placeholder text turns red.
	/// </summary>
	public void DoInputRed () {
		transform.Find("Placeholder").GetComponent<Text>().color = Color.red;
	}
}
