// Stand-in for UnityEngine's math value types: Vector2, Vector3, Vector4, Quaternion, Mathf, Color, Rect,
// Bounds and Random. Real math in Unity's left-handed convention (x right, y up, z forward; angles in degrees;
// Euler rotations applied Z, then X, then Y). Only the members the scripts use, plus what the engine side
// (Transform, physics, GUI) needs.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static float Distance(Vector2 a, Vector2 b) {
			float dx = a.x - b.x;
			float dy = a.y - b.y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0f);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3
	{
		// Squared distance under which two vectors compare equal (Unity: 1e-5 squared).
		const float EqualityEpsilonSqr = 9.99999944E-11f;

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized { get { return Normalize(this); } }

		public void Normalize() {
			this = Normalize(this);
		}

		public static Vector3 Normalize(Vector3 value) {
			float mag = value.magnitude;
			if (mag > 1E-05f) {
				return value / mag;
			}
			return zero;
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		// Unsigned angle in degrees between two directions.
		public static float Angle(Vector3 from, Vector3 to) {
			// A vector shorter than 1E-05 normalizes to zero here, so the dot is 0 and the angle
			// comes out as 90 degrees, while Unity's Angle returns 0 when either vector is about
			// zero length.
			float d = Dot(from.normalized, to.normalized);
			return (float)Math.Acos(Mathf.Clamp(d, -1f, 1f)) * Mathf.Rad2Deg;
		}

		/// <summary>
		/// Private in this stub, so scripts cannot call it, while Unity's Vector3.ClampMagnitude is
		/// public. Its result is the same: a vector longer than maxLength is scaled down to exactly
		/// that length.
		/// </summary>
		static Vector3 ClampMagnitude(Vector3 v, float maxLength) {
			if (v.sqrMagnitude > maxLength * maxLength) {
				return v.normalized * maxLength;
			}
			return v;
		}

		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Mathf.Infinity, Time.deltaTime);
		}

		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed) {
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}

		// Critically damped spring towards target (same model as Mathf.SmoothDamp, on the whole vector).
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime) {
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float k = omega * deltaTime;
			float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
			Vector3 change = current - target;
			Vector3 goal = target;
			change = ClampMagnitude(change, maxSpeed * smoothTime);
			target = current - change;
			Vector3 temp = (currentVelocity + change * omega) * deltaTime;
			currentVelocity = (currentVelocity - temp * omega) * decay;
			Vector3 output = target + (change + temp) * decay;
			// Do not overshoot the goal.
			if (Dot(goal - current, output - goal) > 0f) {
				output = goal;
				currentVelocity = deltaTime > 0f ? (output - goal) / deltaTime : zero;
			}
			return output;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a) {
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		// Approximate equality, as in the engine.
		public static bool operator ==(Vector3 a, Vector3 b) {
			return (a - b).sqrMagnitude < EqualityEpsilonSqr;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			if (!(other is Vector3)) {
				return false;
			}
			Vector3 v = (Vector3)other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		public override int GetHashCode() {
			return HashCode.Combine(x, y, z);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f) {
				return identity;
			}
			double half = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		// Rotation by z degrees about Z, then x about X, then y about Y.
		public static Quaternion Euler(float x, float y, float z) {
			Quaternion qx = AngleAxis(x, Vector3.right);
			Quaternion qy = AngleAxis(y, Vector3.up);
			Quaternion qz = AngleAxis(z, Vector3.forward);
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 euler) {
			return Euler(euler.x, euler.y, euler.z);
		}

		// Euler angles (degrees, each in [0, 360)) in the convention of Euler().
		public Vector3 eulerAngles {
			get {
				double qx = x, qy = y, qz = z, qw = w;
				double r02 = 2.0 * (qx * qz + qw * qy);
				double r12 = 2.0 * (qy * qz - qw * qx);
				double r22 = 1.0 - 2.0 * (qx * qx + qy * qy);
				double r10 = 2.0 * (qx * qy + qw * qz);
				double r11 = 1.0 - 2.0 * (qx * qx + qz * qz);
				double r00 = 1.0 - 2.0 * (qy * qy + qz * qz);
				double r20 = 2.0 * (qx * qz - qw * qy);
				double cx = Math.Sqrt(r10 * r10 + r11 * r11);
				double ax = Math.Atan2(-r12, cx);
				double ay;
				double az;
				if (cx > 1E-6) {
					ay = Math.Atan2(r02, r22);
					az = Math.Atan2(r10, r11);
				} else {
					// Gimbal lock (x = +-90): put the whole yaw/roll into y.
					ay = Math.Atan2(-r20, r00);
					az = 0.0;
				}
				return new Vector3(Wrap360((float)(ax * Mathf.Rad2Deg)), Wrap360((float)(ay * Mathf.Rad2Deg)), Wrap360((float)(az * Mathf.Rad2Deg)));
			}
			set {
				this = Euler(value);
			}
		}

		static float Wrap360(float a) {
			a %= 360f;
			if (a < 0f) {
				a += 360f;
			}
			if (a >= 360f) {
				a = 0f;
			}
			return a;
		}

		public static Quaternion LookRotation(Vector3 forward) {
			return LookRotation(forward, Vector3.up);
		}

		// Rotation whose forward (Z) axis is `forward` and whose up (Y) axis is as close to `upwards` as possible.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			// A zero forward gives identity here with no message; Unity also returns identity but
			// logs a warning that the look rotation viewing vector is zero.
			if (f.sqrMagnitude == 0f) {
				return identity;
			}
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1E-10f) {
				// forward parallel to up: pick any perpendicular right axis.
				r = Vector3.Cross(Math.Abs(f.y) < 0.9f ? Vector3.up : Vector3.forward, f);
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		// Quaternion of the rotation matrix whose columns are the given orthonormal axes.
		static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f) {
			float m00 = r.x, m01 = u.x, m02 = f.x;
			float m10 = r.y, m11 = u.y, m12 = f.y;
			float m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f) {
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalized(q);
		}

		static Quaternion Normalized(Quaternion q) {
			float n = (float)Math.Sqrt(Dot(q, q));
			if (n < 1E-12f) {
				return identity;
			}
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		static float Dot(Quaternion a, Quaternion b) {
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		public static Quaternion Inverse(Quaternion q) {
			float n = Dot(q, q);
			if (n < 1E-12f) {
				return identity;
			}
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		// Spherical interpolation, t clamped to [0, 1], along the shortest arc.
		public static Quaternion Slerp(Quaternion from, Quaternion to, float t) {
			t = Mathf.Clamp01(t);
			Quaternion a = Normalized(from);
			Quaternion b = Normalized(to);
			float cos = Dot(a, b);
			if (cos < 0f) {
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				cos = -cos;
			}
			double wa;
			double wb;
			if (cos > 0.9995f) {
				wa = 1.0 - t;
				wb = t;
			} else {
				double theta = Math.Acos(cos);
				double sin = Math.Sin(theta);
				wa = Math.Sin((1.0 - t) * theta) / sin;
				wb = Math.Sin(t * theta) / sin;
			}
			return Normalized(new Quaternion((float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb), (float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb)));
		}

		// Composition: rotating by (a * b) rotates by b first, then by a.
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			// v + 2w(q x v) + 2 q x (q x v)
			float tx = 2f * (q.y * v.z - q.z * v.y);
			float ty = 2f * (q.z * v.x - q.x * v.z);
			float tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(
				v.x + q.w * tx + (q.y * tz - q.z * ty),
				v.y + q.w * ty + (q.z * tx - q.x * tz),
				v.z + q.w * tz + (q.x * ty - q.y * tx));
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}

	public static class Mathf
	{
		public const float PI = 3.14159274f;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI * 2f / 360f;
		public const float Rad2Deg = 1f / Deg2Rad;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Log(float f) { return (float)Math.Log(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		// Engine side (the host's frame loop).
		internal static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		// Halves round to even, as the engine does.
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		// 1 for zero and positive values, -1 for negative ones.
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		public static float Clamp(float value, float min, float max) {
			if (value < min) {
				return min;
			}
			if (value > max) {
				return max;
			}
			return value;
		}

		/// <summary>
		/// Internal in this stub, so scripts cannot call Mathf.Clamp01, which Unity makes public.
		/// </summary>
		internal static float Clamp01(float value) {
			return Clamp(value, 0f, 1f);
		}

		// Critically damped spring towards target; deltaTime is the frame's Time.deltaTime.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) {
			float deltaTime = Time.deltaTime;
			smoothTime = Math.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float k = omega * deltaTime;
			float decay = 1f / (1f + k + 0.48f * k * k + 0.235f * k * k * k);
			float change = current - target;
			float goal = target;
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			float output = target + (change + temp) * decay;
			// Do not overshoot the goal.
			if ((goal - current > 0f) == (output > goal)) {
				output = goal;
				currentVelocity = deltaTime > 0f ? (output - goal) / deltaTime : 0f;
			}
			return output;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f) {
		}

		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }

		public static implicit operator Color(Vector4 v) {
			return new Color(v.x, v.y, v.z, v.w);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Rect
	{
		float m_x;
		float m_y;
		float m_width;
		float m_height;

		public Rect(float left, float top, float width, float height) {
			m_x = left;
			m_y = top;
			m_width = width;
			m_height = height;
		}

		public float x { get { return m_x; } set { m_x = value; } }
		public float y { get { return m_y; } set { m_y = value; } }
		public float width { get { return m_width; } set { m_width = value; } }
		public float height { get { return m_height; } set { m_height = value; } }

		/// <summary>
		/// Read-only in this stub; in Unity xMin, yMin, xMax and yMax can also be set, which moves
		/// that one edge and keeps the opposite edge in place.
		/// </summary>
		public float xMin { get { return m_x; } }
		public float yMin { get { return m_y; } }
		public float xMax { get { return m_x + m_width; } }
		public float yMax { get { return m_y + m_height; } }

		// Min edges inclusive, max edges exclusive.
		public bool Contains(Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_x, m_y, m_width, m_height);
		}
	}

	public struct Bounds
	{
		Vector3 m_center;
		Vector3 m_extents;

		public Bounds(Vector3 center, Vector3 size) {
			m_center = center;
			m_extents = size * 0.5f;
		}

		/// <summary>
		/// Unity's Bounds also has public center and size properties, which this stub lacks, so
		/// scripts can reach the center only as the midpoint of min and max.
		/// </summary>
		public Vector3 extents { get { return m_extents; } set { m_extents = value; } }
		public Vector3 min { get { return m_center - m_extents; } }
		public Vector3 max { get { return m_center + m_extents; } }

		/// A unit box scaled by a transform: its position plus or minus half its scale.
		internal static Bounds OfScale(Transform t) {
			Vector3 s = t.lossyScale;
			return new Bounds(t.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
		}

		public bool Contains(Vector3 point) {
			Vector3 lo = min;
			Vector3 hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}

		// Ray against the box (slab method). Distance is along the normalized direction; 0 when origin is inside.
		internal bool IntersectRay(Vector3 origin, Vector3 direction, out float distance) {
			distance = 0f;
			Vector3 d = direction.normalized;
			Vector3 lo = min;
			Vector3 hi = max;
			float tNear = float.NegativeInfinity;
			float tFar = float.PositiveInfinity;
			if (!Slab(origin.x, d.x, lo.x, hi.x, ref tNear, ref tFar)
				|| !Slab(origin.y, d.y, lo.y, hi.y, ref tNear, ref tFar)
				|| !Slab(origin.z, d.z, lo.z, hi.z, ref tNear, ref tFar)) {
				return false;
			}
			if (tFar < 0f) {
				return false;
			}
			distance = tNear > 0f ? tNear : 0f;
			return true;
		}

		static bool Slab(float o, float d, float lo, float hi, ref float tNear, ref float tFar) {
			if (Math.Abs(d) < 1E-12f) {
				return o >= lo && o <= hi;
			}
			float t1 = (lo - o) / d;
			float t2 = (hi - o) / d;
			if (t1 > t2) {
				float t = t1;
				t1 = t2;
				t2 = t;
			}
			if (t1 > tNear) {
				tNear = t1;
			}
			if (t2 < tFar) {
				tFar = t2;
			}
			return tNear <= tFar;
		}
	}

	/// <summary>
	/// Only the integer Range is given; Unity's Random also has a float Range whose max is
	/// inclusive, a value property and more.
	/// </summary>
	public static class Random
	{
		// Fixed default seed so runs are reproducible; the host may reseed with InitState.
		static System.Random rng = new System.Random(0);

		/// <summary>
		/// Internal in this stub, while Unity's Random.InitState is public. Numbers come from
		/// System.Random, so a given seed yields a different sequence from the one Unity's
		/// generator gives for that seed. Unity starts from a seed that changes from run to run,
		/// unlike the fixed seed 0 used here.
		/// </summary>
		internal static void InitState(int seed) {
			rng = new System.Random(seed);
		}

		// Integer in [min, max) (max exclusive); min when the range is empty.
		public static int Range(int min, int max) {
			if (max > min) {
				return rng.Next(min, max);
			}
			if (max < min) {
				return (int)(max + 1 + rng.NextInt64((long)min - max));
			}
			return min;
		}
	}
}
