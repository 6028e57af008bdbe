/*
 * Receives an animal-choice button click with its AnimalTypes value and button object.
 */
using GameData.Enumerators;
using UnityEngine;

namespace GameCore.Managers
{
    public interface IChooseGamePage
    {
        void ButtonClickHandler(AnimalTypes type, GameObject button);
    }
}
