/*
 * Allows the tweezers to be used only while held: StartDrugAction enables use through
 * PincetComponent and EndDrugAction disables it. Both the Open and Closed sprites go to sorting
 * order -8 together while held and back to their separately saved orders on release, with rotation
 * reset.
 */
using UnityEngine;

class PincetDragComponent : DragHandler, IDragComponent
{
	private int _topLayer = -8;

	private int _openBaseLayer;
	private int _closeBaseLayer;

	private PincetComponent _pincetComponent;

	const string OPEN = "Open";
	const string CLOSED = "Closed";


	private SpriteRenderer _openSprite;
	private SpriteRenderer _closeSprite;

	public override void Init()
	{
		_openSprite = transform.Find(OPEN).GetComponent<SpriteRenderer>();
		_closeSprite = transform.Find(CLOSED).GetComponent<SpriteRenderer>();
		_openBaseLayer = _openSprite.sortingOrder;
		_closeBaseLayer = _closeSprite.sortingOrder;
		_pincetComponent = GetComponent<PincetComponent>();
	}

	public override void StartDrugAction()
	{
		_pincetComponent.SetUsagePossability(true);
		_openSprite.sortingOrder = _topLayer;
		_closeSprite.sortingOrder = _topLayer;
	}

	public override void EndDrugAction()
	{
		gameObject.transform.eulerAngles = _startPositionAngle;
		_pincetComponent.SetUsagePossability(false);
		_openSprite.sortingOrder = _openBaseLayer;
		_closeSprite.sortingOrder = _closeBaseLayer;
	}

	public override void DrugingAction()
	{

	}
}
