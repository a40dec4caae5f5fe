/*
 * Base view model for a collapsible link section. It holds a title of the form "Name (count)", a
 * visibility flag, an expanded flag and optional info-icon text, and raises property changes for
 * binding. Subclasses drive it through the protected setters. The constructor opens the section
 * and sets the count to zero, while the section stays hidden until ShowExpander is called. Only
 * assignments through the IsExpanded setter fire IsExpandedChanged; OpenExpander and
 * CollapseExpander change the flag and raise PropertyChanged without invoking that callback.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings.Links
{
    public class InspectionLinkExpanderViewModel : BaseViewModel
    {
        private int _tasksCount;
        private string _expanderName;

        private bool _isInfoIconVisible;
        public bool IsInfoIconVisible
        {
            get { return _isInfoIconVisible; }
        }

        private string _infoIconText;
        public string InfoIconText
        {
            get { return _infoIconText; }
        }

        private bool _isExpanderVisible;
        public bool IsExpanderVisible
        {
            get { return _isExpanderVisible; }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return this._isExpanded; }
            set
            {
                // Set returns false when the value is unchanged, so the callback fires only on a
                // real change.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    OnIsExpandedChanged();
                }
            }
        }
        /// <summary>
        /// Public delegate field the owner assigns to hear about expand and collapse made through
        /// the IsExpanded setter.
        /// </summary>
        public Action IsExpandedChanged;

        protected InspectionLinkExpanderViewModel(INavigationContext context, string expanderName) : base(context)
        {
            _expanderName = expanderName;
            OpenExpander();
            SetTitle(0);
        }

        protected void SetInfoIconText(string infoIconText = null)
        {
            _infoIconText = infoIconText;
            // Null, empty or whitespace-only text hides the icon.
            _isInfoIconVisible = !string.IsNullOrWhiteSpace(infoIconText);
            RaisePropertyChanged(() => IsInfoIconVisible);
        }

        protected void ShowExpander()
        {
            if (_isExpanderVisible == false)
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

        protected void SetTitle(int tasksCount)
        {
            _tasksCount = tasksCount;
            // For example, the name "Work Orders" with a count of 2 gives "Work Orders (2)".
            _title = string.Format("{0} ({1})", _expanderName, _tasksCount);
            RaisePropertyChanged(() => Title);
        }

        void OnIsExpandedChanged()
        {
            RaiseIsExpandedChanged();
        }
        private void RaiseIsExpandedChanged()
        {
            if (IsExpandedChanged != null)
            {
                IsExpandedChanged();
            }
        }

        public void CollapseExpander()
        {
            if (_isExpanded == true)
            {
                _isExpanded = false;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        public void OpenExpander()
        {
            if (_isExpanded == false)
            {
                _isExpanded = true;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        public override void Cleanup()
        {
            // Collapsing goes through CollapseExpander, so no IsExpandedChanged callback fires
            // during cleanup before the callback is dropped.
            CollapseExpander();
            IsExpandedChanged = null;
            base.Cleanup();
        }
    }
}
