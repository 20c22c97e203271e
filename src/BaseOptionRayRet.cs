/*
 * Carries a success flag together with a GameObject and a Vector3 position.
 */
using UnityEngine;
public struct BaseOptionRayRet
{
    public bool isSuccess { get; set; }
    public GameObject ColliderObj { get; set; }
    
    public Vector3 ColliderPos { get; set; }

}
