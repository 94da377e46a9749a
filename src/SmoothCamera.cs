using UnityEngine;

/// <summary>The third-person camera: stays behind and above its target, turning with its yaw.</summary>
public class SmoothCamera : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (target == null) return;
        transform.rotation = Quaternion.Euler(0, target.eulerAngles.y, 0);
        transform.position = target.position + transform.rotation * new Vector3(0, 2f, -4f);
    }
}
