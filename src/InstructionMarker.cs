/*
 * Caches the Right, Left and Forward child objects in Awake; a missing child makes that lookup
 * throw.
 */
using UnityEngine;

public class InstructionMarker : MonoBehaviour
{
    [HideInInspector]
    public GameObject rightMarker, leftMarker, forwardMarker;

    void Awake()
    {
        rightMarker = transform.Find("Right").gameObject;
        leftMarker = transform.Find("Left").gameObject;
        forwardMarker = transform.Find("Forward").gameObject;
    }
}
