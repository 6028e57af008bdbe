/*
 * Button that plays a short press effect when clicked: it shrinks, then after 0.13 seconds returns
 * to full size, and then runs the YManager action for its type.
 */
using System.Collections;
using UnityEngine;

public class C_Button : MonoBehaviour {

	public TypeBut me_typeBut;
	public float m_scalePress = 0.89f;

	public enum TypeBut {
		butExit, butRate, butSite
	};

	public TypeBut f_Click() {
		// The coroutine is started by name, so f_Click returns the type at once, before the delay
		// and the action.
		StartCoroutine("Click");
		return me_typeBut;
	}

	private IEnumerator Click() {
		transform.localScale = new Vector3(m_scalePress, m_scalePress, 1f);
		yield return new WaitForSeconds(0.13f);
		transform.localScale = Vector3.one;

		// Runs only after the scale is restored.
		f_ButClick();
	}

	private void f_ButClick() {
		if(me_typeBut == TypeBut.butExit) {
			YManager.AppTryExit();
		} else if(me_typeBut == TypeBut.butRate) {
			YManager.RateApp();
		} else if(me_typeBut == TypeBut.butSite) {
			YManager.OpenSite();
		}
	}
}
