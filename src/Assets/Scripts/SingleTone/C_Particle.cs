/*
 * Shows a particle effect by switching on all of this object's children for a set time, then off
 * again. Start records the starting position and hides the effect. Each public entry calls f_Play
 * with a position and a duration, and Update counts that time down and hides the effect when it
 * runs out. ActivParticle plays at a given x and y for 1 second. DoneLevel, VolleyAction and
 * StartBalloonEffect play at the starting position for 2, 2 and 4 seconds.
 */
using UnityEngine;

public class C_Particle : MonoBehaviour
{
	// сколько показывается каждый эффект
	private const float m_timeHit = 1f;
	private const float m_timeDone = 2f;
	private const float m_timeVolley = 2f;
	private const float m_timeBalloon = 4f;
	//
	private Vector3 m_startPosition;
	/// <summary>
	/// A value of -1 or any value not above zero means no countdown is running.
	/// </summary>
	private float m_timeShow = -1f;
    //========================================================================================================================================================================
    void Start()
	{
		m_startPosition = transform.position;
		f_SetEffect(false);
	}
    //========================================================================================================================================================================
    void Update()
	{
		if (m_timeShow > 0f)
		{
			// With 1 second and frames of 0.4 s, the value goes 0.6, 0.2, -0.2, and the effect
			// hides on the third frame. The value then stays negative, so Update idles.
			m_timeShow -= Time.deltaTime;
			if (m_timeShow <= 0f)
			{
				f_SetEffect(false);
			}
		}
	}
    //========================================================================================================================================================================
    // эффект в точке вылеченного заболевания
    public void ActivParticle(Vector3 _position, float _delay)
	{
		// Only x and y come from the target; the particle keeps its own z, so it stays in its
		// depth plane.
		f_Play(new Vector3(_position.x, _position.y, transform.position.z), m_timeHit);
	}
    //========================================================================================================================================================================
    public void DoneLevel()
	{
		f_Play(m_startPosition, m_timeDone);
	}
    //========================================================================================================================================================================
    public void VolleyAction()
	{
		f_Play(m_startPosition, m_timeVolley);
	}
    //========================================================================================================================================================================
    public void StartBalloonEffect()
	{
		f_Play(m_startPosition, m_timeBalloon);
	}
    //========================================================================================================================================================================
    private void f_Play(Vector3 _position, float _time)
	{
		// A call while an effect is showing moves it and restarts the timer with the new duration.
		transform.position = _position;
		m_timeShow = _time;
		f_SetEffect(true);
	}
    //========================================================================================================================================================================
    // эффект - дочерние объекты частицы
    private void f_SetEffect(bool _isShow)
	{
		// Every child is set the same way; the effect has no parts apart from its children.
		for (int a = 0; a < transform.childCount; a++)
		{
			transform.GetChild(a).gameObject.SetActive(_isShow);
		}
	}
}
