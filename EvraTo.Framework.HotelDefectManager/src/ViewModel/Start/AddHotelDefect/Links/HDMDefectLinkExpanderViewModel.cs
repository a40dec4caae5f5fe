/*
 * Provides a base view model for a collapsible link section. The section shows a title of the form
 * "name (count)", an optional info icon, a visibility flag and an expanded flag. It starts
 * expanded, with a count of zero, and starts hidden until a subclass calls ShowExpander.
 * Subclasses drive the title, icon and visibility through the protected setters. A change to
 * IsExpanded made through the property setter invokes the IsExpandedChanged callback, while
 * OpenExpander and CollapseExpander change the state without invoking it. Cleanup detaches that
 * callback before base cleanup.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect.Links
{
    public class HDMDefectLinkExpanderViewModel : BaseViewModel
    {
        #region Declarations

        private string _expanderName;
        private int _tasksCount;
        private bool _isInfoIconVisible;
        private string _infoIconText;
        private bool _isExpanderVisible;
        private string _title;
        private bool _isExpanded;
        /// <summary>
        /// Both fields are private and never reassigned in this class, so
        /// IsModuleNavigationButtonVisible always reports true and IsEditButtonVisible always
        /// reports false.
        /// </summary>
        private bool _isModuleNavigationButtonVisible = true;
        private bool _isEditButtonVisible = false;

        #endregion

        #region Constructor

        public HDMDefectLinkExpanderViewModel(INavigationContext navigationContext, string expanderName) : base(navigationContext)
        {
            _expanderName = expanderName;
            // OpenExpander writes the field directly, so starting expanded never invokes
            // IsExpandedChanged, which could not have a handler attached yet anyway.
            OpenExpander();
            // Gives an initial title such as "Requisition (0)" before any count is known.
            SetTitle(0);
        }

        #endregion

        #region Properties
        public bool IsModuleNavigationButtonVisible
        {
            get
            {
                return _isModuleNavigationButtonVisible;
            }
        }

        public bool IsInfoIconVisible
        {
            get
            {
                return _isInfoIconVisible;
            }
        }

        public bool IsEditButtonVisible
        {
            get
            {
                return _isEditButtonVisible;
            }
        }

        public string InfoIconText
        {
            get
            {
                return _infoIconText;
            }
        }

        public bool IsExpanderVisible
        {
            get
            {
                return _isExpanderVisible;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Set returns true only when the value actually differs, so assigning the current
                // value does not invoke the callback.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    OnIsExpandedChanged();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Update IconInfoText in Title
        /// </summary>
        /// <param name="infoIconText"></param>
        protected void SetInfoIconText(string infoIconText)
        {
            _infoIconText = infoIconText;

            // Passing null, an empty string or whitespace hides the icon; any other text shows it.
            _isInfoIconVisible = !string.IsNullOrWhiteSpace(infoIconText);

            RaisePropertyChanged(() => IsInfoIconVisible);
        }

        protected void HideInfoIcon()
        {
            _isInfoIconVisible = false;
            RaisePropertyChanged(() => IsInfoIconVisible);
        }

        protected void ShowExpander()
        {
            // The guard raises a notification only on a real change, so repeated calls are
            // harmless.
            if (!_isExpanderVisible)
            {
                _isExpanderVisible = true;
                RaisePropertyChanged(() => IsExpanderVisible);
            }
        }

        protected void HideExpander()
        {
            if (_isExpanderVisible)
            {
                _isExpanderVisible = false;
                RaisePropertyChanged(() => IsExpanderVisible);
            }
        }

        /// <summary>
        /// Update Linked Job Count in Title
        /// </summary>
        /// <param name="tasksCount"></param>
        protected void SetTitle(int tasksCount)
        {
            _tasksCount = tasksCount;
            // For example, an expander name of "Requisition" and a count of 3 produce "Requisition
            // (3)".
            _title = string.Format("{0} ({1})", _expanderName, _tasksCount);
            RaisePropertyChanged(() => Title);
        }

        private void OnIsExpandedChanged()
        {
            RaiseIsExpandedChanged();
        }

        /// <summary>
        /// This public delegate field holds one callback set by the owner. It is invoked only from
        /// the IsExpanded setter and is cleared in Cleanup.
        /// </summary>
        public Action IsExpandedChanged;
        private void RaiseIsExpandedChanged()
        {
            if (IsExpandedChanged != null)
            {
                IsExpandedChanged();
            }
        }

        public void CollapseExpander()
        {
            // This bypasses the IsExpanded setter, so a programmatic collapse notifies bindings
            // but does not invoke IsExpandedChanged.
            if (_isExpanded)
            {
                _isExpanded = false;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        public void OpenExpander()
        {
            // Like CollapseExpander, this opens the expander silently with respect to
            // IsExpandedChanged.
            if (!_isExpanded)
            {
                _isExpanded = true;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        public override void Cleanup()
        {
            if (IsExpandedChanged != null)
            {
                // Dropping the callback stops this instance from calling back into its owner or
                // keeping that owner referenced after cleanup.
                IsExpandedChanged = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
