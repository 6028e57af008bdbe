/*
 * Drag behaviour for an air tool. While it is held, its AirTool child sprite and that sprite's
 * Wire child are raised to sorting orders -18 and -19, and on release they go back. On release
 * this class's EndDrugAction also starts the return to the position stored under the object's
 * name. After each drag move, DrugingAction clamps the local position into a box. Because the
 * class re-implements IPointerUpHandler, a release calls its own OnPointerUp instead of the base
 * one, and that activates the tool when the AirToolComponent has a cached collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AirToolDragComponent : DragHandler, IDragComponent, IPointerUpHandler
{
	private int _topLayer = -18;

	private int _baseWireLayer;
	/// <summary>
	/// This field is never assigned in this class, so it stays 0 and y is capped at 0.
	/// </summary>
	private float _maxHeightDist;
	private float _maxWidthDist = 5f;
	private float _minWidthDist = -1f;

	private SpriteRenderer _wireSprite;

	public override void Init()
	{
		_sprite = transform.Find("AirTool").GetComponent<SpriteRenderer>();
		_wireSprite = _sprite.transform.Find("Wire").GetComponent<SpriteRenderer>();
		_baseLayer = _sprite.sortingOrder;
		_baseWireLayer = _wireSprite.sortingOrder;
	}

	public override void StartDrugAction()
	{
		_sprite.sortingOrder = _topLayer;
		_wireSprite.sortingOrder = _topLayer - 1;
		gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
	}

	public override void EndDrugAction()
	{
		gameObject.transform.eulerAngles = _startPositionAngle;
		_sprite.sortingOrder = _baseLayer;
		_wireSprite.sortingOrder = _baseWireLayer;
		_coroutine = StartCoroutine(MoveToStartPosition(GameData.PositionHolder.GetPositionByName(gameObject.name)));
	}

	public override void DrugingAction()
	{
		// Each clamp rewrites z as 0. For example, (6, 0.5, 0) ends as (5, 0, 0) after the first
		// two checks.
		if (gameObject.transform.localPosition.y >= _maxHeightDist)
		{
			gameObject.transform.localPosition = new Vector3(
				gameObject.transform.localPosition.x, _maxHeightDist, 0);
		}

		if (gameObject.transform.localPosition.x >= _maxWidthDist)
		{
			gameObject.transform.localPosition = new Vector3(
				_maxWidthDist, gameObject.transform.localPosition.y, 0);
		}

		if (gameObject.transform.localPosition.x <= _minWidthDist)
		{
			gameObject.transform.localPosition = new Vector3(
				_minWidthDist, gameObject.transform.localPosition.y, 0);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		AirToolComponent airToolComponent = transform.Find("AirTool").GetComponent<AirToolComponent>();
		
		if(airToolComponent.colliderCache!=null)
		{
			airToolComponent.ToolActivation();
		}
	}
}
