/*
 * Stacks the syringe's tool, Stylus and Medicine sprites in falling sorting order: -8, -9 and -10
 * while held, then the tool's saved order and one and two below it on release. While held it is
 * tilted to 170 degrees at full scale, and after release it rests at 180 degrees.
 */
using UnityEngine;

class SyringeDragComponent : DragHandler, IDragComponent
{
	private int _topLayer = -8;

	private SpriteRenderer _tool;
	private SpriteRenderer _medicine;
	private SpriteRenderer _stylus;

	private Vector3 _syringeAngle = new Vector3(0f, 0f, 170f);
	private Vector3 _startAngle = new Vector3(0f, 0f, 180f);

	public override void Init()
	{
		_tool = GetComponent<SpriteRenderer>();
		_baseLayer = _tool.sortingOrder;
		_medicine = _tool.transform.Find("Medicine").GetComponent<SpriteRenderer>();
		_stylus = _tool.transform.Find("Stylus").GetComponent<SpriteRenderer>();
	}

	public override void StartDrugAction()
	{
		gameObject.transform.localScale = Vector3.one;
		// The base OnBeginDrag runs after this and sets 165 degrees for an object named Syringe.
		gameObject.transform.eulerAngles = _syringeAngle;
		_tool.sortingOrder = _topLayer;
		_stylus.sortingOrder = _topLayer - 1;
		_medicine.sortingOrder = _topLayer - 2;
	}

	public override void EndDrugAction()
	{
		gameObject.transform.eulerAngles = _startPositionAngle;
		gameObject.transform.eulerAngles = _startAngle;
		_tool.sortingOrder = _baseLayer;
		_stylus.sortingOrder = _baseLayer - 1;
		_medicine.sortingOrder = _baseLayer - 2;
	}

	public override void DrugingAction()
	{
	}
}
