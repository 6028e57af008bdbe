/*
 * Polishes a Crack object in the POLISHING phase. OnTriggerStay2D caches the first Crack touched.
 * While contact lasts, FixedUpdate calls MakeToolAction on each physics tick, which starts the
 * rotator animation, shows bubbles, reports progress and passes a step of Time.deltaTime * 0.2 to
 * AlfaController.AlfaIn. That call is made for the crack's Cream and YellowTooth children and for
 * the crack itself. Only the crack's own result decides completion, which deactivates it and
 * clears the contact. Update counts down a one-second timer that each action resets, so the
 * bubbles and animation stop about a second after polishing pauses.
 */
using GameApp;
using GameUtilits;
using UnityEngine;

public class PolishingToolComponent : MonoBehaviour
{
    Animator _anim;

    float _stopAnimationTimer;
    /// <summary>
    /// Seconds the rotator and bubbles keep running after the last action.
    /// </summary>
    float _timerValue = 1.0f;

    const string YELLOW_TOOTH = "YellowTooth";
    const string ROTATOR = "Rotator";

    #region PRIVATE_DATA

    GameCore.Managers.IGameplayManager _gamePlay;
    GameObject _bubblePoint;
    GameObject _cacheCollision;
    bool _isInTrigger;

    #endregion

    #region EXTERNAL_METHODS

    #endregion

    #region CYCLES

    public bool IsUsable { get; set; }

    void Start()
    {
        GameData.PositionHolder.SetPolishingMachineToolStartPosition(gameObject.transform.parent.localPosition);

        _anim = gameObject.transform.parent.Find(ROTATOR).GetComponent<Animator>();
        _gamePlay = Game.Instance.GetManager<GameCore.Managers.IGameplayManager>();
        _bubblePoint = gameObject.transform.parent.Find("BubblePoint").gameObject;
        _bubblePoint.SetActive(false);
        // The rotator animates only while the tool is working.
        _anim.enabled = false;
    }

    void Update()
    {
        if (_stopAnimationTimer > 0)
        {
            _stopAnimationTimer -= Time.deltaTime;
        }

        // Example: the last action sets the timer to 1.0, so at 60 frames per second the bubbles
        // go off after about 60 frames.
        if (_stopAnimationTimer <= 0 && _bubblePoint.activeInHierarchy)
        {
            _bubblePoint.SetActive(false);
            _anim.enabled = false;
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
        if (collider.name == "Crack" &&
            Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() ==
            GameData.Enumerators.GamePhases.POLISHING)
        {
            _isInTrigger = true;

            if (_cacheCollision == null)
            {
                _cacheCollision = collider.gameObject;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Not gated by IsUsable, so leaving the crack always stops the sound, bubbles and
        // animation.
        if (collision.name == "Crack")
        {
            C_Audio.f_StopPeriod();
            _isInTrigger = false;
            _bubblePoint.gameObject.SetActive(false);
            _cacheCollision = null;
            _anim.enabled = false;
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
            _anim.enabled = true;
            _stopAnimationTimer = _timerValue;

            _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.POLISHING);

            if (!_bubblePoint.activeInHierarchy)
            {
                _bubblePoint.SetActive(true);
            }

            // Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s each tick passes
            // 0.004. The results for these two children are ignored.
            AlfaController.AlfaIn(_cacheCollision.transform.Find("Cream").GetComponent<SpriteRenderer>(), Time.deltaTime * 0.2f);
            AlfaController.AlfaIn(_cacheCollision.transform.Find(YELLOW_TOOTH).GetComponent<SpriteRenderer>(), Time.deltaTime * 0.2f);

            //dirty check
            if (AlfaController.AlfaIn(_cacheCollision.GetComponent<SpriteRenderer>(), Time.deltaTime * 0.2f))
            {
                GameCore.Managers.IGamepageFunctionality page =
                    Game.Instance.GetManager<GameCore.Managers.IUIManager>().GetCurrentPage() as GameCore.Managers.IGamepageFunctionality;

                page.PlayEffect(_cacheCollision.transform.position);
                _cacheCollision.gameObject.SetActive(false);

                _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.POLISHING);

                _isInTrigger = false;
                _cacheCollision = null;

                C_Audio.f_StopPeriod();
            }
        }
    }

    #endregion
    #endregion
}
