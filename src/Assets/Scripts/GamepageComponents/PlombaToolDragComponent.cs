/*
 * Layers the filling tool's Spoon sprite and its Gel child: -10 and -9 while held, then the
 * spoon's saved order and one above it on release. Each start also turns isDragActive back on.
 */
using UnityEngine;

class PlombaToolDragComponent : DragHandler, IDragComponent
{
	private int _topLayer = -10;

	private int _baseGelLayer;

	private SpriteRenderer _gelSprite;

	public override void Init()
	{
		_gelSprite = transform.Find("Spoon/Gel").GetComponent<SpriteRenderer>();
		_sprite = transform.Find("Spoon").GetComponent<SpriteRenderer>();
		_baseGelLayer = _gelSprite.sortingOrder;
		_baseLayer = _sprite.sortingOrder;
	}

	public override void StartDrugAction()
	{
		isDragActive = true;
		_gelSprite.sortingOrder = _topLayer + 1;
		_sprite.sortingOrder = _topLayer;
	}

	public override void EndDrugAction()
	{
		_gelSprite.sortingOrder = _baseLayer + 1;
		_sprite.sortingOrder = _baseLayer;
	}

	public override void DrugingAction()
	{

	}
}
