/*
 * Backs an expandable panel that lists associated items. It keeps a header title with an item
 * count, whether the panel is open and visible, and flags for the navigation, edit, delete and
 * info controls, and it announces each change through property-change notifications. Subclasses
 * drive it through the protected show, hide and set methods. They also override the virtual
 * command actions and their can-execute checks, which the three lazily built commands wrap. A new
 * instance starts expanded, hidden and titled with a zero count, and Cleanup collapses it and
 * drops the callback and command references.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation
{
    using System;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class ModuleAssociationExpanderViewModel : BaseViewModel
    {
        #region External Events Handlers
        /// <summary>
        /// A single callback slot rather than an event, so assigning with = replaces any earlier
        /// listener; Cleanup sets it back to null.
        /// </summary>
        public Action IsExpandedChanged;
        #endregion External Events Handlers

        #region Properties
        /// <summary>
        /// Holds the count last passed to SetTitle, which formats it into the title.
        /// </summary>
        private int _tasksCount;
        private string _expanderName;

        /// <summary>
        /// The navigation button starts visible, while the info, delete and edit controls below
        /// start hidden until a subclass turns them on.
        /// </summary>
        private bool _isModuleNavigationButtonVisible = true;
        public bool IsModuleNavigationButtonVisible
        {
            get
            {
                return _isModuleNavigationButtonVisible;
            }
        }

        private bool _isInfoIconVisible = false;
        public bool IsInfoIconVisible
        {
            get
            {
                return _isInfoIconVisible;
            }
        }

        private bool _isDeleteButtonVisible = false;
        public bool IsDeleteButtonVisible
        {
            get
            {
                return _isDeleteButtonVisible;
            }
        }

        private bool _isEditButtonVisible = false;
        public bool IsEditButtonVisible
        {
            get
            {
                return _isEditButtonVisible;
            }
        }

        private string _infoIconText;
        public string InfoIconText
        {
            get
            {
                return _infoIconText;
            }            
        }

        /// <summary>
        /// Defaults to false, so the whole expander stays hidden until a subclass calls
        /// ShowExpander.
        /// </summary>
        private bool _isExpanderVisible;
        public bool IsExpanderVisible
        {
            get
            {
                return _isExpanderVisible;
            }
        }

        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }

        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                // The hook runs only when Set reports a real change, so setting the same value
                // from the view does nothing extra. OpenExpander and CollapseExpander write the
                // field directly and never reach this hook.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    OnIsExpandedChanged();
                }
            }
        }

        private bool _showAddAndLinkButton;
        public bool ShowAddAndLinkButton
        {
            get
            {
                return _showAddAndLinkButton;
            }

            set
            {
                Set(() => ShowAddAndLinkButton, ref _showAddAndLinkButton, value);
            }
        }

        private bool _showUnlinkButton;
        public bool ShowUnlinkButton
        {
            get
            {
                return _showUnlinkButton;
            }

            set
            {
                Set(() => ShowUnlinkButton, ref _showUnlinkButton, value);
            }
        }

        #endregion Properties

        #region Commands

        private RelayCommand _navigateModuleCommand;

        public RelayCommand NavigateModuleCommand
        {
            get
            {
                // Built on first read and then cached. Its can-execute delegate is the virtual
                // CanNavigateModule, so an override decides whether the command is available.
                return _navigateModuleCommand ?? (_navigateModuleCommand = new RelayCommand(NavigateModule, CanNavigateModule));
            }
        }


        private RelayCommand _editTaskCommand;

        public RelayCommand EditTaskCommand
        {
            get
            {
                return _editTaskCommand ?? (_editTaskCommand = new RelayCommand(EditTask, CanEditTask));
            }
        }


        private RelayCommand _deleteTaskCommand;
        public RelayCommand DeleteTaskCommand
        {
            get
            {
                return _deleteTaskCommand ?? (_deleteTaskCommand = new RelayCommand(DeleteTask, CanDeleteTask));
            }
        }

        #endregion Commands


        #region Constructor
        protected ModuleAssociationExpanderViewModel(
            INavigationContext context, string expanderName)
            : base(context)
        {
            // Must be stored before SetTitle below, because the title is built from it.
            _expanderName = expanderName; ;
            // Opens the panel before the title is set, so a new panel starts expanded.
            // OpenExpander bypasses the IsExpanded setter, so OnIsExpandedChanged does not run
            // here.
            OpenExpander();
            SetTitle(0);
        }
        #endregion Constructor


        #region Module Commands
        protected virtual bool CanNavigateModule()
        {
            return true;
        }

        protected virtual void NavigateModule()
        {
        }

        /// <summary>
        /// Edit and delete are disabled by default; a subclass overrides both the Can method and
        /// the action to enable them.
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
        #endregion Module Commands

        #region Protected Methods
        /// <summary>
        /// Turns the delete control on. The flag has no public setter, so only a subclass can
        /// change it.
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
            // Checks the backing fields rather than the properties, because reading a property
            // would build a command just to notify it, and an uncreated command has no listeners
            // to refresh. Call this after any state that a CanEditTask or CanDeleteTask override
            // reads has changed.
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
            RaisePropertyChanged(() => IsModuleNavigationButtonVisible);
        }

        protected void ShowModuleNavigtionButton()
        {
            _isModuleNavigationButtonVisible = true;
            RaisePropertyChanged(() => IsModuleNavigationButtonVisible);
        }

        protected void SetInfoIconText(string infoIconText = null)
        {
            _infoIconText = infoIconText;
            // Visibility follows the text: null, empty or whitespace-only text hides the icon and
            // any other text shows it. Calling with no argument therefore both clears the text and
            // hides the icon.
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
            // The guard keeps repeated calls from raising redundant notifications, and
            // HideExpander mirrors it.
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

        protected void SetTitle(int tasksCount)
        {
            _tasksCount = tasksCount;
            // With an expander name of Tasks and a count of 3, the title reads Tasks (3); the
            // constructor's SetTitle(0) gives Tasks (0).
            _title = $"{_expanderName} ({_tasksCount})";
            RaisePropertyChanged(() => Title);
        }

        #endregion Protected Methods

        #region Private Methods


        private void RaiseIsExpandedChanged()
        {
            if (IsExpandedChanged != null)
            {
                IsExpandedChanged();
            }
        }
        #endregion Private Methods

        #region Public Methods

        public void CollapseExpander()
        {
            // Bypasses the setter, so OnIsExpandedChanged is not called. The guard avoids a
            // notification when the panel is already collapsed.
            if (_isExpanded)
            {
                _isExpanded = false;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        public void OpenExpander()
        {
            if (!_isExpanded)
            {
                _isExpanded = true;
                RaisePropertyChanged(() => IsExpanded);
            }
        }
        
        #endregion Public Methods

        public override void Cleanup()
        {
            // Collapses before base.Cleanup so the IsExpanded change is announced first. It then
            // drops the callback and the cached commands, which the lazy properties would build
            // again if read afterwards.
            CollapseExpander();
            IsExpandedChanged = null;
            _navigateModuleCommand  = null ;
            _deleteTaskCommand     = null ;
            _editTaskCommand       = null ;
            base.Cleanup();
        }
        /// <summary>
        /// Under the language rules, a partial method with no implementing declaration is removed
        /// together with its calls, so this hook costs nothing unless another part of the class
        /// supplies it.
        /// </summary>
        partial void OnIsExpandedChanged();
    }
}
