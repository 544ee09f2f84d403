/*
 * Spins the attached object every frame by a per-second Euler rotation, scaled by frame time.
 */
using LANTAVAN;
using UnityEngine;

public class AutoRotation : MonoBehaviour
{
    [SerializeField, Header("Rotation Per Second")]
    private Vector3 _amount;

    #region private object references
    private Transform _transform;
    #endregion

    private void Start()
    {
        _transform = transform;
    }

    private void Update()
    {
        // Scaling by deltaTime keeps the turning speed independent of frame rate.
        _transform.Rotate(_amount * Time.deltaTime);
    }
}
