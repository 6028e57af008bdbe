/*
 * Applies filling gel from the bottle to a caries piece in the GEL phase. Entering the
 * PlombaBottle loads the tool and hides its sprites, and leaving the bottle shows them again.
 * Keeping the loaded tool on CariesPart3 for at least _targetTime seconds, timed in Update, fires
 * one application. Drag is suspended, the animation plays, progress is reported, and 0.8 s later
 * StartBackMotion calls OnEndDrag. Each application uses up the load, so the tool must touch the
 * bottle again before the next one.
 */
using GameApp;
using GameUtilits;
using UnityEngine;

public class PlombaToolComponent : MonoBehaviour
{
    /// <summary>
    /// Required continuous contact time; at 60 frames per second this is about 30 frames.
    /// </summary>
    float _targetTime = 0.5f;

    #region PRIVATE_DATA

    GameCore.Managers.IGameplayManager _gamePlay;
    SpriteRenderer _toolRenderer;
    SpriteRenderer _gelRenderer;
    Animator _anim;
    bool _isAbleToUse;

    bool _isTargeted;
    bool _canBeUsed;

    PlombaToolDragComponent _drag;

    float _currentTime;

    GameCore.Managers.ITimerManager _timer;

    #endregion

    #region EXTERNAL_METHODS

    #endregion

    #region CYCLES

    public bool IsUsable { get; set; }
    public bool IsIgnoreEndOfDrag { get; set; }

    void Start()
    {
        _gamePlay = Game.Instance.GetManager<GameCore.Managers.IGameplayManager>();

        _gelRenderer = gameObject.GetComponent<SpriteRenderer>();
        _gelRenderer.enabled = false;

        _toolRenderer = gameObject.transform.parent.GetComponent<SpriteRenderer>();

        GameData.PositionHolder.SetPlombaToolStartPosition(gameObject.transform.parent.parent.localPosition);

        _anim = transform.parent.GetComponent<Animator>();
        _drag = transform.parent.parent.GetComponent<PlombaToolDragComponent>();

        _timer = Game.Instance.GetManager<GameCore.Managers.ITimerManager>();
    }

    void Update()
    {
        if (_isTargeted)
        {
            _currentTime += Time.deltaTime;

            if (_currentTime >= _targetTime)
            {
                _canBeUsed = true;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "PlombaBottle")
        {
            _isAbleToUse = true;
            _gelRenderer.enabled = false;
            _toolRenderer.enabled = false;
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (!IsUsable)
            return;

        //work with collider
        if (Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() ==
            GameData.Enumerators.GamePhases.GEL
            && collider.name == "CariesPart3")
        {
            // The dwell timer runs while the tool touches the piece, even when the tool is not
            // loaded.
            _isTargeted = true;

            if (_isAbleToUse)
            {
                if (!_canBeUsed)
                    return;

                C_Audio.f_PlayOneShot(21);

                //custom drag managment
                _drag.isDragActive = false;

                _anim.SetTrigger("PlayAnim");

                // One-shot timer; IsIgnoreEndOfDrag stays true until StartBackMotion clears it 0.8
                // s later.
                _timer.AddTimer(StartBackMotion, null, 0.8f, false);   
                IsIgnoreEndOfDrag = true;

                _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.CARIES_PART_3);

                _isAbleToUse = false;

                // Called with 0.34 per application; the piece is deactivated and hidden only when
                // AlfaIn returns true.
                if (AlfaController.AlfaIn(collider.GetComponent<SpriteRenderer>(), 0.34f))
                {
                    GameCore.Managers.IGamepageFunctionality page =
                        Game.Instance.GetManager<GameCore.Managers.IUIManager>().GetCurrentPage() as GameCore.Managers.IGamepageFunctionality;

                    page.PlayEffect(collider.transform.position);

                    collider.gameObject.SetActive(false);

                    collider.GetComponent<C_OutSidePart>().f_Hide();
                }

                _gelRenderer.enabled = false;

                // Resetting the dwell state means the next application needs another full 0.5 s of
                // contact after reloading.
                _canBeUsed = false;
                _currentTime = 0;
                _isTargeted = false;
            }
        }
    }

    void StartBackMotion(object obj)
    {
        IsIgnoreEndOfDrag = false;
        _drag.OnEndDrag(null);
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.name == "PlombaBottle")
        {
            _gelRenderer.enabled = true;
            _toolRenderer.enabled = true;
        }

        // Leaving the piece discards any partial dwell time, so the 0.5 s must be continuous.
        if (collider.name == "CariesPart3")
        {
            _isTargeted = false;
            _canBeUsed = false;
            _currentTime = 0;
        }


    }

    #endregion

    #region ACTION_METHODS

    #region TOOL_ACTION_METHODS


    #endregion
    #endregion
}
