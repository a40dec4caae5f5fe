/*
 * A value type for two-dimensional float points and directions on the flat projection, giving
 * length, unit direction, dot product and the arithmetic operators, and formatting itself as "X,
 * Y" text.
 */
using System;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Maps
{
    /// <summary>
    /// A point or direction on the flat projection the map collision test works in.
    /// </summary>
    public struct Vector
    {
        public Vector(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Magnitude
        {
            // For example, (3, 4) has magnitude 5.
            get { return (float)Math.Sqrt(X * X + Y * Y); }
        }

        public Vector GetNormalized()
        {
            float magnitude = Magnitude;
            // A zero-length vector is returned as is rather than divided by zero, so (0, 0) stays
            // (0, 0) instead of becoming NaN.
            return magnitude == 0 ? this : new Vector(X / magnitude, Y / magnitude);
        }

        public float DotProduct(Vector vector)
        {
            return X * vector.X + Y * vector.Y;
        }

        public static Vector operator +(Vector a, Vector b)
        {
            return new Vector(a.X + b.X, a.Y + b.Y);
        }

        public static Vector operator -(Vector a, Vector b)
        {
            return new Vector(a.X - b.X, a.Y - b.Y);
        }

        public static Vector operator -(Vector a)
        {
            return new Vector(-a.X, -a.Y);
        }

        public static Vector operator *(Vector a, float factor)
        {
            return new Vector(a.X * factor, a.Y * factor);
        }

        public string ToString(bool rounded)
        {
            // Each axis rounds to the nearest integer, so (2.6, -1.4) gives "3, -1".
            return rounded ? string.Format("{0}, {1}", (int)Math.Round(X), (int)Math.Round(Y)) : ToString();
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}", X, Y);
        }
    }
}
