/*
 * Drives the planned-maintenance screen that lists items awaiting group technical approval, shown
 * as permission-gated tabs plus a statistics summary and an optional vessel header. RefreshAsync
 * is the entry point: it reads an optional string navigation parameter and rebuilds the tabs. It
 * then takes the selection either from the module's current vessel (vessel view) or from a side
 * filter panel. RefreshDetails turns the filter choice into SelectedVessel, loads the vessel
 * header when a vessel is chosen, refreshes the tabs and requests the counts. Each tab gets the
 * statistics method as a callback so it can ask for fresh counts, and Cleanup releases the child
 * view models.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.DashBoard;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// this relate to the view and code for awaiting group technical approval
    /// </summary>
    public class AwaitingGroupTechnicalApprovalViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Parsed navigation parameter; RefreshDetails applies its SelectedVessel to the filter
        /// once and then sets this to null, so it only affects the first refresh after navigation.
        /// </summary>
        private PMSNavigationParameter _navigationParam;

        /// <summary>
        /// Set when a navigation parameter carries a vessel id; nothing here sets it back to false,
        /// so once set it stays true for later refreshes of this instance.
        /// </summary>
        private bool _isCallVesselHeaderDetail;

        private PlannedMaintenanceDashboardVesselFilterViewModel _sideView;

        /// <summary>
        /// Current filter choice, which may be a vessel or another menu type such as the
        /// responsibilities filter; it feeds both the statistics request and Items.Refresh.
        /// </summary>
        private UserMenuItem _selectedVessel;

        private TabCollectionViewModel _items;

        /// <summary>
        /// True when the current selection is a vessel and its header has been requested;
        /// RefreshDetails resets it to false before re-evaluating the selection.
        /// </summary>
        private bool _isVesselSelected;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private JobtechnicalApprovalStatResponseViewModel _staticCount;

        /// <summary>
        /// Only assigned in the vessel view, from the module's current vessel details.
        /// </summary>
        private string _vesselId = null;

        private RelayCommand _refreshCommand;

        private RelayCommand _navigateJobMaintainerCommand;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the side view.
        /// </summary>
        public PlannedMaintenanceDashboardVesselFilterViewModel SideView
        {
            get
            {
                return _sideView;
            }
            set
            {
                // Set comes from MvvmLight and raises PropertyChanged only when the value actually
                // changes; the other properties here follow the same pattern.
                Set(() => SideView, ref _sideView, value);
            }
        }

        /// <summary>
        /// selectedvessel property
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// items property
        /// </summary>
        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            private set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the selected is a vessel.
        /// </summary>
        public bool IsVesselSelected
        {
            get
            {
                return _isVesselSelected;
            }
            set
            {
                Set(() => IsVesselSelected, ref _isVesselSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel header details.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Statistics view model.
        /// </summary>
        public JobtechnicalApprovalStatResponseViewModel StaticCount
        {
            get
            {
                return _staticCount;
            }
            set
            {
                Set(() => StaticCount, ref _staticCount, value);
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Gets the refresh command
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                // Created on first access and cached; Cleanup nulls the field, so a later access
                // builds a fresh command.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails));
            }
        }

        /// <summary>
        /// Gets the navigate job maintainer command
        /// </summary>
        public RelayCommand NavigateJobMaintainerCommand
        {
            get
            {
                // The can-execute check reads a security key, so the command is disabled for users
                // without the jobs maintainer permission.
                return _navigateJobMaintainerCommand
                    ?? (_navigateJobMaintainerCommand = new RelayCommand(NavigateToJobsMaintainer, CanNavigateToJobsMaintainer));
            }
        }

        #endregion Commands

        /// <summary>
        /// Initializes a new instance of the Awaiting Group Technical Approval View Model class
        /// </summary>
        public AwaitingGroupTechnicalApprovalViewModel()
            : base("Awaiting Group Technical Approval", "Awaiting Group Technical Approval", new ResourceIcon("PendingJobsGeometry"))
        {
            // In the designer only an empty tab collection on a design navigation context is
            // built, so the view can render without the runtime services.
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(
                    EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
                    new TabItemViewModel[]
                    {
                    });
            }
        }

        #region Methods

        /// <summary>
        /// this will refresh the current view
        /// </summary>
        /// <param name="parameter">Parameters that get sent</param>
        public override async Task RefreshAsync(object parameter)
        {
            // Only a string parameter is transformed; a null parameter, as passed by the refresh
            // command, keeps whatever _navigationParam and flag are already held.
            if (parameter is string)
            {
                _navigationParam = await ViewModelLocator.ParameterTransform.Transform(parameter);

                if (_navigationParam != null &&
                    !string.IsNullOrWhiteSpace(_navigationParam.VesselId))
                {
                    _isCallVesselHeaderDetail = true;
                }
            }

            // Tabs are rebuilt on every refresh, before the selection is worked out, so the later
            // Items.Refresh calls reach the new tab instances.
            InitialiseTabs();

            // In the vessel view the vessel comes from the module service and the side filter is
            // not used.
            if (IsVesselView)
            {
                IsVesselSelected = true;

                if (VMService.ModuleService.VesselDetails != null &&
                    !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    // Assigned to the field rather than the property, so no PropertyChanged is
                    // raised for SelectedVessel here; the value is used by Items.Refresh at the
                    // end of this method.
                    _selectedVessel =
                        new UserMenuItem()
                        {
                            Identifier = _vesselId,
                            UserMenuItemType = UserMenuItemType.Vessel
                        };
                    await GetVesselHeaderDetail(_vesselId);
                }
            }
            else
            {
                // The first pass only creates the filter and wires ApplyFilterAction to
                // RefreshDetails; RefreshDetails is not called directly on that pass.
                if (SideView == null)
                {
                    SideView = new PlannedMaintenanceDashboardVesselFilterViewModel(NavigationContext);
                    SideView.ApplyFilterAction += RefreshDetails;
                    SideView.Initialise();
                }
                else
                {
                    // On later passes, a vessel from the navigation parameter gets its header
                    // loaded before RefreshDetails picks the selection.
                    if (_isCallVesselHeaderDetail &&
                        _navigationParam != null &&
                        !string.IsNullOrWhiteSpace(_navigationParam.VesselId))
                    {
                        IsVesselSelected = true;
                        await GetVesselHeaderDetail(_navigationParam.VesselId);

                        if (_navigationParam.SelectedVessel != null &&
                            SelectedVessel != null &&
                            SelectedVessel.Identifier == _navigationParam.SelectedVessel.Identifier)
                        {
                            // Copies the display text from the current selection, when it is the
                            // same vessel, onto the navigation parameter's vessel before
                            // RefreshDetails assigns that vessel to the picker.
                            _navigationParam.SelectedVessel.DisplayText = SelectedVessel.DisplayText;
                        }
                    }

                    RefreshDetails();
                }
            }

            // Runs on every path; after RefreshDetails it repeats the tab refresh with the same
            // selection, and on the first filter-view pass it passes whatever _selectedVessel
            // holds, possibly null.
            if (Items != null &&
                Items.Any())
            {
                Items.Refresh(_selectedVessel);
            }
        }

        /// <summary>
        /// refresh the details of the page
        /// </summary>
        private void RefreshDetails()
        {
            if (SideView != null)
            {
                // Closes the filter's vessel list and clears the vessel flag; the flag is set
                // again below only if the chosen item is a vessel.
                SideView.IsVesselsOpen = false;
                IsVesselSelected = false;

                // Choice order: with nothing selected, the navigation parameter's vessel wins,
                // otherwise a default responsibilities filter is used; with something already
                // selected, only a navigation parameter vessel replaces it.
                if (SideView.SelectedMenuItem == null)
                {
                    if (_navigationParam != null &&
                        _navigationParam.SelectedVessel != null)
                    {
                        SideView.SelectedMenuItem = _navigationParam.SelectedVessel;
                        _navigationParam = null;
                    }
                    else
                    {
                        SideView.SelectedMenuItem =
                            new UserMenuItem()
                            {
                                DisplayText = Constant.ResponsibilitiesMenuItem,
                                UserMenuItemType = UserMenuItemType.ResponsibilitiesFilter
                            };
                    }
                }
                else if (_navigationParam != null &&
                         _navigationParam.SelectedVessel != null)
                {
                    // The parameter is dropped afterwards so later filter changes are not
                    // overridden by it.
                    SideView.SelectedMenuItem = _navigationParam.SelectedVessel;
                    _navigationParam = null;
                }

                // From here SelectedVessel matches the filter's item, whatever its type.
                SelectedVessel = SideView.SelectedMenuItem;

                if (SideView.SelectedMenuItem != null &&
                    SideView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    IsVesselSelected = true;
                    // Not awaited, so header loading runs on its own while the tab refresh and
                    // statistics request continue.
                    GetVesselHeaderDetail(SideView.SelectedMenuItem.Identifier);
                }

                // Covers the case where the filter fires before any tabs exist; InitialiseTabs
                // produces a non-empty collection for the refresh below.
                if (Items == null)
                {
                    InitialiseTabs();
                }

                Items.Refresh(SelectedVessel);

                GetJobtechnicalApprovalStatistics();
            }
        }

        /// <summary>
        /// get job statistics
        /// </summary>
        private void GetJobtechnicalApprovalStatistics()
        {
            // Synchronous wrapper that starts the async load without awaiting it, so it can be
            // handed to the tabs as a parameterless callback.
            GetJobtechnicalApprovalStatisticsAsync();
        }

        /// <summary>
        /// get job statistics
        /// </summary>
        private async Task GetJobtechnicalApprovalStatisticsAsync()
        {
            // The busy counter is incremented here and decremented in the finally block, so it
            // stays balanced when the call is cancelled or throws.
            AddIsBusy();

            // The request is built from _selectedVessel, so this expects a selection to have been
            // made first.
            var request = GetStatisticsRequest();

            JobtechnicalApprovalStatResponse response = null;

            var token = GetCurrentCancellationToken();

            // A cancellation is swallowed and leaves response null, so StaticCount keeps its
            // previous value; any other exception propagates after the busy counter is released.
            try
            {
                if (request != null)
                {
                    response =
                        await VMService.DataService.VesselPMSService.GetJobtechnicalApprovalStatistics(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                StaticCount = new JobtechnicalApprovalStatResponseViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Gets the statistics request.
        /// </summary>
        private PendingJobRequest GetStatisticsRequest()
        {
            // The menu type decides which request field carries the identifier: when it is
            // non-blank, Identifier gets the selection's identifier and VesselId stays null; when
            // it is blank, the identifier goes into VesselId instead. Only submitted-status items
            // are counted.
            var menuType = SharedFunctions.GetSelectedUserMenuType(_selectedVessel.UserMenuItemType);

            var result =
                new PendingJobRequest()
                {
                    MenuType = menuType,
                    Identifier = !string.IsNullOrWhiteSpace(menuType) ? _selectedVessel.Identifier : null,
                    VesselId = string.IsNullOrWhiteSpace(menuType) ? _selectedVessel.Identifier : null,
                    StatusIds = new System.Collections.Generic.List<string> { EnumsHelper.GetKeyValue(PMSRequestStatus.Submitted) },
                };

            return result;
        }

        /// <summary>
        /// Get the vessel header details.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and then reused across vessels.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            // Refreshes only when the vessel changes, so repeated calls for the same id, such as
            // RefreshAsync followed by RefreshDetails, fetch once. The id is assigned before
            // awaiting, so a second call arriving during the load also skips.
            if (VesselHeaderDetail.VesselId != vesselId)
            {
                VesselHeaderDetail.VesselId = vesselId;
                AddIsBusy();
                await VesselHeaderDetail.RefreshDetail();
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Initialises the tabs
        /// </summary>
        private void InitialiseTabs()
        {
            // An existing non-empty collection is cleaned up, marked not dirty and emptied before
            // being replaced; an empty one is simply replaced.
            if (Items != null &&
                Items.Any())
            {
                Items.Cleanup();
                Items.ClearIsDirty();
                Items.Clear();
                Items = null;
            }

            Items =
                new TabCollectionViewModel(
                    NavigationContext,
                    new TabItemViewModel[]
                    {
                    });

            // Tabs are added in display order, each only when its security key grants permission,
            // and each receives the statistics callback; the first and third tabs check the same
            // key, so they appear or hide together.
            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2AEC2B02-4C4E-4C26-9FE1-9E19E9734458").Permission)
            {
                var awaitingApprovalTabViewModel = new AwaitingApprovalTabViewModel(NavigationContext, GetJobtechnicalApprovalStatistics);
                Items.Add(awaitingApprovalTabViewModel);
            }

            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "7014046F-63B2-41D8-97B2-C404BB765B8D").Permission)
            {
                AwaitingShortListedLibraryUpdateTabViewModel awaitingShortListedLibraryUpdateTabViewModel = new AwaitingShortListedLibraryUpdateTabViewModel(NavigationContext, GetJobtechnicalApprovalStatistics);
                Items.Add(awaitingShortListedLibraryUpdateTabViewModel);
            }

            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2AEC2B02-4C4E-4C26-9FE1-9E19E9734458").Permission)
            {
                AwaitingPendingLibraryUpadateTabViewModel awaitingPendingLibraryUpdateTabViewModel = new AwaitingPendingLibraryUpadateTabViewModel(NavigationContext, GetJobtechnicalApprovalStatistics);
                Items.Add(awaitingPendingLibraryUpdateTabViewModel);
            }

            // The history tab has no permission check, so the collection is never empty and
            // FirstOrDefault below always finds a tab to select.
            AwaitingHistoryTabViewModel awaitingHistoryTabViewModel =
                new AwaitingHistoryTabViewModel(
                         NavigationContext,
                         GetJobtechnicalApprovalStatistics);

            Items.Add(awaitingHistoryTabViewModel);

            // Selects whichever tab was added first, which depends on the user's permissions.
            Items.FirstOrDefault().IsSelected = true;
        }

        /// <summary>
        /// Refresh the page details
        /// </summary>
        private void RefreshPageDetails()
        {
            // Passes null, so no new navigation parameter is read; the returned task is not
            // awaited.
            RefreshAsync(null);
        }

        /// <summary>
        /// Navigates to the jobs maintainer
        /// </summary>
        private void NavigateToJobsMaintainer()
        {
            VMService.ModuleNavigationService.MarineMaintenance.NavigateJobsMaintainer(NavigationContext);
        }

        /// <summary>
        /// Check whether it can navigate to jobs maintainer
        /// </summary>
        /// <returns>Returns true if the current user has the security key to open jobs maintainer</returns>
        private bool CanNavigateToJobsMaintainer()
        {
            // Passes null as the module name, unlike the tab keys, which use the
            // planned-maintenance module.
            return VMService.ModuleService.GetSecurityKey(null, "E926EDFA-A12D-474F-A487-A2F758329CB8").Permission;
        }

        /// <summary>
        /// Cleans up
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned before their references are dropped; the commands are
            // only nulled, and base.Cleanup runs last.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_sideView != null)
            {
                _sideView.Cleanup();
                _sideView = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_refreshCommand != null)
            {
                _refreshCommand = null;
            }

            if (_navigateJobMaintainerCommand != null)
            {
                _navigateJobMaintainerCommand = null;
            }

            if (_staticCount != null)
            {
                _staticCount = null;
            }

            base.Cleanup();
        }

        #endregion Methods
    }
}
