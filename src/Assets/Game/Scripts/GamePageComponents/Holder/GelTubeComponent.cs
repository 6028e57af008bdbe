/*
 * Handles the gel bottle. Start records the local position of the bottle's parent. While usable in
 * phase COVERING_CREAM, touching a collider named Crack whose Cream child is not yet fully opaque
 * sets the trigger flag and caches that crack. Each physics step while the flag is set,
 * MakeToolAction raises the cream with AlfaOut. When AlfaOut returns true, it plays an effect,
 * reports CRACK_CREAMING and hides the crack's outside; the crack itself stays for polishing.
 */
using GameApp;
using GameUtilits;
using UnityEngine;

public class GelTubeComponent : MonoBehaviour
{
    const string CRACK = "Crack";
    const string CREAM = "Cream";

    //насколько прибавляется прозрачность крема за шаг
    float _coverRate = 0.02f;

    #region PRIVATE_DATA

    GameCore.Managers.IGameplayManager _gamePlay;
    GameObject _cacheCollision;

    bool _isInTrigger;

    #endregion

    #region CYCLES

    public bool IsUsable { get; set; }

    void Start()
    {
        _gamePlay = Game.Instance.GetManager<GameCore.Managers.IGameplayManager>();

        GameData.PositionHolder.SetGelBottlePosition(gameObject.transform.parent.localPosition);
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        // Unlike the brush, there is no in-hand check: only the trigger flag counts.
        if (_isInTrigger)
        {
            MakeToolAction();
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (!IsUsable)
            return;

        //work with collider: трещина, ещё не покрытая кремом
        if (collider.name == CRACK &&
            Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() ==
            GameData.Enumerators.GamePhases.COVERING_CREAM &&
            collider.transform.Find(CREAM).GetComponent<SpriteRenderer>().color.a < 1f)
        {
            _isInTrigger = true;

            if (_cacheCollision == null)
            {
                // Only the first crack touched is cached until an exit clears it.
                _cacheCollision = collider.gameObject;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        // Leaving any Crack collider clears the state, even one that was not cached.
        if (collider.name == CRACK)
        {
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
            //крем проявляется на трещине; трещина остаётся для полировки
            if (AlfaController.AlfaOut(_cacheCollision.transform.Find(CREAM).GetComponent<SpriteRenderer>(), _coverRate))
            {
                // Reached once AlfaOut on the cream, stepped by _coverRate, returns true.
                GameCore.Managers.IGamepageFunctionality page =
                    Game.Instance.GetManager<GameCore.Managers.IUIManager>().GetCurrentPage() as GameCore.Managers.IGamepageFunctionality;

                page.PlayEffect(_cacheCollision.transform.position);

                _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.CRACK_CREAMING);

                // The flag and cache are cleared so the next stay can pick a new crack.
                _isInTrigger = false;
                _cacheCollision.GetComponent<C_OutSidePart>().f_Hide();
                _cacheCollision = null;
            }
        }
    }

    #endregion
    #endregion
}
