// Stand-in for the Live2D framework's 4x4 matrix in the game's build (the base of L2DModelMatrix
// and the result of L2DColorConvertUtil). The sixteen values are kept column-major as OpenGL
// does: element (row r, column c) is at index c * 4 + r, the translation at 12, 13 and 14.
// The mult* methods multiply on the right (this = this * M), so with column vectors the matrix
// given last acts first.
using System;
using UnityEngine;

namespace live2d.framework
{
	public class L2DMatrix44
	{
		protected readonly float[] tr = new float[16];

		/// <summary>Starts as the identity.</summary>
		public L2DMatrix44()
		{
			tr[0] = tr[5] = tr[10] = tr[15] = 1f;
		}

		/// <summary>The sixteen values, column-major.</summary>
		public float[] getArray()
		{
			return tr;
		}

		public float getScaleX() { return tr[0]; }
		public float getScaleY() { return tr[5]; }

		/// <summary>Sets the x and y scale factors (not multiplied with the current ones).</summary>
		public void scale(float scaleX, float scaleY)
		{
			tr[0] = scaleX;
			tr[5] = scaleY;
		}

		/// <summary>Sets the x and y translation (not added to the current one).</summary>
		public void translate(float x, float y)
		{
			tr[12] = x;
			tr[13] = y;
		}

		public void translateX(float x) { tr[12] = x; }
		public void translateY(float y) { tr[13] = y; }

		/// <summary>Multiplies by a rotation of the given degrees about the axis (right-handed).</summary>
		public void multRotate(float degrees, Vector3 axis)
		{
			double length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			if (length == 0) return;
			double x = axis.x / length, y = axis.y / length, z = axis.z / length;
			double radians = degrees * Math.PI / 180.0;
			double c = Math.Cos(radians), s = Math.Sin(radians), k = 1 - c;

			var m = Identity();
			m[0] = (float)(c + x * x * k);      m[4] = (float)(x * y * k - z * s);  m[8] = (float)(x * z * k + y * s);
			m[1] = (float)(y * x * k + z * s);  m[5] = (float)(c + y * y * k);      m[9] = (float)(y * z * k - x * s);
			m[2] = (float)(z * x * k - y * s);  m[6] = (float)(z * y * k + x * s);  m[10] = (float)(c + z * z * k);
			mult(m);
		}

		public void multScale(float x, float y, float z)
		{
			var m = Identity();
			m[0] = x;
			m[5] = y;
			m[10] = z;
			mult(m);
		}

		public void multTranslate(float x, float y, float z)
		{
			var m = Identity();
			m[12] = x;
			m[13] = y;
			m[14] = z;
			mult(m);
		}

		static float[] Identity()
		{
			var m = new float[16];
			m[0] = m[5] = m[10] = m[15] = 1f;
			return m;
		}

		/// <summary>this = this * m, both column-major.</summary>
		void mult(float[] m)
		{
			var result = new float[16];
			for (int column = 0; column < 4; column++)
			{
				for (int row = 0; row < 4; row++)
				{
					double sum = 0;
					for (int i = 0; i < 4; i++)
						sum += (double)tr[i * 4 + row] * m[column * 4 + i];
					result[column * 4 + row] = (float)sum;
				}
			}
			Array.Copy(result, tr, 16);
		}
	}
}
