using UnityEngine;

public class Intersection : MonoBehaviour
{
    public enum Gate
    {
        GATE0,
        GATE1,
        GATE2,
        GATE3
    }

    /// <summary>(exit gate - enter gate) mod 4, the gates going counterclockwise seen from above.</summary>
    public enum Direction
    {
        RIGHT = 1,
        FORWARD = 2,
        LEFT = 3
    }

    /// <summary>
    /// The side of the intersection's box, in its local frame, that the position lies on:
    /// 0 back (-z), 1 right (+x), 2 front (+z), 3 left (-x).
    /// </summary>
    public static int CalculateGateIndex(Collider collider, Vector3 position)
    {
        BoxCollider box = (BoxCollider)collider;
        Vector3 local = collider.transform.InverseTransformPoint(position) - box.center;
        float x = local.x / box.size.x, z = local.z / box.size.z;

        if (Mathf.Abs(z) >= Mathf.Abs(x))
        {
            return z < 0 ? 0 : 2;
        }
        return x > 0 ? 1 : 3;
    }
}
