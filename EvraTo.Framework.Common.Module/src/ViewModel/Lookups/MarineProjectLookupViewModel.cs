/*
 * Backs a marine project lookup dialog. Navigation hands it a vessel, a starting project name and
 * a parent id, the user searches by name, and the chosen row is broadcast to whoever listens for
 * it. RefreshAsync must run first: it creates the results list that Search fills and Select reads,
 * and it hooks that list's selection event. Search and Select stay enabled only while their guards
 * hold, and the guards are re-checked whenever the name or the list's selection changes. Cleanup
 * unhooks and releases the list and drops both commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;

using EvraTo.Framework.Common.Model.BaseContracts;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class MarineProjectLookupViewModel : BaseNavigationViewModel
    {
        private static MarineProjectLookupViewModel _instance;

        /// <summary>
        /// Gets the one instance that the view binds to when it is created outside navigation; navigation
        /// sets the view's own view model instead.
        /// </summary>
        public static MarineProjectLookupViewModel Instance
        {
            get { return _instance ?? (_instance = new MarineProjectLookupViewModel()); }
        }

        #region Variables

        /// <summary>
        /// _vesselId scopes each search, while _parentId is never used for searching and is only
        /// echoed back unchanged in the selection message.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        private string _projectName;

        private MarineProjectLookupPreviewViewModel _projectList;

        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        #endregion

        #region Properties

        public string ProjectName
        {
            get => _projectName;
            set
            {
                // Set returns true only when the value actually changed, so the commands are
                // re-evaluated only then; this is what enables Search as soon as non-blank text is
                // typed.
                if (Set(() => ProjectName, ref _projectName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public MarineProjectLookupPreviewViewModel ProjectList
        {
            get => _projectList;
            set => Set(() => ProjectList, ref _projectList, value);
        }

        public RelayCommand SearchCommand
        {
            // Created on first read and bound to CanSearch, so the button state follows
            // ProjectName through RaiseCommandChanges.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        public RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect)); }
        }

        #endregion

        #region General Commands

        public override async Task RefreshAsync(object parameter)
        {
            // Values are taken only when the parameter has the expected type; any other parameter
            // keeps the previous vessel, name and parent id. ProjectName goes through the property
            // so the commands are re-checked.
            if (parameter is CommonViewNavigationParameter param)
            {
                _vesselId = param.VesselId;
                ProjectName = param.ProjectName;
                _parentId = param.ParentId;
            }

            // A new list replaces any earlier one on every refresh, and its selection event is
            // wired here so that picking a row re-evaluates Select.
            ProjectList = new MarineProjectLookupPreviewViewModel();
            ProjectList.OnSelectedItemChange += OnSelectedItemChange;
        }

        public override void RaiseCommandChanges()
        {
            SearchCommand?.RaiseCanExecuteChanged();
            SelectCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region Search

        private void Search()
        {
            // Before RefreshAsync or after Cleanup there is no list, and the search does nothing.
            if (ProjectList != null)
            {
                // The request pairs the vessel from navigation with the current text, for example
                // that vessel plus "pump" typed by the user; Refresh then reloads the list with
                // it.
                ProjectList.ProjectLookupSearchRequest = new ProjectLookupSearchRequest()
                {
                    VesselId = _vesselId,
                    ProjectDescription = ProjectName
                };
                ProjectList.Refresh();
            }
        }

        private bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(ProjectName);
        }

        #endregion

        #region Select

        private void Select()
        {
            // The guard is repeated because Select can be called directly; with no selected row no
            // message is sent, yet the dialog still closes.
            if (CanSelect())
            {
                // Sent on the default messenger with no token, carrying the selected row and the
                // parent id given at navigation.
                Messenger.Default.Send(new SelectionMessage<ProjectLookupSearchResponseViewModel>(ProjectList.SelectedItem, _parentId, null));
            }
            Close();
        }

        private bool CanSelect()
        {
            return ProjectList != null &&
                   ProjectList.SelectedItem != null;
        }

        #endregion

        #region private methods

        public override void Cleanup()
        {
            if (_projectList != null)
            {
                // Unsubscribing before the list is released keeps the list from holding a
                // reference back to this view model.
                _projectList.OnSelectedItemChange -= OnSelectedItemChange;
                _projectList.Cleanup();
                _projectList = null;
            }
            // Both commands are rebuilt on the next access to their properties.
            _searchCommand = null;
            _selectCommand = null;
            base.Cleanup();
        }
        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Only the stored value changes and command states are not re-checked; the next
                // Search picks the new vessel up.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// The list's selection decides whether Select is enabled.
        /// </summary>
        private void OnSelectedItemChange()
        {
            RaiseCommandChanges();
        }

    }
}
