/*
 * Sprays a CutBox in the SCAR_CURE phase; this is the same object name whose Cut child
 * KnifeComponent grows. While the tool overlaps it, FixedUpdate calls MakeToolAction on each
 * physics tick. That call reports progress and calls AlfaController.AlfaIn on the Cut child's
 * sprite with step 0.008. Until AlfaIn returns true, the spray effect stays on and its one-second
 * timer is refreshed, and Update hides the effect once the timer runs out. When it returns true,
 * the CutBox object is deactivated, the effect and looping sound stop and the contact state is
 * cleared.
 */
using GameApp;
using GameUtilits;
using UnityEngine;

public class SprayComponent : MonoBehaviour
{
    #region PRIVATE_DATA

    bool _isCured;

    float _stopAnimationTimer;
    /// <summary>
    /// Seconds the spray effect stays visible after the last unfinished action.
    /// </summary>
    float _timerValue = 1.0f;

    GameCore.Managers.IGameplayManager _gamePlay;
    const string CUT = "Cut";
    const string EFFECT = "SprayEffect";

    GameObject _sprayEffect;
    GameObject _cacheCollision;
    bool _isInTrigger;

    #endregion

    #region EXTERNAL_METHODS

    #endregion

    #region CYCLES

    public bool IsUsable { get; set; }

    void Start()
    {
        _gamePlay = Game.Instance.GetManager<GameCore.Managers.IGameplayManager>();
        _stopAnimationTimer = _timerValue;

        _sprayEffect = gameObject.transform.parent.Find(EFFECT).gameObject;
        _sprayEffect.SetActive(false);

        _isCured = false;

        GameData.PositionHolder.SetSprayToolStartPosition(gameObject.transform.parent.localPosition);
    }

    void Update()
    {
        if (_stopAnimationTimer > 0)
        {
            _stopAnimationTimer -= Time.deltaTime;
        }

        if (_stopAnimationTimer <= 0 && _sprayEffect.activeInHierarchy)
        {
            _sprayEffect.SetActive(false);
        }
    }


    void FixedUpdate()
    {
        if (_isInTrigger)
        {
            MakeToolAction();
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (!IsUsable)
            return;

        //work with collider
        if (Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() ==
            GameData.Enumerators.GamePhases.SCAR_CURE &&
            !_isCured && collider.name == "CutBox")
        {
            _isInTrigger = true;

            // Keeps the first CutBox touched until the tool leaves it.
            if (_cacheCollision == null)
            {
                _cacheCollision = collider.gameObject;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        // Not gated by IsUsable, so leaving always resets the contact, effect and sound.
        if (collider.name == "CutBox")
        {
            _isInTrigger = false;
            _cacheCollision = null;
            _sprayEffect.SetActive(false);
            C_Audio.f_StopPeriod();
        }
    }

    #endregion

    #region ACTION_METHODS

    #region TOOL_ACTION_METHODS

    void MakeToolAction()
    {
        if (_cacheCollision != null)
        {
            C_Audio.f_PlayPeriod();

            // Progress is reported on every tick of contact, and once more on completion.
            _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.SCAR);

            //dirty check
            if (AlfaController.AlfaIn(_cacheCollision.transform.Find(CUT).gameObject.GetComponent<SpriteRenderer>(), 0.008f))
            {
                GameCore.Managers.IGamepageFunctionality page =
                    Game.Instance.GetManager<GameCore.Managers.IUIManager>().GetCurrentPage() as GameCore.Managers.IGamepageFunctionality;

                page.PlayEffect(_cacheCollision.transform.position);


                _cacheCollision.gameObject.SetActive(false);

                _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.SCAR);

                _isInTrigger = false;
                _cacheCollision = null;
                // The effect is hidden here directly instead of waiting for the timer.
                _sprayEffect.SetActive(false);
                C_Audio.f_StopPeriod();
            }
            else
            {
                _sprayEffect.gameObject.SetActive(true);
                _stopAnimationTimer = _timerValue;
            }
        }
    }

    #endregion
    #endregion
}
