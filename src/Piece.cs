using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(MeshCollider))]
// осколки взорванного объекта
public class Piece : MonoBehaviour
{
    bool isReadyToVanish;
    MeshCollider meshCollider;

    void Start()
    {
        // Pieces are removed after 20 seconds at most, or earlier once they leave view after
        // the first 10 seconds.
        transform.gameObject.layer = 9; // перемещаем на Piece слой, чтобы не сталкивались с трубой

        StartCoroutine(ReadyToVanshRoutine());

        // набстройка коллайдера
        meshCollider = GetComponent<MeshCollider>();
        // Needs to be convex because a non-kinematic Rigidbody cannot use a concave MeshCollider.
        meshCollider.convex = true;

        Destroy(gameObject, 20.0f);
    }

    void OnBecameInvisible()
    {
        // Before the 10 second delay, pieces leaving view are kept, so they are not lost right
        // after the blast.
        if (isReadyToVanish)
            Destroy(gameObject);
    }

    IEnumerator ReadyToVanshRoutine()
    {
        yield return new WaitForSeconds(10f);
        isReadyToVanish = true;
    }
}
