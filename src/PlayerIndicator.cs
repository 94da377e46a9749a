/*
 * Each frame, keeps this marker over the player at a fixed height. At start it makes the minimap
 * camera its child, so the camera follows the marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerIndicator : MonoBehaviour {
    /// <summary>
    /// Shared with the opponent and target markers so all of them sit at one height.
    /// </summary>
    public static float INDICATOR_HEIGHT = 150.0f;
    public Transform player;

    void Start ()
    {
        Transform minimapCamera = GameObject.Find("MinimapCamera").transform;
        minimapCamera.parent = transform;
        // Centres the camera on the marker but keeps its local depth.
        minimapCamera.localPosition 
            = new Vector3(0, 0, minimapCamera.localPosition.z);

    }

    void Update () {

        if (player == null) return;

        transform.position = new 
            Vector3(
                player.position.x,
                INDICATOR_HEIGHT,
                player.position.z
                );

        // Ninety degrees about x lays the marker flat; y copies the player's heading.
        transform.rotation =
            Quaternion.Euler(
                new Vector3(90.0f, player.rotation.eulerAngles.y, 0.0f)
                );
    }
}
