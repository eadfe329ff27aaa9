// Stand-in for the Unity engine's object model: Object (with Unity's null), GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			if (!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Object ? this == (Object)other : other == null && !this;
		}

		public override int GetHashCode () {
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		}

		public static void Destroy (Object obj) {
			Engine.Destroy (obj);
		}

		/// <summary>
		/// Unlike Unity, which only keeps root objects and warns for a child, this stub walks up
		/// from a child and keeps its root.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null) {
				go = go.transform.parent.gameObject;
			}
			go.kept = true;
		}

		public static T Instantiate<T> (T original) where T : Object {
			return Engine.Instantiate (original);
		}

		public static Object FindObjectOfType (Type type) {
			return Engine.ActiveObjects ().SelectMany (go => go.components).FirstOrDefault (c => type.IsInstanceOfType (c));
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool isAsset;
		internal bool kept;
		internal event Action destroyedEvent;
		readonly Transform _transform;

		/// <summary>
		/// Any tag is accepted here, and FindGameObjectsWithTag gives an empty array for an unknown
		/// one, unlike Unity, which throws for undefined tags.
		/// </summary>
		public string tag = "Untagged";

		public GameObject (string name) : this (name, false) {
		}

		internal GameObject (string name, bool asset) {
			this.name = name;
			isAsset = asset;
			_transform = new Transform ();
			_transform.go = this;
			components.Add (_transform);
			if (!asset) {
				Engine.objects.Add (this);
			}
		}

		public Transform transform { get { return _transform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (active == value) {
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (was && !activeInHierarchy) {
				Engine.SendToTree (this, "OnDisable");
			}
			Engine.AwakeTree (this);
		}

		public T GetComponent<T> () {
			return components.Where (c => !c.destroyed).OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.Where (c => !c.destroyed).OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof(T));
		}

		internal Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			components.Add (c);
			Engine.AwakeTree (this);
			return c;
		}

		internal void WhenDestroyed (Action action) {
			destroyedEvent += action;
		}

		internal void RaiseDestroyed () {
			if (destroyedEvent != null) {
				destroyedEvent ();
			}
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.ActiveObjects ().Where (go => go.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.transform; } }

		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T> () {
			return go.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			// Setting this true never sends OnEnable here, unlike Unity, which calls it when a
			// behaviour is enabled on an active object.
			set {
				if (m_Enabled && !value && go.activeInHierarchy) {
					Engine.Send (this, "OnDisable");
				}
				m_Enabled = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add (new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1f });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add (new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke () {
			Engine.invokes.RemoveAll (i => i.owner == this);
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Engine.Resume (coroutine);
			return coroutine;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
