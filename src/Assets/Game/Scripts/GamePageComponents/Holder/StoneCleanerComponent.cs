/*
 * Scrapes Stone objects in the CLEANING_STONES phase. OnTriggerStay2D caches the touched stone on
 * every call, so with overlapping stones the most recently reported one is worked. While contact
 * lasts, FixedUpdate calls MakeToolAction on each physics tick. That call shows the stone effect,
 * refreshes its one-second timer, reports progress and calls AlfaController.AlfaIn on the stone's
 * sprite with step 0.01. Once AlfaIn returns true, the stone is deactivated and hidden, and the
 * contact state and sound are cleared. Update hides the effect when the timer runs out.
 */
using GameApp;
using GameUtilits;
using UnityEngine;

public class StoneCleanerComponent : MonoBehaviour
{
    float _healRate = 0.2f;

    float _stopAnimationTimer;
    /// <summary>
    /// Seconds the stone effect stays visible after the last action.
    /// </summary>
    float _timerValue = 1.0f;

    #region PRIVATE_DATA

    GameCore.Managers.IGameplayManager _gamePlay;
    GameObject _stoneEffect;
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

        _stoneEffect = gameObject.transform.parent.Find("StoneEffect").gameObject;
        _stoneEffect.SetActive(false);

        GameData.PositionHolder.SetStoneToolStartPosition(gameObject.transform.parent.localPosition);
    }

    void Update()
    {
        if (_stopAnimationTimer > 0)
        {
            _stopAnimationTimer -= Time.deltaTime;
        }

        if (_stopAnimationTimer <= 0 && _stoneEffect.activeInHierarchy)
        {
            _stoneEffect.SetActive(false);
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
            GameData.Enumerators.GamePhases.CLEANING_STONES &&
            collider.name == "Stone")
        {
            _isInTrigger = true;
            // Unlike the laser, polishing and spray tools, this replaces the cache on each stay
            // callback instead of keeping the first.
            _cacheCollision = collider.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        // Not gated by IsUsable, so leaving a stone always resets the contact, effect and sound.
        if (collider.name == "Stone")
        {
            _cacheCollision = null;
            _isInTrigger = false;
            _stoneEffect.gameObject.SetActive(false);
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
            if (!_stoneEffect.gameObject.activeInHierarchy)
            {
                _stoneEffect.gameObject.SetActive(true);
            }

            C_Audio.f_PlayPeriod();

            _stopAnimationTimer = _timerValue;

            // Reported on every tick of contact, and once more when the stone is removed.
            _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.STONES);

            //dirty check
            if (AlfaController.AlfaIn(_cacheCollision.GetComponent<SpriteRenderer>(), 0.01f))
            {
                GameCore.Managers.IGamepageFunctionality page =
                    Game.Instance.GetManager<GameCore.Managers.IUIManager>().GetCurrentPage() as GameCore.Managers.IGamepageFunctionality;

                page.PlayEffect(_cacheCollision.transform.position);
                _cacheCollision.SetActive(false);

                _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.STONES);


                _isInTrigger = false;
                _cacheCollision.GetComponent<C_OutSidePart>().f_Hide();
                _cacheCollision = null;

                C_Audio.f_StopPeriod();
            }
        }
    }

    #endregion
    #endregion
}
