/*
 * Runs the syringe tool in the INJECTION phase. While the tool stays on an "InjectTarget" or
 * "Target" collider, Update counts contact time. After half a second each stay step reports
 * SYRINGE progress, drains the y scale of the sibling "Medicine" and raises the sibling "Stylus".
 * A "Target" also loses 25 HP per step, and once its HP is no longer positive it is hidden and the
 * syringe is marked empty. Dropping the tool on "Bin" hands the parent to a timer that glides it
 * into the bin. RefillSyringe starts another timer that restores the medicine until its scale
 * reaches 1.
 */
using GameApp;
using GameCore.Managers;
using GameData;
using UnityEngine;

public class SyringeComponent : MonoBehaviour
{
    private Vector3 _binHolderPoint = new Vector3(1f, 0.5f, 0f);
    /// <summary>
    /// Scale the parent eases toward while MoveToBin glides it in, and is snapped to on arrival.
    /// </summary>
    private Vector3 _binScaleFactor = new Vector3(0.8f, 0.8f, 1f);
    /// <summary>
    /// Seconds of unbroken contact Update must count before _canBeUsed lets a stay step inject.
    /// </summary>
    private float _targetTime = 0.5f;
    /// <summary>
    /// Countdown for the eAnesthesia sound. Entering "Target" sets it to 0.08 and stay steps tick
    /// it down. It is parked at -1 whenever it is idle, so the sound plays once per contact.
    /// </summary>
    private float m_spriczSoundDelay = -1f;
    /// <summary>
    /// Medicine y scale drained per injecting step. Each refill tick restores this minus 0.01. From
    /// a full 1, roughly 18 InjectTarget steps reach the 0.1 cutoff.
    /// </summary>
    private const float _medicineHealStep = 0.05f;
    /// <summary>
    /// Stylus rise per injecting step. Each refill tick lowers it by this minus 0.01, which is
    /// 0.045.
    /// </summary>
    private const float _stylusHealStep = 0.055f;

    public bool IsUsable { get; set; }
    /// <summary>
    /// Set when the medicine runs out or a target is finished. It blocks further injecting until
    /// RefillTimer clears it.
    /// </summary>
    public bool isEmpty;

    private int _indexer;

    private IGameplayManager _gamePlay;
    private IGamepageFunctionality _gamepage;
    private Animator _anim;
    private Transform _medicine;
    private Transform _stylus;
    private Transform _parent;
    private ITimerManager _timer;

    private float _currentTime = 0f;

    private bool _canBeUsed = false;
    private bool _isTargeted = false;

    private SyringeDragComponent _drag;

    /// <summary>
    /// Caches the parts that hang off the parent, because the parent is what later gets scaled,
    /// moved and reparented. The parent's local position is stored as the tool's start position.
    /// </summary>
    private void Start()
    {
        _gamePlay = Game.Instance.GetManager<IGameplayManager>();
        PositionHolder.SetSyringeToolStartPosition(this.gameObject.transform.parent.localPosition);
        _medicine = transform.parent.Find("Medicine");
        _stylus = transform.parent.Find("Stylus");
        _gamepage =
            Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;
        _anim = transform.parent.GetComponent<Animator>();
        _timer = Game.Instance.GetManager<ITimerManager>();
        _parent = transform.parent;
        _drag = gameObject.transform.parent.GetComponent<SyringeDragComponent>();
    }

    /// <summary>
    /// Time only accumulates while a stay step has flagged a target, so _canBeUsed flips after 0.5
    /// s of contact. Leaving a collider in OnTriggerExit2D rewinds the count.
    /// </summary>
    private void Update()
    {
        if (_isTargeted == true)
        {
            _currentTime += Time.deltaTime;
            if(_currentTime >= _targetTime)
            {
                _canBeUsed = true;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == "Target")
        {
            m_spriczSoundDelay = 0.08f;
        }
    }

    /// <summary>
    /// The sound countdown is reset on leaving "Target" whatever IsUsable is. During INJECTION,
    /// leaving any collider rewinds the dwell, so the half-second wait starts over on the next
    /// contact.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.name == "Target")
        {
            m_spriczSoundDelay = -1f;
        }
        if (IsUsable == false)
            return;

        if (Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState() == GameData.Enumerators.GamePhases.INJECTION)
        {
            _canBeUsed = false;
            _isTargeted = false;
            _currentTime = 0f;
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        if (IsUsable == false)
            return;

        if (Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState() == GameData.Enumerators.GamePhases.INJECTION)
        {
            if (collider.name == "InjectTarget")
            {
                // An empty syringe neither arms the dwell nor drains any further.
                if (isEmpty == true)
                    return;
                _isTargeted = true;
                if(_canBeUsed == true)
                {
                    _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.SYRINGE);
                    _medicine.localScale =
                        new Vector3(_medicine.localScale.x, _medicine.localScale.y - _medicineHealStep, 0f);
                    // The stylus rises only while it is below -1.1, which caps its travel at about
                    // that height.
                    if (_stylus.localPosition.y < -1.1f)
                    {
                        _stylus.localPosition =
                            new Vector3(_stylus.localPosition.x, _stylus.localPosition.y + _stylusHealStep, 0f);
                    }
                    // At 0.1 or less the medicine is zeroed, the effect plays and the dwell state
                    // resets. Progress is then reported a second time within the same step.
                    if (_medicine.localScale.y <= 0.1f)
                    {
                        _medicine.localScale = new Vector3(_medicine.localScale.x, 0f, 0f);

                        var page =
                            Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;

                        page.PlayEffect(collider.transform.position);
                        _canBeUsed = false;
                        _isTargeted = false;
                        _currentTime = 0f;
                        isEmpty = true;
                        _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.SYRINGE);
                    }
                }
            }

            else if (collider.name == "Target")
            {
                // Medicine already at zero marks the syringe empty before the HP check.
                if(_medicine.localScale.y <= 0f)
                {
                    isEmpty = true;
                    _medicine.localScale = new Vector3(_medicine.localScale.x, 0f, 0f);
                }
                TargetHP target = collider.GetComponent<TargetHP>();
                // At 25 HP per injecting step, 400 HP takes 16 steps. The first stay step after HP
                // reaches 0 takes the else branch below.
                if (target.GetHP() > 0)
                {
                    if (isEmpty == true)
                        return;
                    _isTargeted = true;
                    if (_canBeUsed == true)
                    {
                        collider.GetComponent<TargetHP>().DecreaseHP(25);
                        _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.SYRINGE);
                        // Each target step drains 0.06 while at least 0.1 remains, and otherwise
                        // zeroes the scale. From 1, that is about 15 drains and then one zeroing.
                        if (_medicine.localScale.y >= 0.1f)
                        {
                            _medicine.localScale =
                                new Vector3(_medicine.localScale.x, _medicine.localScale.y - _medicineHealStep - 0.01f, 0f);
                        }
                        else
                        {
                            _medicine.localScale = new Vector3(_medicine.localScale.x, 0f, 0f);
                        }
                        if (_stylus.localPosition.y < -1.1f)
                        {
                            _stylus.localPosition =
                                new Vector3(_stylus.localPosition.x, _stylus.localPosition.y + _stylusHealStep + 0.01f, 0f);
                        }
                    }

                    // The countdown only advances while the target still has HP, so the sound
                    // plays about 0.08 s into the contact.
                    if (m_spriczSoundDelay > 0f)
                    {
                        m_spriczSoundDelay -= Time.deltaTime;
                        if (m_spriczSoundDelay <= 0f)
                        {
                            C_Audio.f_PlayOneShot(C_Audio.EnumSoundFx.eAnesthesia);
                            m_spriczSoundDelay = -1f;

                        }
                    }
                }
                else
                {
                    // A target with no HP left ends the contact. The syringe is marked empty
                    // whatever medicine remains, and the target object is deactivated.
                    var page =
                        Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;

                    page.PlayEffect(collider.transform.position);
                    _canBeUsed = false;
                    m_spriczSoundDelay = -1f;
                    _isTargeted = false;
                    isEmpty = true;
                    _currentTime = 0f;
                    target.gameObject.SetActive(false);
                    _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.SYRINGE);
                    _indexer++;
                }
            }

            else if (collider.name == "Bin")
            {
                // Landing on the bin switches off the parent's collider and dragging. The parent
                // is reparented under the bin's HolderPoint, keeping its world pose, and the
                // stored start position is cleared before the glide timer starts.
                Transform holder = collider.transform.Find("HolderPoint");
                _parent.GetComponent<BoxCollider2D>().enabled = false;
                _parent.GetComponent<DragHandler>().isDragActive = false;
                _parent.GetComponent<DragHandler>().enabled = false;
                _parent.SetParent(holder, true);
                PositionHolder.SetSyringeToolStartPosition(Vector3.zero);
                _timer.AddTimer(MoveToBin, new object[] { holder }, 0.01f, true);

                if (m_spriczSoundDelay > 0f)
                {
                    m_spriczSoundDelay -= Time.deltaTime;
                    if (m_spriczSoundDelay <= 0f)
                    {
                        C_Audio.f_PlayOneShot(C_Audio.EnumSoundFx.eAnesthesia);
                        m_spriczSoundDelay = -1f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The timer calls this repeatedly until StopTimer. Each call moves the parent toward the
    /// holder at 1 unit per second of frame time, and eases scale toward _binScaleFactor and
    /// rotation toward zero at 20 degrees per second. Once within 0.1 on both x and y, it snaps the
    /// scale, reports progress and calls BinControll(false).
    /// </summary>
    private void MoveToBin(object[] obj)
    {
        Transform bin = obj[0] as Transform;
        if (this.gameObject == null)
        {
            _timer.StopTimer(MoveToBin);
            return;
        }
        _parent.position = Vector3.MoveTowards(_parent.position,
               bin.position, Time.deltaTime * 1f);
        _parent.localScale =
            Vector3.MoveTowards(_parent.localScale, _binScaleFactor, Time.deltaTime * 1f);

        _parent.eulerAngles =
            Vector3.MoveTowards(_parent.eulerAngles, Vector3.zero, Time.deltaTime * 20f);

        if (_parent.position.x < bin.position.x + 0.1f && _parent.position.x > bin.position.x - 0.1f
            && _parent.position.y > bin.position.y - 0.1f && _parent.position.y < bin.position.y + 0.1f)
        {
            _timer.StopTimer(MoveToBin);
            _parent.localScale = _binScaleFactor;

            _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.SYRINGE);
            _gamepage.BinControll(false);
        }
    }

    /// <summary>
    /// Any running refill is stopped first, so two refill timers never stack.
    /// </summary>
    public void RefillSyringe()
    {
        _timer.StopTimer(RefillTimer);
        _timer.AddTimer(RefillTimer, null, 0.01f, true);
    }

    /// <summary>
    /// Each tick forces the x scale to 1 and adds 0.04 to the medicine's y scale. While the stylus
    /// is above -2.5, it is lowered by 0.045. From empty, 25 ticks reach 1; the scale then snaps to
    /// one, isEmpty clears and the timer stops.
    /// </summary>
    private void RefillTimer(object obj)
    {
        _medicine.localScale =
                        new Vector3(1f, _medicine.localScale.y + _medicineHealStep - 0.01f, 0f);
        if(_stylus.localPosition.y > -2.5f)
        {
            _stylus.localPosition =
                        new Vector3(_stylus.localPosition.x, _stylus.localPosition.y - _stylusHealStep + 0.01f, 0f);
        }
        if (_medicine.localScale.y >= 1.0f)
        {
            isEmpty = false;
            _medicine.localScale = Vector3.one;
            _timer.StopTimer(RefillTimer);
        }
    }
}
