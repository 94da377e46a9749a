/*
 * Inspector-set data pairing an intersection gate with a direction and a blinkers-only flag.
 */
using UnityEngine;

public class Instruction : MonoBehaviour
{
    public Intersection.Gate gate;
    public Intersection.Direction direction;
    public bool blinkersOnly;

    private Intersection intersection;
}
