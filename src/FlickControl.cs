using UnityEngine;

/// <summary>
/// Flick-to-roll input on the ball; HUDController turns it off while a ball is being picked.
/// </summary>
public class FlickControl : MonoBehaviour
{
}
