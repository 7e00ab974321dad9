// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), cloning, fake null and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	/// <summary>
	/// The required type is ignored, so AddComponent adds nothing extra, whereas Unity also adds
	/// the required component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }
		public int GetInstanceID() => id;
		internal virtual bool Alive => !destroyed;

		// A destroyed object compares equal to null and is false as a bool.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive;
		public override int GetHashCode() => id;
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (obj) Engine.pendingDestroys.Add((obj, Time.time + t)); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, isPrefab;
		/// <summary>
		/// Any string is accepted as a tag, while Unity throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			Engine.objects.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => activeSelf_;
		public bool activeInHierarchy => !isPrefab && Alive && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf_ = value;
			Engine.Refresh(this);
		}

		/// <summary>
		/// Matches the name alone, so a name containing '/' finds nothing unless an object has that
		/// literal name. Unity treats such a name as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) =>
			Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
			Engine.Refresh(this);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type).FirstOrDefault();
		public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var found = new List<Component>();
			void Walk(Transform t)
			{
				if (!includeInactive && !t.gameObject.activeInHierarchy) return;
				found.AddRange(t.gameObject.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
				foreach (Transform child in t) Walk(child);
			}
			Walk(transform);
			return found.ToArray();
		}

		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public Collider collider => GetComponent<Collider>();

		public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
		public void SendMessage(string method, object value, SendMessageOptions options) => Engine.Send(new[] { this }, method, value, options);
		public void BroadcastMessage(string method) => BroadcastMessage(method, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string method, SendMessageOptions options) => BroadcastMessage(method, null, options);
		public void BroadcastMessage(string method, object value, SendMessageOptions options)
		{
			var targets = new List<GameObject>();
			void Walk(Transform t) { if (!t.gameObject.activeInHierarchy) return; targets.Add(t.gameObject); foreach (Transform c in t) Walk(c); }
			Walk(transform);
			Engine.Send(targets, method, value, options);
		}
		public void SendMessageUpwards(string method, object value, SendMessageOptions options)
		{
			var targets = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) targets.Add(t.gameObject);
			Engine.Send(targets, method, value, options);
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		internal override bool Alive => !destroyed && gameObject != null && !gameObject.destroyed;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.audio;
		public GUIText guiText => gameObject.guiText;
		public GUITexture guiTexture => gameObject.guiTexture;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;
		public Collider collider => gameObject.collider;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
		public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type, false);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) => gameObject.GetComponentsInChildren(type, includeInactive);
		public void SendMessage(string method) => gameObject.SendMessage(method);
		public void SendMessage(string method, object value, SendMessageOptions options) => gameObject.SendMessage(method, value, options);
		public void BroadcastMessage(string method) => gameObject.BroadcastMessage(method);
		public void BroadcastMessage(string method, SendMessageOptions options) => gameObject.BroadcastMessage(method, options);
		public void BroadcastMessage(string method, object value, SendMessageOptions options) => gameObject.BroadcastMessage(method, value, options);
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) => gameObject.SendMessageUpwards(method, value, options);
	}

	public class Behaviour : Component
	{
		bool enabled_ = true;
		public bool enabled { get => enabled_; set { enabled_ = value; OnEnabledChanged(); } }
		internal virtual void OnEnabledChanged() { }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, live, started;

		internal override void OnEnabledChanged() => Engine.Sync(this);

		public static void print(object message) => Debug.Log(message);

		/// <summary>
		/// Starts without checking whether the object is active. Unity logs an error and does not
		/// start a coroutine on an inactive object.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Time.time + time));
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform parent_;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parent_;
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				parent_?.children.Remove(this);
				parent_ = value;
				value?.children.Add(this);
				position = p; rotation = r;
				Engine.Refresh(gameObject);
			}
		}

		public Transform root => parent_ == null ? this : parent_.root;
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		// Local scale is not applied to children.
		public Vector3 position
		{
			get => parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition;
			set => localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position);
		}

		public Quaternion rotation
		{
			get => parent_ == null ? localRotation.Valid : parent_.rotation * localRotation;
			set => localRotation = parent_ == null ? value.Valid : Quaternion.Inverse(parent_.rotation) * value;
		}

		/// <summary>
		/// eulerAngles and forward are read-only here, while Unity also lets them be set.
		/// </summary>
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void Translate(Vector3 translation) => Translate(translation, Space.Self);
		public void Translate(Vector3 translation, Space relativeTo) =>
			position += relativeTo == Space.World ? translation : rotation * translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);

		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			rotation = relativeTo == Space.World ? q * rotation : rotation * q;
		}
		public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);

		public void LookAt(Transform target)
		{
			if (target) rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
		}

		public void DetachChildren()
		{
			foreach (Transform child in children.ToList()) child.parent = null;
		}
	}
}
