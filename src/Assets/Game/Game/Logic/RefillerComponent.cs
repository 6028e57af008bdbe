/*
 * Refills a syringe when a collider named exactly "Syringe" enters this trigger, but only while
 * the gameplay manager reports the injection phase and the syringe reports that it is empty.
 */
using GameCore.Managers;
using GameData.Enumerators;
using UnityEngine;

public class RefillerComponent : MonoBehaviour
{
    private SyringeComponent _syringe;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (GameApp.Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState() == GamePhases.INJECTION)
        {
            if (collider.name == "Syringe")
            {
                // The SyringeComponent on the child "SyringePointer" is looked up once and cached,
                // and every later contact reuses it.
                if (_syringe == null)
                {
                    _syringe = collider.transform.Find("SyringePointer").GetComponent<SyringeComponent>();
                }

                if (_syringe.isEmpty)
                {
                    _syringe.RefillSyringe();
                }
            }
        }
    }
}
