/*
 * Handles the air tool. Start records the local position of the tool's parent. While the tool is
 * usable and the phase is AIR, touching a collider named AirPoint caches it, and leaving that
 * collider clears the cache. ToolActivation must be called only while a target is cached: it moves
 * the tool onto that target and reports AIR_TOOL progress.
 */
using GameApp;
using UnityEngine;

public class AirToolComponent : MonoBehaviour
{
    const string AIR_POINT = "AirPoint";

    #region PRIVATE_DATA

    GameCore.Managers.IGameplayManager _gamePlay;

    #endregion

    #region PUBLIC_DATA

    //цель, над которой находится фен (null, когда фен с неё ушёл)
    public Collider2D colliderCache;

    #endregion

    #region CYCLES

    public bool IsUsable { get; set; }

    void Start()
    {
        _gamePlay = Game.Instance.GetManager<GameCore.Managers.IGameplayManager>();

        // Records the parent's local position, not the tool's own.
        GameData.PositionHolder.SetAirToolPosition(gameObject.transform.parent.localPosition);
    }

    void Update()
    {

    }

    void OnTriggerStay2D(Collider2D collider)
    {
        if (!IsUsable)
            return;

        //work with collider
        if (collider.name == AIR_POINT &&
            Game.Instance.GetManager<GameCore.Managers.IGameplayManager>().GetCurrentGameState() ==
            GameData.Enumerators.GamePhases.AIR)
        {
            colliderCache = collider;
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        // Clears the cache whatever the phase or IsUsable.
        if (collider.name == AIR_POINT)
        {
            colliderCache = null;
        }
    }

    #endregion

    #region ExternalHandlers

    //фен отпущен над целью: остаётся на ней до конца третьей части
    public void ToolActivation()
    {
        // With false, the tool keeps its local values under the new parent; zeroing them next puts
        // it at the target's origin.
        gameObject.transform.SetParent(colliderCache.transform, false);
        gameObject.transform.localPosition = Vector3.zero;

        // Clearing the cache means a second call finds no target.
        colliderCache = null;

        _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.AIR_TOOL);
    }

    #endregion
}
