/*
 * Base for the collapsible task sections of port planning: a subclass passes a section name and
 * module access, then reports its task count through SetTitle, which builds titles such as "Orders
 * (3)". The visibility of the expander, the info icon and the edit, delete and module navigation
 * buttons is kept in private fields, exposed read-only and changed only through protected Show,
 * Hide and Set methods that raise property changes. The three commands call virtual hooks that do
 * nothing by default, and edit and delete stay disabled until a subclass overrides their Can
 * methods. Only the IsExpanded setter raises IsExpandedChanged; OpenExpander and CollapseExpander
 * do not.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class TaskExpanderViewModel: BaseViewModel
    {
        /// <summary>
        /// Raised only when IsExpanded changes through its setter, so code that opens or collapses
        /// the section directly does not trigger it.
        /// </summary>
        public Action IsExpandedChanged;
        /// <summary>
        /// Invoked only through RaiseRefreshCompleted, which subclasses call.
        /// </summary>
        public Action RefreshCompleted;
        private int _tasksCount;
        private string _expanderName;
        /// <summary>
        /// The module navigation button starts visible, while the edit and delete buttons start
        /// hidden until ShowEditIcon or ShowDeleteIcon is called.
        /// </summary>
        private bool _isModuleNavigationButtonVisible = true;
        private bool _isInfoIconVisible;
        private bool _isDeleteButtonVisible = false;
        private bool _isEditButtonVisible = false;
        private string _infoIconText;
        /// <summary>
        /// The expander starts hidden until a subclass calls ShowExpander.
        /// </summary>
        private bool _isExpanderVisible;
        private string _title;
        private bool _isExpanded;
        private ModuleAccessParameter _moduleAccess;
        private RelayCommand _navigateModuleCommand;
        private RelayCommand _editTaskCommand;
        private RelayCommand _deleteTaskCommand;

        #region properties
        public bool IsModuleNavigationButtonVisible { get => _isModuleNavigationButtonVisible;}
        public bool IsInfoIconVisible { get => _isInfoIconVisible; }
        public bool IsDeleteButtonVisible { get => _isDeleteButtonVisible; }
        public bool IsEditButtonVisible { get => _isEditButtonVisible; }
        public string InfoIconText { get => _infoIconText; }
        public bool IsExpanderVisible { get => _isExpanderVisible; }
        public string Title { get => _title; }
        public bool IsExpanded { get => _isExpanded ;set {
                // Set returns true only when the value actually changes, so assigning the current
                // value raises no IsExpandedChanged.
                if(Set(() =>IsExpanded,ref _isExpanded ,value))
                {
                    OnIsExpandedChanged();
                }
            } }
        public ModuleAccessParameter ModuleAccess { get => _moduleAccess;}
        public RelayCommand NavigateModuleCommand {
            get {
                return _navigateModuleCommand ??(_navigateModuleCommand = new RelayCommand(this.NavigateModule, this.CanNavigateModule));
            }
        }
        public RelayCommand EditTaskCommand {
            get {
                return _editTaskCommand ??(_editTaskCommand = new RelayCommand(this.EditTask, this.CanEditTask));
            }
        }
        public RelayCommand DeleteTaskCommand {
            get {
                return _deleteTaskCommand ??(_deleteTaskCommand = new RelayCommand(this.DeleteTask, this.CanDeleteTask));
            }
        }
        #endregion 
        /// <summary>
        /// OpenExpander runs before any handler can be attached, so every section starts expanded
        /// with no IsExpandedChanged event, and SetTitle(0) gives a title such as "Orders (0)"
        /// before a count is known.
        /// </summary>
        protected TaskExpanderViewModel(INavigationContext context, string expanderName, ModuleAccessParameter moduleAccess)
            : base(context)
        {
            this._expanderName = expanderName;
            this._moduleAccess = moduleAccess;
            OpenExpander();
            SetTitle(0);
        }
        protected virtual bool CanNavigateModule()
        {
            return true;
        }
        protected virtual void NavigateModule()
        {   
        }
        /// <summary>
        /// Returning false by default keeps the delete command disabled unless a subclass enables
        /// it.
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

        protected void ShowDeleteIcon()
        {
            _isDeleteButtonVisible = true;
            RaisePropertyChanged(() => this.IsDeleteButtonVisible);
        }
        protected void ShowEditIcon()
        {
            _isEditButtonVisible = true;
            RaisePropertyChanged(() => this.IsEditButtonVisible);
        }
        /// <summary>
        /// Subclasses call this when state read by CanEditTask or CanDeleteTask changes; commands
        /// not yet created are skipped, because they read their state when first built.
        /// </summary>
        protected void RaiseExpanderCommandChanges()
        {
            if (_editTaskCommand != null)
            {
                EditTaskCommand.RaiseCanExecuteChanged();
            }
            if (_deleteTaskCommand != null)
            {
                DeleteTaskCommand.RaiseCanExecuteChanged();
            }
        }
        protected void HideModuleNavigationButton()
        {
            _isModuleNavigationButtonVisible = false;
            RaisePropertyChanged(() => this.IsModuleNavigationButtonVisible);
        }
        protected void ShowModuleNavigtionButton()
        {
            _isModuleNavigationButtonVisible = true;
            RaisePropertyChanged(() => this.IsModuleNavigationButtonVisible);
        }
        /// <summary>
        /// The icon is visible only for non-blank text; null, empty or whitespace text hides it.
        /// </summary>
        protected void SetInfoIconText(string infoIconText)
        {
            _infoIconText = infoIconText;
            _isInfoIconVisible = !string.IsNullOrWhiteSpace(infoIconText);
            RaisePropertyChanged(() => this.IsInfoIconVisible);
        }
        protected void HideInfoIcon()
        {
            _isInfoIconVisible = false;
            RaisePropertyChanged(() => this.IsInfoIconVisible);
        }
        protected void ShowExpander()
        {
            // The guard skips the property-change notification when the expander is already
            // visible; HideExpander uses the same guard.
            if (!_isExpanderVisible)
            {
                _isExpanderVisible = true;
                RaisePropertyChanged(() => this.IsExpanderVisible);
            }
        }
        protected void HideExpander()
        {
            if (_isExpanderVisible)
            {
                _isExpanderVisible = false;
                RaisePropertyChanged(() => this.IsExpanderVisible);
            }
        }
        protected void SetTitle(int tasksCount)
        {
            _tasksCount = tasksCount;
            // E.g. an expander name of "Orders" and 5 tasks give "Orders (5)".
            _title = string.Format("{0} ({1})" , _expanderName,_tasksCount);
            RaisePropertyChanged(() => this.Title);
        }
        protected void RaiseRefreshCompleted()
        {
            if (RefreshCompleted != null)
            {
                RefreshCompleted();
            }
        }
        private void OnIsExpandedChanged()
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
        /// <summary>
        /// Writes the field directly rather than through the setter, so only the property change is
        /// raised, not IsExpandedChanged; OpenExpander works the same way.
        /// </summary>
        public void CollapseExpander()
        {
            if (_isExpanded)
            {
                _isExpanded = false;
                RaisePropertyChanged(() => this.IsExpanded);
            }
        }
        public void OpenExpander()
        {
            if (!_isExpanded)
            {
                _isExpanded = true;
                RaisePropertyChanged(() => this.IsExpanded);
            }
        }
        public override void Cleanup()
        {
            // The section is collapsed before handlers and commands are released; because
            // CollapseExpander bypasses the setter, no IsExpandedChanged reaches a handler here.
            CollapseExpander();
            IsExpandedChanged = null;
            _moduleAccess = null;
            _navigateModuleCommand = null;
            _deleteTaskCommand = null;
            _editTaskCommand = null;
            RefreshCompleted =null;
            base.Cleanup();
        }
    }
}
