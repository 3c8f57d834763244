/*
 * Spins the object continuously at rotVector degrees per second on each axis.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    [SerializeField] private Vector3 rotVector;

    private void Update()
    {
        transform.Rotate(rotVector * Time.deltaTime);
    }
}
