/*
 * Probe tool behaviour for the ZOND phase. While IsUsable is set, each trigger contact with a
 * collider named "CariesPart1" lightens that spot's sprite, reports CARIES_PART_1 progress, shows
 * the sibling "ZondEffect" object and plays a sound. Update hides the effect again once a
 * one-second countdown since the last such contact runs out. Leaving the collider hides the effect
 * at once.
 */
using GameCore.Managers;
using UnityEngine;

public class ZondComponent : MonoBehaviour {

    /// <summary>
    /// Тег, который указывает на то, можно использовать этот инструмент или ещё нет
    /// </summary>
    public bool IsUsable { get; set; }

    /// <summary>
    /// Таймер, по истечении которого отключается эффект зонда
    /// </summary>
    private float _stopAnimationTimer;

    private IGameplayManager _gamePlay;

    private GameObject _zondEffect;

    // скорость лечения хранится в самом зонде и зависит от прозрачности заболевания
    private float _healRate = 0.34f;

    private float _timerValue = 1f;

    void Start()
    {
        _gamePlay = GameApp.Game.Instance.GetManager<IGameplayManager>();
        _stopAnimationTimer = _timerValue;
        // ZondEffect is a sibling under the same parent and stays hidden until the first contact;
        // the parent's local position is also stored in PositionHolder.
        _zondEffect = transform.parent.Find("ZondEffect").gameObject;
        _zondEffect.SetActive(false);
        GameData.PositionHolder.SetZondPosition(gameObject.transform.parent.localPosition);
    }

    void Update()
    {
        // The countdown stops at or just below zero; each valid contact resets it to _timerValue.
        if (_stopAnimationTimer > 0f)
        {
            _stopAnimationTimer -= Time.deltaTime;
        }
        if (_stopAnimationTimer <= 0f && _zondEffect.activeInHierarchy)
        {
            _zondEffect.SetActive(false);
        }
    }



    void OnTriggerEnter2D(Collider2D collider)
    {
        // проверяем, можно ли уже использовать этот зонд
        if (!IsUsable)
        {
            return;
        }

        if (GameApp.Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState() == 
            GameData.Enumerators.GamePhases.ZOND && collider.name == "CariesPart1")
        {
            DiseaseReaction(collider.gameObject);
            _zondEffect.gameObject.SetActive(true);
            _stopAnimationTimer = _timerValue;
            C_Audio.f_PlayOneShot(GameData.Enumerators.Sounds.LECHENIE_2);
        }


    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (!IsUsable)
        {
            return;
        }

        if (collider.name == "CariesPart1")
        {
            _zondEffect.gameObject.SetActive(false);
        }
    }

    private void DiseaseReaction(GameObject disease)
    {
        Color colorObj = disease.GetComponent<SpriteRenderer>().color;

        // Fainter spots get bigger steps. A fully opaque spot goes roughly 1 → 0.85 → 0.6 → 0, so
        // it clears after about three contacts.
        if(colorObj.a > 0.85f)
        {
            _healRate = 0.15f;
        }
        else if(colorObj.a <= 0.85f && colorObj.a > 0.6f)
        {
            _healRate = 0.25f;
        }
        else if(colorObj.a <= 0.6f)
        {
            _healRate = 0.6f;
        }

        colorObj.a -= _healRate;
        disease.GetComponent<SpriteRenderer>().color = colorObj;
        // Progress is reported on every contact, not only when the spot is cleared.
        _gamePlay.UpdatePlayerProgress(GameData.Enumerators.TypeOfDisease.CARIES_PART_1);

        if (colorObj.a <= 0f)
        {
            // заболевание вылечено: проигрывается эффект и заболевание скрывается
            IGamepageFunctionality currentGamePage = GameApp.Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;
            currentGamePage.PlayEffect(disease.transform.position);
            // PlayEffect runs before this check, so a contact on an already hidden spot still
            // plays the effect; f_Hide runs only for a spot that was still active.
            if (!disease.activeInHierarchy) return;
            disease.SetActive(false);
            disease.GetComponent<C_OutSidePart>().f_Hide();
        }
    }
}
