/*
 * Plays an animation on a randomly chosen registered character at a fixed interval. AddAnimators
 * fills the list, StartPlayAnim registers the random picker with the timer manager at a 3-second
 * interval, and StopPlayAnim removes it by the same method reference.
 */
using GameData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameCore.Managers
{
    /// <summary>
    /// Контроллер, который запускает анимации случайных персонажей по таймеру.
    /// </summary>
    public class BaseAnimationController : IAnimationController
    {
        protected List<Animator> animators;

        protected ITimerManager _timer;

        private System.Random _random;


        public BaseAnimationController()
        {
            animators = new List<Animator>();
            _timer = GameApp.Game.Instance.GetManager<ITimerManager>();
            _random = new System.Random();
        }

        public void AddAnimators(params Animator[] anim)
        {
            if (animators == null)
            {
                animators = new List<Animator>();
            }
            for (int i = 0; i < anim.Length; i++)
            {
                // Duplicates are kept, so an animator added twice is picked twice as often.
                animators.Add(anim[i]);
            }
        }

        public void StartPlayAnim()
        {
            _timer.AddTimer(StartPlayAnimationsRandomly, null, 3f, true);
        }

        public void StopPlayAnim()
        {
            _timer.StopTimer(StartPlayAnimationsRandomly);
        }

        /// <summary>
        /// Устанавливает триггер для случайного персонажа из списка
        /// </summary>
        /// <param name="obj">Ничего</param>
        private void StartPlayAnimationsRandomly(object obj)
        {
            if (animators == null)
                return;
            // у каждого контроллера свой экземпляр Random
            int randChar = _random.Next(0, animators.Count);
            // Next's upper bound is exclusive, so with three animators the index is 0, 1 or 2.
            animators[randChar].SetTrigger("PlayAnim");
        }

    }
}
