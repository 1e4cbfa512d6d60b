using UnityEngine;

/// <summary>
/// Marker on the main camera; PlayerMovement fetches it but uses no member.
/// </summary>
public class CameraZoom : MonoBehaviour
{
}
