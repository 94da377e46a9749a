using UnityEngine;

/// <summary>
/// Inspector-set references to a gate's prop object and its instruction marker.
/// </summary>
public class IntersectionGate : MonoBehaviour
{
    public GameObject prop;
    public InstructionMarker instructionMarker;
}
