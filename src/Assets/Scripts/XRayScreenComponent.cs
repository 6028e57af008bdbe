/*
 * Runs the X-ray screen in the RENTGEN phase. Entering a collider while unused arms a 0.5 s dwell
 * and plays eDerma. The next stay step after the dwell stops dragging, triggers "PlayAnim" and
 * schedules ScaningFinished, which reports PHLUS_SCAN progress 2 s later.
 */
using GameApp;
using GameCore.Managers;
using UnityEngine;
using GameData;

public class XRayScreenComponent : MonoBehaviour
{
    private bool _isUsed;

    private IGameplayManager _gamePlay;
    Animator anim;

    private float _currentTime = 0f;
    private float _targetTime = 0.5f;

    private bool _canBeUsed = false;
    private bool _isTargeted = false;

    private void Start()
    {
        _gamePlay = Game.Instance.GetManager<IGameplayManager>();
        _isUsed = false;
        PositionHolder.SetXRayScreenToolStartPosition(this.gameObject.transform.parent.localPosition);
        anim = transform.parent.GetComponent<Animator>();
    }

    private void Update()
    {
        if (_isTargeted == true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _targetTime)
            {
                _canBeUsed = true;
            }
        }
    }

    /// <summary>
    /// Any exit during RENTGEN rewinds the dwell.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collider)
    {
        if (Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState() == GameData.Enumerators.GamePhases.RENTGEN)
        {
            _canBeUsed = false;
            _isTargeted = false;
            _currentTime = 0f;
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        // The stay step does not filter by collider name. Setting _isUsed blocks re-arming on
        // later entries, so the scan runs only once.
        if(_canBeUsed == true)
        {
            transform.parent.GetComponent<DragHandler>().isDragActive = false;
            anim.SetTrigger("PlayAnim");
            Game.Instance.GetManager<ITimerManager>().AddTimer(ScaningFinished, new object[] { collider.transform }, 2f, false);
            _isUsed = true;
            _isTargeted = false;
            _canBeUsed = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState() == GameData.Enumerators.GamePhases.RENTGEN)
        {
            if (_isUsed == false)
            {
                _isTargeted = true;
                C_Audio.f_PlayOneShot(C_Audio.EnumSoundFx.eDerma);
            }
        }
    }

    private void ScaningFinished(object[] obj)
    {
        _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.PHLUS_SCAN);
    }
}
