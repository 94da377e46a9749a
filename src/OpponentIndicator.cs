/*
 * Each frame, keeps this marker over the opponent at the shared indicator height, laid flat and
 * turned to the opponent's heading.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpponentIndicator : MonoBehaviour {

    public Transform opponent;

    private void Update()
    {
        // Nothing moves until an opponent is assigned.
        if (opponent == null) return;
        transform.position = new
            Vector3(
            opponent.position.x,
            PlayerIndicator.INDICATOR_HEIGHT,
            opponent.position.z
            );

        transform.rotation =
            Quaternion.Euler(
                new Vector3(90.0f, opponent.rotation.eulerAngles.y, 0.0f)
                );
    }
}
