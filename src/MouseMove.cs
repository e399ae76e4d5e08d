/*
 * Offsets this object from its start position by the mouse position mapped to -1..1 per screen
 * axis, times _sensitivity; at the default, a cursor at the right edge adds 0.5 to x.
 */
using UnityEngine;

public class MouseMove : MonoBehaviour
{
    private Vector3 _originalPos;
    [SerializeField] private float _sensitivity = 0.5f;

    private void Start()
    {
        _originalPos = transform.position;
    }

    private void Update()
    {
        Vector3 mousePos = Input.mousePosition;
        mousePos.x /= Screen.width;
        mousePos.y /= Screen.height;
        mousePos.x -= 0.5f;
        mousePos.y -= 0.5f;
        mousePos *= 2f * _sensitivity;
        transform.position = _originalPos + mousePos;
    }
}
