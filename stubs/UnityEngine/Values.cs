// Stand-in for the engine's value types and math helpers: Vector2, Vector3, Color, Mathf and
// Random, with the members the game calls.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }

        public static Vector2 Lerp(Vector2 _a, Vector2 _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return new Vector2(_a.x + (_b.x - _a.x) * _t, _a.y + (_b.y - _a.y) * _t);
        }

        public static implicit operator Vector3(Vector2 _vector)
        {
            return new Vector3(_vector.x, _vector.y, 0);
        }

        public static implicit operator Vector2(Vector3 _vector)
        {
            return new Vector2(_vector.x, _vector.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public static Vector3 operator +(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        }

        public static Vector3 operator -(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        }

        public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return new Vector3(_a.x + (_b.x - _a.x) * _t, _a.y + (_b.y - _a.y) * _t, _a.z + (_b.z - _a.z) * _t);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float _r, float _g, float _b, float _a = 1f)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }

        public static Color Lerp(Color _a, Color _b, float _t)
        {
            _t = Mathf.Clamp01(_t);
            return new Color(_a.r + (_b.r - _a.r) * _t, _a.g + (_b.g - _a.g) * _t, _a.b + (_b.b - _a.b) * _t, _a.a + (_b.a - _a.a) * _t);
        }
    }

    public static class Mathf
    {
        public static int Abs(int _value)
        {
            return Math.Abs(_value);
        }

        public static float Abs(float _value)
        {
            return Math.Abs(_value);
        }

        public static float Pow(float _value, float _power)
        {
            return (float)Math.Pow(_value, _power);
        }

        public static float Sqrt(float _value)
        {
            return (float)Math.Sqrt(_value);
        }

        public static float Floor(float _value)
        {
            return (float)Math.Floor(_value);
        }

        public static float Ceil(float _value)
        {
            return (float)Math.Ceiling(_value);
        }

        public static float Clamp01(float _value)
        {
            return _value < 0f ? 0f : (_value > 1f ? 1f : _value);
        }

        public static float Lerp(float _a, float _b, float _t)
        {
            return _a + (_b - _a) * Clamp01(_t);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The maximum is excluded; an empty range gives the minimum.
        /// </summary>
        public static int Range(int _min, int _max)
        {
            return _max <= _min ? _min : random.Next(_min, _max);
        }

        /// <summary>
        /// Both ends are included.
        /// </summary>
        public static float Range(float _min, float _max)
        {
            return _min + (float)random.NextDouble() * (_max - _min);
        }
    }
}
