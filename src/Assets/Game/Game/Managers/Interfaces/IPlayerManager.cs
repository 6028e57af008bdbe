/*
 * Takes the chosen AnimalTypes value and a call to heal the animal.
 */
using GameData.Enumerators;

namespace GameCore.Managers
{
    public interface IPlayerManager
    {
        void ChooseAnimal(AnimalTypes type);

        void HealAnimal();
    }
}
