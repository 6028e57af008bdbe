/*
 * Holds a queue of all four AnimalTypes values 0 to 3 in random order. A chosen animal moves to
 * the end of the queue once it is healed.
 */
using System.Collections.Generic;
using GameCore.Managers;
using GameData.Enumerators;
using UnityEngine;
using Random = UnityEngine.Random;

namespace GameCore.Managers
{
    public class PlayerManager : IManager,IPlayerManager
    {
        public bool IsInited
        {
            get; 
            set;
        }

        private List<AnimalTypes> _animalsQueue;
        private AnimalTypes animalToHeal;
        
        public void Deactivate()
        {

        }

        public void Init()
        {
            _animalsQueue = new List<AnimalTypes>();
            RandomInset();
        }

        public void Update()
        {
            
        }

        private void RandomInset()
        {
            // The int overload of Random.Range excludes 4, so values 0 to 3 are drawn, and only
            // new ones are kept until four distinct values are in. The result is a random order of
            // 0 to 3.
            while (_animalsQueue.Count != 4)
            {
                var type = (AnimalTypes) Random.Range(0, 4);
                if (_animalsQueue.Contains(type) == false)
                {
                    _animalsQueue.Add(type);
                }
            }
        }

        /// <summary>
        /// Moves the animal picked through ChooseAnimal to the back: [2,0,3,1] with 0 healed
        /// becomes [2,3,1,0].
        /// </summary>
        public void HealAnimal()
        {
            _animalsQueue.Remove(animalToHeal);
            _animalsQueue.Add(animalToHeal);
        }

        /// <summary>
        /// Returns the live list, so callers see later changes to it.
        /// </summary>
        public List<AnimalTypes> GetAnimals()
        {
            return _animalsQueue;
        }

        public void RandomizeQueue()
        {
            _animalsQueue.Clear();
            RandomInset();
        }

        public void ChooseAnimal(AnimalTypes type)
        {
            animalToHeal = type;
        }
    }
}
