/*
 * On a mouse click in the RENTGEN phase, passes this object to the current page's ExecuteButton.
 * _isClicked turns every later click into a no-op.
 */
using GameApp;
using GameCore.Managers;
using UnityEngine;
using GameData;

public class xRayComponent : MonoBehaviour
{
    private IButtonHandler _buttonHandler;
    private bool _isClicked;

    private void Start()
    {
        _buttonHandler = Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IButtonHandler;
        _isClicked = false;
    }

    private void Update()
    {        
    }

    private void OnMouseDown()
    {
        if(Game.Instance.GetManager<IGameplayManager>().GetCurrentGameState() == GameData.Enumerators.GamePhases.RENTGEN)
        {
            if(_isClicked == false)
            {
                _buttonHandler.ExecuteButton(this.gameObject, null);
                _isClicked = true;
            }
        }
    }
}
