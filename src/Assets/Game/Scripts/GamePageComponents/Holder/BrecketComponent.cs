/*
 * Handles a bracket in the hand. While it is held and usable in phase BRECKETS_SET, touching a
 * collider with ToothTypeComponent makes that collider the holder. Once DragHandler marks the
 * bracket released with a holder still set, Update calls SetOnTooth. SetOnTooth stops the drag and
 * fixes the bracket onto the holder. It then tells the page which tooth got it and reports
 * BRECKETS progress.
 */
using GameApp;
using UnityEngine;

public class BrecketComponent : MonoBehaviour
{
    #region PRIVATE_DATA

    GameCore.Managers.IGameplayManager _gamePlay;

    //держатель зуба, над которым брекет в руке
    Collider2D _holder;

    #endregion

    #region PUBLIC_DATA

    //брекет в руке (выставляет DragHandler)
    public bool isInHand;

    //куда DragHandler возвращает брекет
    public Vector3 startPosition;

    #endregion

    #region CYCLES

    public bool IsUsable { get; set; }

    void Start()
    {
        _gamePlay = Game.Instance.GetManager<GameCore.Managers.IGameplayManager>();

        startPosition = gameObject.transform.localPosition;
    }

    void Update()
    {
        //брекет отпущен над держателем: остаётся на зубе
        if (!isInHand && _holder != null)
        {
            SetOnTooth();
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (!IsUsable || !isInHand)
            return;

        //work with collider
        if (Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() ==
            GameData.Enumerators.GamePhases.BRECKETS_SET &&
            collider.GetComponent<ToothTypeComponent>() != null)
        {
            // A later holder overwrites an earlier one, so the last one touched wins.
            _holder = collider;
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        //ушли с держателя, пока брекет в руке
        if (isInHand && collider == _holder)
        {
            _holder = null;
        }
    }

    #endregion

    #region ACTION_METHODS

    void SetOnTooth()
    {
        ToothTypeComponent tooth = _holder.GetComponent<ToothTypeComponent>();
        DragHandler drag = gameObject.GetComponent<DragHandler>();

        //DragHandler больше не двигает брекет
        drag.isDragActive = false;
        // Dragging, its coroutines and the bracket's own collider are all switched off, so nothing
        // moves or triggers it again.
        drag.StopMyCoroutins();
        drag.enabled = false;
        gameObject.GetComponent<Collider2D>().enabled = false;

        //брекет остаётся на зубе
        gameObject.transform.SetParent(_holder.transform, true);
        gameObject.transform.localPosition = Vector3.zero;
        // Because the bracket is now a child of the holder, a zero start position sends any return
        // to the holder's origin.
        startPosition = Vector3.zero;

        // The holder's collider goes off, so no other bracket can take this tooth.
        _holder.enabled = false;
        _holder = null;

        GameCore.Managers.IGamepageFunctionality page =
            Game.Instance.GetManager<GameCore.Managers.IUIManager>().GetCurrentPage() as GameCore.Managers.IGamepageFunctionality;

        // The page both plays the effect and, as IBreckets, records the bracket by tooth number
        // and whether it is a top tooth.
        page.PlayEffect(gameObject.transform.position);
        ((GameCore.Managers.IBreckets)page).SetBrecket(tooth.numberOfTooth, tooth.isTop);

        _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.BRECKETS);
    }

    #endregion
}
