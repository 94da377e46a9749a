using UnityEngine;

public class SemaphoreController : MonoBehaviour
{
    /// <summary>True = green for cars entering by that gate.</summary>
    public bool[] GATE = { true, false, true, false };

    void Start()
    {
        InvokeRepeating("Switch", 10f, 10f);
    }

    void Switch()
    {
        for (int i = 0; i < GATE.Length; i++)
        {
            GATE[i] = !GATE[i];
        }
    }
}
