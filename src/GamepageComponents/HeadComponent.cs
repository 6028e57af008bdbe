/*
 * Caches the object's Animator in Start and holds two trigger-name constants next to public
 * animation methods for other components to call.
 */
using UnityEngine;

public class HeadComponent : MonoBehaviour
{
	const string UP_DOWN_TRIGGER_NAME = "UpDownTrigger";
	const string LEFT_RIGHT_TRIGGER_NAME = "LeftRightTrigger";

	private Animator anim;

	private void Start()
	{
		anim = gameObject.transform.GetComponent<Animator>();
	}

	private void Update()
	{
	}

	public void PlayUpDownAnimation()
	{
	}

	public void PlayLeftRightAnimation()
	{
	}

	public void Deactivate()
	{
	}
}
