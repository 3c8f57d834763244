/*
 * A designer-editable asset holding the rage gained per thing and per person.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Paramters", menuName = "Paramters")]
public class Parameters : ScriptableObject
{
    [Header("Rage")]
    public float ragePerThing;
    public float ragePerPerson;
}
