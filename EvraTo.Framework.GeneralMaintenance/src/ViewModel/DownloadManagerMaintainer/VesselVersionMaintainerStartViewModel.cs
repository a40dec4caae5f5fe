using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.DownloadManagerMaintainer
{
    /// <summary>
    /// Start screen that searches vessel software release versions by application, by version
    /// number, or by both.
    /// </summary>
    public class VesselVersionMaintainerStartViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// The application list
        /// </summary>
        private List<ApplicationDetails> _applicationList;

        /// <summary>
        /// The selected application
        /// </summary>
        private ApplicationDetails _selectedApplication;

        /// <summary>
        /// The version number
        /// </summary>
        private string _versionNumber;

        /// <summary>
        /// The version list
        /// </summary>
        private SpecialisedObservableCollection<VesselVersionDetails> _versionList;

        /// <summary>
        /// The open package splitter command
        /// </summary>
        private RelayCommand _openPackageSplitterCommand;

        /// <summary>
        /// The search command
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// The clear command
        /// </summary>
        private RelayCommand _clearCommand;

        #endregion Private Members

        #region Public Properties

        /// <summary>
        /// Gets or sets the application list.
        /// </summary>
        /// <value>
        /// The application list.
        /// </value>
        public List<ApplicationDetails> ApplicationList
        {
            get => _applicationList;
            set
            {
                Set(() => ApplicationList, ref _applicationList, value);
                // Raising here keeps Search's enabled state in step with every input change.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets or sets the selected application.
        /// </summary>
        /// <value>
        /// The selected application.
        /// </value>
        public ApplicationDetails SelectedApplication
        {
            get => _selectedApplication;
            set
            {
                Set(() => SelectedApplication, ref _selectedApplication, value);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets or sets the version number.
        /// </summary>
        /// <value>
        /// The version number.
        /// </value>
        public string VersionNumber
        {
            get => _versionNumber;
            set
            {
                Set(() => VersionNumber, ref _versionNumber, value);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets or sets the version list.
        /// </summary>
        /// <value>
        /// The version list.
        /// </value>
        public SpecialisedObservableCollection<VesselVersionDetails> VersionList
        {
            get => _versionList;
            set => Set(() => VersionList, ref _versionList, value);
        }
        /// <summary>
        ///     Gets the open package splitter command.
        /// </summary>
        /// <value>
        /// The open package splitter command.
        /// </value>
        public RelayCommand OpenPackageSplitterCommand =>
            _openPackageSplitterCommand ??
            (_openPackageSplitterCommand = new RelayCommand(OpenPackageSplitter));

        /// <summary>
        /// Gets the search command.
        /// </summary>
        /// <value>
        /// The search command.
        /// </value>
        public RelayCommand SearchCommand =>
            _searchCommand ??
            (_searchCommand = new RelayCommand(Search, CanSearch));

        /// <summary>
        /// Gets the clear command.
        /// </summary>
        /// <value>
        /// The clear command.
        /// </value>
        public RelayCommand ClearCommand =>
            _clearCommand ??
            (_clearCommand = new RelayCommand(ClearDetails));

        #endregion

        public VesselVersionMaintainerStartViewModel() :
            base("Vessel Version Release Maintainer", "Vessel Version Release Maintainer", new ResourceIcon("ReportMaintainerGeometry"))
        {
        }

        /// <summary>
        /// Opens the package splitter.
        /// </summary>
        private void OpenPackageSplitter()
        {
            VMService.ModuleNavigationService.GeneralMaintenance
                .NavigateToPackageSplitter(NavigationContext);
        }

        /// <summary>
        /// Search for Version Maintainer
        /// </summary>
        private async void Search()
        {
            // async void: an exception from the search goes to the dispatcher instead of being
            // awaited by a caller.
            await GetVersionDetails();
        }

        /// <summary>
        /// Determines whether this instance can search process.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can seach process; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSearch()
        {
            // Either a non-blank version number or a selected application with a non-blank id
            // enables Search. Both filters can be combined.
            return !string.IsNullOrWhiteSpace(VersionNumber)
                || (SelectedApplication != null && !string.IsNullOrWhiteSpace(SelectedApplication.ApplicationId));
        }

        /// <summary>
        /// Clears the details.
        /// </summary>
        private void ClearDetails()
        {
            SelectedApplication = null;
            VersionNumber = null;
        }

        /// <summary>
        ///     Gets the application list.
        /// </summary>
        /// <returns>Task</returns>
        private async Task GetApplicationList()
        {
            var result = await VMService.DataService.ShipsureMaintainerService.GetApplicationList();
            if (result != null && result.Any())
            {
                // Sorted by name for display. An empty or null result becomes an empty list
                // instead of null, so bindings always get a list.
                ApplicationList = new List<ApplicationDetails>(result.OrderBy(x => x.ApplicationName));
            }
            else
            {
                ApplicationList = new List<ApplicationDetails>();
            }

        }

        /// <summary>
        ///     Gets the version details.
        /// </summary>
        private async Task GetVersionDetails()
        {
            AddIsBusy();
            var request = new VesselVersionSearchRequest();

            if (SelectedApplication != null)
            {
                // Sent as a one-element list. A missing application id is still added here, and
                // CanSearch does not guard this path.
                request.ApplicationId = new List<string> { SelectedApplication.ApplicationId };
            }

            if (!string.IsNullOrWhiteSpace(VersionNumber))
            {
                request.VersionNumber = VersionNumber;
            }

            // Old results are cleared before the call, so the list stays empty while the service
            // call runs.
            if (VersionList != null && VersionList.Any())
            {
                VersionList.CleanupItems();
            }

            var result = await VMService.DataService.ShipsureMaintainerService.GetVesselVersionList(request);
            if (result != null && result.Any())
            {
                // VersionList is created in Initialise. If Cleanup has nulled it, this throws.
                VersionList.AddRange(result);
            }
            // Not in a finally block, so a failed service call leaves the busy count raised.
            RemoveIsBusy();
        }


        /// <summary>
        ///     Perform Viewmodel initialization actions
        /// </summary>
        protected override void Initialise()
        {
            VersionList = new SpecialisedObservableCollection<VesselVersionDetails>();
        }

        /// <summary>
        ///     Runs when view model is navigated too
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // The first search runs with no filters, which loads an unfiltered version list on
            // arrival.
            await Task.WhenAll(GetApplicationList(), GetVersionDetails());
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Reading SearchCommand creates it, so this check never sees null.
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }


        /// <summary>
        ///     Performs viewmodel cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (ApplicationList != null)
            {
                ApplicationList.Clear();
                ApplicationList = null;
            }

            if (VersionList != null)
            {
                VersionList.Cleanup();
                VersionList = null;
            }

            _selectedApplication = null;
            // _openPackageSplitterCommand is not reset here, so it outlives cleanup.
            _searchCommand = null;
            _clearCommand = null;

            base.Cleanup();
        }
    }
}
