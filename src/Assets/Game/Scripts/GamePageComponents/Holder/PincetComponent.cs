/*
 * Lets the tweezers pick up a Rabbish object and drop it into the bin. SetUsagePossability must
 * enable the tool before any trigger reacts. In the PINCET phase, touching Rabbish while nothing
 * is held reparents it under the closed jaws' HolderPoint and shows the bin. Touching the Bin then
 * reserves a slot, reparents the held object to it and starts a repeating timer that runs
 * MoveToBin until the object settles. Only one object is held at a time, and _rabbishPart tracks
 * it.
 */
using GameApp;
using UnityEngine;

public class PincetComponent : MonoBehaviour
{
    #region CONSTANTS

    const int SORTING_ORDER = -7;
    public const string OPEN = "Open";
    public const string CLOSED = "Closed";


    #endregion

    #region PRIVATE_DATA

    bool _isReadyToUse = false;
    Vector3 _binHolderPoint = new Vector3(1.0f, 0.5f, 0);
    /// <summary>
    /// Final local scale that an object shrinks to inside the bin.
    /// </summary>
    Vector3 _binScaleFactor = new Vector3(0.8f, 0.8f, 1.0f);

    GameCore.Managers.IGameplayManager _gamePlay;

    GameObject _openParts;
    GameObject _closeParts;
    GameObject _holderPoint;
    GameObject _rabbishPart;

    GameCore.Managers.IGamepageFunctionality _gamepage;

    GameCore.Managers.ITimerManager _timer;

    #endregion

    #region CYCLES

    public bool IsUsable { get; set; }

    void Start()
    {
        _gamePlay = Game.Instance.GetManager<GameCore.Managers.IGameplayManager>();

        _openParts = gameObject.transform.Find(OPEN).gameObject;
        _closeParts = gameObject.transform.Find(CLOSED).gameObject;
        _holderPoint = _closeParts.transform.Find("HolderPoint").gameObject;

        _closeParts.SetActive(false);
        GameData.PositionHolder.SetPincetPosition(gameObject.transform.localPosition);

        _gamepage =
            Game.Instance.GetManager<GameCore.Managers.IUIManager>().GetCurrentPage() as GameCore.Managers.IGamepageFunctionality;

        _timer = Game.Instance.GetManager<GameCore.Managers.ITimerManager>();
    }

    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (!IsUsable)
            return;

        if (_isReadyToUse)
        {
            //take disease module
            if (Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() ==
                GameData.Enumerators.GamePhases.PINCET &&
                collider.name == "Rabbish" &&
                _rabbishPart == null)
            {
                GameCore.Managers.IGamepageFunctionality page =
                    Game.Instance.GetManager<GameCore.Managers.IUIManager>().GetCurrentPage() as GameCore.Managers.IGamepageFunctionality;

                page.PlayEffect(collider.transform.position);

                //take link
                _rabbishPart = collider.gameObject;

                //set parent
                collider.gameObject.transform.SetParent(_holderPoint.transform, false);
                // Fixed sorting order while the piece is held; the bin branch assigns a new one.
                collider.gameObject.GetComponent<SpriteRenderer>().sortingOrder = SORTING_ORDER;
                // Parenting with worldPositionStays false, then setting a zero local position,
                // snaps the piece exactly onto HolderPoint.
                collider.gameObject.transform.localPosition = Vector3.zero;

                _openParts.SetActive(false);
                _closeParts.SetActive(true);

                _gamepage.BinControll(true);
            }

            //move to bin
            if (collider.name == "Bin")
            {
                // Touching the bin with empty jaws does nothing. Unlike the pickup branch, this
                // branch does not check the game phase.
                if (_rabbishPart == null)
                    return;

                GameObject obj = _rabbishPart;

                // The dropped piece loses its collider, so it cannot be picked up again from the
                // bin.
                obj.GetComponent<BoxCollider2D>().enabled = false;

                _rabbishPart = null;

                //link to free point
                GameCore.Model.HolderPoint point = collider.GetComponent<BinComponent>().GetFreePoint();
                point.IsBusy = true;
                // Reparenting with worldPositionStays true keeps the piece where it is, so
                // MoveToBin can animate it from the jaws to the slot.
                obj.transform.SetParent(point.Position, true);
                _openParts.SetActive(true);
                _closeParts.SetActive(false);

                // Each slot layer stacks above a base of -15; for example, LayerNumber 2 gives
                // sorting order -13.
                obj.GetComponent<SpriteRenderer>().sortingOrder = -15 + point.LayerNumber;

                // Repeats every 0.01 s. The slot transform and the object travel in an object
                // array that MoveToBin unpacks and passes back to StopTimer.
                _timer.AddTimer(MoveToBin, new object[] { point.Position, obj }, 0.01f, true);

                _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.RABBISH);
            }
        }
    }

    #endregion

    #region ExternalHandlers

    public void SetUsagePossability(bool value)
    {
        _isReadyToUse = value;
    }

    #endregion

    #region MoveToBin

    /// <summary>
    /// Each call moves the object toward the slot at 1 unit per second, shrinks its scale toward
    /// 0.8 at 1 per second and turns its Euler angles toward zero at 20 degrees per second. Once
    /// both x and y are within 0.1 of the slot (a square window, not a distance), it stops its
    /// timer, snaps the scale and hides the bin if nothing new is held.
    /// </summary>
    void MoveToBin(object[] obj)
    {
        Transform storedPointTransform = obj[0] as Transform;
        GameObject objectToMove = obj[1] as GameObject;

        //move to the point
        objectToMove.transform.position = Vector3.MoveTowards(objectToMove.transform.position, storedPointTransform.position, Time.deltaTime * 1.0f);

        //change scale
        objectToMove.transform.localScale = Vector3.MoveTowards(objectToMove.transform.localScale, _binScaleFactor, Time.deltaTime * 1.0f);

        //change rotate position
        objectToMove.transform.eulerAngles = Vector3.MoveTowards(objectToMove.transform.eulerAngles, Vector3.zero, Time.deltaTime * 20.0f);

        //finish movement
        if (objectToMove.transform.position.x < storedPointTransform.position.x + 0.1f)
        {
            if (objectToMove.transform.position.x > storedPointTransform.position.x - 0.1f)
            {
                if (objectToMove.transform.position.y > storedPointTransform.position.y - 0.1f)
                {
                    if (objectToMove.transform.position.y < storedPointTransform.position.y + 0.1f)
                    {
                        _timer.StopTimer(MoveToBin, obj);
                        objectToMove.transform.localScale = _binScaleFactor;
                        objectToMove.GetComponent<BoxCollider2D>().enabled = false;
                        objectToMove = null;

                        if (_rabbishPart == null)
                        {
                            _gamepage.BinControll(false);
                        }
                    }
                }
            }
        }
    }

    #endregion
}
