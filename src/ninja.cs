/*
 * Unity component that plays a named clip on this GameObject's Animation component.
 */
using System;
using UnityEngine;

[Serializable]
public class ninja : MonoBehaviour
{
    public virtual void PlayAnimationClip(string anim)
    {
        // Needs an Animation component on this same GameObject.
        GetComponent<Animation>().Play(anim);
    }

    public virtual void Main()
    {
            
    }
}
