/*
 * Static wrappers that load an animator controller or a prefab from Resources by path; a missing
 * asset yields null.
 */
using UnityEngine;

public class ResourceLoader
{
    public static RuntimeAnimatorController GetAnimator(string path)
    {
        return Resources.Load<RuntimeAnimatorController>(path);
    }

    public static GameObject GetGameObject(string path)
    {
        return Resources.Load<GameObject>(path);
    }

}
