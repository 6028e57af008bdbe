/*
 * Turns a pointer release that follows a downward movement over a named child into a drag of that
 * child's ItemDrag. Start indexes the disabled ItemDrag children by GameObject name. OnPointerUp
 * enables the matching one and begins its drag. Update then forwards drag calls while the left
 * button is held and ends the drag on release.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class ContainerDrop : MonoBehaviour, IPointerUpHandler
{

    public Dictionary<string, ItemDrag> Itemes;
    public ScrollRect Scroll;
    ItemDrag _objDrag;
    PointerEventData _eventData;
    private void Start()
    {
        Itemes = new Dictionary<string, ItemDrag>();
        var Items = gameObject.transform.GetComponentsInChildren<ItemDrag>();
        foreach (var item in Items)
        {
            item.enabled = false;
            // Add throws on a duplicate name, so child names must be unique.
            Itemes.Add(item.gameObject.name, item);
        }
    }
    public void Update()
    {
        if (_objDrag == null || _eventData == null)
            return;
        if (Input.GetKey(KeyCode.Mouse0))
        {
            _objDrag.OnDrag(_eventData);
            // Scrolling stays off during the drag and is turned back on when the button is
            // released.
            Scroll.enabled = false;
        }
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            _objDrag.OnEndDrag(_eventData);
            _objDrag = null;
            _eventData = null;
            Scroll.enabled = true;
        }
    }

    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        if (eventData.delta.y < -1 && eventData.pointerEnter != null && Itemes.ContainsKey(eventData.pointerEnter.name))
        {
            _eventData = eventData;
            Itemes[eventData.pointerEnter.name].enabled = true;
            _objDrag = Itemes[eventData.pointerEnter.name];
            _objDrag.OnBeginDrag(eventData);
        }
    }

    #endregion
}
