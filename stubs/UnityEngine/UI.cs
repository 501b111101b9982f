// Engine stand-in for Unity's UI (UnityEngine.UI: InputField, Dropdown, Text, CanvasScaler), events
// (UnityEngine.Events: UnityEvent, UnityAction), EventSystems (EventSystem, UIBehaviour) and
// SceneManagement (SceneManager.LoadScene, deferred to the end of the frame).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase { }

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get { return Engine.CurrentEventSystem(); } }
		/// <summary>
		/// This stub always gives false. Unity reports whether the pointer is over a UI object.
		/// </summary>
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }
		string _text = "";
		public int characterLimit;
		public Text textComponent;
		public Graphic placeholder;
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public string text
		{
			get { return _text; }
			set
			{
				string v = value ?? "";
				if (v == _text) return;
				_text = v;
				onValueChanged.Invoke(v);
			}
		}
		/// <summary>
		/// This stub always gives false. Unity gives true while the field is being edited.
		/// </summary>
		public bool isFocused { get { return false; } }
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public Sprite image;
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
		}
		public class DropdownEvent : UnityEvent<int> { }

		int _value;
		public List<OptionData> options = new List<OptionData>();
		public DropdownEvent onValueChanged = new DropdownEvent();
		// Clamped to the options; fires onValueChanged when it changes.
		public int value
		{
			get { return _value; }
			set
			{
				int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
				if (v == _value) return;
				_value = v;
				onValueChanged.Invoke(v);
			}
		}
		/// <summary>
		/// This stub's body is empty. Unity redraws the caption from the selected option.
		/// </summary>
		public void RefreshShownValue() { }
		public void ClearOptions() { options.Clear(); }
		public void AddOptions(List<string> list) { foreach (string s in list) options.Add(new OptionData(s)); }
	}

	public class CanvasScaler : UIBehaviour
	{
		public float scaleFactor = 1f;
	}

}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
		public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
	}
}
