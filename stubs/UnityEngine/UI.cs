// Stand-in for UnityEngine.Events, UnityEngine.UI and UnityEngine.EventSystems: events, graphics, buttons, input fields.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) {
			listeners.Add (call);
		}

		public void RemoveAllListeners () {
			listeners.Clear ();
		}

		public void Invoke () {
			foreach (UnityAction call in listeners.ToArray ()) {
				if (call != null) {
					call ();
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	/// <summary>
	/// No interactable flag here, unlike Unity's Button, which ignores clicks while not
	/// interactable.
	/// </summary>
	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}

	public class InputField : MonoBehaviour
	{
		public string text = string.Empty;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}
}
