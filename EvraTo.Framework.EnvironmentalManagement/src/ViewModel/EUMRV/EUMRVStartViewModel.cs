/*
 * Loads EU MRV dashboard rows covering the last three months up to today, either for one vessel
 * taken from the module's vessel details or for whatever the side filter selects. RefreshAsync
 * drives the flow: InitialiseSideListFilter creates the side filter and, in vessel view, loads the
 * rows and the vessel header concurrently; otherwise it hooks the filter's apply action so that
 * applying it picks SelectedVessel and reloads. Each load first releases the current cancellation
 * token and creates a fresh one, then SetVesselEnviromentManagementDetailsAsync rebuilds
 * EuMRVDetailsList and re-evaluates the export command. The remaining commands navigate from a row
 * or a vessel id, or export the listed vessels to XML; Cleanup releases the filter, list and
 * selection and drops the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV
{
    /// <summary>
    /// Navigation view model behind the EU MRV dashboard; the base class supplies the busy counter,
    /// cancellation token handling, IsVesselView, VMService and NavigationContext used throughout.
    /// </summary>
    public class EUMRVStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The _side filter.
        /// </summary>
        private SideFilterViewModel _sideFilter;

        /// <summary>
        /// The _selected vessel.
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Vessel id that the SelectedEuMRVDetails setter tries to keep selected; while it is null
        /// or empty, any new non-null selection is cleared again.
        /// </summary>
        private string _previousVesId = null;

        /// <summary>
        /// The _EUMRV data list.
        /// </summary>
        private SpecialisedObservableCollection<EUMRVDashboardResponseViewModel> _euMRVDetailsList;

        /// <summary>
        /// The _selected EU MRV Details view model
        /// </summary>
        private EUMRVDashboardResponseViewModel _selectedEuMRVDetails;

        /// <summary>
        /// The _refresh command.
        /// </summary>
        private RelayCommand _refreshCommand;

        /// <summary>
        /// The _Export to XML command.
        /// </summary>
        private RelayCommand _exportToXMLCommand;

        private RelayCommand<EUMRVDashboardResponseViewModel> _navigatePositionListCommand;

        private RelayCommand<object> _vesselDetailsCommand;

        private RelayCommand<object> _navigateEUMRVDetailsCommand;

        #region Properties

        #region Sidefilter

        /// <summary>
        /// Gets or sets the side filter.
        /// </summary>
        public SideFilterViewModel SideFilter
        {
            get { return _sideFilter; }
            set { Set(() => SideFilter, ref _sideFilter, value); }
        }

      
        #endregion Sidefilter

        #region SelectedFilter Vessel

        /// <summary>
        /// Gets or sets the selected vessel.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);

            }
        }

        #endregion SelectedFilter Vessel
        
        /// <summary>
        /// Gets or sets Enviroment Management list.
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModelBase.EUMRVDashboardResponseViewModel> EuMRVDetailsList
        {
            get { return _euMRVDetailsList; }
            set { Set(() => EuMRVDetailsList, ref _euMRVDetailsList, value); }
        }

        /// <summary>
        /// Gets or sets the selected EU MRV Details view model
        /// </summary>
        public EUMRVDashboardResponseViewModel SelectedEuMRVDetails
        {
            get { return _selectedEuMRVDetails; }
            set
            {
                // Set returns true only when the value changed, so the correction below runs once
                // per real change and not again for the RaisePropertyChanged calls it makes
                // itself.
                if (Set(() => SelectedEuMRVDetails, ref _selectedEuMRVDetails, value))
                {
                    if (EuMRVDetailsList != null && EuMRVDetailsList.Any())
                    {
                        // With a remembered id and a new non-null row, the row whose VesselId
                        // matches that id is selected instead; for example, if the id is "V1" and
                        // the user picks the "V2" row, "V2" loses IsSelected and "V1" gets it. If
                        // no row matches, the user's choice stays.
                        if (!string.IsNullOrEmpty(_previousVesId) && _selectedEuMRVDetails != null)
                        {
                            var previousEnvVal = EuMRVDetailsList.Where(detail => detail.VesselId == _previousVesId).FirstOrDefault();
                            if (previousEnvVal != null)
                            {
                                // The flag on the row just chosen is cleared before the field is
                                // swapped, otherwise two rows would show as selected.
                                _selectedEuMRVDetails.IsSelected = false;
                                _selectedEuMRVDetails = previousEnvVal;
                                _selectedEuMRVDetails.IsSelected = true;
                                // The field was overwritten after Set had already notified, so the
                                // binding must be told again to pick up the corrected row.
                                RaisePropertyChanged(() => SelectedEuMRVDetails);
                            }
                        }
                        else if (string.IsNullOrEmpty(_previousVesId) && _selectedEuMRVDetails != null)
                        {
                            _selectedEuMRVDetails.IsSelected = false;
                            _selectedEuMRVDetails = null;
                            RaisePropertyChanged(() => SelectedEuMRVDetails);
                        }
                    }
                }
            }
        }


        #endregion Properties
        #region Command

        /// <summary>
        /// Gets the refresh command.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                // Built lazily and cached; Cleanup nulls the field, so the next access builds a
                // fresh command.
                return this._refreshCommand ?? (this._refreshCommand = new RelayCommand(this.RefreshPageDetails, this.CanRefreshPageDetails));
            }
        }

        /// <summary>
        /// Gets the Export to XML command.
        /// </summary>
        public RelayCommand ExportToXMLCommand
        {
            get
            {
                // Can-execute is only re-queried when RaiseCommandChanges runs, which happens
                // after each load.
                return this._exportToXMLCommand ?? (this._exportToXMLCommand = new RelayCommand(this.ExportToXML, this.CanExportToXML));
            }
        }

        public RelayCommand<EUMRVDashboardResponseViewModel> NavigatePositionListCommand
        {
            get
            {
                // No can-execute predicate, so the command is always enabled; NavigatePositionList
                // ignores a null row.
                return this._navigatePositionListCommand ?? (this._navigatePositionListCommand = new RelayCommand<EUMRVDashboardResponseViewModel>(this.NavigatePositionList));
            }
        }

        public RelayCommand<object> VesselDetailsCommand
        {
            get
            {
                // The parameter is expected to be a vessel id string; anything else is ignored by
                // NavigateVesselDetails.
                return this._vesselDetailsCommand ?? (this._vesselDetailsCommand = new RelayCommand<object>(this.NavigateVesselDetails));
            }
        }
        public RelayCommand<object> NavigateEUMRVDetailsCommand
        {
            get
            {
                // Always enabled; NavigateToEUMRVDetail acts only when the parameter is a
                // dashboard row view model.
                return this._navigateEUMRVDetailsCommand ?? (this._navigateEUMRVDetailsCommand = new RelayCommand<object>(this.NavigateToEUMRVDetail));
            }
        }
        #endregion Command

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="EUMRVStartViewModel"/> class.
        /// </summary>
        public EUMRVStartViewModel() : base("EU MRV Dashboard", "EU MRV Dashboard", new ResourceIcon("EUMRVGeometry"))
        {
            // Sample vessel, filter and one row for the designer; outside design mode this
            // constructor sets none of these, and they are created later through RefreshAsync.
            if (IsInDesignMode)
            {
                SelectedVessel = new UserMenuItem { DisplayText = "Alice" };
                SideFilter = new SideFilterViewModel();
                EuMRVDetailsList = new SpecialisedObservableCollection<EUMRVDashboardResponseViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()) {
                    new EUMRVDashboardResponseViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.EUMRVDashboardResponse()
                    {
                        VesselBuiltDate = System.DateTime.Now.AddYears(-6),
                        VesselDescription = "Oil Tanker",
                        VesselName = "OCEAN TRADER"
                    }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                };
            }
        }
        #endregion Ctor

        #region Methods

        /// <summary>
        /// Creates the side filter on first use only; a later refresh reuses the existing filter
        /// and its already attached apply action.
        /// </summary>
        private async Task InitialiseSideListFilter()
        {
           
            if (IsVesselView)
            {
                // If there is no Sidefilter then create and initialise it
                // Set the selected vessel to be the one that was clicked on in the main page

                if (SideFilter == null)
                {
                    SideFilter = new SideFilterViewModel(NavigationContext);
                    // Applying the filter restarts the load with a new token; the load task is not
                    // awaited, so the handler returns before the rows arrive.
                    SideFilter.ApplyFilterAction += () =>
                    {
                        ReleaseCurrentCancelationToken();
                        var canceltoken = CreateCurrentCancelationToken();

                        SetVesselEnviromentManagementDetailsAsync(canceltoken);
                    };
                }
               
                // Runs only when the module holds a vessel with a non-blank id; the field is set
                // directly, so no change notification fires until GetVesselHeaderDetail replaces
                // it through the property.
                if (this.VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.VesselDetails.VesselId))
                {
                    this._selectedVessel = new UserMenuItem
                    {
                        Identifier = this.VMService.ModuleService.VesselDetails.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                    this.AddIsBusy();
                    // Ready the token
                    ReleaseCurrentCancelationToken();
                    // Both calls share this token, so releasing it affects the row load and the
                    // header lookup together.
                    var requestToken = CreateCurrentCancelationToken();
                    //// The following process is done concurrently with the getting of the VesselDetails
                    //// This is to allow the filter to load quickly
                    await Task.WhenAll(SetVesselEnviromentManagementDetailsAsync(requestToken),GetVesselHeaderDetail(_selectedVessel.Identifier,requestToken));
                    // Pairs with AddIsBusy above; the row load adds and removes its own busy count
                    // as well.
                    this.RemoveIsBusy();
                }
                
            }
            else
            {
                // Outside vessel view, the apply action below decides which vessel or menu item
                // the data is loaded for.
                if (SideFilter == null)
                {
                    SideFilter = new SideFilterViewModel(NavigationContext);
                    SideFilter.ApplyFilterAction += () =>
                    {
                        // Ready the token
                        ReleaseCurrentCancelationToken();
                        var canceltoken = CreateCurrentCancelationToken();

                        if (SideFilter != null)
                        {
                            // Vessels are present but no menu item is chosen, so a generic
                            // "Responsibilities" item is selected. The else binds to the following
                            // if, so the vessel and menu-item checks run only when this case does
                            // not apply, and this case itself starts no load.
                            if (SideFilter.Vessels != null && SideFilter.SelectedMenuItem == null)
                            {
                                SelectedVessel = new UserMenuItem()
                                {
                                    UserMenuItemType = UserMenuItemType.EvraToResponsibility,
                                    DisplayText = "Responsibilities"
                                };
                            }
                            else
                            
                            
                            // Only go here if its a vessel in the list
                            if (SideFilter.Vessels != null && SideFilter.Vessels.SelectedItem != null && SideFilter.Vessels.SelectedItem.Entity != null &&
                                !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Menu) &&
                                !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Tab) &&
                                !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Quadenix) &&
                                !SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Fleet))
                            {
                                SideFilter.IsVesselsOpen = false;

                                // If the Vessel doesn't exist then select the responsbility users VesselMenu item as the default.
                                if (SideFilter.VesselLookup.SelectedItem != null)
                                {
                                    SelectedVessel = new UserMenuItem()
                                    {
                                        DisplayText = SideFilter.VesselLookup.SelectedItem.Entity.VesselName + " - " + SideFilter.VesselLookup.SelectedItem.Entity.AccountingCompanyId,
                                        Identifier = SideFilter.VesselLookup.SelectedItem.Entity.VesselId,
                                        UserMenuItemType = UserMenuItemType.Vessel
                                    };
                                }
                                else
                                {
                                    SelectedVessel = SideFilter.Vessels.SelectedItem.Entity;
                                }
                              
                                SetVesselEnviromentManagementDetailsAsync(canceltoken);
                            }
                            else if (SideFilter.SelectedMenuItem != null)
                            {
                                SideFilter.IsVesselsOpen = false;

                                // A reload happens only when nothing is selected yet or the menu
                                // item's identifier differs from the current one, so applying the
                                // same menu item again loads nothing.
                                if (SelectedVessel == null || SideFilter.SelectedMenuItem.Identifier != SelectedVessel.Identifier)
                                {
                                    // If the Vessel doesn't exist then select the responsbility users VesselMenu item as the default.
                                    SelectedVessel = SideFilter.SelectedMenuItem;

                                    SetVesselEnviromentManagementDetailsAsync(canceltoken);
                                }
                            }
                        }
                    };

                    // Initialise is called only for a filter created in this branch; the
                    // vessel-view filter above is not initialised here.
                    SideFilter.Initialise();
                }
            }
        }

        /// <summary>
        /// The set vessel environment Management-Air emissions pollution details async.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>A Task.</returns>
        private async Task SetVesselEnviromentManagementDetailsAsync(CancellationToken token)
        {
            // Balanced by RemoveIsBusy in the finally block, so the busy indicator clears even if
            // the service call throws.
            this.AddIsBusy();
            // This is returned for individual vessel based on SelectedMenuItem
            List<EUMRVDashboardResponse> response = null;

            // The window runs from three months before today to today, both truncated to midnight
            // by Date; the target comes from SelectedVessel as it stands at this moment.
            var request = new EUMRVDashboardRequest()
            {
                StartDate =
                        DateTime.Now.AddMonths(-3).Date,
                EndDate = DateTime.Now.Date,
                Item = SelectedVessel
            };
            
            try
            {
                // A cancelled request is swallowed and leaves response null, so the list below
                // ends up with no new rows; any other exception propagates after the finally block
                // and leaves the list untouched.
                response = await this.VMService.DataService.VesselEUMRVService.GetEUMRVDashboardDetail(request,
                    token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Created on first load, using the navigation context that each row view model also
            // receives.
            if (EuMRVDetailsList == null)
            {
                EuMRVDetailsList =
                    new SpecialisedObservableCollection<EUMRVDashboardResponseViewModel>(NavigationContext);
            }

            // Cleanup runs on the existing list even when the response is null or empty, before
            // any new rows are added.
            EuMRVDetailsList.Cleanup();

            if (response != null && response.Any())
            {
                EuMRVDetailsList.AddRange(response.Select(obj =>
                    new EUMRVDashboardResponseViewModel(obj, NavigationContext)));
            }
            // Export availability depends on the list having rows, so it is re-evaluated after
            // every load.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sets SelectedVessel so that it carries the vessel's display name; the identifier is
        /// taken from the module's vessel details, not from the vesselId argument.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken cancelToken)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview vesselDetail = null;
            try
            {
                vesselDetail = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId: vesselId, cancellationToken: cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // On cancellation or a null result, the fallback item has only the type and
            // identifier, with no display text.
            if (vesselDetail != null)
            {
                SelectedVessel = new UserMenuItem()
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    DisplayText = vesselDetail.Name,
                    Identifier = this.VMService.ModuleService.VesselDetails != null ? this.VMService.ModuleService.VesselDetails.VesselId : null
                };
            }
            else
            {
                SelectedVessel = new UserMenuItem()
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    Identifier = this.VMService.ModuleService.VesselDetails != null ? this.VMService.ModuleService.VesselDetails.VesselId : null
                };
            }
        }

        #region Commands

        /// <summary>
        /// The can refresh page details.
        /// </summary>
        /// <returns>A bool if we can refresh.</returns>
        private bool CanRefreshPageDetails()
        {
            // Refresh is always allowed.
            return true;
        }

        /// <summary>
        /// The refresh page details.
        /// </summary>
        private void RefreshPageDetails()
        {
            // Ready the token
            this.ReleaseCurrentCancelationToken();
            var requestToken = this.CreateCurrentCancelationToken();
            // Not awaited; busy state and list updates happen when the load completes, and a later
            // refresh replaces the token this one uses.
            this.SetVesselEnviromentManagementDetailsAsync(requestToken);
        }

        /// <summary>
        /// The can export to XML.
        /// </summary>
        /// <returns>A bool if we can export to XML.</returns>
        private bool CanExportToXML()
        {
            // Export needs both the permission from the module's security key and at least one
            // loaded row.
            return this.VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "B3B2D179-DACE-4EC3-8327-B8913C818F75").Permission && (EuMRVDetailsList != null && EuMRVDetailsList.Any());
        }

        /// <summary>
        /// The export to XML.
        /// </summary>
        private void ExportToXML()
        {
            if (EuMRVDetailsList != null && EuMRVDetailsList.Any())
            {
                // Vessel ids are joined with commas in list order, duplicates kept; rows for "V1"
                // and "V2" give "V1,V2".
                string vesIDs = string.Join(",", EuMRVDetailsList.Select(x => x.VesselId));
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateLandingPagegenerateXML(this.NavigationContext, vesIDs);
            }
        }

        /// <summary>
        /// Navigate to position list page
        /// </summary>
        /// <param name="environManagementDetail">Selected Enviroment Management Detail</param>
        private void NavigatePositionList(EUMRVDashboardResponseViewModel environManagementDetail)
        {
            if (environManagementDetail != null)
            {
                // A null row is ignored; otherwise the row's vessel id and name are passed to the
                // position list navigation.
                this.VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(environManagementDetail.VesselId, environManagementDetail.VesselName);
            }
        }

        private void NavigateVesselDetails(object vesselId)
        {
            // The parameter must be a non-blank string; any other object becomes null through the
            // as cast and is ignored.
            if (vesselId != null && !string.IsNullOrWhiteSpace(vesselId as string))
            {
                this.VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId as string);
            }
        }

        private void NavigateToEUMRVDetail(object objectByKeys)
        {
            // Parameters of any other type are ignored; the row supplies the vessel id and name
            // for the add/edit detail page.
            if (objectByKeys is EUMRVDashboardResponseViewModel)
            {
                var eumrvdetailsEntity = (EUMRVDashboardResponseViewModel)objectByKeys;
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateAddEditEumrvDetails(eumrvdetailsEntity.VesselId, eumrvdetailsEntity.VesselName);
            }
        }        
        #endregion Commands

        #region call to base with changes

        /// <summary>
        /// Initialises the side filter and refreshes the page data.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Awaited first so that the filter exists before the check below; in vessel view this
            // call has already loaded the rows once.
            await InitialiseSideListFilter();
            // The reload runs only when the filter exposes a Vessels lookup, and it uses a new
            // token that supersedes the earlier ones.
            if (this.SideFilter != null && this.SideFilter.Vessels != null)
            {
                // Ready the token
                this.ReleaseCurrentCancelationToken();
                var requestToken = this.CreateCurrentCancelationToken();

                await SetVesselEnviromentManagementDetailsAsync(requestToken);
            }
        }

        /// <summary>
        /// Raises the can-execute changes of the command buttons.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Only the export command has a can-execute that changes with state; refresh is always
            // enabled and the others have no predicate.
            if (_exportToXMLCommand != null)
            {
                this._exportToXMLCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Fields are cleared directly rather than through the properties, so no change
            // notifications fire during cleanup.
            if (_sideFilter != null)
            {
                _sideFilter.Cleanup();
                _sideFilter = null;
            }

            if (_selectedVessel != null)
            {
               
                _selectedVessel = null;
            }

            if (_euMRVDetailsList != null)
            {
                _euMRVDetailsList.Cleanup();
                _euMRVDetailsList = null;
            }

            if (_selectedEuMRVDetails != null)
            {
                _selectedEuMRVDetails.Cleanup();
                _selectedEuMRVDetails = null;
            }

            // Dropping the cached commands makes the property getters build new ones if the view
            // model is used again.
            this._refreshCommand = null;
            this._exportToXMLCommand = null;
            this._navigatePositionListCommand = null;
            this._vesselDetailsCommand = null;
            this._navigateEUMRVDetailsCommand = null;
            // The base cleanup runs last, after this class has released its own filter, list and
            // selection.
            base.Cleanup();
        }       

        #endregion call to base with changes

        #endregion Methods
    }
}
