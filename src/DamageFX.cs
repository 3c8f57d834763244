/*
 * Removes its game object two seconds after it starts.
 */
using UnityEngine;

public class DamageFX : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 2);
    }
}
