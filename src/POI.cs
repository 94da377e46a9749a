using UnityEngine;

/// Point Of Interest
/// MonoBehaviour that manages the rotation and position of a marker for a target point.
/// 
/// The marker takes the rotation of the player indicator.
/// As long as the target is closer to the player than a certain threshold the marker is updated:
/// when it is near the player it is placed at the target position, otherwise it is held
/// at a fixed distance from the player in the direction of the target.
/// 
/// If the target is further from the player than the threshold its position is not updated.
public class POI : MonoBehaviour
{

    public Transform target;
    private PlayerIndicator _playerIndicator;
    private Vector3 _playerDistance;
    /// <summary>
    /// Compared with a squared horizontal length, so 20000 means a range of about 141 units.
    /// </summary>
    private float stickyDistanceTreshold = 20000.0F;

    void Awake()
    {
        _playerIndicator = FindObjectOfType<PlayerIndicator>();
    }

    void Update()
    {
        if (_playerIndicator != null && _playerIndicator.player)
        {
            UpdateRotation();
            UpdatePosition();
            // Computed after UpdatePosition, so positioning uses last frame's offset. On the first
            // frame the offset is zero, which places the marker on the target.
            _playerDistance = new Vector3(
                target.position.x - _playerIndicator.player.position.x,
                0,
                target.position.z - _playerIndicator.player.position.z
            );
        }
    }

    private void UpdateRotation()
    {
        transform.rotation = _playerIndicator.transform.rotation;
    }

    private void UpdatePosition()
    {
        if (_playerDistance.sqrMagnitude < stickyDistanceTreshold)
        {
            // 3600 is 60 squared, the same radius ClampMagnitude uses below, so both branches
            // agree at the boundary.
            if (_playerDistance.sqrMagnitude > 3600.0F)
            {
                var newPos = _playerIndicator.player.transform.position + Vector3.ClampMagnitude(_playerDistance, 60);
                transform.position = new Vector3(
                    newPos.x,
                    PlayerIndicator.INDICATOR_HEIGHT,
                    newPos.z
                );
            }
            else
            {
                transform.position = new Vector3(
                    target.position.x,
                    PlayerIndicator.INDICATOR_HEIGHT,
                    target.position.z
                );
            }
        }
    }
}
