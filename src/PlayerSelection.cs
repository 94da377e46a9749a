/*
 * Keeps one selection object alive across scene loads: a second copy destroys itself in Awake, so
 * the chosen game mode and map survive.
 */
using UnityEngine;

/// <summary>
/// The player's choices, kept across scenes.
/// </summary>
public class PlayerSelection : MonoBehaviour
{
    public enum GameMode
    {
        DRIVING_SCHOOL,
        FREE_RIDE
    }

    public static PlayerSelection Instance;

    public GameMode gameMode;
    public int map;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            // Returning here stops the duplicate from replacing Instance.
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
