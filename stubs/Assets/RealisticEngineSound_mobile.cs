// Stand-in for the engine-sound asset: nothing is heard; it keeps whether it plays.
using UnityEngine;

public class RealisticEngineSound_mobile : MonoBehaviour
{
    public bool isPlaying;

    public void Play()
    {
        isPlaying = true;
    }

    public void Stop()
    {
        isPlaying = false;
    }
}
