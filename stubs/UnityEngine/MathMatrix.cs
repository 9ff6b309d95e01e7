// Stand-in for UnityEngine's Matrix4x4 (Unity is not on this machine): real 4x4 maths, fields mRowColumn, index = row + column * 4.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Matrix4x4
    {
        public float m00, m10, m20, m30;
        public float m01, m11, m21, m31;
        public float m02, m12, m22, m32;
        public float m03, m13, m23, m33;

        public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3)
        {
            m00 = column0.x; m10 = column0.y; m20 = column0.z; m30 = column0.w;
            m01 = column1.x; m11 = column1.y; m21 = column1.z; m31 = column1.w;
            m02 = column2.x; m12 = column2.y; m22 = column2.z; m32 = column2.w;
            m03 = column3.x; m13 = column3.y; m23 = column3.z; m33 = column3.w;
        }

        public float this[int row, int column]
        {
            get => this[row + column * 4];
            set => this[row + column * 4] = value;
        }

        public float this[int index]
        {
            get => GetColumn(index / 4)[index % 4];
            set
            {
                var c = GetColumn(index / 4);
                c[index % 4] = value;
                SetColumn(index / 4, c);
            }
        }

        public static Matrix4x4 zero => new Matrix4x4();

        public static Matrix4x4 identity => new Matrix4x4(new Vector4(1f, 0f, 0f, 0f), new Vector4(0f, 1f, 0f, 0f),
            new Vector4(0f, 0f, 1f, 0f), new Vector4(0f, 0f, 0f, 1f));

        public Vector4 GetColumn(int index) => index switch
        {
            0 => new Vector4(m00, m10, m20, m30),
            1 => new Vector4(m01, m11, m21, m31),
            2 => new Vector4(m02, m12, m22, m32),
            3 => new Vector4(m03, m13, m23, m33),
            _ => throw new IndexOutOfRangeException("Invalid column index!")
        };

        public void SetColumn(int index, Vector4 column)
        {
            if (index < 0 || index > 3)
            {
                throw new IndexOutOfRangeException("Invalid column index!");
            }
            this = new Matrix4x4(index == 0 ? column : GetColumn(0), index == 1 ? column : GetColumn(1),
                index == 2 ? column : GetColumn(2), index == 3 ? column : GetColumn(3));
        }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4(q * Vector3.right * s.x, q * Vector3.up * s.y, q * Vector3.forward * s.z,
                new Vector4(pos.x, pos.y, pos.z, 1f));
        }

        // Gauss-Jordan with partial pivoting; a singular matrix gives the zero matrix, as in Unity.
        public Matrix4x4 inverse
        {
            get
            {
                var a = new double[4, 8];
                for (var i = 0; i < 16; i++)
                {
                    a[i % 4, i / 4] = this[i];
                    a[i % 4, i / 4 + 4] = i % 4 == i / 4 ? 1.0 : 0.0;
                }
                for (var c = 0; c < 4; c++)
                {
                    var p = c;
                    for (var r = c + 1; r < 4; r++)
                    {
                        p = Math.Abs(a[r, c]) > Math.Abs(a[p, c]) ? r : p;
                    }
                    if (Math.Abs(a[p, c]) < 1e-12)
                    {
                        return zero;
                    }
                    var d = a[p, c];
                    for (var k = 0; k < 8; k++)
                    {
                        (a[p, k], a[c, k]) = (a[c, k], a[p, k] / d);
                    }
                    for (var r = 0; r < 4; r++)
                    {
                        var f = r == c ? 0.0 : a[r, c];
                        for (var k = 0; k < 8; k++)
                        {
                            a[r, k] -= f * a[c, k];
                        }
                    }
                }
                var m = new Matrix4x4();
                for (var i = 0; i < 16; i++)
                {
                    m[i] = (float)a[i % 4, i / 4 + 4];
                }
                return m;
            }
        }

        public Vector3 MultiplyPoint(Vector3 p)
        {
            var w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
            return w == 0f ? MultiplyPoint3x4(p) : MultiplyPoint3x4(p) / w;
        }

        public Vector3 MultiplyPoint3x4(Vector3 p) => MultiplyVector(p) + new Vector3(m03, m13, m23);

        public Vector3 MultiplyVector(Vector3 v) => new Vector3(
            m00 * v.x + m01 * v.y + m02 * v.z,
            m10 * v.x + m11 * v.y + m12 * v.z,
            m20 * v.x + m21 * v.y + m22 * v.z);

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var m = new Matrix4x4();
            for (var i = 0; i < 16; i++)
            {
                int r = i % 4, c = i / 4;
                m[i] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c] + a[r, 3] * b[3, c];
            }
            return m;
        }
    }
}
