/*
 * BeginPlay and Stop are empty hooks that animation subclasses override.
 */
using UnityEngine;

public class AnimationBase : MonoBehaviour
{
    public virtual void BeginPlay()
    {
    }

    public virtual void Stop()
    {
    }
}
