// Stand-in for UnityEngine's physics (Rigidbody, Collider, WheelCollider, Physics queries, collision messages,
// joints, ConstantForce, NavMeshAgent): no collision solver. A Rigidbody moves its transform each fixed step from
// its velocity, the forces added to it (its wheels' among them) and gravity; colliders are boxes (the object's
// position and scale) that rays are cast against; contacts are not computed, the host delivers them
// (Host.CollisionEnter, Host.TriggerEnter...).
using System;

namespace UnityEngine {

	public enum ForceMode {
		Force = 0,
		Impulse = 1,
		Acceleration = 5
	}

	[Flags]
	public enum RigidbodyConstraints {
		None = 0,
		FreezePositionX = 2,
		FreezePositionZ = 8
	}

	public class Rigidbody : Component {
		// Unity's default cap on the angular speed (rad/s).
		const float MaxAngularVelocity = 7f;

		float m_mass = 1f;
		// Accumulated until the next step: per-second changes of velocity (Force, Acceleration) and immediate
		// ones (Impulse), for the linear and the angular motion.
		Vector3 m_accel;
		Vector3 m_deltaV;
		Vector3 m_angAccel;
		Vector3 m_deltaW;

		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass;

		public float mass {
			get { return m_mass; }
			set { m_mass = Math.Max(value, 1E-07f); }
		}

		public void AddForce(Vector3 force) {
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode) {
			Accumulate(ref m_accel, ref m_deltaV, force, mode);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode) {
			AddForce(transform.TransformDirection(force), mode);
		}

		public void AddTorque(Vector3 torque) {
			AddTorque(torque, ForceMode.Force);
		}

		// The inertia is taken as the mass, the same on every axis.
		public void AddTorque(Vector3 torque, ForceMode mode) {
			Accumulate(ref m_angAccel, ref m_deltaW, torque, mode);
		}

		public void AddRelativeTorque(Vector3 torque) {
			AddRelativeTorque(torque, ForceMode.Force);
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode) {
			AddTorque(transform.TransformDirection(torque), mode);
		}

		// A force off the centre of mass also turns the body.
		public void AddForceAtPosition(Vector3 force, Vector3 position) {
			AddForce(force, ForceMode.Force);
			Vector3 center = transform.position + transform.rotation * centerOfMass;
			AddTorque(Vector3.Cross(position - center, force), ForceMode.Force);
		}

		void Accumulate(ref Vector3 perSecond, ref Vector3 atOnce, Vector3 v, ForceMode mode) {
			switch (mode) {
			case ForceMode.Force:
				perSecond = perSecond + v / m_mass;
				break;
			case ForceMode.Acceleration:
				perSecond = perSecond + v;
				break;
			default:
				atOnce = atOnce + v / m_mass;
				break;
			}
		}

		/// One fixed step (called by the frame loop for rigidbodies on active objects).
		internal void Step(float dt) {
			if (!isKinematic && dt > 0f) {
				foreach (WheelCollider wheel in GetComponentsInChildren(typeof(WheelCollider))) {
					if (wheel.enabled && wheel.attachedRigidbody == this) {
						wheel.Step(this, dt);
					}
				}
				ConstantForce cf = GetComponent<ConstantForce>();
				if (cf != null && cf.enabled) {
					m_accel = m_accel + cf.force / m_mass;
				}
				Vector3 v = velocity + m_accel * dt + m_deltaV;
				if (useGravity) {
					v = v + Physics.gravity * dt;
				}
				v = v * Mathf.Clamp01(1f - drag * dt);
				if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) {
					v.x = 0f;
				}
				if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) {
					v.z = 0f;
				}
				velocity = v;
				transform.position = transform.position + v * dt;

				Vector3 w = angularVelocity + m_angAccel * dt + m_deltaW;
				w = w * Mathf.Clamp01(1f - angularDrag * dt);
				if (w.magnitude > MaxAngularVelocity) {
					w = w.normalized * MaxAngularVelocity;
				}
				if (freezeRotation) {
					w = Vector3.zero;
				}
				angularVelocity = w;
				float speed = w.magnitude;
				if (speed > 0f) {
					transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, w / speed) * transform.rotation;
				}
			}
			m_accel = Vector3.zero;
			m_deltaV = Vector3.zero;
			m_angAccel = Vector3.zero;
			m_deltaW = Vector3.zero;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		/// A unit box scaled by the object: its position plus or minus half its scale.
		public Bounds bounds {
			get { return Bounds.OfScale(transform); }
		}

		/// The Rigidbody on this object or on the nearest parent that has one.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) {
						return rb;
					}
				}
				return null;
			}
		}
	}

	/// A wheel of the engine's default size (radius 0.5, mass 20) on its object's forward. Each fixed step of its
	/// rigidbody, a grounded wheel pushes the body by its motor torque and holds it back by its brake torque,
	/// and turns at the body's speed; a wheel in the air spins by its torques alone. isGrounded is set by the host.
	public sealed class WheelCollider : Collider {
		const float Radius = 0.5f;
		const float Inertia = 0.5f * 20f * Radius * Radius;
		const float RadPerSecToRpm = 60f / (2f * Mathf.PI);

		public float motorTorque;
		public float brakeTorque;
		public float rpm { get; private set; }
		public bool isGrounded;

		internal void Step(Rigidbody body, float dt) {
			Vector3 forward = transform.forward;
			if (isGrounded) {
				float speed = Vector3.Dot(body.velocity, forward);
				// The brake stops the wheel at most, it does not turn it back.
				float brake = Math.Min(brakeTorque / Radius, Math.Abs(speed) * body.mass / dt);
				body.AddForce(forward * (motorTorque / Radius - Math.Sign(speed) * brake));
				rpm = speed / Radius * RadPerSecToRpm;
			} else {
				float spin = rpm / RadPerSecToRpm + motorTorque / Inertia * dt;
				float stop = brakeTorque / Inertia * dt;
				rpm = (Math.Abs(spin) <= stop ? 0f : spin - Math.Sign(spin) * stop) * RadPerSecToRpm;
			}
		}
	}

	public struct ContactPoint {
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision {
		public GameObject gameObject { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
	}

	public struct RaycastHit {
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }

		public Rigidbody rigidbody {
			get { return collider != null ? collider.attachedRigidbody : null; }
		}

		/// The transform of the collider's rigidbody where it has one, else the collider's own.
		public Transform transform {
			get {
				if (collider == null) {
					return null;
				}
				Rigidbody rb = collider.attachedRigidbody;
				return rb != null ? rb.transform : collider.transform;
			}
		}
	}

	public class Physics {
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// Does nothing: contacts are delivered by the host, which pairs the layers it means.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) {
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			return Cast(origin, direction, 0f, distance, layerMask, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) {
			Vector3 d = end - start;
			return Cast(start, d, 0f, d.magnitude, layerMask, out RaycastHit _);
		}

		/// A ray against the boxes grown by the radius.
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			return Cast(origin, direction, radius, distance, layerMask, out hitInfo);
		}

		// Nearest hit along the ray among enabled colliders of active objects whose layer is in the mask.
		// A box the ray starts inside is not hit (as in the engine).
		static bool Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float length = direction.magnitude;
			if (length < 1E-12f) {
				return false;
			}
			Vector3 dir = direction / length;
			bool found = false;
			float best = maxDistance;
			foreach (GameObject go in GameObject.All) {
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) {
					continue;
				}
				foreach (Component c in go.GetComponents(typeof(Collider))) {
					Collider col = (Collider)c;
					if (!col.enabled) {
						continue;
					}
					Bounds b = col.bounds;
					if (radius > 0f) {
						b.extents = b.extents + new Vector3(radius, radius, radius);
					}
					if (b.Contains(origin) || !b.IntersectRay(origin, dir, out float dist) || dist > best) {
						continue;
					}
					found = true;
					best = dist;
					Vector3 point = origin + dir * dist;
					hitInfo = new RaycastHit {
						point = point - FaceNormal(b, point) * radius,
						normal = FaceNormal(b, point),
						distance = dist,
						collider = col
					};
				}
			}
			return found;
		}

		// The normal of the face of the box nearest to a point on its surface.
		static Vector3 FaceNormal(Bounds b, Vector3 p) {
			Vector3 lo = b.min;
			Vector3 hi = b.max;
			float[] gaps = { Math.Abs(p.x - lo.x), Math.Abs(p.x - hi.x), Math.Abs(p.y - lo.y), Math.Abs(p.y - hi.y), Math.Abs(p.z - lo.z), Math.Abs(p.z - hi.z) };
			Vector3[] normals = { new Vector3(-1f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(0f, -1f, 0f), new Vector3(0f, 1f, 0f), new Vector3(0f, 0f, -1f), new Vector3(0f, 0f, 1f) };
			int best = 0;
			for (int i = 1; i < gaps.Length; i++) {
				if (gaps[i] < gaps[best]) {
					best = i;
				}
			}
			return normals[best];
		}

		internal static void ResetAll() {
			gravity = new Vector3(0f, -9.81f, 0f);
		}
	}

	public class Joint : Component {
		public Rigidbody connectedBody;
	}

	public sealed class FixedJoint : Joint {
	}

	/// Its force is added each fixed step to the Rigidbody of its object.
	public class ConstantForce : Behaviour {
		public Vector3 force;
	}

	public sealed class NavMeshAgent : Behaviour {
		public Vector3 destination;
	}

	/// Host side: contacts are not computed, the host or a test delivers them.
	public static partial class Host {
		/// Sends OnCollisionEnter(Collision) to target's scripts, as if `other` had hit it; returns the Collision sent,
		/// null when none is.
		public static Collision CollisionEnter(GameObject target, GameObject other, Vector3 normal, Vector3 relativeVelocity = default(Vector3)) {
			return SendCollision("OnCollisionEnter", target, other, normal, relativeVelocity);
		}

		public static Collision CollisionStay(GameObject target, GameObject other, Vector3 normal, Vector3 relativeVelocity = default(Vector3)) {
			return SendCollision("OnCollisionStay", target, other, normal, relativeVelocity);
		}

		public static Collision CollisionExit(GameObject target, GameObject other, Vector3 normal, Vector3 relativeVelocity = default(Vector3)) {
			return SendCollision("OnCollisionExit", target, other, normal, relativeVelocity);
		}

		/// Sends OnTriggerEnter(Collider) to target's scripts.
		public static void TriggerEnter(GameObject target, Collider other) {
			SendTrigger("OnTriggerEnter", target, other);
		}

		public static void TriggerStay(GameObject target, Collider other) {
			SendTrigger("OnTriggerStay", target, other);
		}

		public static void TriggerExit(GameObject target, Collider other) {
			SendTrigger("OnTriggerExit", target, other);
		}

		// No contact reaches or comes from an object that is not active in its hierarchy.
		static bool BothActive(GameObject target, GameObject other) {
			return target.activeInHierarchy && other.activeInHierarchy;
		}

		static void SendTrigger(string message, GameObject target, Collider other) {
			if (BothActive(target, other.gameObject)) {
				target.SendMessageInternal(message, other);
			}
		}

		// The Collision: the object of other's rigidbody where it has one, one contact on other's box
		// (the point of it nearest to the target).
		static Collision SendCollision(string message, GameObject target, GameObject other, Vector3 normal, Vector3 relativeVelocity) {
			if (!BothActive(target, other)) {
				return null;
			}
			Collider col = other.GetComponent<Collider>();
			Rigidbody rb = col != null ? col.attachedRigidbody : other.GetComponent<Rigidbody>();
			GameObject hit = rb != null ? rb.gameObject : other;
			Vector3 point = other.transform.position;
			if (col != null) {
				Bounds b = col.bounds;
				Vector3 p = target.transform.position;
				Vector3 lo = b.min;
				Vector3 hi = b.max;
				point = new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
			}
			Collision collision = new Collision {
				gameObject = hit,
				rigidbody = rb,
				collider = col,
				transform = hit.transform,
				contacts = new[] { new ContactPoint { point = point, normal = normal } },
				relativeVelocity = relativeVelocity
			};
			target.SendMessageInternal(message, collision);
			return collision;
		}

		/// Puts physics and media globals back as at start (gravity, AudioListener.pause,
		/// AndroidJavaObject.Calls and Answers, Graphics.Blits).
		internal static void ResetPhysicsAndMedia() {
			Physics.ResetAll();
			AudioListener.pause = false;
			AndroidJavaObject.Calls.Clear();
			AndroidJavaObject.Answers.Clear();
			Graphics.Blits = 0;
		}
	}
}
