// A plain stand-in for the Unity engine: vectors, rotations, colours and random numbers.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Any index other than 0 or 1 gives z in this stub, where Unity throws for an index
        /// outside 0 to 2.
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    // Held as Euler angles in degrees; the default is no rotation.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => default;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

        // Rotates around z, then x, then y, as Unity applies Euler angles.
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var (sinZ, cosZ) = MathF.SinCos(rotation.eulerAngles.z * MathF.PI / 180);
            var (sinX, cosX) = MathF.SinCos(rotation.eulerAngles.x * MathF.PI / 180);
            var (sinY, cosY) = MathF.SinCos(rotation.eulerAngles.y * MathF.PI / 180);
            var v = new Vector3(point.x * cosZ - point.y * sinZ, point.x * sinZ + point.y * cosZ, point.z);
            v = new Vector3(v.x, v.y * cosX - v.z * sinX, v.y * sinX + v.z * cosX);
            return new Vector3(v.x * cosY + v.z * sinY, v.y, v.z * cosY - v.x * sinY);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        private static readonly System.Random _random = new();

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)_random.NextDouble() * (maxInclusive - minInclusive);
    }
}
