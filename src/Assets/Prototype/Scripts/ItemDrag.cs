using UnityEngine;
using UnityEngine.EventSystems;

public class ItemDrag : MonoBehaviour
{
    //экранная точка предмета: её глубина держит предмет в своей плоскости
    Vector3 _screenPoint;

    public void OnBeginDrag(PointerEventData eventData)
    {
        _screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        OnDrag(eventData);
    }

    //предмет следует за указателем
    public void OnDrag(PointerEventData eventData)
    {
        Vector3 newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
        gameObject.transform.position = Camera.main.ScreenToWorldPoint(newPosition);
    }

    //предмет остаётся там, где его отпустили; ContainerDrop снова включит его при следующем перетаскивании
    public void OnEndDrag(PointerEventData eventData)
    {
        OnDrag(eventData);
        enabled = false;
    }
}
