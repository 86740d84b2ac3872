using UnityEngine;

/// <summary>
/// Steering wheel of the race HUD; touchrace hides it while the pause dialog is open.
/// </summary>
public class Rotation : MonoBehaviour {
}
