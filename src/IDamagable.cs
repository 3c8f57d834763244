using UnityEngine;

/// <summary>
/// Anything a weapon can hurt; pos is where the hit landed.
/// </summary>
public interface IDamagable
{
    void TakeDamage(float damage, Vector3 pos);
}
