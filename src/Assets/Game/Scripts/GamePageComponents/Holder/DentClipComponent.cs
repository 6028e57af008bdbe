/*
 * Tooth-pulling clip: during the DENT_CLIP phase, holding it for half a second over a part whose
 * parent is named BadTeeth takes that part, and touching the Bin afterwards drops it into a free
 * holder point of the bin. Update counts the dwell time, OnTriggerStay2D starts the take or the
 * drop, and a looping timer running MoveToBin glides the dropped part into its point. Each take
 * and each drop reports TEETH_PULLING progress, and the page's bin control is switched on when a
 * part is taken and off once a dropped part settles.
 */
using GameApp;
using UnityEngine;

public class DentClipComponent : MonoBehaviour
{
    #region CONSTANTS

    const string BAD_TEETH = "BadTeeth";
    const string HOLDER_POINT = "HolderPoint";
    const string BIN = "Bin";

    #endregion

    #region PRIVATE_DATA

    //сколько щипцы держат над больным зубом, прежде чем его вытащить (зуб в это время шатается)
    float _targetTime = 0.5f;
    /// <summary>
    /// Seconds of continuous contact with a bad tooth; Update adds to it only while _isTargeted,
    /// and an exit or a take resets it to 0.
    /// </summary>
    float _currentTime;

    bool _isTargeted;
    /// <summary>
    /// Becomes true once _currentTime reaches _targetTime, and OnTriggerStay2D takes the tooth only
    /// then.
    /// </summary>
    bool _canBeUsed;

    /// <summary>
    /// Scale that a dropped part shrinks toward in MoveToBin and is snapped to on arrival.
    /// </summary>
    Vector3 _binScaleFactor = new Vector3(0.8f, 0.8f, 1.0f);

    GameCore.Managers.IGameplayManager _gamePlay;
    GameCore.Managers.IGamepageFunctionality _gamepage;
    GameCore.Managers.ITimerManager _timer;

    /// <summary>
    /// Child named HolderPoint of this tool's parent; a taken part is parented to it so that it
    /// moves with the clip.
    /// </summary>
    Transform _holderPoint;

    #endregion

    #region PUBLIC_DATA

    //больной зуб, который держат щипцы (его проверяет BadTeethShakeComponent)
    public GameObject badToothPart;

    //можно ли вернуть щипцы на место (нельзя, пока в них зуб)
    public bool canReturn = true;

    #endregion

    #region CYCLES

    public bool IsUsable { get; set; }

    /// <summary>
    /// _gamepage comes from an as cast, so it is null when the current page does not implement
    /// IGamepageFunctionality.
    /// </summary>
    void Start()
    {
        _gamePlay = Game.Instance.GetManager<GameCore.Managers.IGameplayManager>();

        _holderPoint = gameObject.transform.parent.Find(HOLDER_POINT);

        GameData.PositionHolder.SetDentClipPosition(gameObject.transform.parent.localPosition);

        _gamepage =
            Game.Instance.GetManager<GameCore.Managers.IUIManager>().GetCurrentPage() as GameCore.Managers.IGamepageFunctionality;

        _timer = Game.Instance.GetManager<GameCore.Managers.ITimerManager>();
    }

    /// <summary>
    /// Dwell timer: at 60 frames per second deltaTime is about 0.0167, so about 30 frames of
    /// contact reach 0.5 seconds.
    /// </summary>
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

    void OnTriggerStay2D(Collider2D collider)
    {
        if (!IsUsable)
            return;

        // Outside the DENT_CLIP phase, neither a take nor a drop happens.
        if (Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() !=
            GameData.Enumerators.GamePhases.DENT_CLIP)
            return;

        //take bad tooth
        if (collider.transform.parent.name == BAD_TEETH && badToothPart == null)
        {
            // Set before the _canBeUsed check, so the dwell keeps counting across the stay calls
            // that return early.
            _isTargeted = true;

            if (!_canBeUsed)
                return;

            TakeTooth(collider.gameObject);
        }

        //move to bin
        if (collider.name == BIN && badToothPart != null)
        {
            // A drop needs a carried part, so touching the bin with an empty clip does nothing.
            DropToBin(collider.GetComponent<BinComponent>());
        }
    }

    /// <summary>
    /// Leaving any BadTeeth part restarts the dwell, so the half second of contact must be
    /// continuous.
    /// </summary>
    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.transform.parent.name == BAD_TEETH)
        {
            _isTargeted = false;
            _canBeUsed = false;
            _currentTime = 0;
        }
    }

    #endregion

    #region ACTION_METHODS

    /// <summary>
    /// Clears the dwell so the next tooth needs a fresh half second, and sets canReturn false while
    /// the part is carried.
    /// </summary>
    void TakeTooth(GameObject tooth)
    {
        _isTargeted = false;
        _canBeUsed = false;
        _currentTime = 0;

        _gamepage.PlayEffect(tooth.transform.position);

        //take link
        badToothPart = tooth;
        canReturn = false;

        // Turning off the part's polygon collider keeps the carried part from firing this tool's
        // BadTeeth trigger again.
        tooth.GetComponent<PolygonCollider2D>().enabled = false;
        tooth.GetComponent<C_OutSidePart>().f_Hide();

        //set parent
        tooth.transform.SetParent(_holderPoint, false);
        // With worldPositionStays false and a zero local position, the part sits exactly on the
        // holder point.
        tooth.transform.localPosition = Vector3.zero;

        _gamepage.BinControll(true);

        _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.TEETH_PULLING);
    }

    /// <summary>
    /// badToothPart is cleared and canReturn restored before the glide, so a new take can start
    /// while this part is still moving.
    /// </summary>
    void DropToBin(BinComponent bin)
    {
        GameObject obj = badToothPart;

        badToothPart = null;
        canReturn = true;

        // Disables the CircleCollider2D on the part's first child, which the part is expected to
        // have.
        obj.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = false;

        //link to free point
        GameCore.Model.HolderPoint point = bin.GetFreePoint();
        point.IsBusy = true;
        // Reparenting keeps the world position, so the glide starts where the clip let go.
        obj.transform.SetParent(point.Position, true);

        // Sorting order is -15 plus the point's layer; for example, layer 2 gives -13, so parts in
        // higher layers draw over lower ones.
        obj.GetComponent<SpriteRenderer>().sortingOrder = -15 + point.LayerNumber;

        // Runs MoveToBin every 0.01 seconds in a loop; the parameter array is kept so that
        // StopTimer can find this timer among several.
        _timer.AddTimer(MoveToBin, new object[] { point.Position, obj }, 0.01f, true);

        _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.TEETH_PULLING);
    }

    #endregion

    #region MoveToBin

    /// <summary>
    /// Each tick moves the part toward its point by deltaTime units, moves its scale toward
    /// _binScaleFactor, and turns its angles by 20 × deltaTime degrees; for example, at a deltaTime
    /// of 0.02, a part 1 unit away needs about 45 ticks to come within 0.1.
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
        if (Vector2.Distance(objectToMove.transform.position, storedPointTransform.position) < 0.1f)
        {
            // Stops only this part's timer, matched by the same array; the scale snaps because it
            // may not have reached 0.8 yet.
            _timer.StopTimer(MoveToBin, obj);
            objectToMove.transform.localScale = _binScaleFactor;

            // Bin control goes off only if the clip is not already carrying another part.
            if (badToothPart == null)
            {
                _gamepage.BinControll(false);
            }
        }
    }

    #endregion
}
