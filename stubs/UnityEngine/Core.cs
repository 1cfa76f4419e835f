// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform):
// a registry of live objects, components made with their own constructors, messages found by name, and
// Transform hierarchies with real math. Written from the scripts' calls; no drawing, no editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		static int nextId = 1;
		readonly int instanceId = nextId++;
		string objectName = "";
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool IsAlive {
			get { return !destroyed; }
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || !a.IsAlive;
			bool bNull = ReferenceEquals(b, null) || !b.IsAlive;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && o.IsAlive;
		}

		public override bool Equals(object other) {
			return other is Object o ? this == o : (other == null && !IsAlive);
		}

		public override int GetHashCode() {
			return instanceId;
		}

		public override string ToString() {
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t) {
			if (obj) {
				Engine.ScheduleDestroy(obj, Time.time + t);
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) {
				go.transform.root.gameObject.keepOnLoad = true;
			}
		}

		public static Object Instantiate(Object original) {
			return Engine.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone(original, position, rotation);
		}
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool keepOnLoad;
		bool active = true;
		Transform ownTransform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, false) {
		}

		internal GameObject(string name, bool asset) {
			this.name = name;
			isAsset = asset;
			ownTransform = new Transform();
			ownTransform.Attach(this);
			components.Add(ownTransform);
			if (!asset) {
				scene.Add(this);
			}
		}

		internal static IEnumerable<GameObject> All {
			get { return scene.Where(g => !g.destroyed).ToList(); }
		}

		public Transform transform {
			get { return ownTransform; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get {
				if (!active || destroyed) {
					return false;
				}
				Transform p = ownTransform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (active == value) {
				return;
			}
			List<Behaviour> before = value ? null : HierarchyBehaviours().Where(b => b.IsActiveAndEnabled).ToList();
			active = value;
			if (value) {
				Engine.Activate(this);
			} else {
				foreach (Behaviour b in before) {
					Engine.Send(b, "OnDisable");
				}
			}
		}

		internal IEnumerable<Behaviour> HierarchyBehaviours() {
			foreach (Component c in components.ToList()) {
				if (c is Behaviour b) {
					yield return b;
				}
			}
			foreach (Transform child in ownTransform.children.ToList()) {
				foreach (Behaviour b in child.gameObject.HierarchyBehaviours()) {
					yield return b;
				}
			}
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type) {
			return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		internal IEnumerable<Component> ComponentsInChildren(Type type) {
			foreach (Component c in GetComponents(type)) {
				yield return c;
			}
			foreach (Transform child in ownTransform.children.ToList()) {
				if (child.gameObject.activeSelf) {
					foreach (Component c in child.gameObject.ComponentsInChildren(type)) {
						yield return c;
					}
				}
			}
		}

		public Component GetComponentInChildren(Type type) {
			return ComponentsInChildren(type).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return ComponentsInChildren(typeof(T)).Cast<T>().ToArray();
		}

		public Component[] GetComponentsInChildren(Type type) {
			return ComponentsInChildren(type).ToArray();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }

		/// Calls the named message on every script of this object, with the argument where the method takes one.
		internal void SendMessageInternal(string method, object arg) {
			foreach (Component c in components.ToList()) {
				if (c is MonoBehaviour m && !m.destroyed) {
					Engine.Send(m, method, arg);
				}
			}
		}

		public static GameObject Find(string name) {
			return scene.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// A tag that no object carries gives null in this stub, whether the tag is defined or not,
		/// unlike Unity, which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			return scene.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
		}

	}

	public class Component : Object {
		GameObject owner;

		internal void Attach(GameObject go) {
			owner = go;
		}

		internal override bool IsAlive {
			get { return !destroyed && owner != null && !owner.destroyed; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public bool CompareTag(string tag) {
			return owner.CompareTag(tag);
		}

		public Component GetComponent(Type type) {
			return owner.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component {
			return owner.GetComponent<T>();
		}

		public Component GetComponentInChildren(Type type) {
			return owner.GetComponentInChildren(type);
		}

		public Component[] GetComponentsInChildren(Type type) {
			return owner.GetComponentsInChildren(type);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool awoken;
		internal bool started;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				if (!awoken || !gameObject.activeInHierarchy) {
					return;
				}
				Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}

		internal bool IsActiveAndEnabled {
			get { return isEnabled && IsAlive && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal readonly List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public MonoBehaviour() {
		}

		public void Invoke(string methodName, float time) {
			invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
		}

		/// <summary>
		/// The first step runs even when the object is inactive, unlike Unity, which logs an error
		/// and does not start a coroutine on an inactive GameObject.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine co = new Coroutine(routine);
			if (co.Step()) {
				coroutines.Add(co);
			}
			return co;
		}
	}

	public sealed class Coroutine : YieldInstruction {
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingOn;
		float waitUntil;

		internal Coroutine(IEnumerator routine) {
			stack.Push(routine);
		}

		internal bool Done {
			get { return stack.Count == 0; }
		}

		/// Runs the routine up to its next yield once what it waits for is there; false once it has ended.
		internal bool Step() {
			if (waitingOn is WaitForSeconds && Time.time < waitUntil) {
				return true;
			}
			if (waitingOn is WWW www && !www.isDone) {
				return true;
			}
			if (waitingOn is AsyncOperation op && !op.isDone) {
				return true;
			}
			if (waitingOn is Coroutine inner && !inner.Done) {
				return true;
			}
			waitingOn = null;
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) {
					stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) {
					stack.Push(nested);
					continue;
				}
				waitingOn = y;
				if (y is WaitForSeconds wait) {
					waitUntil = Time.time + wait.seconds;
				}
				return true;
			}
			return false;
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			}
			// Only position and rotation are restored. localScale stays as it was, so the world
			// scale can change under a scaled parent, unlike Unity, which also adjusts localScale
			// to keep the world scale.
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}

		public Transform root {
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) {
					return null;
				}
			}
			return t;
		}

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale {
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 lossyScale {
			get {
				Vector3 s = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(s.x * localScl.x, s.y * localScl.y, s.z * localScl.z);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 s = lossyScale;
			return position + rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 d) {
			return rotation * d;
		}

		public Vector3 InverseTransformDirection(Vector3 d) {
			return Quaternion.Inverse(rotation) * d;
		}

		public void Rotate(Vector3 eulerAngles) {
			localRot = localRot * Quaternion.Euler(eulerAngles);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		public void LookAt(Vector3 worldPosition) {
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f) {
				rotation = Quaternion.LookRotation(dir);
			}
		}
	}

	/// The engine's own loop and bookkeeping: lifecycle, messages, clones, destruction.
	internal static class Engine {
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static bool deferAwake;
		static readonly List<Behaviour> deferred = new List<Behaviour>();

		static MethodInfo Find(Type type, string name) {
			string key = type.FullName + "::" + name;
			if (methods.TryGetValue(key, out MethodInfo found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1)
					.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
				if (found != null) {
					break;
				}
			}
			methods[key] = found;
			return found;
		}

		internal static bool Has(Behaviour b, string name) {
			return b is MonoBehaviour && Find(b.GetType(), name) != null;
		}

		/// Calls a message by name, whatever its access; a method that takes one argument gets arg.
		internal static void Send(Behaviour b, string name, object arg = null) {
			if (!(b is MonoBehaviour)) {
				return;
			}
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) {
				return;
			}
			try {
				m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			} catch (TargetInvocationException e) {
				Fail(e.InnerException);
			}
		}

		/// A script's error: logged, and thrown on where Host.ThrowErrors asks it (tests).
		static void Fail(Exception e) {
			Debug.LogException(e);
			if (Host.ThrowErrors) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
			}
		}

		static void Awake(Behaviour b) {
			if (b.awoken) {
				return;
			}
			b.awoken = true;
			Send(b, "Awake");
			if (b.IsActiveAndEnabled) {
				Send(b, "OnEnable");
			}
		}

		internal static void Added(Component c) {
			if (c is Behaviour b && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) {
				if (deferAwake) {
					deferred.Add(b);
				} else {
					Awake(b);
				}
			}
		}

		internal static void Activate(GameObject go) {
			if (go.isAsset || !go.activeInHierarchy) {
				return;
			}
			foreach (Behaviour b in go.HierarchyBehaviours().Where(x => x.gameObject.activeInHierarchy).ToList()) {
				if (deferAwake) {
					deferred.Add(b);
				} else if (!b.awoken) {
					Awake(b);
				} else if (b.enabled) {
					Send(b, "OnEnable");
				}
			}
		}

		/// Runs a scene's builder with Awake held back until every object of it exists, as a scene loads.
		internal static void Build(Action builder) {
			bool outer = deferAwake;
			deferAwake = true;
			try {
				builder();
			} finally {
				deferAwake = outer;
			}
			if (outer) {
				return;
			}
			List<Behaviour> list = deferred.Distinct().ToList();
			deferred.Clear();
			foreach (Behaviour b in list) {
				if (b.IsAlive && b.gameObject.activeInHierarchy) {
					Awake(b);
				}
			}
		}

		static List<Behaviour> Live() {
			return GameObject.scene.Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.IsActiveAndEnabled).ToList();
		}

		static void Each(string message) {
			foreach (Behaviour b in Live()) {
				if (b.started && b.IsActiveAndEnabled) {
					Send(b, message);
				}
			}
		}

		internal static void Frame() {
			Time.Advance();
			foreach (Behaviour b in Live()) {
				if (!b.started && b.awoken && b.IsActiveAndEnabled) {
					b.started = true;
					Send(b, "Start");
				}
			}
			// FixedUpdate and the rigidbody step run exactly once per frame while timeScale is
			// above zero. Unity instead runs as many fixed steps as the elapsed time needs, which
			// can be zero or several in one frame.
			if (Time.timeScale > 0f) {
				Each("FixedUpdate");
				foreach (Rigidbody rb in GameObject.scene.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) {
					rb.Step(Time.fixedDeltaTime);
				}
			}
			Each("Update");
			foreach (GameObject go in GameObject.scene.Where(g => !g.destroyed).ToList()) {
				foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList()) {
					RunTimers(m);
				}
			}
			Each("LateUpdate");
			Render();
			List<MonoBehaviour> gui = Live().OfType<MonoBehaviour>().Where(b => b.started && Has(b, "OnGUI")).ToList();
			GUI.RunFrame(gui, b => {
				if (b.IsActiveAndEnabled) {
					Send(b, "OnGUI");
				}
			});
			Input.EndFrame();
			RunDestroys();
			Application.EndFrame();
		}

		// Each enabled camera renders the frame: the scripts on its object get OnRenderImage(source, destination).
		static void Render() {
			foreach (Camera cam in Live().OfType<Camera>()) {
				foreach (MonoBehaviour m in cam.gameObject.components.OfType<MonoBehaviour>().Where(b => b.started && b.IsActiveAndEnabled).ToList()) {
					MethodInfo render = m.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(RenderTexture), typeof(RenderTexture) }, null);
					try {
						render?.Invoke(m, new object[] { new RenderTexture(), new RenderTexture() });
					} catch (TargetInvocationException e) {
						Fail(e.InnerException);
					}
				}
			}
		}

		static void RunTimers(MonoBehaviour m) {
			if (!m.IsAlive) {
				return;
			}
			foreach (KeyValuePair<float, string> inv in m.invokes.Where(i => i.Key <= Time.time).ToList()) {
				m.invokes.Remove(inv);
				if (m.IsAlive) {
					Send(m, inv.Value);
				}
			}
			// An inactive object's coroutines are only skipped, and they resume where they stopped
			// once it is active again. Unity stops every coroutine of a GameObject when it is
			// deactivated.
			if (!m.gameObject.activeInHierarchy) {
				return;
			}
			// A coroutine that throws ends there, as in the engine.
			foreach (Coroutine co in m.coroutines.ToList()) {
				try {
					if (!co.Step()) {
						m.coroutines.Remove(co);
					}
				} catch (Exception e) {
					m.coroutines.Remove(co);
					Fail(e);
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float at) {
			destroys.Add(new KeyValuePair<Object, float>(obj, at));
		}

		static void RunDestroys() {
			foreach (KeyValuePair<Object, float> d in destroys.Where(x => x.Value <= Time.time).ToList()) {
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		/// <summary>
		/// Only OnDisable is sent. OnDestroy is never called in this stub, unlike Unity, which
		/// calls it on the destroyed scripts.
		/// </summary>
		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) {
				return;
			}
			if (obj is GameObject go) {
				foreach (Behaviour b in go.HierarchyBehaviours().Where(b => b.IsActiveAndEnabled && b.awoken).ToList()) {
					Send(b, "OnDisable");
				}
				foreach (Transform child in go.transform.children.ToList()) {
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
				go.destroyed = true;
				if (go.transform.parent != null) {
					go.transform.parent.children.Remove(go.transform);
				}
				GameObject.scene.Remove(go);
			} else if (obj is Component c && !(obj is Transform)) {
				if (c is Behaviour b && b.IsActiveAndEnabled && b.awoken) {
					Send(b, "OnDisable");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else {
				obj.destroyed = true;
			}
		}

		/// Destroys every object that is not kept across scene loads.
		internal static void ClearScene(bool all) {
			foreach (GameObject go in GameObject.scene.Where(g => g.transform.parent == null && (all || !g.keepOnLoad)).ToList()) {
				DestroyNow(go);
			}
			destroys.RemoveAll(d => !d.Key);
			if (all) {
				destroys.Clear();
				deferred.Clear();
			}
		}

		/// Clones a GameObject's hierarchy (or the hierarchy of a component's object); references inside the
		/// cloned hierarchy point at the clones. Returns what matches the original.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = null;
			Build(() => {
				copy = CloneTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList()) {
					if (pair.Key is Component c && !(c is Transform)) {
						CopyFields(c, (Component)pair.Value, map);
					}
				}
				copy.name = source.name + "(Clone)";
				if (position.HasValue) {
					copy.transform.position = position.Value;
					copy.transform.rotation = rotation.Value;
				}
			});
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name, false);
			copy.SetActive(source.activeSelf);
			copy.layer = source.layer;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) {
				copy.transform.SetParent(parent, false);
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed)) {
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.Attach(copy);
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) {
				CloneTree(child.gameObject, copy.transform, map);
			}
			foreach (Component made in copy.components.Where(c => !(c is Transform))) {
				Added(made);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			if (from is Behaviour fb) {
				((Behaviour)to).enabled = fb.enabled;
			}
			// Every non-readonly instance field is copied, private ones included, and only Object
			// references and Object[] arrays are remapped to the clones. A List or any other
			// reference is shared with the original. Unity copies only serialized fields, making
			// new serialized lists, and leaves the rest as the constructor set them. Because Clone
			// runs inside Build, the clones' Awake still sees the copied values, as in Unity.
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly) {
						continue;
					}
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) {
						v = mapped;
					} else if (v is Object[] arr) {
						Object[] copyArr = (Object[])arr.Clone();
						for (int i = 0; i < copyArr.Length; i++) {
							if (copyArr[i] != null && map.TryGetValue(copyArr[i], out Object m)) {
								copyArr[i] = m;
							}
						}
						v = copyArr;
					}
					f.SetValue(to, v);
				}
			}
		}
	}
}
