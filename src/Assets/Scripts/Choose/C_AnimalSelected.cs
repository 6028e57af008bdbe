/*
 * Shows two of four animal buttons and, on each later call, swaps out the chosen one for a new
 * random one. The static index list keeps the pair across calls and instances, and
 * f_SetIndexActive must record the picked animal before f_Show runs. The first call draws two
 * distinct indices from 0 to 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_AnimalSelected : MonoBehaviour {

	public static int m_indexActive;
	[SerializeField]
	private ChooseButtonComponent[] mmh_animals;
	private static List<int> ml_index = new List<int>();

	public void f_Show() {
		if(ml_index.Count == 0) {
			List<int> lmi_random = new List<int>() {0, 1, 2, 3};
			do {
				int l_i = Random.Range(0, lmi_random.Count);
				ml_index.Add(lmi_random[l_i]);
				lmi_random.RemoveAt(l_i);
			} while(ml_index.Count < 2);

			f_ShowAnimals();
		} else {
			// If m_indexActive is not in the pair, l_index stays 0 and the first entry is dropped.
			int l_index = 0;
			for(int x = 0; x < ml_index.Count; x++) {
				if(ml_index[x] == m_indexActive) {
					l_index = x;
					break;
				}
			}
			ml_index.RemoveAt(l_index);

			List<int> lmi_random = new List<int>();
			// Example: pair [1,3] with active 3 leaves [1], so the new partner is drawn from
			// {0,2}.
			for(int x = 0; x < 4; x++) {
				if(x != ml_index[0] && x != m_indexActive) {
					lmi_random.Add(x);
				}
			}

			do {
				int l_i = Random.Range(0, lmi_random.Count);
				ml_index.Add(lmi_random[l_i]);
				lmi_random.RemoveAt(l_i);
			} while(ml_index.Count < 2);

			f_ShowAnimals();
		}
	}

	private void f_ShowAnimals() {
		mmh_animals[0].f_Hide();
		mmh_animals[1].f_Hide();
		mmh_animals[2].f_Hide();
		mmh_animals[3].f_Hide();

		mmh_animals[ml_index[0]].f_Show();
		mmh_animals[ml_index[1]].f_Show();
	}

	public void f_SetIndexActive(int _indexActive) {
		m_indexActive = _indexActive;
	}
}
