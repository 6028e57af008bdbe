/*
 * A test MonoBehaviour that draws one on-screen button and receives reward results through
 * methodCallback.
 */
using UnityEngine;

namespace CyraTo
{
	public class C_OnGUI : MonoBehaviour 
	{
		private int m_width;
		private int m_height;
		private int m_widthSpace;
		private int m_heightSpace;

		private bool m_isBannerBackgraund;

		private void Start ()
		{
			// Each cell is a sixth of the screen, so on 1080x1920 the button is 180x320 and sits
			// at (900, 960).
			m_width = Screen.width / 6;
			m_height = Screen.height / 6;
			YManager.Create();
		}

		private void OnGUI ()
		{
			if ( GUI.Button (new Rect (m_width * 5, m_height * 3, m_width, m_height), "popups _tryA")) 
			{
				YManager.AppTryExit ();
			}
		}

		/// <summary>
		/// _data is the array sent by NotifierReward or Dummy.RewardShow: [0] is the success flag,
		/// [1] the key and [2] the value.
		/// </summary>
		public void methodCallback (object[] _data)
		{
			if (bool.Parse ( _data[0].ToString() ))
			{
				Debug.Log ("REWARDED FINISH -> key=" + _data[1] + " value=" + _data[2] );
			}
			else
			{
				Debug.Log ("NOT SHOW REWARDED -> key=" + _data[1] + " value=" + _data[2] );
			}
		}
	}
}
