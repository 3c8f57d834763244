/*
 * An empty marker component that CutsceneCharacter searches for to find where a weapon goes.
 */
using UnityEngine;

public class WeaponHandler : MonoBehaviour
{

}
