/*
 * Places an implant in the SETTING_TOOTH phase. Entering "NewTeeth" arms a timer that Update runs,
 * and after 0.5 s of overlap a stay step can place the implant. It succeeds only when the slot's
 * ToothTypeComponent type matches this typeOfTooth. Leaving the slot rewinds the timer.
 */
using GameApp;
using GameCore.Managers;
using UnityEngine;
using GameData;

public class TeethComponent : MonoBehaviour
{
    private IGameplayManager _gamePlay;

    public GameData.Enumerators.TypeOfTooth typeOfTooth;

    public bool IsUsable { get; set; }

    public Vector3 startPosition;

    private float _currentTime = 0f;
    /// <summary>
    /// Seconds of overlap with NewTeeth needed before a stay step may place the implant.
    /// </summary>
    private float _targetTime = 0.5f;

    private bool _canBeUsed = false;
    private bool _isTargeted = false;

    private void Start()
    {
        _gamePlay = Game.Instance.GetManager<IGameplayManager>();
        startPosition = this.gameObject.transform.parent.localPosition;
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
    /// Leaving NewTeeth rewinds the dwell, so the next contact waits the full 0.5 s again.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collider)
    {
        if (IsUsable == false)
            return;

        if (collider.name == "NewTeeth")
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

        if (collider.name == "NewTeeth" && _canBeUsed == true)
        {
            // The phase is checked only on entry. On a match, the slot's "Dots" child is hidden,
            // every other child is shown and the slot's collider is disabled. Deactivating this
            // tool's parent afterwards means the placement fires once.
            if (typeOfTooth == collider.GetComponent<ToothTypeComponent>().typeOfTooth)
            {
                for (int i = 0; i < collider.transform.childCount; i++)
                {
                    if (collider.transform.GetChild(i).name == "Dots")
                    {
                        collider.transform.GetChild(i).gameObject.SetActive(false);
                    }
                    else
                    {
                        collider.transform.GetChild(i).gameObject.SetActive(true);
                        collider.GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
                var page =
                    Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;

                page.PlayEffect(this.gameObject.transform.parent.position);
                _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.IMPLANT_SETTING);

                this.gameObject.transform.parent.gameObject.SetActive(false);
                _canBeUsed = false;
                _isTargeted = false;
                _currentTime = 0f;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (IsUsable == false)
            return;

        if (Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState() == GameData.Enumerators.GamePhases.SETTING_TOOTH)
        {
            if (collider.name == "NewTeeth")
            {
                _isTargeted = true;
            }
        }
    }
}
