// Stand-in for Unity's math types (vectors, quaternions, colours, rectangles, Mathf, Random): the
// members the game's scripts and the other stand-ins call, with Unity's conventions (degrees, Euler
// order Z then X then Y, integer Random.Range excluding its max and float Range including it).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float theX, float theY)
		{
			x = theX;
			y = theY;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public static Vector2 operator *(Vector2 theV, float theD) { return new Vector2(theV.x * theD, theV.y * theD); }
		public static Vector2 operator +(Vector2 theA, Vector2 theB) { return new Vector2(theA.x + theB.x, theA.y + theB.y); }

		public override string ToString()
		{
			// Prints the floats at full precision, unlike Unity, which rounds each one to a fixed
			// number of decimals.
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float theX, float theY, float theZ)
		{
			x = theX;
			y = theY;
			z = theZ;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude
		{
			get { return Mathf.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public static float Distance(Vector3 theA, Vector3 theB)
		{
			return (theA - theB).magnitude;
		}

		public static Vector3 MoveTowards(Vector3 theCurrent, Vector3 theTarget, float theMaxDistance)
		{
			Vector3 d = theTarget - theCurrent;
			float m = d.magnitude;
			return m <= theMaxDistance || m == 0 ? theTarget : theCurrent + d / m * theMaxDistance;
		}

		public static Vector3 operator +(Vector3 theA, Vector3 theB) { return new Vector3(theA.x + theB.x, theA.y + theB.y, theA.z + theB.z); }
		public static Vector3 operator -(Vector3 theA, Vector3 theB) { return new Vector3(theA.x - theB.x, theA.y - theB.y, theA.z - theB.z); }
		public static Vector3 operator -(Vector3 theA) { return new Vector3(-theA.x, -theA.y, -theA.z); }
		public static Vector3 operator *(Vector3 theA, float theD) { return new Vector3(theA.x * theD, theA.y * theD, theA.z * theD); }
		public static Vector3 operator *(float theD, Vector3 theA) { return theA * theD; }
		public static Vector3 operator /(Vector3 theA, float theD) { return new Vector3(theA.x / theD, theA.y / theD, theA.z / theD); }
		public static bool operator ==(Vector3 theA, Vector3 theB) { return (theA - theB).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 theA, Vector3 theB) { return !(theA == theB); }

		public override bool Equals(object theOther)
		{
			return theOther is Vector3 v && this == v;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
		}

		public override string ToString()
		{
			return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")";
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float theX, float theY, float theZ, float theW)
		{
			x = theX;
			y = theY;
			z = theZ;
			w = theW;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float theX, float theY, float theZ, float theW)
		{
			x = theX;
			y = theY;
			z = theZ;
			w = theW;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0, 0, 0, 1); }
		}

		public static Quaternion AngleAxis(float theAngle, Vector3 theAxis)
		{
			Vector3 n = theAxis.normalized;
			float h = theAngle * Mathf.Deg2Rad * 0.5f;
			float s = Mathf.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(h));
		}

		/// <summary>
		/// Rotation about z, then x, then y, as Unity applies Euler angles.
		/// </summary>
		public static Quaternion Euler(float theX, float theY, float theZ)
		{
			return AngleAxis(theY, Vector3.up) * AngleAxis(theX, Vector3.right) * AngleAxis(theZ, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 theEuler)
		{
			return Euler(theEuler.x, theEuler.y, theEuler.z);
		}

		public Vector3 eulerAngles
		{
			get
			{
				float sinX = 2 * (w * x - y * z);
				float ex = Math.Abs(sinX) >= 1 ? Math.Sign(sinX) * 90f : Mathf.Asin(sinX) * Mathf.Rad2Deg;
				float ey = Mathf.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg;
				float ez = Mathf.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg;
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}

		static float Wrap(float theAngle)
		{
			theAngle %= 360f;
			return theAngle < 0 ? theAngle + 360f : theAngle;
		}

		public static Quaternion Inverse(Quaternion theQ)
		{
			return new Quaternion(-theQ.x, -theQ.y, -theQ.z, theQ.w);
		}

		public static Quaternion Slerp(Quaternion theA, Quaternion theB, float theT)
		{
			theT = Mathf.Clamp(theT, 0, 1);
			float dot = theA.x * theB.x + theA.y * theB.y + theA.z * theB.z + theA.w * theB.w;
			if (dot < 0)
			{
				theB = new Quaternion(-theB.x, -theB.y, -theB.z, -theB.w);
				dot = -dot;
			}
			float wa = 1 - theT, wb = theT;
			if (dot < 0.9995f)
			{
				float angle = Mathf.Acos(dot), sin = Mathf.Sin(angle);
				wa = Mathf.Sin((1 - theT) * angle) / sin;
				wb = Mathf.Sin(theT * angle) / sin;
			}
			Quaternion q = new Quaternion(theA.x * wa + theB.x * wb, theA.y * wa + theB.y * wb, theA.z * wa + theB.z * wb, theA.w * wa + theB.w * wb);
			float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion theA, Quaternion theB)
		{
			return new Quaternion(
				theA.w * theB.x + theA.x * theB.w + theA.y * theB.z - theA.z * theB.y,
				theA.w * theB.y + theA.y * theB.w + theA.z * theB.x - theA.x * theB.z,
				theA.w * theB.z + theA.z * theB.w + theA.x * theB.y - theA.y * theB.x,
				theA.w * theB.w - theA.x * theB.x - theA.y * theB.y - theA.z * theB.z);
		}

		public static Vector3 operator *(Quaternion theQ, Vector3 theV)
		{
			Quaternion p = theQ * new Quaternion(theV.x, theV.y, theV.z, 0) * Inverse(theQ);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float theR, float theG, float theB, float theA)
		{
			r = theR;
			g = theG;
			b = theB;
			a = theA;
		}

		public Color(float theR, float theG, float theB) : this(theR, theG, theB, 1)
		{
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }

		/// <summary>
		/// Compares each channel exactly, unlike Unity, which counts two colours as equal when they
		/// lie within a small distance of each other.
		/// </summary>
		public static bool operator ==(Color theA, Color theB) { return theA.r == theB.r && theA.g == theB.g && theA.b == theB.b && theA.a == theB.a; }
		public static bool operator !=(Color theA, Color theB) { return !(theA == theB); }

		public override bool Equals(object theOther)
		{
			return theOther is Color c && this == c;
		}

		public override int GetHashCode()
		{
			return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1;
		}

		public override string ToString()
		{
			// The four named colours print as their names and any other colour prints with its raw
			// floats, unlike Unity, which always prints RGBA with fixed decimals.
			if (this == white) return "white";
			if (this == yellow) return "yellow";
			if (this == red) return "red";
			if (this == green) return "green";
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float theX, float theY, float theWidth, float theHeight)
		{
			x = theX;
			y = theY;
			width = theWidth;
			height = theHeight;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Sqrt(float theF) { return (float)Math.Sqrt(theF); }
		public static float Sin(float theF) { return (float)Math.Sin(theF); }
		public static float Cos(float theF) { return (float)Math.Cos(theF); }
		public static float Asin(float theF) { return (float)Math.Asin(theF); }
		/// <summary>
		/// Input outside -1..1 is clamped first, so 1.5 gives 0 and -1.5 gives pi, unlike Unity's
		/// Mathf.Acos, which gives NaN there.
		/// </summary>
		public static float Acos(float theF) { return (float)Math.Acos(Math.Clamp(theF, -1, 1)); }
		public static float Atan2(float theY, float theX) { return (float)Math.Atan2(theY, theX); }
		public static float Pow(float theF, float theP) { return (float)Math.Pow(theF, theP); }

		/// <summary>
		/// Halves round to the even number, as in Unity.
		/// </summary>
		public static float Round(float theF) { return (float)Math.Round(theF); }
		public static int RoundToInt(float theF) { return (int)Math.Round(theF); }
		public static float Clamp(float theValue, float theMin, float theMax) { return theValue < theMin ? theMin : theValue > theMax ? theMax : theValue; }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int theSeed)
		{
			// Numbers come from System.Random, so a given seed yields a different sequence from
			// the one the same seed yields in Unity.
			generator = new System.Random(theSeed);
		}

		/// <summary>
		/// From min up to max, max left out (min when they are equal).
		/// </summary>
		public static int Range(int theMin, int theMax)
		{
			return theMax <= theMin ? theMin : generator.Next(theMin, theMax);
		}

		/// <summary>
		/// From min up to max, both included.
		/// </summary>
		public static float Range(float theMin, float theMax)
		{
			return theMin + (float)generator.NextDouble() * (theMax - theMin);
		}
	}
}
