/*
 * Shows the UltravioletBeen child while the tool is held and hides it on release, drawing it one
 * sorting step above the tool: -10 and -9 while held. Starting a drag also shrinks the tool to 0.8
 * in x and y.
 */
using UnityEngine;

class UltravioletDragComponent : DragHandler, IDragComponent
{
	private GameObject _anim;
	private SpriteRenderer _tool;
	private SpriteRenderer _been;
	private int _topLayer = -10;

	public override void Init()
	{
		_tool = transform.GetComponent<SpriteRenderer>();
		_anim = gameObject.transform.Find("UltravioletBeen").gameObject;
		_been = _anim.GetComponent<SpriteRenderer>();
		_baseLayer = _tool.sortingOrder;
	}

	public override void StartDrugAction()
	{
		_anim.SetActive(true);
		transform.localScale = new Vector3(0.8f, 0.8f, 1);
		_tool.sortingOrder = _topLayer;
		_been.sortingOrder = _topLayer + 1;
	}

	public override void EndDrugAction()
	{
		gameObject.transform.eulerAngles = _startPositionAngle;
		_tool.sortingOrder = _baseLayer;
		_been.sortingOrder = _baseLayer + 1;
		_anim.SetActive(false);
	}

	public override void DrugingAction()
	{

	}
}
