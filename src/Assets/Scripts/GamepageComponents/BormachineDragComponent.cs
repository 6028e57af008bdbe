/*
 * Keeps the drill's BorRotation sprite one sorting step below the tool sprite: -10 and -11 while
 * held, then the tool's saved order and one below it on release, with rotation reset; the trip
 * home comes from the base OnEndDrag.
 */
using UnityEngine;

class BormachineDragComponent : DragHandler
{
	private int _topLayer = -10;

	private SpriteRenderer _toolSprite;
	private SpriteRenderer _rotatorSprite;

	private const string ROTATOR = "BorRotation";

	public override void Init()
	{
		_toolSprite = GetComponent<SpriteRenderer>();
		_baseLayer = _toolSprite.sortingOrder;
		_rotatorSprite = _toolSprite.transform.Find(ROTATOR).GetComponent<SpriteRenderer>();
	}

	public override void StartDrugAction()
	{
		_toolSprite.sortingOrder = _topLayer;
		_rotatorSprite.sortingOrder = _topLayer - 1;
	}

	public override void EndDrugAction()
	{
		_toolSprite.sortingOrder = _baseLayer;
		_rotatorSprite.sortingOrder = _baseLayer - 1;
		gameObject.transform.eulerAngles = _startPositionAngle;
	}
}
