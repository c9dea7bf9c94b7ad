// Stand-in for the Unity engine, not the engine: vectors, maths and 2D box physics as the game's
// scripts use them. Bodies move by their velocity alone: no gravity, no collision response.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public float magnitude => MathF.Sqrt(x * x + y * y);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00})");

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        float distance = (target - current).magnitude;
        return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
    }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static bool operator ==(Vector3 a, Vector3 b) => (a.x, a.y, a.z) == (b.x, b.y, b.z);
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float Round(float f) => MathF.Round(f);
}

public static class Random
{
    static readonly System.Random random = new System.Random(0);
    // maxExclusive is left out.
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public struct Color
{
    public float r, g, b;
    public static readonly Color red = new Color { r = 1 }, green = new Color { g = 1 }, blue = new Color { b = 1 };
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

// Every collider is a box of size centred on its transform.
public class Collider2D : Behaviour
{
    public bool isTrigger;
    public Vector2 size = new Vector2(1, 1);
    internal Vector2 min => (Vector2)transform.position - size * 0.5f;
    internal Vector2 max => (Vector2)transform.position + size * 0.5f;
    internal bool Contains(Vector2 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
    internal bool Overlaps(Collider2D c) => min.x < c.max.x && c.min.x < max.x && min.y < c.max.y && c.min.y < max.y;
}

public class BoxCollider2D : Collider2D { }

public struct RaycastHit2D
{
    public Collider2D collider;
    public Vector2 point;
}

public static class Physics2D
{
    // When false, a ray skips the colliders that hold its origin.
    public static bool queriesStartInColliders = true;

    // The nearest collider along the ray within distance whose object's layer is in the mask.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
        direction = direction * (1 / direction.magnitude);
        RaycastHit2D hit = new RaycastHit2D();
        foreach (Collider2D c in Host.Live<Collider2D>())
        {
            float enter = 0, exit = distance;
            if((layerMask & 1 << c.gameObject.layer) != 0 && (queriesStartInColliders || !c.Contains(origin))
                && Slab(origin.x, direction.x, c.min.x, c.max.x, ref enter, ref exit)
                && Slab(origin.y, direction.y, c.min.y, c.max.y, ref enter, ref exit)){
                distance = enter;
                hit = new RaycastHit2D { collider = c, point = origin + direction * enter };
            }
        }
        return hit;
    }

    // Narrows [enter, exit] to the stretch of the ray that lies between lo and hi on one axis.
    static bool Slab(float origin, float direction, float lo, float hi, ref float enter, ref float exit)
    {
        if(direction == 0)
            return origin >= lo && origin <= hi;
        float t1 = (lo - origin) / direction, t2 = (hi - origin) / direction;
        enter = Math.Max(enter, Math.Min(t1, t2));
        exit = Math.Min(exit, Math.Max(t1, t2));
        return enter <= exit;
    }
}
