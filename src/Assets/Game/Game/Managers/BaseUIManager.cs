/*
 * Keeps one instance per page type, registered by AddPages in subclasses. Init creates,
 * initializes and shows the first page, and Update forwards only to the current page. Popups are
 * shown or hidden by type without becoming current, so they get no Update calls from here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameUI;

namespace GameCore.Managers
{
    public class BaseUIManager : IUIManager
    {
        private Dictionary<Type, IUIElement> _uiPages;
        private IUIElement _currentPage;
        public bool IsInited
        {
            get;
            set;
        }

        /// <summary>
        /// The subclasses shown override this without calling base, so only their own page is
        /// registered.
        /// </summary>
        protected virtual void AddPages()
        {
            AddPage<MainMenuPage>();
        }

        private void InitPages()
        {
            foreach (var page in _uiPages.Values)
            {
                page.Init();
            }
        }

        private void SetFirstPage()
        {
            // When a single page is registered, that page becomes current.
            _currentPage = _uiPages.FirstOrDefault().Value;
            _currentPage.Show();
        }

        private IUIElement GetPage<T>()
        {
            // Returns null when T was never registered.
            return _uiPages.FirstOrDefault(x => x.Key == typeof(T)).Value;
        }

        public void Init()
        {
            _uiPages = new Dictionary<Type, IUIElement>();
            AddPages();
            InitPages();
            SetFirstPage();
            IsInited = true;
        }

        public void Update()
        {
            if (_currentPage != null)
            {
                _currentPage.Update();
            }
        }

        public IUIElement GetCurrentPage()
        {
            return _currentPage;
        }

        public void ShowPage<T>()
        {
            _currentPage.Hide();
            if (_uiPages.Count == 0)
            {
                return;
            }

            _currentPage = GetPage<T>();
            _currentPage.Show();
        }

        public void ShowPopup<T>()
        {
            _uiPages.FirstOrDefault(x => x.Key == typeof(T)).Value.Show();
        }
        
        public void HidePopup<T>()
        {
            _uiPages.FirstOrDefault(x => x.Key == typeof(T)).Value.Hide();
        }

        protected void AddPage<T>()
        {
            // Creates the page through its parameterless constructor. Registering the same type
            // twice throws from Dictionary.Add.
            _uiPages.Add(typeof(T),(IUIElement) Activator.CreateInstance(typeof(T)));
        }

        public void Deactivate()
        {
            IsInited = false;
        }
    }
}
