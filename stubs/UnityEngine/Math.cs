// Stand-in for the Unity engine: its vectors, rotations, maths, randomness and time.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // t is clamped to [0, 1].
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    /// <summary>
    /// Holds its rotation as Euler angles in degrees rather than as x, y, z and w: enough for turns
    /// about one axis in a 2D game.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)System.Math.Floor(f);

        public static float Min(float a, float b) => System.Math.Min(a, b);

        public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);
    }

    public static class Random
    {
        // A random value in [0, 1].
        public static float value => System.Random.Shared.NextSingle();
    }

    public static class Time
    {
        // Seconds since the last frame; Engine.RunFrame sets it.
        public static float deltaTime { get; internal set; }
    }
}
