using System;

namespace GameEngine
{
    /// <summary>
    /// A 2D vector in world or screen units. y grows downward, so Up is (0,-1).
    /// </summary>
    struct Vector
    {
        public float x;
        public float y;

        public Vector(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector Zero => new Vector(0, 0);
        public static Vector One => new Vector(1, 1);
        public static Vector Up => new Vector(0, -1);
        public static Vector Down => new Vector(0, 1);
        public static Vector Left => new Vector(-1, 0);
        public static Vector Right => new Vector(1, 0);

        public float Magnitude => (float)Math.Sqrt(MagnitudeSqr);
        public float MagnitudeSqr => x * x + y * y;

        /// <summary>
        /// A zero vector stays zero.
        /// </summary>
        public Vector Normalized
        {
            get
            {
                Vector v = this;
                v.Normalize();
                return v;
            }
        }

        public void Normalize()
        {
            float magnitude = Magnitude;
            if (magnitude == 0) return;
            x /= magnitude;
            y /= magnitude;
        }

        /// <summary>
        /// Rotates in place by degrees; with y downward a positive angle turns clockwise on screen,
        /// as Graphics.RotateTransform does.
        /// </summary>
        public void Rotate(float degrees)
        {
            double radians = degrees * Math.PI / 180;
            float cos = (float)Math.Cos(radians);
            float sin = (float)Math.Sin(radians);
            float newX = x * cos - y * sin;
            y = x * sin + y * cos;
            x = newX;
        }

        /// <summary>
        /// The part of this vector that lies along onto.
        /// </summary>
        public Vector Project(Vector onto)
        {
            float lengthSqr = onto.MagnitudeSqr;
            if (lengthSqr == 0) return Zero;
            return onto * ((x * onto.x + y * onto.y) / lengthSqr);
        }

        public static float Distance(Vector a, Vector b) => (a - b).Magnitude;
        public static float DistanceSqr(Vector a, Vector b) => (a - b).MagnitudeSqr;

        /// <summary>
        /// Moves from toward to by at most maxStep.
        /// </summary>
        public static Vector LerpDistance(Vector from, Vector to, float maxStep)
        {
            Vector difference = to - from;
            if (difference.Magnitude <= maxStep) return to;
            return from + difference.Normalized * maxStep;
        }

        /// <summary>
        /// The angle in degrees of a - b, 0 along +x.
        /// </summary>
        public static float DifferenceVectorAngle(Vector a, Vector b)
        {
            Vector difference = a - b;
            return (float)(Math.Atan2(difference.y, difference.x) * 180 / Math.PI);
        }

        /// <summary>
        /// The signed angle in degrees that turns a onto b, from -180 to 180.
        /// </summary>
        public static float AngleBetween(Vector a, Vector b)
        {
            return (float)(Math.Atan2(a.x * b.y - a.y * b.x, a.x * b.x + a.y * b.y) * 180 / Math.PI);
        }

        public static Vector operator +(Vector a, Vector b) => new Vector(a.x + b.x, a.y + b.y);
        public static Vector operator -(Vector a, Vector b) => new Vector(a.x - b.x, a.y - b.y);
        public static Vector operator *(Vector a, float f) => new Vector(a.x * f, a.y * f);
        public static Vector operator *(Vector a, Vector b) => new Vector(a.x * b.x, a.y * b.y);
        public static Vector operator /(Vector a, float f) => new Vector(a.x / f, a.y / f);
        public static bool operator ==(Vector a, Vector b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector a, Vector b) => !(a == b);

        public override bool Equals(object obj) => obj is Vector v && this == v;
        public override int GetHashCode() => x.GetHashCode() * 31 + y.GetHashCode();
        public override string ToString() => "(" + x + ", " + y + ")";
    }
}
