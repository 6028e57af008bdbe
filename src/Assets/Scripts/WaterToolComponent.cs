/*
 * Snaps the water tool onto a "WaterPoint" on contact and reports WATER_TOOL progress. It also
 * hides the tool's "WaterEffect" child at start and shows it once the tool is placed.
 */
using GameApp;
using GameCore.Managers;
using UnityEngine;
using GameData;

public class WaterToolComponent : MonoBehaviour
{
    private static string COLLISION_TRIGGER_NAME = "WaterPoint";

    private IGameplayManager _gamePlay;
    private GameObject _waterEffect;

    private void Start()
    {
        _gamePlay = Game.Instance.GetManager<IGameplayManager>();
        PositionHolder.SetWaterToolStartPosition(this.gameObject.transform.parent.transform.localPosition);
        _waterEffect = gameObject.transform.Find("WaterEffect").gameObject;
        _waterEffect.SetActive(false);
    }

    private void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name == COLLISION_TRIGGER_NAME)
        {
            // Passing false for worldPositionStays, together with a zero local position, pins the
            // tool at the point's origin. Disabling the collider and this component makes the snap
            // happen only once.
            gameObject.transform.SetParent(collider.gameObject.transform, false);
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<WaterToolComponent>().enabled = false;
            _waterEffect.SetActive(true);
            _waterEffect.GetComponent<SpriteRenderer>().sortingOrder = -23;

            _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.WATER_TOOL);
        }
    }
}
