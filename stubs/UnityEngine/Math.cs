// Stand-in for the Unity engine: vectors, rotations and colours.
using System;
using N = System.Numerics;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661
public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 back => new Vector3(0, 0, -1);
    public static Vector3 forward => new Vector3(0, 0, 1);

    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => MathF.Sqrt(sqrMagnitude);
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
    // Vectors less than 1e-5 apart count as equal.
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");

    internal N.Vector3 n => new N.Vector3(x, y, z);
    internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
}

public struct Quaternion
{
    N.Quaternion q;

    Quaternion(N.Quaternion q) => this.q = q;

    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
    internal Quaternion inverse => new Quaternion(N.Quaternion.Inverse(q));

    public static Quaternion AngleAxis(float degrees, Vector3 axis) =>
        new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized.n, degrees * MathF.PI / 180));

    // Turns forward (0, 0, 1) along the direction, keeping up above it.
    public static Quaternion LookRotation(Vector3 forward)
    {
        // A zero direction gives NaN components here, whereas Unity logs a message and returns the
        // identity; a straight up or down direction also gives NaN here, where Unity still returns
        // a rotation.
        var z = N.Vector3.Normalize(forward.n);
        var x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z));
        var y = N.Vector3.Cross(z, x);
        return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
    public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(N.Vector3.Transform(v.n, a.q));
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

    public static Color black => new Color(0, 0, 0);
    public static Color white => new Color(1, 1, 1);

    public override string ToString() => FormattableString.Invariant($"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})");
}
