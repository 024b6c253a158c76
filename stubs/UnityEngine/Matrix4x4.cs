// Stand-in of the Unity engine, written for this game: a 4x4 matrix, as a transform's
// local-to-world and world-to-local matrices give it.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        float[] m_Values;   // row by row

        float this[int row, int column] { get { return m_Values[row * 4 + column]; } }

        internal static Matrix4x4 FromRows(float[] values) { return new Matrix4x4 { m_Values = values }; }

        /// <summary>Moves by t after turning by r after scaling by s.</summary>
        public static Matrix4x4 TRS(Vector3 t, Quaternion r, Vector3 s)
        {
            Vector3 x = r * new Vector3(s.x, 0f, 0f), y = r * new Vector3(0f, s.y, 0f), z = r * new Vector3(0f, 0f, s.z);
            return FromRows(new[] { x.x, y.x, z.x, t.x, x.y, y.y, z.y, t.y, x.z, y.z, z.z, t.z, 0f, 0f, 0f, 1f });
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var values = new float[16];
            for (int row = 0; row < 4; row++)
                for (int column = 0; column < 4; column++)
                    for (int k = 0; k < 4; k++)
                        values[row * 4 + column] += a[row, k] * b[k, column];
            return FromRows(values);
        }

        public Vector3 MultiplyPoint(Vector3 p)
        {
            float w = this[3, 0] * p.x + this[3, 1] * p.y + this[3, 2] * p.z + this[3, 3];
            return new Vector3(
                this[0, 0] * p.x + this[0, 1] * p.y + this[0, 2] * p.z + this[0, 3],
                this[1, 0] * p.x + this[1, 1] * p.y + this[1, 2] * p.z + this[1, 3],
                this[2, 0] * p.x + this[2, 1] * p.y + this[2, 2] * p.z + this[2, 3]) / w;
        }
    }
}
