/*
 * Restarts an Animation component's default clip on BeginPlay; Stop halts it and samples the clip
 * at time 0, posing the object as on its first frame. Nothing happens while Clip is null.
 */
using UnityEngine;

public class AnimationPlayClip : AnimationBase
{
    public Animation Clip;

    public override void BeginPlay()
    {
        if (Clip == null)
        {
            return;
        }

        Clip.Stop();

        if (Clip.clip != null)
        {
            string clipName = Clip.clip.name;
            Clip.Play(clipName);
        }
    }


    public override void Stop()
    {
        if (Clip == null)
        {
            return;
        }

        Clip.Stop();

        if (Clip.clip != null)
        {
            Clip.clip.SampleAnimation(Clip.gameObject, 0);
        }
    }

    [ContextMenu("BeginPlay")]
    void ExecuteBeginPlay()
    {
        BeginPlay();
    }

    [ContextMenu("Stop")]
    void ExecuteStop()
    {
        Stop();
    }
}
