// Stand-in for the engine's object model (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every GameObject in Engine.objects, with its Transform first in its component list and
	/// its hierarchy in Transform.children. Instantiate clones a tree with CloneTree and then sends
	/// Awake top-down with AwakeTree, while Destroy only queues the object in Engine.destroyQueue.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static Object Instantiate (Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.CloneTree (null);
			copy.name = source.name + "(Clone)";
			copy.runtimeCopy = true;
			copy.AwakeTree ();
			if (original is Component)
				return copy.GetComponent (original.GetType ());
			return copy;
		}

		public static void Destroy (Object o)
		{
			Engine.destroyQueue.Add (o);
		}

		public static void DontDestroyOnLoad (Object o)
		{
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelf = true, kept, runtimeCopy;
		public int layer;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			Attach (new Transform ());
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// Only the flag changes here. Unlike Unity, turning an object on or off sends no
			// OnEnable or OnDisable, and a first activation sends no Awake.
			activeSelf = value;
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		Component Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = Attach ((Component)Activator.CreateInstance (type));
			if (!Engine.building && activeInHierarchy)
				Engine.Send (c, "Awake");
			return c;
		}

		public Component AddComponent (string typeName)
		{
			return AddComponent (Engine.FindType (typeName));
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof(T)); }

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed);
		}

		public Component GetComponent (string typeName)
		{
			return components.FirstOrDefault (c => c.GetType ().Name == typeName && !c.destroyed);
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.OfType<T> ().Where (c => !c.destroyed).ToArray ();
		}

		public Component[] GetComponentsInChildren (Type type)
		{
			List<Component> found = new List<Component> ();
			CollectInChildren (type, found);
			return found.ToArray ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			return GetComponentsInChildren (typeof(T)).Cast<T> ().ToArray ();
		}

		void CollectInChildren (Type type, List<Component> found)
		{
			if (!activeInHierarchy)
				return;
			found.AddRange (components.Where (c => type.IsInstanceOfType (c) && !c.destroyed));
			foreach (Transform child in transform.children)
				child.gameObject.CollectInChildren (type, found);
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		internal GameObject CloneTree (Transform parent)
		{
			GameObject copy = new GameObject (name);
			copy.layer = layer;
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			Transform t = copy.transform;
			t.parent = parent;
			t.localPosition = transform.localPosition;
			t.localRotation = transform.localRotation;
			t.localScale = transform.localScale;
			foreach (Component c in components.Skip (1).Where (c => !c.destroyed))
				copy.Attach (c.Copy ());
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.CloneTree (t);
			return copy;
		}

		internal void AwakeTree ()
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components.ToArray ())
				Engine.Send (c, "Awake");
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.AwakeTree ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public Component GetComponent (string typeName) { return gameObject.GetComponent (typeName); }
		public T[] GetComponents<T> () where T : Component { return gameObject.GetComponents<T> (); }
		public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T> (); }
		public Component[] GetComponentsInChildren (Type type) { return gameObject.GetComponentsInChildren (type); }

		internal virtual Component Copy ()
		{
			// This is a shallow copy: fields that point at objects of the copied tree still point
			// at the originals, whereas Unity's Instantiate redirects them to the matching clones.
			return (Component)MemberwiseClone ();
		}

		/// <summary>What `show NAME` says of this component.</summary>
		internal virtual string Describe () { return GetType ().Name; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal string methodName;
		internal float wakeAt;
		internal int lastFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine> ();

		internal override Component Copy ()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy ();
			copy.started = false;
			copy.coroutines = new List<Coroutine> ();
			return copy;
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine };
			coroutines.Add (c);
			Engine.Advance (this, c);
			return c;
		}

		public Coroutine StartCoroutine (string methodName)
		{
			IEnumerator routine = (IEnumerator)Engine.FindMethod (GetType (), methodName, 0).Invoke (this, null);
			Coroutine c = StartCoroutine (routine);
			c.methodName = methodName;
			return c;
		}

		/// <summary>Stops the coroutines that were started by this method name.</summary>
		public void StopCoroutine (string methodName)
		{
			coroutines.RemoveAll (c => c.methodName == methodName);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				// Position and rotation are kept across the change, but localScale is left as it
				// is, so world scale can change under a scaled parent; Unity's parent setter keeps
				// world scale as well.
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Matrix4x4 localToWorldMatrix {
			get {
				Matrix4x4 local = Matrix4x4.TRS (localPosition, localRotation, localScale);
				return parentTransform == null ? local : parentTransform.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.localToWorldMatrix.MultiplyPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.worldToLocalMatrix.MultiplyPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>True when this or a parent has a zero scale, which hides it.</summary>
		internal bool hidden {
			get { return localScale.x == 0 || localScale.y == 0 || localScale.z == 0 || (parentTransform != null && parentTransform.hidden); }
		}

		public void Rotate (float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler (x, y, z);
		}

		public void Rotate (Vector3 euler)
		{
			Rotate (euler.x, euler.y, euler.z);
		}

		/// <summary>Moves in the object's own space, as the engine's default.</summary>
		public void Translate (Vector3 v)
		{
			position = position + rotation * v;
		}

		public Transform FindChild (string name)
		{
			return children.FirstOrDefault (c => c.name == name);
		}
	}
}
