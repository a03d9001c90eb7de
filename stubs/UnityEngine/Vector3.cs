// Stand-in for Unity's Vector3, Color and Mathf: only the members the scripts call.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds points with distance and capped stepping toward a target, an RGBA colour, and float
	/// helpers built on System.Math.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float p_X, float p_Y, float p_Z) { x = p_X; y = p_Y; z = p_Z; }

		public static float Distance(Vector3 p_A, Vector3 p_B)
		{
			return (float)Math.Sqrt((p_A.x - p_B.x) * (p_A.x - p_B.x) + (p_A.y - p_B.y) * (p_A.y - p_B.y) + (p_A.z - p_B.z) * (p_A.z - p_B.z));
		}

		public static Vector3 MoveTowards(Vector3 p_From, Vector3 p_To, float p_MaxDelta)
		{
			float _fDist = Distance(p_From, p_To);
			if (_fDist <= p_MaxDelta || _fDist == 0) return p_To;
			float _f = p_MaxDelta / _fDist;
			return new Vector3(p_From.x + (p_To.x - p_From.x) * _f, p_From.y + (p_To.y - p_From.y) * _f, p_From.z + (p_To.z - p_From.z) * _f);
		}

		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float p_R, float p_G, float p_B, float p_A) { r = p_R; g = p_G; b = p_B; a = p_A; }

		public override string ToString() { return string.Format("RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static float Abs(float p_F) { return Math.Abs(p_F); }
		public static float Floor(float p_F) { return (float)Math.Floor(p_F); }
		public static float Round(float p_F) { return (float)Math.Round(p_F); }
	}
}
