using UnityEngine;

/// <summary>
/// The circle that MoveControl holds on to; it has no behaviour of its own.
/// </summary>
public class CircleTrigger : MonoBehaviour {
}
