using UnityEngine;

/// <summary>
/// Tilt steering: tilting the device holds the left or right button of the Manual controls.
/// Controlls.Switchuser turns it on and off.
/// </summary>
public class WheelRotate : MonoBehaviour
{
    // A tilt smaller than this steers neither way.
    private float deadZone = 0.1f;

    public virtual void Update()
    {
        GameManager.Instance.left = Input.acceleration.x < -deadZone;
        GameManager.Instance.right = Input.acceleration.x > deadZone;
    }
}
