/*
 * Puts a copy of a weapon prefab at the WeaponHandler found in the scene, using its position and
 * rotation, and parents the copy to it so it moves with it.
 */
using UnityEngine;

public class CutsceneCharacter : MonoBehaviour
{
    private Transform weaponHandler;

    private void Awake()
    {
        weaponHandler = FindObjectOfType<WeaponHandler>().transform;
    }

    public void SetWeapon(GameObject weaponPrefab)
    {
        var weaponObj = Instantiate(weaponPrefab, weaponHandler.position, weaponHandler.rotation);
        weaponObj.transform.SetParent(weaponHandler);
    }
}
