/*
 * Runs delegate timers that are polled once per frame. Each Timer counts down from its time and
 * calls its handler once the time drops below zero. It then reloads if it loops or has repeats
 * left, and otherwise marks itself finished. TimerManager keeps the list, removes finished timers
 * on a later pass, and stops timers by matching their handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameCore.Managers
{
	class Timer
	{
		private float _time;
		private float _currentTime;
		
		private bool _loop;
		public  bool finished;

		private int _count;

		public OnTimerHandler _handler;


		public object[] _parameters;

		public Timer(OnTimerHandler handler, object[] parameters, float time, bool loop)
		{
			_handler = handler;
			_parameters = parameters;
			_time = time;
			_currentTime = time;
			_loop = loop;
			finished = false;
		}

		/// <summary>
		/// This variant repeats count more times after the first call: count 2 gives three calls.
		/// </summary>
		public Timer(OnTimerHandler handler, object[] parameters, float time, int count)
		{
			_handler = handler;
			_parameters = parameters;
			_time = time;
			_currentTime = time;
			_count = count;
			finished = false;
		}

		public void Update()
		{
			_currentTime -= Time.deltaTime;
			if (_currentTime < 0)
			{
				_handler.Invoke(_parameters);
				if (_loop)
				{
					_currentTime = _time;
				}
				else
				{
					if (_count > 0)
					{
						_currentTime = _time;
						_count -= 1;
					}
					else
					{
						finished = true;
					}
				}
			}
		}
	}

	public class TimerManager :ITimerManager, IManager
	{
		private List<Timer> _timers;
		private object _sync;

		public TimerManager()
		{
			_timers = new List<Timer>();
		}



		public bool IsInited
		{
			get; 
			set;
		}

		public void Init()
		{
			IsInited = true;
		}

		public void AddTimer(OnTimerHandler handler, object[] parameters = null, float time = 1f, bool loop = false)
		{
			Timer timer = new Timer(handler, parameters, time, loop);
			_timers.Add(timer);
		}

		public void StopTimer(OnTimerHandler handler)
		{
			// Delegate equality compares the method and the target, so passing the same method
			// group again stops every timer it started.
			for (int i = _timers.Count - 1; i > -1; i--)
			{
				if (_timers[i]._handler == handler)
				{
					_timers.RemoveAt(i);
				}
			}
		}

		public void StopTimer(OnTimerHandler handler, object[] parameters)
		{
			// Parameters match by array reference, not by their contents.
			_timers.RemoveAll(timer => timer._handler == handler && timer._parameters == parameters);
		}

		public void StopAllTimers()
		{
			for (int i = 0; i < _timers.Count; i++)
			{
				
				_timers.RemoveAt(i);
			}
			_timers.Clear();
		}

		public void Update()
		{
			try
			{
				// Walking backward keeps unvisited indexes in place when RemoveAt runs. Any
				// exception thrown by a handler ends this frame's pass and is discarded.
				for (int i = _timers.Count-1; i > -1; i--)
				{
					if (_timers[i].finished)
					{
						_timers.RemoveAt(i);
					}
					else
					{
						_timers[i].Update();
					}
				}
			}
			catch (Exception e)
			{
			}
		}

		public void Deactivate()
		{

		}
	}
}
