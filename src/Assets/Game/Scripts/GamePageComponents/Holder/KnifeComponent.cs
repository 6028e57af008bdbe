/*
 * Scores scalpel strokes in the SCALPEL phase. When the knife passes through a collider named
 * CutBox, the trigger callbacks record its world position on entry and on exit. A stroke that ends
 * at least reactionThreshold lower than it began grows the CutBox's Cut child and reports
 * progress. After each counted stroke the cut box collider is disabled, and Update re-enables it
 * only when the knife's parent is above local y 2.5, so each stroke needs a fresh lift. Once the
 * Cut child reaches full height, the current page plays an effect and ActivatePus is called, and
 * no later stroke counts.
 */
using GameApp;
using GameUtilits;
using UnityEngine;


public class KnifeComponent : MonoBehaviour
{
    /// <summary>
    /// Set once the cut is fully grown, and blocks any further stroke scoring.
    /// </summary>
    bool _ishealed = false;
    const string CUT = "Cut";

    GameCore.Managers.IGameplayManager _gamePlay;

    Vector3 _startMotionVector;
    Vector3 _finishMotionVector;

    float _healRate = 0.25f;

    //sensivity of the algorithm
    float reactionThreshold = 1f;

    public GameObject cutBox;

    #region CYCLES

    public bool IsUsable { get; set; }

    void Start()
    {
        _gamePlay = Game.Instance.GetManager<GameCore.Managers.IGameplayManager>();

        GameData.PositionHolder.SetKnifeToolStartPosition(gameObject.transform.parent.localPosition);
    }

    void Update()
    {
        if (!IsUsable)
            return;

        //services box colliders
        if (Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() ==
            GameData.Enumerators.GamePhases.SCALPEL)
        {
            // Re-arms the cut box only after the tool is lifted, because DiseaseReaction disables
            // it after each counted stroke.
            if (transform.parent.localPosition.y > 2.5f)
            {
                cutBox.GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (!IsUsable)
            return;

        //take start position of knife
        if (collider.name == "CutBox" &&
            Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() ==
            GameData.Enumerators.GamePhases.SCALPEL)
        {
            _startMotionVector = gameObject.transform.position;
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (!IsUsable)
            return;

        //take finish position of knife
        if (collider.name == "CutBox" &&
            Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() ==
            GameData.Enumerators.GamePhases.SCALPEL)
        {
            _finishMotionVector = gameObject.transform.position;

            // Example: entering at y 3.0 and exiting at y 1.5 counts, since 3.0 > 1.5 + 1. A
            // stroke that exits higher, or drops less than 1 unit, is ignored.
            if (_ishealed == false)
                if (_startMotionVector.y > (_finishMotionVector.y + reactionThreshold))
                {
                    DiseaseReaction(collider.transform.Find(CUT));
                    C_Audio.f_PlayOneShot(GameData.Enumerators.Sounds.LECHENIE_2);
                }
        }
    }

    #endregion

    #region DiseaseReaction

    void DiseaseReaction(Transform disease)
    {
        // Each stroke adds 0.25 to the y scale and sets z to 0. From a y scale of 0, four strokes
        // reach the 1.0 limit.
        disease.localScale = new Vector3(disease.localScale.x, disease.localScale.y + _healRate, 0.0f);

        _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.CUTTING);

        cutBox.GetComponent<BoxCollider2D>().enabled = false;

        // Reaching 1.0 completes the cut, and the box is then re-enabled at once instead of
        // waiting for a lift.
        if (disease.localScale.y >= 1.0f)
        {
            GameCore.Managers.IGamepageFunctionality page =
                Game.Instance.GetManager<GameCore.Managers.IUIManager>().GetCurrentPage() as GameCore.Managers.IGamepageFunctionality;

            page.PlayEffect(disease.position);
            ((GameCore.Managers.IGippoFunctionality)page).ActivatePus();
            _ishealed = true;
            cutBox.GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    #endregion

    #region ExternalHandlers

    #endregion
}
