using GameApp;
using GameCore.Managers;
using UnityEngine;

public class ButtonClickDownHandlerComponent: MonoBehaviour {
    private IButtonHandler _buttonHandler;
    // Use this for initialization
    void Start () {
        _buttonHandler = Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IButtonHandler;
    }
	
    // Update is called once per frame
    void Update () {
		
    }
    
    /// <summary>
    /// Fires on press. The handler is the page that was current at Start, and is null if that page
    /// is not an IButtonHandler.
    /// </summary>
    void OnMouseDown()
    {
        _buttonHandler.ExecuteButton(gameObject, null);
    }
}
