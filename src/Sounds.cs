/*
 * Holds an audio source and a pedestrian clip; no behaviour.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip pedestrian;
}
