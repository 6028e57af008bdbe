/*
 * Pulsing green highlight on a sprite. C_OutSide.f_Show starts a coroutine that sets the alpha to
 * |sin(Time.time·89°)| each frame, giving one pulse about every 2.02 s. f_Hide makes the sprite
 * fully transparent and stops the coroutine. C_OutSidePart lets another object hide its linked
 * highlight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_OutSidePart: MonoBehaviour
{
	[SerializeField]
	private C_OutSide mc_outSite;
    //=====================================================================================
    public void f_Hide()
	{
		mc_outSite.f_Hide ();
	}
}
//=====================================================================================
public class C_OutSide: MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer mh_spRen;
    //========================================================================================================================================================================
    public void f_Hide()
	{
		mh_spRen.color = new Color (0f, 1f, 0.0f, 0f);
		StopCoroutine ("Show");
	}
    //========================================================================================================================================================================
    public void f_Show()
	{
        // A coroutine cannot start on an inactive object, so an inactive highlight stays hidden.
        // Each call adds another Show coroutine, and the stop by name in f_Hide ends all of them.
        if (gameObject.activeSelf)
        {
            StartCoroutine("Show");
        }
	}

    IEnumerator Show()
	{
        while (this.gameObject.activeSelf)
        {
            mh_spRen.color = new Color(0f, 1f, 0.0f, Mathf.Abs(Mathf.Sin(Time.time * Mathf.Deg2Rad * 89f)));
            yield return null;
        }
	}
}
