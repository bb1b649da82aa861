/*
 * Gives each component type one shared instance: one found in the scene first, or else one created
 * on a new GameObject.
 */
using UnityEngine;

public class LMMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T mInstance;

    public static T GetInstance()
    {
        if (GetInstanceWithoutCreate() == null)
        {
            mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
        }
        return mInstance;
    }

    public static T GetInstanceWithoutCreate()
    {
        if (mInstance == null)
        {
            // Unity's null check also matches a destroyed component, so a destroyed instance is
            // searched for again.
            mInstance = Object.FindObjectOfType<T>();
        }
        return mInstance;
    }
}
