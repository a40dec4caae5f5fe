/*
 * Holds the shared state behind a titled, collapsible panel of linked records: a visibility flag,
 * an expanded flag, a "name (count)" title, an optional info icon and three lazily built commands.
 * Subclasses supply the command behaviour by overriding the protected hooks. They drive the panel
 * through SetTitle, ShowExpander/HideExpander and the other show/hide helpers, each of which
 * updates a backing field and raises a change notification for the bound property. A new instance
 * starts expanded but hidden, with a count of zero in its title. Cleanup collapses the panel and
 * drops the callback and commands before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect.Links
{
    public class DefectLinkExpanderViewModel : BaseViewModel
    {
        /// <summary>
        /// This callback is invoked only when IsExpanded changes through its setter. OpenExpander
        /// and CollapseExpander change the state without calling it.
        /// </summary>
        public System.Action IsExpandedChanged;

        private int _tasksCount;
        private string _expanderName;
        private bool _isExpanderVisible;
        private string _title;
        private bool _isExpanded;

        private RelayCommand _navigateModuleCommand;
        private RelayCommand _editTaskCommand;
        private RelayCommand _deleteTaskCommand;

        /// <summary>
        /// The visibility flags are read-only to bindings. Only the protected helpers below change
        /// them, and each change is followed by a notification.
        /// </summary>
        private bool _isModuleNavigationButtonVisible = true;
        public bool IsModuleNavigationButtonVisible
        {
            get { return _isModuleNavigationButtonVisible; }
        }
        private bool _isInfoIconVisible;
        public bool IsInfoIconVisible
        {
            get { return _isInfoIconVisible; }
        }
        private bool _isDeleteButtonVisible = false;
        public bool IsDeleteButtonVisible
        {
            get { return _isDeleteButtonVisible; }
        }
        private bool _isEditButtonVisible = false;
        public bool IsEditButtonVisible
        {
            get { return _isEditButtonVisible; }
        }
        private string _infoIconText;
        public string InfoIconText
        {
            get { return _infoIconText; }
        }
        public bool IsExpanderVisible
        {
            get { return _isExpanderVisible; }
        }
        public string Title
        {
            get { return _title; }
        }
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the current
                // value neither notifies nor fires the callback.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    OnIsExpandedChanged();
                }
            }
        }

        public RelayCommand NavigateModuleCommand
        {
            get
            {
                // Each command is created on first access and then cached. CanExecute comes from
                // the overridable hook, so the edit and delete commands stay disabled unless a
                // subclass overrides those hooks.
                return _navigateModuleCommand ?? (_navigateModuleCommand = new
                              RelayCommand(NavigateModule, CanNavigateModule));
            }
        }
        public RelayCommand EditTaskCommand
        {
            get
            {
                return _editTaskCommand ?? (_editTaskCommand = new
                              RelayCommand(EditTask, CanEditTask));
            }
        }
        public RelayCommand DeleteTaskCommand
        {
            get
            {
                return _deleteTaskCommand ?? (_deleteTaskCommand = new
                              RelayCommand(DeleteTask, CanDeleteTask));
            }
        }

        /// <summary>
        /// The constructor is protected, so only subclasses create instances. expanderName is kept
        /// and used in every later title.
        /// </summary>
        protected DefectLinkExpanderViewModel(INavigationContext context, string expanderName) : base(context)
        {
            _expanderName = expanderName;
            OpenExpander();
            SetTitle(0);
        }

        #region common
        /// <summary>
        /// Base hooks: navigation is allowed but does nothing, and editing and deleting are
        /// refused. Subclasses override the ones they need.
        /// </summary>
        protected virtual bool CanNavigateModule()
        {
            return true;
        }
        protected virtual void NavigateModule()
        {

        }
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
        #endregion

        #region show/hide comamnds
        /// <summary>
        /// There is no matching hide helper, so once shown, the delete and edit buttons stay
        /// visible for the life of the instance.
        /// </summary>
        protected void ShowDeleteIcon()
        {
            _isDeleteButtonVisible = true;
            RaisePropertyChanged(() => IsDeleteButtonVisible);
        }

        protected void ShowEditIcon()
        {
            _isEditButtonVisible = true;
            RaisePropertyChanged(() => IsEditButtonVisible);
        }

        protected void RaiseExpanderCommandChanges()
        {
            // Checking the backing fields means raising CanExecuteChanged never builds a command
            // that has not been requested yet.
            if (_editTaskCommand != null)
            {
                EditTaskCommand.RaiseCanExecuteChanged();
            }
            if (_deleteTaskCommand != null)
            {
                DeleteTaskCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region Module Navigation Button
        protected void HideModuleNavigationButton()
        {
            _isModuleNavigationButtonVisible = false;
            RaisePropertyChanged(() => IsModuleNavigationButtonVisible);
        }
        protected void ShowModuleNavigtionButton()
        {
            _isModuleNavigationButtonVisible = true;
            RaisePropertyChanged(() => IsModuleNavigationButtonVisible);
        }
        #endregion

        #region Info Icon
        protected void SetInfoIconText(string infoIconText)
        {
            _infoIconText = infoIconText;
            // Visibility follows the text: null, empty or whitespace hides the icon. Passing null
            // is how subclasses start without it.
            _isInfoIconVisible = !string.IsNullOrWhiteSpace(infoIconText);
            RaisePropertyChanged(() => IsInfoIconVisible);
        }
        #endregion

        #region Info Icon
        protected void HideInfoIcon()
        {
            _isInfoIconVisible = false;
            RaisePropertyChanged(() => IsInfoIconVisible);
        }
        #endregion

        #region Expander Visibility
        protected void ShowExpander()
        {
            // The guard sends a notification only when the visibility actually changes.
            if (_isExpanderVisible == false)
            {
                _isExpanderVisible = true;
                RaisePropertyChanged(() => IsExpanderVisible);
            }
        }
        protected void HideExpander()
        {
            if (_isExpanderVisible == true)
            {
                _isExpanderVisible = false;
                RaisePropertyChanged(() => IsExpanderVisible);
            }
        }
        #endregion

        #region Title
        protected void SetTitle(int tasksCount)
        {
            _tasksCount = tasksCount;
            // For example, an expander named Finding with SetTitle(3) shows "Finding (3)".
            _title = $"{_expanderName} ({_tasksCount})";
            RaisePropertyChanged(() => Title);
        }
        #endregion

        #region Expander
        private void OnIsExpandedChanged()
        {
            RaiseIsExpandedChanged();
        }

        private void RaiseIsExpandedChanged()
        {
            if (IsExpandedChanged != null) { IsExpandedChanged(); }
        }

        public void CollapseExpander()
        {
            // This writes the field directly, so IsExpandedChanged is not invoked, unlike a change
            // made through the IsExpanded setter.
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
        #endregion

        public override void Cleanup()
        {
            // The panel is collapsed before the callback is cleared. Because collapsing bypasses
            // the setter, the callback does not fire here.
            CollapseExpander();

            IsExpandedChanged = null;
            _navigateModuleCommand = null;
            _deleteTaskCommand = null;
            _editTaskCommand = null;

            base.Cleanup();
        }
    }
}
