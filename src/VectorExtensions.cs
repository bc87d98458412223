/*
 * Extension methods that replace chosen components of a Vector2 or Vector3 in place. They take the
 * vector by ref, so v.SetX(1) changes the caller's own variable, not a copy. Because of this they
 * accept only variables, fields and array elements, not properties such as transform.position,
 * which cannot be passed by ref.
 */
using UnityEngine;

public static class VectorExtensions
{
    public static void SetX(this ref Vector2 inVector2, float inX)
    {
        inVector2 = new Vector2(inX, inVector2.y);
    }

    public static void SetY(this ref Vector2 inVector2, float inY)
    {
        inVector2 = new Vector2(inVector2.x, inY);
    }

    public static void SetXY(this ref Vector2 inVector2, float inX, float inY)
    {
        inVector2 = new Vector2(inX, inY);
    }

    public static void SetX(this ref Vector3 inVector3, float inX)
    {
        inVector3 = new Vector3(inX, inVector3.y, inVector3.z);
    }

    public static void SetY(this ref Vector3 inVector3, float inY)
    {
        inVector3 = new Vector3(inVector3.x, inY, inVector3.z);
    }

    public static void SetZ(this ref Vector3 inVector3, float inZ)
    {
        inVector3 = new Vector3(inVector3.x, inVector3.y, inZ);
    }

    public static void SetXY(this ref Vector3 inVector3, float inX, float inY)
    {
        inVector3 = new Vector3(inX, inY, inVector3.z);
    }

    public static void SetXZ(this ref Vector3 inVector3, float inX, float inZ)
    {
        inVector3 = new Vector3(inX, inVector3.y, inZ);
    }

    public static void SetYZ(this ref Vector3 inVector3, float inY, float inZ)
    {
        inVector3 = new Vector3(inVector3.x, inY, inZ);
    }

    public static void SetXYZ(this ref Vector3 inVector3, float inX, float inY, float inZ)
    {
        inVector3 = new Vector3(inX, inY, inZ);
    }

    /// <summary>
    /// Uses exact float equality, unlike Unity's == on Vector3, which tolerates tiny differences;
    /// vectors that differ by 1e-6 in one component are unequal here.
    /// </summary>
    public static bool IsEqual(this Vector3 inVector3_1, Vector3 inVector3_2)
    {
        return inVector3_1.x == inVector3_2.x && inVector3_1.y == inVector3_2.y && inVector3_1.z == inVector3_2.z;
    }

}
