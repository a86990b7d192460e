/*
 * Serializable settings holding a target, event names, a cache flag and a delay, with no logic of
 * their own.
 */
using UnityEngine;

[System.Serializable]
public class iTweenObj
{
    public GameObject Target;
    public string[] EventNames;
    public bool UseCache;
    public float Delay;
}
