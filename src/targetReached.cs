using UnityEngine;

/// <summary>
/// A bus target marker; BsController only looks it up.
/// </summary>
public class targetReached : MonoBehaviour
{
}
