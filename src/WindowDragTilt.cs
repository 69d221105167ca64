using UnityEngine;

/// <summary>
/// Marks a dragged window that tilts as it moves; UIDragWindowLimit then keeps it on the screen.
/// </summary>
public class WindowDragTilt : MonoBehaviour
{
}
