/*
 * Clamps the object's local position every frame: y at most -1.5 and x between -1 and 3.5, with z
 * forced to 0 whenever a limit applies. Example: (4, 0, 2) becomes (3.5, -1.5, 0).
 */
using UnityEngine;

public class WaterDrag : MonoBehaviour
{
	private float _maxWidthDist = 3.5f;
	private float _maxHeightDist = -1.5f;
	private float _minWidthDist = -1f;

	private void Start()
	{
	}

	private void Update()
	{
		if (gameObject.transform.localPosition.y >= _maxHeightDist)
			gameObject.transform.localPosition = new Vector3(
				gameObject.transform.localPosition.x, _maxHeightDist, 0);

		if (gameObject.transform.localPosition.x >= _maxWidthDist)
			gameObject.transform.localPosition = new Vector3(
				_maxWidthDist, gameObject.transform.localPosition.y, 0);

		if (gameObject.transform.localPosition.x <= _minWidthDist)
			gameObject.transform.localPosition = new Vector3(
				_minWidthDist, gameObject.transform.localPosition.y, 0);
	}
}
