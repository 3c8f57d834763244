/*
 * Base for trigger volumes: Unity calls these collision hooks, and subclasses override them.
 */
using UnityEngine;

public class Trigger : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider other){}
    public virtual void OnTriggerExit(Collider other){}
}
