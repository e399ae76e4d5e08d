/*
 * Turns this object each frame toward a point that eases from the world origin toward the target,
 * scaled by _speed.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour
{
    [SerializeField] private Transform _target;
    private Vector3 _lookAtTarget;
    [SerializeField] private float _speed = 0.5f;

    private void Update()
    {
        _lookAtTarget = Vector3.Lerp(_lookAtTarget, _target.position, Time.deltaTime * _speed);
        transform.LookAt(_lookAtTarget);
    }
}
