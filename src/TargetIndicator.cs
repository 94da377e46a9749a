/*
 * Shows the target on the minimap: the marker sits over the target when it is within the radius of
 * the player, and otherwise sits on that circle's edge in the target's direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetIndicator : MonoBehaviour
{

    public Transform player;
    public Transform target;


    private float minimapCameraRadius = 60.0f;
    
  
    void Update()
    {
        if (target == null ||player == null) return;

        // Height is dropped so only horizontal distance counts.
        Vector3 v = new Vector3(
            target.position.x - player.position.x,
            0,
            target.position.z - player.position.z
            );

        if(v.magnitude > minimapCameraRadius)
        {
            // With the target 100 units away, v is shortened to 60 along the same direction, so
            // the marker lands 60 units from the player.
            Vector3 v2 = player.position + Vector3.ClampMagnitude(v, minimapCameraRadius);

            transform.position = new
                Vector3(
                v2.x,
                PlayerIndicator.INDICATOR_HEIGHT,
                v2.z);
        }
        else
        {
            transform.position = new
                Vector3(
                target.position.x,
                PlayerIndicator.INDICATOR_HEIGHT,
                target.position.z);
        }
    }
}
