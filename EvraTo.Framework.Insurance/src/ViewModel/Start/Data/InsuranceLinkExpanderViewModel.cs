/*
 * Holds the state of a collapsible, titled section that subclasses drive: whether the expander is
 * visible and expanded, and whether its navigation, edit, delete and info-icon elements show.
 * Subclasses change this state only through the protected Show, Hide and Set methods, each of
 * which updates a backing field and raises the matching property change. The three commands are
 * built lazily on first read and route to virtual hooks. Edit and delete report disabled until a
 * subclass overrides them, and RaiseExpanderCommandChanges refreshes their enabled state. Only a
 * change made through the IsExpanded setter invokes the IsExpandedChanged callback.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using System;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Data
{
    public class InsuranceLinkExpanderViewModel : BaseViewModel
    {
        #region Indie properties
        /// <summary>
        /// Callback invoked after IsExpanded changes through its setter; OpenExpander,
        /// CollapseExpander and the constructor set the field directly and do not invoke it.
        /// </summary>
        public Action IsExpandedChanged;
        #endregion Indie properties

        #region Private fields
        /// <summary>
        /// Starts true, so the navigation button shows until HideModuleNavigationButton is called,
        /// while the delete and edit buttons start hidden.
        /// </summary>
        private bool _isModuleNavigationButtonVisible = true;
        private bool _isDeleteButtonVisible = false;
        private bool _isEditButtonVisible = false;
        private int _tasksCount;
        private string _expanderName;
        private bool _isInfoIconVisible;
        private string _infoIconText;
        private bool _isExpanderVisible;
        private string _title;
        private bool _isExpanded;
        private RelayCommand _navigateModuleCommand;
        private RelayCommand _editTaskCommand;
        private RelayCommand _deleteTaskCommand;
        #endregion Private fields

        #region Public properties
        public bool IsModuleNavigationButtonVisible => _isModuleNavigationButtonVisible;

        public bool IsInfoIconVisible => _isInfoIconVisible;
        public bool IsDeleteButtonVisible => _isDeleteButtonVisible;

        public bool IsEditButtonVisible => _isEditButtonVisible;

        public string InfoIconText => _infoIconText;

        public bool IsExpanderVisible => _isExpanderVisible;

        public string Title => _title;

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // Set returns true only when the value differs, so assigning the current value
                // neither notifies nor invokes the callback.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    OnIsExpandedChanged();
                }
            }
        }

        #region Commands
        /// <summary>
        /// Each command is created on first read and kept; Cleanup clears the field, so a later
        /// read builds a new instance.
        /// </summary>
        public RelayCommand NavigateModuleCommand => _navigateModuleCommand ?? (_navigateModuleCommand = new RelayCommand(NavigateModule, CanNavigateModule));
        public RelayCommand EditTaskCommand => _editTaskCommand ?? (_editTaskCommand = new RelayCommand(EditTask, CanEditTask));
        public RelayCommand DeleteTaskCommand => _deleteTaskCommand ?? (_deleteTaskCommand = new RelayCommand(DeleteTask, CanDeleteTask));

        protected virtual bool CanNavigateModule()
        {
            return true;
        }
        protected virtual void NavigateModule()
        {
        }


        /// <summary>
        /// Returns false, so delete and edit stay disabled unless a subclass overrides the check;
        /// bound controls re-query it only after RaiseExpanderCommandChanges.
        /// </summary>
        protected virtual bool CanDeleteTask()
        {
            return false;
        }
        protected virtual void DeleteTask()
        {
        }
        protected virtual bool CanEditTask()
        {
            return false;
        }
        protected virtual void EditTask()
        {
        }

        #endregion Commands

        #endregion Public properties

        #region constructor
        /// <summary>
        /// Starts expanded with a zero count, so for expanderName "Requisitions" Title reads
        /// "Requisitions (0)". The expander itself stays hidden until ShowExpander is called.
        /// </summary>
        protected InsuranceLinkExpanderViewModel(INavigationContext context, string expanderName) : base(context)
        { 
            _expanderName = expanderName;
            OpenExpander();
            SetTitle(0);              
        }

        #endregion constructor

        #region Protected Methods

        protected void ShowDeleteIcon()
        {
            _isDeleteButtonVisible = true;
            this.RaisePropertyChanged(() => IsDeleteButtonVisible);
        }
        protected void ShowEditIcon()
        {
            _isEditButtonVisible = true;            
            this.RaisePropertyChanged(() => IsEditButtonVisible);
        }
        protected void RaiseExpanderCommandChanges()
        {
            // Checks the fields rather than the properties so that commands never read are not
            // created just to be notified.
            if(_editTaskCommand != null)
                EditTaskCommand.RaiseCanExecuteChanged();
            if (_deleteTaskCommand != null)
                DeleteTaskCommand.RaiseCanExecuteChanged();

        }

        protected void HideModuleNavigationButton()
        {
            _isModuleNavigationButtonVisible = false;
            this.RaisePropertyChanged(() => IsModuleNavigationButtonVisible);
        }
        protected void ShowModuleNavigtionButton()
        {
            _isModuleNavigationButtonVisible = true;
            this.RaisePropertyChanged(() => IsModuleNavigationButtonVisible);
        }

        protected void SetInfoIconText(string infoIconText)
        {
            _infoIconText = infoIconText;
            this.RaisePropertyChanged(() => InfoIconText);
            // A null, empty or whitespace text hides the icon. InfoIconText raises its own
            // change notification before the icon visibility is updated.
            _isInfoIconVisible = !(string.IsNullOrWhiteSpace(infoIconText));
            this.RaisePropertyChanged(() => IsInfoIconVisible);
        }

        protected void HideInfoIcon()
        {
            _isInfoIconVisible = false;
            this.RaisePropertyChanged(() => IsInfoIconVisible);
        }
        protected void ShowExpander()
        {
            // Notification is raised only on an actual change, unlike the icon Show and Hide
            // methods, which raise it every time.
            if (!_isExpanderVisible)
            {
                _isExpanderVisible = true;
                this.RaisePropertyChanged(() => IsExpanderVisible);
            }
        }
        protected void HideExpander()
        {
            if (_isExpanderVisible)
            {
                _isExpanderVisible = false;
                this.RaisePropertyChanged(() => IsExpanderVisible);
            }
        }
        /// <summary>
        /// Rebuilds the title from the stored expander name, e.g. name "Defects" and count 3 give
        /// "Defects (3)".
        /// </summary>
        protected void SetTitle(int tasksCount)
        {
            _tasksCount = tasksCount;
            _title = $"{_expanderName} ({_tasksCount})";
            this.RaisePropertyChanged(() => Title);
        }
        #endregion Protected Methods

        #region Event Handlers
        void OnIsExpandedChanged()
        {
            RaiseIsExpandedChanged();
        }


        #endregion Event Handlers 

        #region Raise Events
        private void RaiseIsExpandedChanged()
        {
            if (IsExpandedChanged != null)
            {
                IsExpandedChanged();
            }
        }


        #endregion Raise Events

        /// <summary>
        /// Collapse the expander.
        /// </summary>
        public void CollapseExpander()
        {
            // Sets the field directly and raises only a property change, so IsExpandedChanged is
            // not invoked.
            if (_isExpanded)
            {
                _isExpanded = false;
                this.RaisePropertyChanged(() => IsExpanded);
            }
        }

        /// <summary>
        /// Open the expander.
        /// </summary>
        public void OpenExpander()
        {
            if (!_isExpanded)
            {
                _isExpanded = true;
                this.RaisePropertyChanged(() => IsExpanded);
            }
        }


        /// <summary>
        /// The collapse happens before the callback is cleared, but it bypasses the setter, so the
        /// callback is not invoked. The cached commands are dropped so a later read builds fresh
        /// ones.
        /// </summary>
        public override void Cleanup()
        {
            CollapseExpander();
            IsExpandedChanged = null;

            _navigateModuleCommand = null;
            _deleteTaskCommand = null;
            _editTaskCommand = null;

            base.Cleanup();
        }
    }
}
