/*
 * Handles the toothbrush. Start records the name and local position of the brush's parent. While
 * the brush is held and usable in phase TOOTH_BRUSH, touching a collider named Dirt sets the
 * trigger flag and caches that dirt. Each physics step, while the flag is set and the brush is
 * held, MakeToolAction brushes the cached dirt. Once AlfaIn returns true, the dirt is hidden with
 * an effect and its outside.
 */
using GameApp;
using GameUtilits;
using UnityEngine;

public class BrushComponent : MonoBehaviour
{
    const string DIRT = "Dirt";

    #region PRIVATE_DATA

    GameCore.Managers.IGameplayManager _gamePlay;
    GameObject _cacheCollision;

    bool _isInTrigger;

    #endregion

    #region PUBLIC_DATA

    //щётка в руке (выставляет DragHandler)
    public bool isInHand;

    #endregion

    #region CYCLES

    public bool IsUsable { get; set; }

    void Start()
    {
        _gamePlay = Game.Instance.GetManager<GameCore.Managers.IGameplayManager>();

        GameData.PositionHolder.SetToothbrushPosition(gameObject.transform.parent.name, gameObject.transform.parent.localPosition);
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        if (_isInTrigger && isInHand)
        {
            MakeToolAction();
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (!IsUsable || !isInHand)
            return;

        //work with collider
        if (collider.name == DIRT &&
            Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() ==
            GameData.Enumerators.GamePhases.TOOTH_BRUSH)
        {
            _isInTrigger = true;

            // Only the first dirt touched is cached, and the periodic sound starts then. Other
            // dirt does not replace it until this one is cleared.
            if (_cacheCollision == null)
            {
                C_Audio.f_PlayPeriod();
                _cacheCollision = collider.gameObject;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving any Dirt collider clears the state, even one that was not cached.
        if (collision.name == DIRT)
        {
            C_Audio.f_StopPeriod();
            _isInTrigger = false;
            _cacheCollision = null;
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

            // Reports DIRT progress on every physics step while brushing, and once more when the
            // dirt is done.
            _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.DIRT);

            //dirty check
            if (AlfaController.AlfaIn(_cacheCollision.GetComponent<SpriteRenderer>(), 0.01f))
            {
                // Reached once AlfaIn on the dirt's sprite, called with 0.01, returns true.
                GameCore.Managers.IGamepageFunctionality page =
                    Game.Instance.GetManager<GameCore.Managers.IUIManager>().GetCurrentPage() as GameCore.Managers.IGamepageFunctionality;

                page.PlayEffect(_cacheCollision.transform.position);
                _cacheCollision.gameObject.SetActive(false);

                _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.DIRT);

                _isInTrigger = false;
                // The dirt's C_OutSidePart hides its outside; the lookup runs after the dirt has
                // been deactivated.
                _cacheCollision.GetComponent<C_OutSidePart>().f_Hide();
                _cacheCollision = null;

                // Stops the sound started on the first touch.
                C_Audio.f_StopPeriod();
            }
        }
    }

    #endregion
    #endregion
}
