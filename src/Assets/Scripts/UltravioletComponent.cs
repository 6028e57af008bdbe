/*
 * Whitens teeth in the MAKE_TEETH_WHITE phase. Staying on "DirtForWhite" caches that object and
 * sets a flag. FixedUpdate then runs MakeToolAction every fixed step, playing the period sound and
 * reporting WHITING progress. When AlfaController.AlfaIn reports the patch done, the dirt is
 * hidden and the state is cleared.
 */
using GameApp;
using GameCore.Managers;
using GameData;
using UnityEngine;
using GameUtilits;

public class UltravioletComponent : MonoBehaviour
{
    private float _timerValue = 1.0f;
    private float _stopAnimationTimer;
    private IGameplayManager _gamePlay;
    private GameObject _ultravioletEffect;
    private GameObject _cacheCollision;
    private bool _isInTrigger;

    public bool IsUsable { get; set; }

    private void Start()
    {
        _gamePlay = Game.Instance.GetManager<IGameplayManager>();
        _stopAnimationTimer = _timerValue;
        _ultravioletEffect = gameObject.transform.parent.Find("UltravioletBeen").gameObject;
        _ultravioletEffect.SetActive(false);
        PositionHolder.SetUltravioletToolStartPosition(this.gameObject.transform.parent.localPosition);
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        // Runs once per fixed step while the flag holds. Exit or a finished patch clears it.
        if (_isInTrigger == true)
        {
            MakeToolAction();
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        if(IsUsable == false)
            return;

        if (Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState() == GameData.Enumerators.GamePhases.MAKE_TEETH_WHITE)
        {
            if (collider.name == "DirtForWhite")
            {
                _isInTrigger = true;
                _cacheCollision = collider.gameObject;
            }
        }
    }

    /// <summary>
    /// Exit is gated by neither IsUsable nor phase, so the sound always stops on leaving dirt.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name =="DirtForWhite")
        {
            _isInTrigger = false;
            C_Audio.f_StopPeriod();
        }
    }

    private void MakeToolAction()
    {
        if (_cacheCollision != null)
        {
            C_Audio.f_PlayPeriod();
            _stopAnimationTimer = _timerValue;
            _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.WHITING);

            // AlfaIn is called on the dirt sprite with 0.01 each step. When it returns true, the
            // effect plays, the dirt is deactivated, WHITING is reported again and f_Hide runs.
            // The cache is then cleared, so later steps do nothing.
            if (AlfaController.AlfaIn(_cacheCollision.GetComponent<SpriteRenderer>(), 0.01f))
            {
                var page =
                    Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;

                    page.PlayEffect(_cacheCollision.transform.position);
                _cacheCollision.gameObject.SetActive(false);
                _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.WHITING);
                _isInTrigger = false;
                _cacheCollision.GetComponent<C_OutSidePart>().f_Hide();
                _cacheCollision = null;
                C_Audio.f_StopPeriod();
            }
        }
    }
}
