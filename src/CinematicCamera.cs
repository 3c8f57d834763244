/*
 * Glides this object to a given point at a constant speed. StartMoving launches a coroutine that
 * steps the object toward the point and stops once it is within 0.05 units. Each call starts its
 * own coroutine, and earlier ones are not stopped.
 */
using System.Collections;
using UnityEngine;

public class CinematicCamera : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private Transform destinationTfrom;

    [SerializeField] private float speed = 10;

    private void Start()
    {
    }

    void Update()
    {
    }

    public void StartMoving(Vector3 destination)
    {
        StartCoroutine(MoveRoutine(destination));
    }

    private IEnumerator MoveRoutine(Vector3 destionation)
    {
        var dist = Vector3.Distance(transform.position, destionation);

        // MoveTowards never overshoots, so the loop ends on reaching the point. Each step covers
        // at most speed × deltaTime, for example 10 × 0.016 = 0.16 units.
        while (dist > 0.05f)
        {
            transform.position = Vector3.MoveTowards(transform.position, destionation, speed * Time.deltaTime);
            dist = Vector3.Distance(transform.position, destionation);

            yield return new WaitForSeconds(0.01f);
        }
    }
}
