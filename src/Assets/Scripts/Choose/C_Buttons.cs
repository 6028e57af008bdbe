/*
 * On each left-button press, casts a ray from the mouse through the main camera up to 15 units and
 * clicks the hit collider if it is tagged "but".
 */
using UnityEngine;

public class C_Buttons : MonoBehaviour {

	private RaycastHit m_hit;

	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out m_hit, 15)) {
				if(m_hit.collider.CompareTag("but")) {
					// Tagged objects need a C_Button, otherwise GetComponent yields null.
					m_hit.collider.GetComponent<C_Button>().f_Click();
				}
			}
		}
	}
}
