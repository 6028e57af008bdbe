/*
 * Drives a level's progress bar and tool-hint icon from a list of states, each an icon name and a
 * goal count. Init finds the bar objects in the scene, lets a subclass fill stateData through
 * ActivateGameStates, and then shows the first state. Gameplay code calls UpdateProgress for each
 * finished action and SetNextState when a step ends, and both animate the bar through a looping
 * ITimerManager timer. Update and SetTargetObject share _currentTime to replay a hint animation
 * while the player holds no matching tool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameData.Enumerators;

namespace GameCore.Managers
{
    public class BaseProgressManager : IManager, IPlayerProgressManager
    {
        public bool IsInited
        {
            get;
            set;
        }

        private int _currentProgress;
        private int _maxProgress;
        private int _currentState;
        /// <summary>
        /// Target x scale of the bar, from 0 to 1, that ProgressMotion eases toward.
        /// </summary>
        private float _valueForMotion;
        private bool _isCorrectTool;

        private const string TOOLS_FOLDER = "ToolsIcons/";
        
        protected List<ProgressData> stateData;
        
        private Transform _block;
        private Transform _progressView;
        private SpriteRenderer _iconOfTool;

        private ITimerManager _timer;
        
        private float _barSpeed = 3.0f;

        /// <summary>
        /// Seconds without the matching tool before the hint animation plays again.
        /// </summary>
        private float _coolDownTimer = 8.0f;

        private GameObject _targetTool;

        private Animator _iconAnimation;

        private float _currentTime;

        private IGamepageFunctionality _gamepage;

        public void Init()
        {
            Transform game = GameObject.Find("Game").transform;
            _block = game.Find("ProgressBarHolder").Find("ProgressBar");

            Transform barImage = _block.Find("progressIconBg");
            _iconOfTool = barImage.Find("Icon").GetComponent<SpriteRenderer>();

            _progressView = _block.Find("progressBar_value");
            
            stateData = new List<ProgressData>();
            
            // This must run before the lines below, which read stateData at the current state
            // index.
            ActivateGameStates();

            _iconOfTool.sprite = Resources.Load<Sprite>(TOOLS_FOLDER + stateData[_currentState].IconPath);

            _maxProgress = stateData[_currentState].Goal;

            _timer = GameApp.Game.Instance.GetManager<ITimerManager>();

            _iconAnimation = barImage.GetComponent<Animator>();
            IsInited = true;
        }

        public void Update()
        {
            if (!_isCorrectTool)
            {
                _currentTime += Time.deltaTime;
            }

            // Once the elapsed time passes 8 seconds, the icon animation and sound play, and
            // subtracting the cooldown keeps the rhythm: 8.3 s becomes 0.3 s. States with an empty
            // icon name play no hint.
            if (_coolDownTimer < _currentTime)
            {
                if (stateData[_currentState].IconPath == string.Empty)
                {
                    return;
                }
                if (_iconAnimation != null)
                {
                    C_Audio.f_PlayOneShot(7);
                    _iconAnimation.SetTrigger("PlayAnim");
                    _currentTime -= _coolDownTimer;
                }
            }
        }

        public void UpdateProgress()
        {
            _currentProgress++;
            ReDrawProgress();
        }

        private void ReDrawProgress()
        {
            // The value is capped at a full bar: 150 of 306 gives about 0.49, and 400 of 306 gives
            // 1.
            if (_currentProgress > _maxProgress)
            {
                _valueForMotion = 1;
            }
            else
            {
                _valueForMotion = (float)_currentProgress / (float)_maxProgress;
            }

            // Stopping first leaves a single animation timer, ticking every 0.01 s and retargeted
            // to the new value.
            _timer.StopTimer(ProgressMotion);
            _timer.AddTimer(ProgressMotion, null, 0.01f, true);
        }

        public void SetNextState()
        {
            // Restarting the 1-second delay means that several calls within that second advance
            // the state only once.
            _timer.StopTimer(ChangeStateTimer);
            _timer.AddTimer(ChangeStateTimer, null, 1.0f, false);
        }

        private void ChangeStateTimer(object obj)
        {
            // Zeroing progress before ReDrawProgress empties the bar, and the zero branch of
            // ProgressMotion then swaps in the new tool icon.
            _currentProgress = 0;
            _currentState++;
            ReDrawProgress();
            if (_currentState >= stateData.Count)
            {
                return;
            }

            // Only state 1 swaps the icon here. For every other state the icon changes once the
            // bar has shrunk to zero.
            if (_currentState == 1)
            {
                _iconOfTool.sprite = Resources.Load<Sprite>(TOOLS_FOLDER + stateData[_currentState].IconPath);
            }
            _maxProgress = stateData[_currentState].Goal;
        }

        protected virtual void ActivateGameStates()
        {

        }

        private void ProgressMotion(object obj)
        {
            _progressView.localScale = Vector3.MoveTowards(_progressView.localScale, new Vector3(_valueForMotion, 1, 1), Time.deltaTime * _barSpeed);
            // A growing bar snaps to its target and stops once it is within 0.01 of it.
            if (_valueForMotion != 0)
            {
                if (_progressView.localScale.x >= _valueForMotion - 0.01)
                {
                    _progressView.localScale = new Vector3(_valueForMotion, 1, 1);
                    _timer.StopTimer(ProgressMotion);
                }
            }
            else
            {
                // An emptied bar means a new state. The icon and the page's tool usage are
                // updated, and _currentTime is set to the cooldown so the hint plays on the next
                // frame if the right tool isn't held.
                if (_progressView.localScale.x <= _valueForMotion + 0.01)
                {
                    if (_gamepage == null)
                    {
                        _gamepage = GameApp.Game.Instance.GetManager<IUIManager>().GetCurrentPage() as
                            IGamepageFunctionality;
                    }
                    _progressView.localScale = new Vector3(_valueForMotion, 1, 1);
                    _timer.StopTimer(ProgressMotion);
                    _iconOfTool.sprite = Resources.Load<Sprite>(TOOLS_FOLDER + stateData[_currentState].IconPath);
                    _gamepage.SetToolUsage(stateData[_currentState].IconPath);
                    _currentTime = _coolDownTimer;
                }
            }
        }
        public virtual void DeactivateListeners()
        {

        }

        /// <summary>
        /// A tool matches when its GameObject name equals the current state's icon name. A match
        /// stops the hint clock, a wrong tool restarts it from zero, and null keeps the elapsed
        /// time but lets it count again.
        /// </summary>
        public void SetTargetObject(GameObject obj)
        {
            _targetTool = obj;
            if (obj == null)
            {
                _isCorrectTool = false;
                return;
            }
            if (obj.name == stateData[_currentState].IconPath)
            {
                _isCorrectTool = true;
                _currentTime = 0;
                return;
            }

            _isCorrectTool = false;
            _currentTime = 0;
        }

        public void Deactivate()
        {
            IsInited = false;
        }
    }
}
