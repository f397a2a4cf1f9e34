// Stand-in for UnityEngine.Transform: the hierarchy with local and world position, rotation (Euler angles,
// applied Z, X, then Y as the engine does) and scale. Setting the parent keeps the world position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Vector3 localEuler;
		Vector3 localScl = Vector3.one;
		Matrix3 localRot = Matrix3.Identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Vector3 e = eulerAngles;
				Vector3 s = lossyScale;
				SetParentLocal(value);
				position = p;
				eulerAngles = e;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}

		static float Div(float a, float b)
		{
			return b == 0 ? a : a / b;
		}

		/// <summary>Attaches without changing the local values.</summary>
		internal void SetParentLocal(Transform value)
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if (value != null)
			{
				value.children.Add(this);
			}
		}

		/// <summary>
		/// Here root, and also lossyScale, TransformPoint and InverseTransformPoint below, are
		/// internal; in Unity all four are public members of Transform.
		/// </summary>
		internal Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localEuler; }
			set
			{
				localEuler = Normalize(value);
				localRot = Matrix3.FromEuler(localEuler);
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			get { return parentTransform == null ? localEuler : Normalize(WorldRotation.ToEuler()); }
			set
			{
				if (parentTransform == null)
				{
					localEulerAngles = value;
				}
				else
				{
					localRot = parentTransform.WorldRotation.Transposed() * Matrix3.FromEuler(value);
					localEuler = Normalize(localRot.ToEuler());
				}
			}
		}

		internal Matrix3 WorldRotation
		{
			get { return parentTransform == null ? localRot : parentTransform.WorldRotation * localRot; }
		}

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		/// <summary>A point of this transform's space in world space.</summary>
		internal Vector3 TransformPoint(Vector3 v)
		{
			Vector3 p = localPos + localRot * Vector3.Scale(localScl, v);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		/// <summary>A world point in this transform's space.</summary>
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			v = localRot.Transposed() * (v - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}

		static Vector3 Normalize(Vector3 e)
		{
			return new Vector3(Angle(e.x), Angle(e.y), Angle(e.z));
		}

		static float Angle(float a)
		{
			a %= 360f;
			if (a < 0)
			{
				a += 360f;
			}
			return Math.Abs(a - 360f) < 1E-04f || Math.Abs(a) < 1E-04f ? 0 : a;
		}
	}

	/// <summary>A rotation as a 3x3 matrix, built from Euler angles in the engine's order.</summary>
	internal struct Matrix3
	{
		float m00, m01, m02, m10, m11, m12, m20, m21, m22;

		internal static Matrix3 Identity
		{
			get { Matrix3 m = new Matrix3(); m.m00 = m.m11 = m.m22 = 1; return m; }
		}

		/// <summary>Rotation about Z, then X, then Y, angles in degrees.</summary>
		internal static Matrix3 FromEuler(Vector3 e)
		{
			double d = Math.PI / 180;
			float cx = (float)Math.Cos(e.x * d), sx = (float)Math.Sin(e.x * d);
			float cy = (float)Math.Cos(e.y * d), sy = (float)Math.Sin(e.y * d);
			float cz = (float)Math.Cos(e.z * d), sz = (float)Math.Sin(e.z * d);
			Matrix3 m = new Matrix3();
			m.m00 = cy * cz + sy * sx * sz; m.m01 = -cy * sz + sy * sx * cz; m.m02 = sy * cx;
			m.m10 = cx * sz; m.m11 = cx * cz; m.m12 = -sx;
			m.m20 = -sy * cz + cy * sx * sz; m.m21 = sy * sz + cy * sx * cz; m.m22 = cy * cx;
			return m;
		}

		internal Vector3 ToEuler()
		{
			double r = 180 / Math.PI;
			double x = Math.Asin(Math.Max(-1, Math.Min(1, -m12)));
			double y, z;
			if (Math.Abs(m12) < 0.9999f)
			{
				y = Math.Atan2(m02, m22);
				z = Math.Atan2(m10, m11);
			}
			else
			{
				y = Math.Atan2(-m20, m00);
				z = 0;
			}
			return new Vector3((float)(x * r), (float)(y * r), (float)(z * r));
		}

		internal Matrix3 Transposed()
		{
			Matrix3 t = new Matrix3();
			t.m00 = m00; t.m01 = m10; t.m02 = m20;
			t.m10 = m01; t.m11 = m11; t.m12 = m21;
			t.m20 = m02; t.m21 = m12; t.m22 = m22;
			return t;
		}

		public static Matrix3 operator *(Matrix3 a, Matrix3 b)
		{
			Matrix3 m = new Matrix3();
			m.m00 = a.m00 * b.m00 + a.m01 * b.m10 + a.m02 * b.m20;
			m.m01 = a.m00 * b.m01 + a.m01 * b.m11 + a.m02 * b.m21;
			m.m02 = a.m00 * b.m02 + a.m01 * b.m12 + a.m02 * b.m22;
			m.m10 = a.m10 * b.m00 + a.m11 * b.m10 + a.m12 * b.m20;
			m.m11 = a.m10 * b.m01 + a.m11 * b.m11 + a.m12 * b.m21;
			m.m12 = a.m10 * b.m02 + a.m11 * b.m12 + a.m12 * b.m22;
			m.m20 = a.m20 * b.m00 + a.m21 * b.m10 + a.m22 * b.m20;
			m.m21 = a.m20 * b.m01 + a.m21 * b.m11 + a.m22 * b.m21;
			m.m22 = a.m20 * b.m02 + a.m21 * b.m12 + a.m22 * b.m22;
			return m;
		}

		public static Vector3 operator *(Matrix3 a, Vector3 v)
		{
			return new Vector3(a.m00 * v.x + a.m01 * v.y + a.m02 * v.z, a.m10 * v.x + a.m11 * v.y + a.m12 * v.z, a.m20 * v.x + a.m21 * v.y + a.m22 * v.z);
		}
	}
}
