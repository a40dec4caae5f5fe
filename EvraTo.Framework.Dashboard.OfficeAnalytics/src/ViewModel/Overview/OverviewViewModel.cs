/*
 * Drives the office analytics overview: it listens on the messenger for vessel-filter selections
 * and refresh broadcasts, loads tile counts for one office and fills seven tile groups.
 * GenerateFilters fetches the user id once, starts six group loads at once, then announces the
 * office through a Lookup message and restores the highlighted tile by matching KeyValue. Clicking
 * a tile broadcasts a TechnicalManagerNavigationParameter with the view name, the count, the
 * office id and the KeyValue. Four fields, _isRefreshed, _currentSelectedItem,
 * _refreshSelectedNode and _previousSelectedView, carry the selection across reloads. For that
 * reason the order "reset _data, fetch, select default, re-highlight, re-navigate" matters.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.PubSubEvents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel.Filters;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations;
using CommonContracts = EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel.Overview
{
    public partial class OverviewViewModel : TileViewModel
    {
        private List<CommonContracts.UserFleet> _officeList;
        /// <summary>
        /// Set to the "All Offices" item by GetOfficesData. GetData does not change it, so its
        /// Identifier, used as the fallback office id, stays as first set.
        /// </summary>
        private UserMenuItem _selectedOffice;

        /// <summary>
        /// Incident and accident tiles. The group is replaced by GetTechnicalManagerVesselCountList
        /// only when that service returns rows.
        /// </summary>
        private SpecialisedObservableCollection<BaseSummaryViewModel> _hazocsFilters;
        /// <summary>
        /// The tile highlighted by the last SelectRightSideSection call. It is un-highlighted
        /// before another tile is chosen.
        /// </summary>
        private BaseSummaryViewModel _currentSelectedItem;
        /// <summary>
        /// The node in the freshly loaded groups whose KeyValue matches the previous selection. It
        /// is highlighted after a reload and cleared on the next normal click.
        /// </summary>
        private BaseSummaryViewModel _refreshSelectedNode;

        private SpecialisedObservableCollection<BaseSummaryViewModel> _certificatesFilters;
        private SpecialisedObservableCollection<BaseSummaryViewModel> _inspectionAndVettingFilters;
        /// <summary>
        /// Holds the business and commercial tiles, which are off-hire, charter performance and
        /// technical management, as filled by GetTechnicalManagerBAndCVesselCountList.
        /// </summary>
        private SpecialisedObservableCollection<BaseSummaryViewModel> _pmsAndTechnicalFilters;
        private SpecialisedObservableCollection<BaseSummaryViewModel> _portStateControlFilters;
        private SpecialisedObservableCollection<BaseSummaryViewModel> _staffPerformanceNodeFilters;
        private SpecialisedObservableCollection<BaseSummaryViewModel> _crewPerformanceNodeFilters;

        /// <summary>
        /// Set by OnRefresh and GetData, then read and reset to false by SelectRightSideSection, so
        /// it covers exactly one selection.
        /// </summary>
        private bool _isRefreshed;
        /// <summary>
        /// Collects the rows of the incident and certificate call. It is appended to rather than
        /// replaced, so GenerateFilters creates a new list before each load.
        /// </summary>
        private List<BaseSummaryViewModel> _data;
        private RelayCommand _navigateToHazOccModuleCommand;
        private RelayCommand _navigateToCertificateModuleCommand;
        private RelayCommand _navigateToInspectionModuleCommand;
        private RelayCommand _navigateToPMSModuleCommand;
        private RelayCommand<object> _navigateToVesselNumberCommand;

        /// <summary>
        /// Created on the first read and cached, so every binding gets the same command instance.
        /// </summary>
        public RelayCommand NavigateToHazOccModuleCommand
        {
            get
            {
                return this._navigateToHazOccModuleCommand ?? (this._navigateToHazOccModuleCommand = new RelayCommand(this.NavigateToHazOccModule));
            }
        }

        public RelayCommand NavigateToCertificateModuleCommand
        {
            get
            {
                return this._navigateToCertificateModuleCommand ?? (this._navigateToCertificateModuleCommand = new RelayCommand(this.NavigateToCertificateModule));
            }
        }

        public RelayCommand NavigateToInspectionModuleCommand
        {
            get
            {
                return this._navigateToInspectionModuleCommand ?? (this._navigateToInspectionModuleCommand = new RelayCommand(this.NavigateToInspectionModule));
            }
        }

        public RelayCommand NavigateToPMSModuleCommand
        {
            get
            {
                return this._navigateToPMSModuleCommand ?? (this._navigateToPMSModuleCommand = new RelayCommand(this.NavigateToPMSModule));
            }
        }

        /// <summary>
        /// Created with CanSelectRightSide as its can-execute check, so the tile button is disabled
        /// for zero-count tiles.
        /// </summary>
        private    RelayCommand<object> _selectRightSideSectionCommand;
        private string _selectedFleetId;
        private string _header;
        private SideListFilterViewModel _dashboardSideView;
        

        public RelayCommand<object> NavigateToVesselNumberCommand
        {
            get
            {
                return this._navigateToVesselNumberCommand ?? (this._navigateToVesselNumberCommand = new RelayCommand<object>(this.NavigateToVesselNumber));
            }
        }

        public RelayCommand<object> SelectRightSideSectionCommand
        {
            get
            {
                // RelayCommand<object> passes the bound command parameter, meaning the tile's view
                // model, to both the execute and the can-execute delegates.
                return this._selectRightSideSectionCommand ?? (this._selectRightSideSectionCommand = new RelayCommand<object>(this.SelectRightSideSection, this.CanSelectRightSide));
            }
        }

        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                Set(() => Header, ref _header, value);
            }
        }

        /// <summary>
        /// Created in the constructor with FilterVessels as its callback. GetData closes its vessel
        /// list after a selection.
        /// </summary>
        public SideListFilterViewModel DashboardSideView
        {
            get
            {
                return _dashboardSideView;
            }
            set
            {
                Set(() => DashboardSideView, ref _dashboardSideView, value);
            }
        }

        public List<CommonContracts.UserFleet> OfficeList
        {
            get
            {
                return _officeList;
            }

            set
            {
                Set(() => OfficeList, ref _officeList, value);
            }
        }

        public UserMenuItem SelectedOffice
        {
            get
            {
                return _selectedOffice;
            }

            set
            {

                Set(() => SelectedOffice, ref _selectedOffice, value);
            }
        }

        /// <summary>
        /// Each fetch assigns a new collection instead of clearing the old one, so the setter's
        /// change notification is what makes the view switch to the new tiles.
        /// </summary>
        public SpecialisedObservableCollection<BaseSummaryViewModel> HazocsFilter
        {
            get
            {
                return _hazocsFilters;
            }

            set
            {
                Set(() => HazocsFilter, ref _hazocsFilters, value);
            }
        }

        public SpecialisedObservableCollection<BaseSummaryViewModel> CertificatesFilter
        {
            get
            {
                return _certificatesFilters;
            }

            set
            {
                Set(() => CertificatesFilter, ref _certificatesFilters, value);
            }
        }

        public SpecialisedObservableCollection<BaseSummaryViewModel> InspectionAndVettingFilters
        {
            get
            {
                return _inspectionAndVettingFilters;
            }

            set
            {
                Set(() => InspectionAndVettingFilters, ref _inspectionAndVettingFilters, value);
            }
        }

        public SpecialisedObservableCollection<BaseSummaryViewModel> PMSAndTechnicalFilters
        {
            get
            {
                return _pmsAndTechnicalFilters;
            }

            set
            {
                Set(() => PMSAndTechnicalFilters, ref _pmsAndTechnicalFilters, value);
            }
        }

        public SpecialisedObservableCollection<BaseSummaryViewModel> PortStateControlFilters
        {
            get
            {
                return _portStateControlFilters;
            }

            set
            {
                Set(() => PortStateControlFilters, ref _portStateControlFilters, value);
            }
        }

        public SpecialisedObservableCollection<BaseSummaryViewModel> StaffPerformanceNodeFilters
        {
            get
            {
                return _staffPerformanceNodeFilters;
            }

            set
            {
                Set(() => StaffPerformanceNodeFilters, ref _staffPerformanceNodeFilters, value);
            }
        }

        public SpecialisedObservableCollection<BaseSummaryViewModel> CrewPerformanceNodeFilters
        {
            get
            {
                return _crewPerformanceNodeFilters;
            }

            set
            {
                Set(() => CrewPerformanceNodeFilters, ref _crewPerformanceNodeFilters, value);
            }
        }

        /// <summary>
        /// The last tile that had a view to open. RefreshViewOnOfficeSelection uses its DisplayText
        /// and ViewToNavigate to reopen that view after a reload.
        /// </summary>
        private BaseSummaryViewModel _previousSelectedView;

        private VesselFilterItem _selectedData;
        /// <summary>
        /// Cached current user id. It is filled once by GetUserData and sent with every count
        /// request.
        /// </summary>
        private string _userId;

        /// <summary>
        /// The filter item from the latest vessel-filter message. OnRefresh resends it to GetData
        /// to reload the same office.
        /// </summary>
        public VesselFilterItem SelectedData
        {
            get
            {
                return this._selectedData;
            }

            set
            {
                Set(() => SelectedData, ref _selectedData, value);
            }
        }

        /// <summary>
        /// Builds the side filter, then subscribes to the messenger, then starts the first load.
        /// Cleanup removes exactly these two subscriptions.
        /// </summary>
        public OverviewViewModel(IEventAggregator eventAggregator)
            : base(null, "", true)
        {
            // Created before any load can run, because GetTechnicalManagerVesselCountList appends
            // to it.
            _data = new List<BaseSummaryViewModel>();
            this.DashboardSideView = new SideListFilterViewModel(this.NavigationContext, this.FilterVessels);
            // Registered without a token, so any EntityChangedMessage<VesselFilterItem> sent
            // without a token triggers a reload, whatever its change type.
            Messenger.Default.Register<EntityChangedMessage<VesselFilterItem>>(this, this.GetData);

            // Only bool messages sent with this exact token string reach OnRefresh. The bool's
            // value is not used there.
            Messenger.Default.Register<bool>(this, "SSDashboardTechnicalManagerOnRefresh", this.OnRefresh);
            // GetOfficeAndUserData is async void, so the constructor returns before the first load
            // finishes.
            GetOfficeAndUserData();
        }

        /// <summary>
        /// Reloads the tiles for the current filter when a refresh is broadcast. With no filter
        /// chosen yet, only the office data is fetched again.
        /// </summary>
        private void OnRefresh(bool value)
        {
            // When no filter is chosen yet, GetData is not called. The flag then stays true until
            // the next SelectRightSideSection call, which RefreshViewOnOfficeSelection makes when
            // a previous view exists.
            this._isRefreshed = true;

            if (this.SelectedData!=  null)
            {
                // Passes the navigation context id as the message's third argument, or an empty
                // string when there is no context.
                this.GetData(new EntityChangedMessage<VesselFilterItem>(this.SelectedData, ChangeTypes.Refresh, this.NavigationContext != null ? this.NavigationContext.ID : string.Empty));
            }
            else
            {
                // Falls back to the first-load path, which reloads every office under the " " id.
                GetOfficeAndUserData();
               
            }          
            
        }

        /// <summary>
        /// Async void because it is called from the constructor and from the refresh handler. A
        /// cancellation is swallowed, and the busy counter is always released.
        /// </summary>
        private async void GetOfficeAndUserData()
        {
            // The outer busy count covers the whole first load, including the nested counts taken
            // in GenerateFilters and the fetch methods.
            this.AddIsBusy();

            try
            {
                // The token is taken here and passed on only to GetOfficesData's own check.
                // GenerateFilters later takes its own token.
                var token = this.GetCurrentCancellationToken();

                await GetOfficesData(token);

            }
            catch (OperationCanceledException)
            {
                //// OperationCanceledException is thrown when tokenized operation is canceled
                //// fail silently
            }
            finally
            {
                // Released in finally, so a cancelled first load does not leave the indicator on.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// First load, before the side filter has chosen an office: the tiles show all offices,
        /// sent as the " " office id as GetData does for the root node.
        /// </summary>
        private async Task GetOfficesData(System.Threading.CancellationToken token)
        {
            // The single space is the "all offices" id. It is not an empty string, so it is still
            // sent to the services, while IsNullOrWhiteSpace treats it as blank.
            this.SelectedOffice = new UserMenuItem { Identifier = " ", DisplayText = "All Offices" };
            this.Header = this.SelectedOffice.DisplayText;
            // Stops before any service call if the load was already cancelled. The exception is
            // swallowed by GetOfficeAndUserData.
            token.ThrowIfCancellationRequested();
            // With " " as the id, GenerateFilters also picks the default tile through
            // SetCurrentSelectedItem.
            await this.GenerateFilters(this.SelectedOffice.Identifier);
        }

        /// <summary>
        /// Looks up the current user only once. Later calls reuse the cached id, so every count
        /// request in a load goes out with the same user.
        /// </summary>
        private async Task GetUserData()
        {
            // Null, empty or whitespace counts as unknown. Once an id is stored, later loads skip
            // the service call.
            if ( string.IsNullOrWhiteSpace(this._userId))
            {
                this.AddIsBusy();

                try
                {
                    // If GetCurrentUser returns null, reading UserId throws a
                    // NullReferenceException, which the catch below does not handle.
                    CommonContracts.User res = await this.VMService.UserSessionData.GetCurrentUser();
                    // Stays unset if the lookup is cancelled, so the next load tries again.
                    this._userId = res.UserId;
                }
                catch (OperationCanceledException)
                {
                    //// OperationCanceledException is thrown when tokenized operation is canceled
                    //// fail silently
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Handles a vessel-filter change from the side list: records the selection, sets the
        /// header and rebuilds every tile group for the chosen office.
        /// </summary>
        private void GetData(EntityChangedMessage<VesselFilterItem> selectedData)
        {
            // Marks this pass as a refresh, so the selection step that follows keeps the node that
            // is re-highlighted after the reload instead of clearing it.
            this._isRefreshed = true;

            // Stored even when the entity is null, so OnRefresh can resend the same message later.
            this.SelectedData = selectedData.Entity;

            // Without an entity nothing is loaded, and _isRefreshed stays true until the next
            // selection.
            if (SelectedData != null && (SelectedData.Entity != null))
            {
                string id = this.SelectedData.Entity.Identifier;
                // The side list's root node reads "Offices"; it is shown as "All Offices" and also
                // decides below which office id is loaded.
                this.Header = this.SelectedData.Entity.DisplayText.Equals("Offices") ? "All Offices" :  this.SelectedData.Entity.DisplayText;
                // For example, DisplayText "Offices" becomes the Header "All Offices" and loads "
                // ", while DisplayText "North" stays "North" and loads that entity's Identifier.
                if(this.Header.Equals("All Offices"))
                {
                    // A single space stands for all offices. It is not empty, so it still goes to
                    // the services as an office id, but GenerateFilters treats it as blank and
                    // picks a default tile afterwards. Task.FromResult only wraps the running
                    // task, so the load is started and not awaited.
                    Task.FromResult( this.GenerateFilters(" "));
                }
                else {
                    // Also started and not awaited, so the vessel list below is closed before the
                    // tiles finish loading.
                    Task.FromResult(this.GenerateFilters(this.SelectedData.Entity.Identifier));
                }

                // Closes the vessel list once a selection has been taken.
                this.DashboardSideView.IsVesselsOpen = false;
            }
        }

        /// <summary>
        /// Highlights one tile and asks the detail area to show its view. Only one tile is
        /// highlighted at a time.
        /// </summary>
        private void SelectRightSideSection(object viewToMaximize)
        {
            // Any other type gives null. The previous highlight is still removed, but nothing new
            // is selected.
            var selectedView = viewToMaximize as BaseSummaryViewModel;
            if (this._currentSelectedItem != null)
            {
                // Only one reference is tracked, so at most one tile is highlighted through this
                // path.
                this._currentSelectedItem.IsSelected = false;
            }

            if (selectedView != null)
            {
                // On a normal click, the node re-highlighted by the last reload is cleared. During
                // a refresh it is kept, because it is the node being selected.
                if (!this._isRefreshed)
                {
                    if (this._refreshSelectedNode != null)
                    {
                        this._refreshSelectedNode.IsSelected = false;
                        this._refreshSelectedNode = null;
                    }
                }

                // The node passed in becomes the current selection even when it is a copy built by
                // RefreshViewOnOfficeSelection and is not in any group.
                this._currentSelectedItem = selectedView;
                this._currentSelectedItem.IsSelected = true;

                // Nodes without a view name only change the highlight.
                if (selectedView.ViewToNavigate != null)
                {
                    // Only tiles that open a view are remembered for reopening after an office
                    // change.
                    this._previousSelectedView = selectedView;
                    var parameter = new TechnicalManagerNavigationParameter();
                    parameter.ViewName = selectedView.ViewToNavigate;
                    parameter.DisplayText = selectedView.DisplayText;
                    parameter.VesselCount = selectedView.VesselCount;
                    // Falls back to the selected office when the node carries no office id.
                    parameter.OfficeId = selectedView.OfficeId != null ? selectedView.OfficeId : this.SelectedOffice.Identifier;
                    parameter.KeyValue = selectedView.KeyValue;

                    // Sent without a token, so every recipient registered for this message type
                    // gets it.
                    Messenger.Default.Send<TechnicalManagerNavigationParameter>(parameter);
                }
            }

            // Refresh mode lasts for one selection only.
            this._isRefreshed = false;
        }

        /// <summary>
        /// A tile can be clicked only when its vessel count is above zero; zero-count tiles stay
        /// disabled.
        /// </summary>
        private bool CanSelectRightSide(object viewToMaximize)
        {
            if (viewToMaximize is BaseSummaryViewModel)
            {
                BaseSummaryViewModel test = viewToMaximize as BaseSummaryViewModel;
                // For example, a tile with VesselCount 0 gives false, and 1 or more gives true.
                // Anything that is not a BaseSummaryViewModel also gives false.
                if (test != null && (test.VesselCount > 0))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The bound command runs this method, which does nothing.
        /// </summary>
        private void NavigateToVesselNumber(object parameter)
        {
        }

        private void NavigateToHazOccModule()
        {
            this.VMService.ModuleNavigationService.HazOcs.NavigateLandingPage();
        }

        private void NavigateToCertificateModule()
        {
            this.VMService.ModuleNavigationService.Certificates.NavigatetoLandingPage();
        }

        private void NavigateToInspectionModule()
        {
            // A default InspectionsStartParameters is passed, with nothing set on it.
            InspectionsStartParameters parameter = new InspectionsStartParameters();
            this.VMService.ModuleNavigationService.Inspection.NavigateInspectionDashboard(parameter);
        }

        private void NavigateToPMSModule()
        {
           this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateStart();
        }

        /// <summary>
        /// Contains no await, so it runs synchronously. The busy counter wraps only the inherited
        /// Refresh call.
        /// </summary>
        public async void FilterVessels()
        {
            this.AddIsBusy();

            if (this.DashboardSideView != null)
            {
                this.Refresh();
            }

            this.RemoveIsBusy();
        }

        /// <summary>
        /// Rebuilds the last opened detail view from the freshly loaded groups, matching by
        /// DisplayText, and re-selects it. If no node matches, the copy has no ViewToNavigate, so
        /// the selection step sends no navigation message.
        /// </summary>
        private void RefreshViewOnOfficeSelection()
        {
            // Starts blank. Its fields are filled only when a matching node is found, so without a
            // match its ViewToNavigate stays null.
            BaseSummaryViewModel currentSelectedNode = new BaseSummaryViewModel();
            if (_previousSelectedView != null)
            {
                BaseSummaryViewModel node;
                // The off-hire, charter, technical management and operational expenditure views
                // are all looked up in PortStateControlFilters, because the business and
                // commercial fetch puts those nodes there.
                switch (_previousSelectedView.ViewToNavigate)
                {
                    case "HazocView":
                        // Ordinal, case-sensitive comparison. When two nodes share a DisplayText,
                        // the first one in the group wins.
                        node = HazocsFilter.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (node != null)
                        {
                            currentSelectedNode.ViewToNavigate = "HazocView";
                            currentSelectedNode.DisplayText = _previousSelectedView.DisplayText;
                            currentSelectedNode.VesselCount = node.VesselCount;
                            // Nodes without an office id fall back to the office chosen in the
                            // selector.
                            currentSelectedNode.OfficeId = node.OfficeId != null ? node.OfficeId : this.SelectedOffice.Identifier;
                            currentSelectedNode.KeyValue = node.KeyValue;
                            // Copies the freshly loaded node's highlight state onto the copy,
                            // which is separate from that node.
                            currentSelectedNode.IsSelected = node.IsSelected;
                        }

                        break;

                    case "CertificateOverdueView":
                        // Certificate tiles take their DisplayText from the enum description, so
                        // the match holds as long as that description stays the same.
                        node = CertificatesFilter.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (node != null)
                        {
                            currentSelectedNode.ViewToNavigate = "CertificateOverdueView";
                            currentSelectedNode.DisplayText = _previousSelectedView.DisplayText;
                            currentSelectedNode.VesselCount = node.VesselCount;
                            currentSelectedNode.OfficeId = node.OfficeId != null ? node.OfficeId : this.SelectedOffice.Identifier;
                            currentSelectedNode.KeyValue = node.KeyValue;
                            currentSelectedNode.IsSelected = node.IsSelected;
                        }

                        break;

                    case "InspectionAndVettingView":
                        // Each inspection row becomes its own tile, so the DisplayText identifies
                        // which inspection tile was open.
                        node = InspectionAndVettingFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (node != null)
                        {
                            currentSelectedNode.ViewToNavigate = "InspectionAndVettingView";
                            currentSelectedNode.DisplayText = _previousSelectedView.DisplayText;
                            currentSelectedNode.VesselCount = node.VesselCount;
                            currentSelectedNode.OfficeId = node.OfficeId != null ? node.OfficeId : this.SelectedOffice.Identifier;
                            currentSelectedNode.KeyValue = node.KeyValue;
                            currentSelectedNode.IsSelected = node.IsSelected;
                        }

                        break;

                    case "PMSTechnicalView":
                        node = PMSAndTechnicalFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (node != null)
                        {
                            currentSelectedNode.ViewToNavigate = "PMSTechnicalView";
                            currentSelectedNode.DisplayText = _previousSelectedView.DisplayText;
                            currentSelectedNode.VesselCount = node.VesselCount;
                            currentSelectedNode.OfficeId = node.OfficeId != null ? node.OfficeId : this.SelectedOffice.Identifier;
                            currentSelectedNode.KeyValue = node.KeyValue;
                            currentSelectedNode.IsSelected = node.IsSelected;
                        }

                        break;

                    case "OffHireView":
                        // The four business and commercial views all search
                        // PortStateControlFilters, because that group holds those nodes.
                        node = PortStateControlFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (node != null)
                        {
                            currentSelectedNode.ViewToNavigate = "OffHireView";
                            currentSelectedNode.DisplayText = _previousSelectedView.DisplayText;
                            currentSelectedNode.VesselCount = node.VesselCount;
                            currentSelectedNode.OfficeId = node.OfficeId != null ? node.OfficeId : this.SelectedOffice.Identifier;
                            currentSelectedNode.KeyValue = node.KeyValue;
                            currentSelectedNode.IsSelected = node.IsSelected;
                        }

                        break;

                    case "CharterUnderPerformanceView":
                        node = PortStateControlFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (node != null)
                        {
                            currentSelectedNode.ViewToNavigate = "CharterUnderPerformanceView";
                            currentSelectedNode.DisplayText = _previousSelectedView.DisplayText;
                            currentSelectedNode.VesselCount = node.VesselCount;
                            currentSelectedNode.OfficeId = node.OfficeId != null ? node.OfficeId : this.SelectedOffice.Identifier;
                            currentSelectedNode.KeyValue = node.KeyValue;
                            currentSelectedNode.IsSelected = node.IsSelected;
                        }

                        break;

                    case "TechnicalManagementView":
                        node = PortStateControlFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (node != null)
                        {
                            currentSelectedNode.ViewToNavigate = "TechnicalManagementView";
                            currentSelectedNode.DisplayText = _previousSelectedView.DisplayText;
                            currentSelectedNode.VesselCount = node.VesselCount;
                            currentSelectedNode.OfficeId = node.OfficeId != null ? node.OfficeId : this.SelectedOffice.Identifier;
                            currentSelectedNode.KeyValue = node.KeyValue;
                            currentSelectedNode.IsSelected = node.IsSelected;
                        }

                        break;

                    case "OperationalExpenditureView":
                        node = PortStateControlFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (node != null)
                        {
                            currentSelectedNode.ViewToNavigate = "OperationalExpenditureView";
                            currentSelectedNode.DisplayText = _previousSelectedView.DisplayText;
                            currentSelectedNode.VesselCount = node.VesselCount;
                            currentSelectedNode.OfficeId = node.OfficeId != null ? node.OfficeId : this.SelectedOffice.Identifier;
                            currentSelectedNode.KeyValue = node.KeyValue;
                            currentSelectedNode.IsSelected = node.IsSelected;
                        }

                        break;

                    case "EnvironmentalTrainingComplianceView":
                        // The staff tile's DisplayText is the enum description, so a match is
                        // expected whenever that group is non-empty.
                        node = StaffPerformanceNodeFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (node != null)
                        {
                            currentSelectedNode.ViewToNavigate = "EnvironmentalTrainingComplianceView";
                            currentSelectedNode.DisplayText = _previousSelectedView.DisplayText;
                            currentSelectedNode.VesselCount = node.VesselCount;
                            currentSelectedNode.OfficeId = node.OfficeId != null ? node.OfficeId : this.SelectedOffice.Identifier;
                            currentSelectedNode.KeyValue = node.KeyValue;
                            currentSelectedNode.IsSelected = node.IsSelected;
                        }

                        break;

                    case "SeafarerDeclarationComplianceDetailsView":
                        node = CrewPerformanceNodeFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (node != null)
                        {
                            currentSelectedNode.ViewToNavigate = "SeafarerDeclarationComplianceDetailsView";
                            currentSelectedNode.DisplayText = _previousSelectedView.DisplayText;
                            currentSelectedNode.VesselCount = node.VesselCount;
                            currentSelectedNode.OfficeId = node.OfficeId != null ? node.OfficeId : this.SelectedOffice.Identifier;
                            currentSelectedNode.KeyValue = node.KeyValue;
                            currentSelectedNode.IsSelected = node.IsSelected;
                        }

                        break;
                }

                // Called even when no node matched. The blank copy is then highlighted off-screen
                // and no navigation is sent. If _isRefreshed is still true, _refreshSelectedNode
                // keeps the visible highlight.
                this.SelectRightSideSection(currentSelectedNode);
            }
        }

        /// <summary>
        /// Builds all tile groups for one office. The user id has to be known before the parallel
        /// fetches start, because each request carries it.
        /// </summary>
        private async Task GenerateFilters(string officeId)
        {
            // The busy count covers the user lookup, the six fetches and the selection restore.
            this.AddIsBusy();

            try
            {
                // Awaited before the fetches start, because each fetch reads _userId when it
                // builds its request.
                await this.GetUserData();
                // Taken after the user lookup, so the six fetches share one token.
                var token = this.GetCurrentCancellationToken();
                // Starts a fresh list, because the incident and certificate fetch appends to it;
                // without this, counts from the previous office would mix into the new ones.
                _data = new List<BaseSummaryViewModel>();

                // The six fetches run at once. Each one replaces only its own collection, so a
                // fetch that returns nothing or is cancelled leaves its group as the previous or
                // an empty one.
                await Task.WhenAll(new Task[] {
                    this.GetTechnicalManagerVesselCountList(officeId,this._userId, token),
                    this.GetTechnicalManagerBAndCVesselCountList(officeId,this._userId, token),
                    this.GetTechnicalManagerInspectionAndVettingVesselCountList(officeId,this._userId,token),
                    this.GetTechnicalManagerPMSAndTechnicalVesselCountList(officeId,this._userId, token),
                    this.GetStaffPerformanceNodeCountList(officeId,this._userId,token),
                    this.GetCrewPerformanceNodeCountList(officeId,this._userId,token),
                });
                // Built only after Task.WhenAll completes. If a fetch throws a cancellation, the
                // catch skips this message.
                Lookup filter = new Lookup()
                {
                    Identifier = this._userId,
                    LookupCode = officeId,
                };
                // Sent only after every count has arrived. The receiver gets the user id in
                // Identifier and the office id in LookupCode.
                Messenger.Default.Send<Lookup>(filter, "DashboardTechnicalManagerFetchLTI");
            }
            catch (OperationCanceledException)
            {
                //// OperationCanceledException is thrown when tokenized operation is canceled
                //// fail silently
            }
            finally
            {
                // The selection steps below run after the busy count is released.
                this.RemoveIsBusy();
            }

            // Blank or whitespace means all offices. The default tile is then the first group in
            // the fixed order below that has a vessel.
            if (string.IsNullOrWhiteSpace(officeId))
            {
                // With a specific office, the existing _currentSelectedItem is kept and only
                // looked up again in the new groups.
                this.SetCurrentSelectedItem();
            }

            // If no tile was ever selected, there is nothing to re-highlight.
            if (this._currentSelectedItem != null)
            {
                // Collects every group so that the previous selection can be found again by
                // KeyValue, whichever group it now belongs to.
                SpecialisedObservableCollection<BaseSummaryViewModel> allNodesList = new SpecialisedObservableCollection<BaseSummaryViewModel>();

                // The groups are added in a fixed order. When two groups share a KeyValue,
                // FirstOrDefault takes the node from the earlier group.
                if (this._hazocsFilters != null && this._hazocsFilters.Any())
                {
                    allNodesList.AddRange(this._hazocsFilters);
                }

                if (this._portStateControlFilters != null && this._portStateControlFilters.Any())
                {
                    allNodesList.AddRange(this._portStateControlFilters);
                }

                if (this._inspectionAndVettingFilters != null && this._inspectionAndVettingFilters.Any())
                {
                    allNodesList.AddRange(this._inspectionAndVettingFilters);
                }

                if (this._pmsAndTechnicalFilters != null && this._pmsAndTechnicalFilters.Any())
                {
                    allNodesList.AddRange(this._pmsAndTechnicalFilters);
                }

                // Staff and crew groups are added even when empty, which adds nothing.
                if (this._staffPerformanceNodeFilters != null)
                {
                    allNodesList.AddRange(this._staffPerformanceNodeFilters);
                }

                if (this._certificatesFilters != null && this._certificatesFilters.Any())
                {
                    allNodesList.AddRange(this._certificatesFilters);
                }

                if (this._crewPerformanceNodeFilters != null)
                {
                    allNodesList.AddRange(this._crewPerformanceNodeFilters);
                }

                // Matches on KeyValue, because the node objects are rebuilt on every load and the
                // old instance is no longer in any collection.
                this._refreshSelectedNode = allNodesList.Where(x => x.KeyValue == this._currentSelectedItem.KeyValue).FirstOrDefault();
                // A tile stays highlighted only while it still has vessels. At zero both
                // references are cleaned up, so no stale selection survives into the next click.
                if (this._refreshSelectedNode != null && this._refreshSelectedNode.VesselCount > 0)
                {
                    // The old _currentSelectedItem is not in any group, so the new node must carry
                    // the highlight.
                    this._refreshSelectedNode.IsSelected = true;
                }
                else
                {
                    if (this._refreshSelectedNode != null)
                    {
                        // Cleaned up as well as un-highlighted, because a zero-count tile cannot
                        // be clicked and stays hidden from selection.
                        this._refreshSelectedNode.IsSelected = false;
                        this._refreshSelectedNode.Cleanup();
                        this._refreshSelectedNode = null;
                    }

                    if (this._currentSelectedItem != null)
                    {
                        // _currentSelectedItem is cleaned up here too, so the next load has
                        // nothing to match against.
                        this._currentSelectedItem.IsSelected = false;
                        this._currentSelectedItem.Cleanup();
                        this._currentSelectedItem = null;
                    }
                }
            }

            // Re-sends navigation for the last opened detail view, so the detail pane follows the
            // new office.
            if (_previousSelectedView != null)
            {
                // Runs after the highlight restore, so SelectRightSideSection sees the highlight
                // state already set for this load.
                this.RefreshViewOnOfficeSelection();
            }
        }

        /// <summary>
        /// Chooses the default tile when all offices are shown. Order of preference: incidents,
        /// business and commercial, inspection, PMS, staff, certificates, crew. The first group
        /// with any vessel wins, and its first node is taken.
        /// </summary>
        private void SetCurrentSelectedItem()
        {
            // Any tests the whole group, but FirstOrDefault takes the first node. For example,
            // with hazocs [Incident 0, Accident 3] the Incident tile is chosen, and its zero count
            // then clears the selection in GenerateFilters.
            if (this._hazocsFilters != null && this._hazocsFilters.Any(x => x.VesselCount > 0))
            {
                this._currentSelectedItem = this._hazocsFilters.FirstOrDefault();
            }
            else if (this._portStateControlFilters != null && this._portStateControlFilters.Any(x => x.VesselCount > 0))
            {
                // The order of nodes in this group is the order in which the business and
                // commercial fetch adds them, with technical off-hire first.
                this._currentSelectedItem = this._portStateControlFilters.FirstOrDefault();
            }
            else if (this._inspectionAndVettingFilters != null && this._inspectionAndVettingFilters.Any(x => x.VesselCount > 0))
            {
                this._currentSelectedItem = this._inspectionAndVettingFilters.FirstOrDefault();
            }
            else if (this._pmsAndTechnicalFilters != null && this._pmsAndTechnicalFilters.Any(x => x.VesselCount > 0))
            {
                this._currentSelectedItem = this._pmsAndTechnicalFilters.FirstOrDefault();
            }
            else if (this._staffPerformanceNodeFilters != null && this._staffPerformanceNodeFilters.Any(x => x.VesselCount > 0))
            {
                this._currentSelectedItem = this._staffPerformanceNodeFilters.FirstOrDefault();
            }
            else if (this._certificatesFilters != null && this._certificatesFilters.Any(x => x.VesselCount > 0))
            {
                this._currentSelectedItem = this._certificatesFilters.FirstOrDefault();
            }
            else if (this._crewPerformanceNodeFilters != null && this._crewPerformanceNodeFilters.Any(x => x.VesselCount > 0))
            {
                this._currentSelectedItem = this._crewPerformanceNodeFilters.FirstOrDefault();
            }

            // Remembered so that RefreshViewOnOfficeSelection reopens this view.
            this._previousSelectedView = this._currentSelectedItem;
        }

        /// <summary>
        /// Loads incident, accident and overdue-certificate counts in one call. The results are
        /// appended to _data, so _data must be reset before each load.
        /// </summary>
        private async Task GetTechnicalManagerVesselCountList(string officeId, string userId, System.Threading.CancellationToken token)
        {
            // The busy count is added inside try, and finally still releases it.
            try
            {
                this.AddIsBusy();

                // The request carries the cached this._userId, which is the same value
                // GenerateFilters passes as userId.
                List<BaseSummaryViewModel> listOfVesselCount = await this.VMService.DataService.VesselServiceCoreAPI.GetTechnicalManagerVesselCountList(
                                                     new TechnicalManagerVesselCountListRequest()
                                                     {
                                                         OfficeId = officeId,
                                                         UserId = this._userId
                                                     }, token);

                if (listOfVesselCount != null && listOfVesselCount.Any())
                {

                    // Every row is stamped with the requested office id, so the tiles built below
                    // navigate with it.
                    this._data.AddRange(listOfVesselCount.Select(r => new BaseSummaryViewModel
                    {
                        DisplayText = r.DisplayText,
                        VesselCount = r.VesselCount,
                        KeyValue = r.KeyValue,
                        OfficeId = officeId,
                    }).ToList());

                    if (this._data != null && (this._data.Any()))
                    {
                        // Replaced only when the service returned rows. On an empty result the
                        // incident and certificate groups keep their previous contents.
                        this.HazocsFilter = new SpecialisedObservableCollection<BaseSummaryViewModel>();
                        // Rows are matched on the enum member name as a string. A renamed member
                        // would drop its tile without any error.
                        List<BaseSummaryViewModel> hazoccFilter = this._data.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.Incident))).ToList();
                        if (hazoccFilter != null && hazoccFilter.Any())
                        {
                            // Only the first row with a given key is used, so duplicate keys from
                            // the service produce one tile.
                            this.HazocsFilter.Add(new BaseSummaryViewModel()
                            {
                                DisplayText = hazoccFilter.FirstOrDefault().DisplayText,
                                VesselCount = hazoccFilter.FirstOrDefault().VesselCount,
                                ViewToNavigate = "HazocView",
                                OfficeId = hazoccFilter.FirstOrDefault().OfficeId,
                                KeyValue = hazoccFilter.FirstOrDefault().KeyValue,
                            });
                        }

                        hazoccFilter = this._data.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.Accident))).ToList();
                        if (hazoccFilter != null && hazoccFilter.Any())
                        {
                            this.HazocsFilter.Add(new BaseSummaryViewModel()
                            {
                                DisplayText = hazoccFilter.FirstOrDefault().DisplayText,
                                VesselCount = hazoccFilter.FirstOrDefault().VesselCount,
                                ViewToNavigate = "HazocView",
                                OfficeId = hazoccFilter.FirstOrDefault().OfficeId,
                                KeyValue = hazoccFilter.FirstOrDefault().KeyValue,
                            });
                        }

                        // Certificates Filter
                        this.CertificatesFilter = new SpecialisedObservableCollection<BaseSummaryViewModel>();
                        List<BaseSummaryViewModel> certificateFilter = this._data.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.CertificatesOverdue))).ToList();
                        if (certificateFilter != null && certificateFilter.Any())
                        {
                            // The DisplayText comes from the enum description instead of the
                            // service row, which keeps it stable for
                            // RefreshViewOnOfficeSelection's lookup.
                            this.CertificatesFilter.Add(new BaseSummaryViewModel()
                            {
                                DisplayText = EnumsHelper.GetDescription(Enumeration.TechnicalManagerVesselCount.CertificatesOverdue),
                                VesselCount = certificateFilter.FirstOrDefault().VesselCount,
                                ViewToNavigate = "CertificateOverdueView",
                                OfficeId = certificateFilter.FirstOrDefault().OfficeId,
                                KeyValue = certificateFilter.FirstOrDefault().KeyValue
                            });
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                //// OperationCanceledException is thrown when tokenized operation is canceled
                //// fail silently
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the off-hire, charter-performance and technical-management counts. In this call
        /// rows are keyed by the enum description, unlike the other calls, which key by name.
        /// </summary>
        private async Task GetTechnicalManagerBAndCVesselCountList(string officeId,string _userId, System.Threading.CancellationToken token)
        {
            try
            {
                this.AddIsBusy();

                List<BaseSummaryViewModel> listOfVesselCount = await this.VMService.DataService.VesselServiceCoreAPI.GetTMDBVesselCountCommercialAndBusiness(
                                                     new TMDBCommercialAndBusinessVesselCountRequest()
                                                     {
                                                          OfficeId = officeId,
                                                          UserId = _userId
                                                     }, token);

                // Normalises null to an empty list. With nothing returned, the previous
                // PortStateControlFilters collection is kept, because it is only replaced inside
                // the check below.
                if (listOfVesselCount==null)
                {
                    // After this, a null result behaves like an empty one and skips the group
                    // rebuild.
                    listOfVesselCount = new List<BaseSummaryViewModel>();
                }

                if (listOfVesselCount != null && listOfVesselCount.Any())
                {
                    // PortStateControl Filter
                    this.PortStateControlFilters = new SpecialisedObservableCollection<BaseSummaryViewModel>();
                    // Convert.ToString on the description string returns it unchanged, so the rows
                    // must carry the description text as their KeyValue.
                    List<BaseSummaryViewModel> businessAndCommercialNode = listOfVesselCount.Where(
                        x => x.KeyValue.Equals(Convert.ToString(EnumsHelper.GetDescription(Enumeration.TechnicalManagerVesselCount.OffHireTechnical)))                       
                       ).ToList();

                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        // The tiles are added in this method's order, which is technical off-hire,
                        // off-hire, charter speed, charter fuel, in technical management and left
                        // technical management.
                        var item = businessAndCommercialNode.First();
                        // Technical and commercial off-hire both open the same off-hire view; they
                        // differ only in KeyValue.
                        this.PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "OffHireView",
                            OfficeId = officeId,
                            KeyValue = item.KeyValue,
                        });
                    }

                    businessAndCommercialNode = listOfVesselCount.Where(
                      x => x.KeyValue.Equals(Convert.ToString(EnumsHelper.GetDescription(Enumeration.TechnicalManagerVesselCount.OffHire)))
                     ).ToList();

                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        var item = businessAndCommercialNode.First();
                        this.PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "OffHireView",
                            OfficeId = officeId,
                            KeyValue = item.KeyValue,
                        });
                    }

                    businessAndCommercialNode = listOfVesselCount.Where(
                        x => x.KeyValue.Equals(Convert.ToString(EnumsHelper.GetDescription(Enumeration.TechnicalManagerVesselCount.CharterUnderperformanceSpeed)))
                       ).ToList();

                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        var item = businessAndCommercialNode.First();
                        // The speed and fuel rows open the same charter view and are told apart by
                        // KeyValue.
                        this.PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "CharterUnderPerformanceView",
                            OfficeId = officeId,
                            KeyValue = item.KeyValue,
                        });
                    }

                    businessAndCommercialNode = listOfVesselCount.Where(
                      x => x.KeyValue.Equals(Convert.ToString(EnumsHelper.GetDescription(Enumeration.TechnicalManagerVesselCount.CharterUnderperformanceFuel)))
                     ).ToList();

                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        var item = businessAndCommercialNode.First();
                        this.PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "CharterUnderPerformanceView",
                            OfficeId = officeId,
                            KeyValue = item.KeyValue,
                        });
                    }

                    businessAndCommercialNode = listOfVesselCount.Where(
                         x => x.KeyValue.Equals(Convert.ToString(EnumsHelper.GetDescription(Enumeration.TechnicalManagerVesselCount.InTechnicalManagement)))
                        ).ToList();

                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        var item = businessAndCommercialNode.First();
                        // IsCritical is set only on the in-technical-management tile.
                        this.PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "TechnicalManagementView",
                            OfficeId = officeId,
                            IsCritical = true,
                            KeyValue = item.KeyValue,
                        });
                    }

                    businessAndCommercialNode = listOfVesselCount.Where(
                          x => x.KeyValue.Equals(Convert.ToString(EnumsHelper.GetDescription(Enumeration.TechnicalManagerVesselCount.LeftTechnicalManagement)))
                         ).ToList();

                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        var item = businessAndCommercialNode.First();
                        this.PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "TechnicalManagementView",
                            OfficeId = officeId,
                            KeyValue = item.KeyValue,
                        });
                    }
                }
            }
            catch (OperationCanceledException)
            {
                //// OperationCanceledException is thrown when tokenized operation is canceled
                //// fail silently
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Every returned inspection row becomes its own tile. The collection is replaced before
        /// the null check, so an empty result clears the group.
        /// </summary>
        private async Task GetTechnicalManagerInspectionAndVettingVesselCountList(string officeId, string userId, System.Threading.CancellationToken token)
        {
            try
            {
                this.AddIsBusy();

                // The request sends this._userId, and the userId parameter is not read.
                List<BaseSummaryViewModel> listOfVesselCount = await this.VMService.DataService.VesselServiceCoreAPI.GetTMDBVesselCountInspectionAndVetting(
                                                     new TMDBInspectionAndVettingVesselCountRequest()
                                                     {
                                                          OfficeId = officeId,
                                                          UserId = this._userId
                                                     }, token);

                // InspectionAndVetting Filter
                this.InspectionAndVettingFilters = new SpecialisedObservableCollection<BaseSummaryViewModel>();
                // If the service returns no rows, the group stays as the empty collection created
                // just above.
                if (listOfVesselCount != null && listOfVesselCount.Any())
                {
                    this.InspectionAndVettingFilters.AddRange(listOfVesselCount.Select(x => new BaseSummaryViewModel()
                    {
                        DisplayText = x.DisplayText,
                        VesselCount = x.VesselCount,
                        ViewToNavigate = "InspectionAndVettingView",
                        OfficeId = officeId,
                        KeyValue = x.KeyValue
                    }).ToList());
                }
            }
            catch (OperationCanceledException)
            {
                //// OperationCanceledException is thrown when tokenized operation is canceled
                //// fail silently
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// PMS rows are split by key into three views: OCMG4P and OCM open the PMS view, DD6M the
        /// dry-dock view and ODF the overdue-defects view. Any other keys are ignored.
        /// </summary>
        private async Task GetTechnicalManagerPMSAndTechnicalVesselCountList(string officeId, string userId, System.Threading.CancellationToken token)
        {
            try
            {
                this.AddIsBusy();

                List<BaseSummaryViewModel> listOfVesselCount = await this.VMService.DataService.VesselServiceCoreAPI.GetTMDBVesselCountPMSAndTechnical(
                                                     new TMDBPMSAndTechnicalVesselCountRequest()
                                                     {
                                                          UserId = this._userId,
                                                          OfficeId = officeId
                                                     }, token);

                // Replaced before the check, so an empty result clears the PMS group, unlike the
                // business and commercial group.
                this.PMSAndTechnicalFilters = new SpecialisedObservableCollection<BaseSummaryViewModel>();
                if (listOfVesselCount != null && listOfVesselCount.Any())
                {
                    List<BaseSummaryViewModel> pmsandTechnical;

                    // OCMG4P and OCM rows each become a tile in the order the service returns
                    // them.
                    pmsandTechnical = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OCMG4P)) || x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OCM))).ToList();
                    if (pmsandTechnical != null && pmsandTechnical.Any())
                    {
                        this.PMSAndTechnicalFilters.AddRange(pmsandTechnical.Select(x => new BaseSummaryViewModel()
                        {
                            DisplayText = x.DisplayText,
                            VesselCount = x.VesselCount,
                            ViewToNavigate = "PMSTechnicalView",
                            OfficeId = officeId,
                            KeyValue = x.KeyValue
                        }).ToList());
                    }

                    // For DD6M and ODF only the first row is used, each as a single tile with its
                    // own view name.
                    pmsandTechnical = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.DD6M))).ToList();
                    if (pmsandTechnical != null && pmsandTechnical.Any())
                    {
                        this.PMSAndTechnicalFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = pmsandTechnical.FirstOrDefault().DisplayText,
                            VesselCount = pmsandTechnical.FirstOrDefault().VesselCount,
                            ViewToNavigate = "PMSTechnicalDryDockView",
                            OfficeId = officeId,
                            KeyValue = pmsandTechnical.FirstOrDefault().KeyValue
                        });
                    }

                    pmsandTechnical = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.ODF))).ToList();
                    if (pmsandTechnical != null && pmsandTechnical.Any())
                    {
                        this.PMSAndTechnicalFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = pmsandTechnical.FirstOrDefault().DisplayText,
                            VesselCount = pmsandTechnical.FirstOrDefault().VesselCount,
                            ViewToNavigate = "PMSTechAndInspOverdueDefectsView",
                            OfficeId = officeId,
                            KeyValue = pmsandTechnical.FirstOrDefault().KeyValue
                        });
                    }
                }
            }
            catch (OperationCanceledException)
            {
                //// OperationCanceledException is thrown when tokenized operation is canceled
                //// fail silently
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// The busy counter is released before the tile is built, because the node is built outside
        /// the try block. After a cancellation the list stays null and the group ends up empty.
        /// </summary>
        private async Task GetStaffPerformanceNodeCountList(string officeId, string userId, System.Threading.CancellationToken token)
        {
            // Declared outside the try so the tile can be built after the busy count is released.
            List<BaseSummaryViewModel> listOfvesseCount = null;
            this.AddIsBusy();

            try
            {
                // This staff-performance call sends the userId parameter, which GenerateFilters
                // sets to the cached id.
                listOfvesseCount = await this.VMService.DataService.CrewingDataserviceAPI.GetTMDBVesselCountEnviromentalCompliance(
                                                   new EnvironmentalTrainingComplianceRequest()
                                                   {
                                                       OfficeId = officeId,
                                                       UserId = userId,
                                                   }, token);
            }
            catch (OperationCanceledException)
            {
                //// OperationCanceledException is thrown when tokenized operation is canceled
                //// fail silently
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Replaced on every load, so a cancelled or empty fetch leaves an empty staff group.
            this.StaffPerformanceNodeFilters = new SpecialisedObservableCollection<BaseSummaryViewModel>();
            if (listOfvesseCount != null && listOfvesseCount.Any())
            {
                // The count comes from the first returned row. The text and key come from the
                // enum, not from the row.
                this.StaffPerformanceNodeFilters.Add(new BaseSummaryViewModel()
                {
                    DisplayText = EnumsHelper.GetDescription(Enumeration.TechnicalManagerVesselCount.EnvironmentalTrainingCompliance),
                    VesselCount = listOfvesseCount.FirstOrDefault().VesselCount,
                    ViewToNavigate = "EnvironmentalTrainingComplianceView",
                    OfficeId = officeId,
                    KeyValue = EnumsHelper.GetKeyValue(Enumeration.TechnicalManagerVesselCount.EnvironmentalTrainingCompliance)
                });
            }
        }

        /// <summary>
        /// Builds the single crew tile without a service call, so it holds the same count for every
        /// office.
        /// </summary>
        private async Task GetCrewPerformanceNodeCountList(string officeId, string userId, System.Threading.CancellationToken token)
        {
            // Contains no await, so the task is already complete when Task.WhenAll receives it.
            this.CrewPerformanceNodeFilters = new SpecialisedObservableCollection<BaseSummaryViewModel>();

            this.CrewPerformanceNodeFilters.Add(new BaseSummaryViewModel()
            {
                DisplayText = EnumsHelper.GetDescription(Enumeration.TechnicalManagerVesselCount.SeafarerDeclarationCompliance),
                VesselCount = 2,
                ViewToNavigate = "SeafarerDeclarationComplianceDetailsView",
                OfficeId = officeId,
                KeyValue = EnumsHelper.GetKeyValue(Enumeration.TechnicalManagerVesselCount.SeafarerDeclarationCompliance)
            });
        }

        /// <summary>
        /// Unregisters from the messenger first, so that no message can reach collections that are
        /// being torn down. The staff and crew collections are not cleaned up here.
        /// </summary>
        public override void Cleanup()
        {
            // Unregister must name the same message type, token and handler that were registered,
            // or the subscription would remain.
            Messenger.Default.Unregister<EntityChangedMessage<VesselFilterItem>>(this, this.GetData);
            Messenger.Default.Unregister<bool>(this, "SSDashboardTechnicalManagerOnRefresh", this.OnRefresh);

            if (this._officeList != null)
            {
                // Cleared and nulled, not cleaned up item by item.
                this._officeList.Clear();
                this._officeList = null;
            }

            if (this._hazocsFilters != null)
            {
                // Each group's Cleanup runs before its field is nulled, so its items are cleaned
                // up with it.
                this._hazocsFilters.Cleanup();
                this._hazocsFilters = null;
            }

            if (this._certificatesFilters != null)
            {
                this._certificatesFilters.Cleanup();
                this._certificatesFilters = null;
            }

            if (this._inspectionAndVettingFilters != null)
            {
                this._inspectionAndVettingFilters.Cleanup();
                this._inspectionAndVettingFilters = null;
            }

            if (this._pmsAndTechnicalFilters != null)
            {
                this._pmsAndTechnicalFilters.Cleanup();
                this._pmsAndTechnicalFilters = null;
            }

            if (this._portStateControlFilters != null)
            {
                this._portStateControlFilters.Cleanup();
                this._portStateControlFilters = null;
            }

            // Cleaned up separately, because after a reload it may be a node already removed from
            // a group.
            if (this._refreshSelectedNode != null)
            {
                this._refreshSelectedNode.Cleanup();
                this._refreshSelectedNode = null;
            }

            // Only dropped, because it may be the same object as a node that was just cleaned up
            // with its group.
            this._currentSelectedItem = null;

            // Commands are nulled so the delegates holding this instance can be released.
            this._navigateToVesselNumberCommand = null;
            this._navigateToPMSModuleCommand = null;
            this._navigateToInspectionModuleCommand = null;
            this._navigateToCertificateModuleCommand = null;
            this._navigateToHazOccModuleCommand = null;

            if (this._data != null)
            {
                // Cleared before nulling, so the list no longer refers to its nodes.
                this._data.Clear();
                this._data = null;
            }
            // The base Cleanup runs last, after this class's own state is released.
            base.Cleanup();
        }
    }
}
