/*
 * Drives a shake animation on the parent's Animator while a collider named "CollisionObject"
 * touches this trigger during the DENT_CLIP phase. If that clip holds a bad tooth part, shaking
 * stops; if not, it starts. Leaving the trigger stops it in any phase.
 */
using GameApp;
using GameData.Enumerators;
using UnityEngine;

public class BadTeethShakeComponent: MonoBehaviour {
    private Animator _anim;
    private const string STOP_SHAKE = "StopShake";
    private const string START_SHAKE = "StartShake";
    private const string COLLISION_OBJECT = "CollisionObject";
    // Use this for initialization
    void Start () {
        // The Animator lives on the parent, so the parent must have one.
        _anim = gameObject.transform.parent.GetComponent<Animator>();
    }
	
    // Update is called once per frame
    void Update () {
		
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() == GamePhases.DENT_CLIP &&
            collider.name == COLLISION_OBJECT)
        {
            // The colliding object must carry a DentClipComponent.
            GameObject badToothPart = collider.gameObject.GetComponent<DentClipComponent>().badToothPart;
            if (badToothPart != null)
            {
                // Stop is sent without the enabled check that guards the start trigger.
                _anim.SetTrigger(STOP_SHAKE);
            }
            else
            {
                if (_anim.enabled)
                {
                    _anim.SetTrigger(START_SHAKE);
                }
            }
        }
    }

    /// <summary>
    /// Same rule as on enter, repeated on every physics step while contact lasts, so the trigger is
    /// set again each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collider) {
        if (Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() == GamePhases.DENT_CLIP &&
            collider.name == COLLISION_OBJECT)
        {
            GameObject badToothPart = collider.gameObject.GetComponent<DentClipComponent>().badToothPart;
            if (badToothPart != null)
            {
                _anim.SetTrigger(STOP_SHAKE);
            }
            else
            {
                if (_anim.enabled)
                {
                    _anim.SetTrigger(START_SHAKE);
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        // No phase check here: any exit of the clip stops the shake.
        if (collider.name == COLLISION_OBJECT)
        {
            if (_anim.enabled)
            {
                _anim.SetTrigger(STOP_SHAKE);
            }
        }
    }
}
