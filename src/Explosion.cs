using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Explosion : MonoBehaviour
{
    Rigidbody rb;

    [SerializeField] float force = 1000f; // сила с которой будут разлетаться осколки
    [SerializeField] float radius = 100f; // радиус разлетания осколков

    List<MeshCollider> colliders = new List<MeshCollider>(); // колайдеры объекта

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        rb.useGravity = false;
    }

    public void Explode()
    {
        // Each collider's object must carry a Rigidbody, or GetComponent returns null and AddForce
        // throws.
        foreach (Collider coll in colliders)
        {
            // отсоединяем от родителя
            coll.transform.SetParent(null);

            // добавляем взрыв этому коллайдеру
            Rigidbody pieceRb = coll.GetComponent<Rigidbody>();
            pieceRb.AddExplosionForce(force, transform.position, radius);
        }
    }

    // сохраняем все коллайдеры осколков
    public void AddCollider(MeshCollider coll)
    {
        colliders.Add(coll);
    }
}
