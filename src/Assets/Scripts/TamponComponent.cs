/*
 * Cleans "Pus" in the COTTON phase. Each stay step tints the tampon, fades the pus alpha by
 * _healRate, adds the same amount to _usage and reports TAMPON_ACTION progress. A pass ends by
 * swapping to the "Used" sprite, marking the tampon healed and calling BinControll(true). A healed
 * tampon touching "Bin" claims a free holder slot, loses dragging and is glided into place by a
 * timer.
 */
using GameApp;
using GameCore.Managers;
using GameCore.Model;
using UnityEngine;
using GameData;

public class TamponComponent : MonoBehaviour
{
    private Vector3 _binHolderPoint = new Vector3(1f, 0.5f, 0f);
    /// <summary>
    /// Scale the tampon eases toward while gliding into the bin, and is snapped to on arrival.
    /// </summary>
    private Vector3 _binScaleFactor = new Vector3(0.8f, 0.8f, 1f);

    /// <summary>
    /// Amount taken from the pus alpha, and added to _usage, on each Pus stay step.
    /// </summary>
    private float _healRate = 0.007f;

    public bool IsUsable { get; set; }

    /// <summary>
    /// Set once a pass finishes. It stops further cleaning and unlocks the Bin branch.
    /// </summary>
    private bool _ishealed;

    private IGameplayManager _gamePlay;
    private IGamepageFunctionality _gamepage;
    /// <summary>
    /// Running total of _healRate applied by this tampon, checked against 0.4 and 1.02.
    /// </summary>
    private float _usage;
    private SpriteRenderer _selfImage;
    private SpriteRenderer _usedImage;
    private ITimerManager _timer;

    public Vector2 startPosition;

    private void Start()
    {
        _gamePlay = Game.Instance.GetManager<IGameplayManager>();
        _selfImage = GetComponent<SpriteRenderer>();
        _usedImage = transform.Find("Used").GetComponent<SpriteRenderer>();
        _gamepage =
            Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;
        // Stores the local position as the start and makes the tampon usable immediately.
        PositionHolder.SetTamponToolStartPosition(this.gameObject.transform.localPosition);
        _timer = Game.Instance.GetManager<ITimerManager>();
        startPosition = transform.localPosition;
        IsUsable = true;
    }

    private void Update()
    {
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        if (IsUsable == false)
            return;

        if (collider.name == "Pus" && (Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState() == GameData.Enumerators.GamePhases.COTTON) && _ishealed == false)
        {
            Color color = _selfImage.color;
            // The blue channel drops 0.005 per step, tinting the tampon as it is used.
            color.b -= 0.005f;
            _selfImage.color = color;
            DiseaseReaction(collider.transform);
            C_Audio.f_PlayPeriod();
        }
        if (collider.name == "Bin" && (Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState() == GameData.Enumerators.GamePhases.COTTON) && _ishealed)
        {
            // Claims the bin's free slot and switches off collider and dragging. The used sprite
            // is stacked at sorting order -16 plus the slot's LayerNumber, and the tampon is
            // reparented to the slot keeping its world pose.
            HolderPoint point = collider.GetComponent<BinComponent>().GetFreePoint();
            point.IsBusy = true;
            transform.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            transform.gameObject.GetComponent<DragHandler>().isDragActive = false;
            transform.gameObject.GetComponent<DragHandler>().StopMyCoroutins();
            transform.gameObject.GetComponent<DragHandler>().enabled = false;
            _usedImage.sortingOrder = -16 + point.LayerNumber;
            gameObject.transform.SetParent(point.Position, true);
            _timer.AddTimer(MoveToBin, new object[] { point.Position }, 0.01f, true);
        }
    }

    /// <summary>
    /// With pus point 0, a pass finishes at a usage of 0.4, about 58 steps; it resets the pus alpha
    /// to 0.7 and raises the point. The second test groups as (usage at least 1.02 and point 1) or
    /// (alpha at most 0). From 0.7, 100 steps bring alpha to zero, sooner than the 146 needed for
    /// 1.02.
    /// </summary>
    private void DiseaseReaction(Transform disease)
    {
        Color color = disease.GetComponent<SpriteRenderer>().color;
        color.a -= _healRate;
        _usage += _healRate;

        _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.TAMPON_ACTION);
        disease.GetComponent<SpriteRenderer>().color = color;
        if (_usage >= 0.4f && disease.GetComponent<PusComponent>().point == 0)
        {
            var page =
                Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;

            page.PlayEffect(disease.position);
            color = disease.GetComponent<SpriteRenderer>().color;
            color.a = 0.7f;
            disease.GetComponent<SpriteRenderer>().color = color;
            disease.GetComponent<PusComponent>().IncreaseValue();
            _selfImage.enabled = false;
            _usedImage.enabled = true;
            _ishealed = true;
            _gamepage.BinControll(true);
        }
        else if (_usage >= 1.02f && disease.GetComponent<PusComponent>().point == 1 || color.a <= 0f)
        {
            var page =
                Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;

            page.PlayEffect(disease.position);
            _selfImage.enabled = false;
            _usedImage.enabled = true;
            _gamepage.BinControll(true);
            // The used sprite and BinControll(true) apply either way. The tampon is marked healed,
            // and the pus hidden, only while the pus is still active.
            if (!disease.gameObject.activeInHierarchy)
                return;
            _ishealed = true;
            disease.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Repeats until within 0.1 of the slot on x and y. It then snaps the scale, disables the
    /// collider, reports progress and calls BinControll(false).
    /// </summary>
    private void MoveToBin(object[] obj)
    {
        Transform bin = obj[0] as Transform;
        if(this.gameObject == null)
        {
            _timer.StopTimer(MoveToBin);
            return;
        }
        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position,
               bin.position, Time.deltaTime * 1f);
        gameObject.transform.localScale =
            Vector3.MoveTowards(gameObject.transform.localScale, _binScaleFactor, Time.deltaTime * 1f);

        gameObject.transform.eulerAngles =
            Vector3.MoveTowards(gameObject.transform.eulerAngles, Vector3.zero, Time.deltaTime * 20f);

        if(gameObject.transform.position.x < bin.position.x + 0.1f && gameObject.transform.position.x > bin.position.x -0.1f
            && gameObject.transform.position.y > bin.position.y - 0.1f && gameObject.transform.position.y < bin.position.y + 0.1f)
        {
            _timer.StopTimer(MoveToBin);
            gameObject.transform.localScale = _binScaleFactor;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.TAMPON_ACTION);
            _gamepage.BinControll(false);
        }
    }
}
