/*
 * Collects Animators and starts or stops their playback.
 */
using UnityEngine;

namespace GameCore.Managers
{
    public interface IAnimationController
    {
        void AddAnimators(params Animator[] anim);

        void StartPlayAnim();

        void StopPlayAnim();
    }
}
