using UnityEngine;

/// <summary>
/// The flying enemy; while one is in the scene the angels stand.
/// </summary>
public class FollowingEye : MonoBehaviour
{
}
