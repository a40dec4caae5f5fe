/*
 * Loads a per-vessel risk summary for the tree node and date range the user picks, keeps it
 * unfiltered in _riskAnalysisVesselOriginalList, and shows a filtered copy in
 * RiskAnalysisVesselList. Initialise fetches the user id before the first load, because every
 * loader does nothing without it. Refresh builds the left tree, whose apply action leads through
 * RefreshDetails to RefreshPageDetails. That method reloads and then rebuilds the shown list from
 * the checked buttons of two toggle menus. Count clicks load PSC or OMV detail rows for one
 * vessel, and the navigation commands open other modules for that vessel. A report request is
 * matched to its queue response by id, and the file it produced is then opened.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Start.SubViewModel;
using static EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Data.Enumerations;
using System.Diagnostics;
using EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Data;

namespace EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Start
{
    /// <summary>
    /// Page view model that owns the left tree, the period filter, the two menu groups and every
    /// collection it creates, all of which Cleanup releases.
    /// </summary>
    public class OperationalRiskAnalyzerStartViewModel:BaseNavigationViewModel
    {
        #region Private-Variables
        /// <summary>
        /// Set by GetUserId. While it is null or blank, GetRiskAnalysisVesselList, GetPscDetailList
        /// and GetOmvDetailList return without calling their services.
        /// </summary>
        private string _userId;
        /// <summary>
        /// Holds the id of the most recent report request. ReportCreated opens a file only for a
        /// response carrying this id, so each new print replaces the one being waited for.
        /// </summary>
        private string _reportRequestIdForF11Report;
        private PeriodFilter _periodFilter;
        /// <summary>
        /// Backing fields for the period. OnPeriodFilter writes them directly so that the reloading
        /// setters of FromDate and ToDate are bypassed.
        /// </summary>
        private DateTime _fromDate;
        private DateTime _toDate;
        /// <summary>
        /// Created on the first Refresh call and reused by later calls.
        /// </summary>
        private LeftTreeFilterViewModel _leftTree;
        /// <summary>
        /// Tree node whose UserMenuItemType decides the fleet type sent to the summary service.
        /// While it is null, no summary is requested.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// The collection bound to the grid. It is replaced rather than edited whenever a load or a
        /// filter change happens.
        /// </summary>
        private SpecialisedObservableCollection<InspRiskWrapperViewModel> _riskAnalysisVesselList;
        /// <summary>
        /// Vessel whose detail rows are shown. OnCountClick sets it, and a repeated click on the
        /// same count clears it.
        /// </summary>
        private InspRiskWrapperViewModel _selectedRiskAnalysisVessel;
        private SpecialisedObservableCollection<PSCRisk> _pscDetailList;
        private SpecialisedObservableCollection<VettingRisk> _omvDetailList;
        private OperationalRiskAnalyzerOverviewEnum? _selectedOverviewDetailFlags;
        private string _selectedItemHeader;
        /// <summary>
        /// Number of rows in the last detail list that came back with data. OnCountClick resets it
        /// to 0 before each load.
        /// </summary>
        private int _listTotalCount;
        private bool _isSelectedVesselWet;
        /// <summary>
        /// Both menu groups are built on first read of their properties, so the filter code creates
        /// them if the view has not bound them yet.
        /// </summary>
        private MenuItemGroup _otherFilters;
        private MenuItemGroup _vesselTypeFilter;
        private VesselFilterItem _selectedTreeNodeItem;
        /// <summary>
        /// Full result of the last successful summary load. Every menu filter reads from this list
        /// and never from the grid, so filters can be switched without another service call.
        /// </summary>
        private List<InspRiskWrapperViewModel> _riskAnalysisVesselOriginalList;
        /// <summary>
        /// Created once by NavigateToORAInstructionView and released in Cleanup.
        /// </summary>
        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail;

        #endregion
        #region Public-Properties


        public PeriodFilter PeriodFilter
        {
            get
            {
                return _periodFilter;
            }
            set
            {
                Set(() => PeriodFilter, ref _periodFilter, value);
            }
        }

        /// <summary>
        /// Every change reloads the summary through GetRiskAnalysisVesselList. The task it returns
        /// is not awaited, and no menu filter is reapplied on this path.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                // Set raises the change notification and returns true only when the new value
                // differs from the stored one, so assigning the same date causes no reload.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    GetRiskAnalysisVesselList();
                }
            }
        }

        /// <summary>
        /// Behaves like FromDate: a changed value starts a reload on its own. Initialise therefore
        /// sets ToDate before deriving FromDate from it.
        /// </summary>
        public DateTime ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    GetRiskAnalysisVesselList();
                }
            }
        }

        public LeftTreeFilterViewModel LeftTree
        {
            get
            {
                return _leftTree;
            }
            set
            {
                Set(() => LeftTree, ref _leftTree, value);
            }
        }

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

        public SpecialisedObservableCollection<InspRiskWrapperViewModel> RiskAnalysisVesselList
        {
            get
            {
                return _riskAnalysisVesselList;
            }
            set
            {
                Set(() => RiskAnalysisVesselList, ref _riskAnalysisVesselList, value);
            }
        }

        /// <summary>
        /// Assigning null clears the selected vessel. OnCountClick and RefreshPageDetails both do
        /// this before they set a new state.
        /// </summary>
        public InspRiskWrapperViewModel SelectedRiskAnalysisVessel
        {
            get
            {
                return _selectedRiskAnalysisVessel;
            }
            set
            {
                if (Set(() => SelectedRiskAnalysisVessel, ref _selectedRiskAnalysisVessel, value))
                {
                    if (RiskAnalysisVesselList != null && RiskAnalysisVesselList.Any())
                    {
                    }
                }
            }
        }


        public SpecialisedObservableCollection<PSCRisk> PscDetailList
        {
            get
            {
                return _pscDetailList;
            }
            set
            {
                Set(() => PscDetailList, ref _pscDetailList, value);
            }

        }

        public SpecialisedObservableCollection<VettingRisk> OmvDetailList
        {
            get
            {
                return _omvDetailList;
            }
            set
            {
                Set(() => OmvDetailList, ref _omvDetailList, value);
            }

        }


        /// <summary>
        /// Nullable so that "no detail flag" can be stored. OnCountClick sets it to null and then
        /// to the new value, which raises a notification even when the flag itself is unchanged.
        /// </summary>
        public OperationalRiskAnalyzerOverviewEnum? SelectedOverviewDetailFlags
        {
            get
            {
                return _selectedOverviewDetailFlags;
            }
            set
            {
                Set(() => SelectedOverviewDetailFlags, ref _selectedOverviewDetailFlags, value);
            }
        }

        public string SelectedItemHeader
        {
            get
            {
                return _selectedItemHeader;
            }
            set
            {
                Set(() => SelectedItemHeader, ref _selectedItemHeader, value);
            }

        }

        public int ListTotalCount
        {
            get
            {
                return _listTotalCount;
            }
            set
            {
                Set(() => ListTotalCount, ref _listTotalCount, value);
            }
        }


        /// <summary>
        /// Updated only when the selected vessel has a non-blank wet/dry value. Otherwise the
        /// previous vessel's value is kept.
        /// </summary>
        public bool IsSelectedVesselWet
        {
            get
            {
                return _isSelectedVesselWet;
            }
            set
            {
                Set(() => IsSelectedVesselWet, ref _isSelectedVesselWet, value);
            }
        }


        /// <summary>
        /// Getter builds the group on its first read. The null checks on the group in
        /// GetFilteredListByVesType therefore always pass, and only the checks on its items do any
        /// work.
        /// </summary>
        public MenuItemGroup OtherFilters /*Menu Filter items*/
        {
            get
            {
                return _otherFilters ?? (_otherFilters = GetOtherFilters());
            }
        }

        public MenuItemGroup VesselTypeFilter /*Menu Filter items*/
        {
            get
            {
                return _vesselTypeFilter ?? (_vesselTypeFilter = GetVesselLevelFilter());
            }
        }

        /// <summary>
        /// Supplied by the left tree, or built by RefreshDetails as a default node. Cleanup
        /// releases it.
        /// </summary>
        public VesselFilterItem SelectedTreeNodeItem
        {
            get
            {
                return _selectedTreeNodeItem;
            }
            set
            {
                Set(() => SelectedTreeNodeItem, ref _selectedTreeNodeItem, value);
            }
        }

        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get
            {
                return _guidanceDocumentDetail;
            }
            set
            {
                Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value);
            }
        }
        #endregion
        #region Commands
        /// <summary>
        /// Each command below is created lazily on first read and bound to one private handler.
        /// Cleanup sets the fields back to null.
        /// </summary>
        RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails));
            }
        }

        RelayCommand<InspRiskWrapperViewModel> _navigateToDetailsCommand;
        public RelayCommand<InspRiskWrapperViewModel> NavigateToDetailsCommand
        {
            get
            {
                return _navigateToDetailsCommand ?? (_navigateToDetailsCommand = new RelayCommand<InspRiskWrapperViewModel>(NavigateToDetails));
            }
        }

        RelayCommand<string> _vesselDetailsCommand;
        public RelayCommand<string> VesselDetailsCommand
        {
            get
            {
                return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<string>(NavigateVesselDetails));
            }
        }

        RelayCommand<InspRiskWrapperViewModel> _navigatePositionListCommand;
        public RelayCommand<InspRiskWrapperViewModel> NavigatePositionListCommand
        {
            get
            {
                return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<InspRiskWrapperViewModel>(NavigatePositionList));
            }
        }

        /// <summary>
        /// The parameter handed to this command must be a List&lt;object&gt; holding an overview
        /// flag at index 0 and an InspRiskWrapperViewModel at index 1, because OnCountClick casts
        /// both elements.
        /// </summary>
        RelayCommand<object> _onCountClickCommand;
        public RelayCommand<object> OnCountClickCommand
        {
            get
            {
                return _onCountClickCommand ?? (_onCountClickCommand = new RelayCommand<object>(OnCountClick));
            }
        }

        RelayCommand<string> _navigateUpcomingPortDetailListCommand;
        public RelayCommand<string> NavigateUpcomingPortDetailListCommand
        {
            get
            {
                return _navigateUpcomingPortDetailListCommand ?? (_navigateUpcomingPortDetailListCommand = new RelayCommand<string>(NavigateUpcomingPortDetailList));
            }
        }

        RelayCommand<string> _navigateClientUnderfundingListCommand;
        public RelayCommand<string> NavigateClientUnderfundingListCommand
        {
            get
            {
                return _navigateClientUnderfundingListCommand ?? (_navigateClientUnderfundingListCommand = new RelayCommand<string>(NavigateClientUnderfundingDetailList));
            }
        }

        RelayCommand _showOperationalAnalyzerDialogView;
        public RelayCommand ShowOperationalAnalyzerDialogView
        {
            get
            {
                return _showOperationalAnalyzerDialogView ?? (_showOperationalAnalyzerDialogView = new RelayCommand(NavigateToORAInstructionView));
            }
        }

        RelayCommand _navigateToCertificateTabViewCommand;
        public RelayCommand NavigateToCertificateTabViewCommand
        {
            get
            {
                return _navigateToCertificateTabViewCommand ?? (_navigateToCertificateTabViewCommand = new RelayCommand(NavigateToCertificateTabView));
            }
        }

        RelayCommand<string> _navigateToVesselRiskURLCommand;
        public RelayCommand<string> NavigateToVesselRiskURLCommand
        {
            get
            {
                return _navigateToVesselRiskURLCommand ?? (_navigateToVesselRiskURLCommand = new RelayCommand<string>(NavigateToVesselRiskURL));
            }

        }

        RelayCommand<object> _navigateToDefectManagerCommand;
        public RelayCommand<object> NavigateToDefectManagerCommand
        {
            get
            {
                return _navigateToDefectManagerCommand ?? (_navigateToDefectManagerCommand = new RelayCommand<object>(NavigateToDefectManager));
            }
        }

        RelayCommand<object> _printF11ReportCommand;
        public RelayCommand<object> PrintF11ReportCommand
        {
            get
            {
                return _printF11ReportCommand ?? (_printF11ReportCommand = new RelayCommand<object>(PrintF11Report));
            }

        }

        /// <summary>
        /// The string parameter is a column name, which NavigateToInspectionView matches against a
        /// fixed set of cases.
        /// </summary>
        RelayCommand<string> _navigateToInspectionCommand;
        public RelayCommand<string> NavigateToInspectionCommand
        {
            get
            {
                return _navigateToInspectionCommand ?? (_navigateToInspectionCommand = new RelayCommand<string>(NavigateToInspectionView));
            }
        }

        RelayCommand<object> _navigateToWorkBasketViewCommand;
        public RelayCommand<object>NavigateToWorkBasketViewCommand
        {
            get
            {
                return _navigateToWorkBasketViewCommand ?? (_navigateToWorkBasketViewCommand = new RelayCommand<object>(NavigateToMaintenance));
            }
        }

        #endregion

        /// <summary>
        /// Title, header and icon resource name are passed to the base navigation view model.
        /// </summary>
        public OperationalRiskAnalyzerStartViewModel():base("Operational Risk Analyzer", "Operational Risk Analyzer", new ResourceIcon("AnalysisRiskAssessmentGeometry"))
        {
            // In design mode the constructor itself calls Initialise and then puts sample dates
            // and an open tree in place of live data.
            if (IsInDesignMode)
            {
                Initialise();
                ToDate = DateTime.Now;
                FromDate = ToDate.AddYears(-3);
                LeftTree = new LeftTreeFilterViewModel();
                LeftTree.IsVesselsOpen = true;

            }
            // Subscribes in both design and runtime mode. Cleanup removes this handler, so an
            // instance that is never cleaned up stays reachable from the notification service.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;

        }

        /// <summary>
        /// Async void override, so the caller cannot await it. ToDate is set first because FromDate
        /// is computed from it: three years back plus one day, so day D of the current year gives
        /// day D+1 three years earlier. On a first run both setter-triggered loads see no user id
        /// and only clear the list.
        /// </summary>
        protected async override void Initialise()
        {
            ToDate = DateTime.Now;
            FromDate = ToDate.AddYears(-3).AddDays(1);
            PeriodFilter = new PeriodFilter(OnPeriodFilter);
            // Awaited before the load because GetRiskAnalysisVesselList needs _userId.
            // SelectedVessel may still be null at this point, in which case the load only clears
            // the list until the tree reports a selection.
            await GetUserId();
            await GetRiskAnalysisVesselList();
        }

        /// <summary>
        /// The first call creates the tree, wires it and initialises it. Later calls reload through
        /// RefreshDetails.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (LeftTree == null)
            {
                LeftTree = new LeftTreeFilterViewModel(NavigationContext);
                // Hooked before LeftTree.Initialise so that any filter the tree applies while it
                // initialises already reaches RefreshDetails.
                LeftTree.ApplyFilterAction += RefreshDetails;
                LeftTree.Initialise();
            }
            else
            {
                RefreshDetails();
            }
        }
        #region private-methods

        /// <summary>
        /// Reads the current user through the session service and keeps its UserId. If the user is
        /// null, or the call is cancelled, the field keeps its previous value, and the finally
        /// block keeps the busy counter balanced.
        /// </summary>
        private async Task GetUserId()
        {
            AddIsBusy();
            try
            {
                var cancelToken = CreateCurrentCancelationToken();
                var user = await VMService.UserSessionData.GetCurrentUser();
                if (user != null)
                {
                    _userId = user.UserId;
                }
            }
            catch (OperationCanceledException ex)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Toggles the detail panel for one vessel and one overview flag. A click on a different
        /// vessel or flag loads that pair's detail list. A click on the pair already shown clears
        /// the selection instead. For example, clicking the PSC count of vessel A twice first loads
        /// and then hides A's PSC rows.
        /// </summary>
        private void OnCountClick(object selectedItem)
        {
            // Both detail lists are cleaned up before either branch, so no rows from the previous
            // selection stay visible, even when the click only hides the panel.
            if (PscDetailList != null)
            {
                PscDetailList.Cleanup();
            }
            if (OmvDetailList != null)
            {
                OmvDetailList.Cleanup();
            }
            ListTotalCount = 0;
            // An argument that is not a List<object> throws an InvalidCastException here, and an
            // empty list skips all further work.
            var selectedOperationalFlagsWithVesselData = (List<object>)selectedItem;
            if (selectedOperationalFlagsWithVesselData.Any())
            {
                // The selection differs when either the wrapper, compared with !=, or the header
                // text from the flag's description differs from what is shown now.
                if (SelectedRiskAnalysisVessel != (InspRiskWrapperViewModel)selectedOperationalFlagsWithVesselData[1] ||
                    SelectedItemHeader != ((OperationalRiskAnalyzerOverviewEnum)selectedOperationalFlagsWithVesselData[0]).GetDescription())
                {
                    // Cleared first so that bound views get change notifications even when some of
                    // the new values equal the old ones.
                    SelectedRiskAnalysisVessel = null;
                    SelectedItemHeader = null;
                    SelectedOverviewDetailFlags = null;
                    SelectedOverviewDetailFlags = (OperationalRiskAnalyzerOverviewEnum)selectedOperationalFlagsWithVesselData[0];
                    SelectedRiskAnalysisVessel = (InspRiskWrapperViewModel)selectedOperationalFlagsWithVesselData[1];
                    SelectedItemHeader = ((OperationalRiskAnalyzerOverviewEnum)selectedOperationalFlagsWithVesselData[0]).GetDescription();
                    // SelectedOverviewDetailFlags was just set from a non-null value, so casting
                    // the nullable back is safe here.
                    var operationalRiskEnum = (OperationalRiskAnalyzerOverviewEnum)SelectedOverviewDetailFlags;
                    // GetDetailsGridList is async void, so this call returns as soon as the
                    // service call starts. The wet/dry flag below is therefore set before the
                    // detail rows arrive.
                    GetDetailsGridList(operationalRiskEnum);
                    if(SelectedRiskAnalysisVessel.Entity!=null && !String.IsNullOrWhiteSpace(SelectedRiskAnalysisVessel.Entity.vesWetDry))
                    {
                        // Compares after ToUpper, so "Wet", "wet" and "WET" all count as wet.
                        IsSelectedVesselWet = SelectedRiskAnalysisVessel.Entity.vesWetDry.ToUpper()=="WET" ? true:false;
                    }
                }
                else
                {
                    // Same vessel and same flag clicked again: the selection is cleared, which
                    // closes the detail panel.
                    SelectedRiskAnalysisVessel = null;
                    SelectedItemHeader = null;
                }
            }
        }


        /// <summary>
        /// Only the PSC and OMV risk-score flags load anything. Any other flag leaves both detail
        /// lists as OnCountClick emptied them.
        /// </summary>
        private async void GetDetailsGridList(OperationalRiskAnalyzerOverviewEnum selectedFlag)
        {
            switch (selectedFlag)
            {
                case OperationalRiskAnalyzerOverviewEnum.PscRiskScore:
                    await GetPscDetailList();
                    break;
                case OperationalRiskAnalyzerOverviewEnum.OmvRiskScore:
                    await GetOmvDetailList();
                    break;
            }
        }
        /// <summary>
        /// Loads PSC risk rows for the selected vessel and adds them to the shared detail
        /// collection. The collection is created only once and reused afterwards. Busy state is
        /// tracked on the collection rather than on the page.
        /// </summary>
        private async Task GetPscDetailList()
        {
            if (!String.IsNullOrWhiteSpace(_userId) && SelectedRiskAnalysisVessel != null && !String.IsNullOrWhiteSpace(SelectedRiskAnalysisVessel.Entity.vesId))
            {
                if (PscDetailList == null)
                {
                    PscDetailList = new SpecialisedObservableCollection<PSCRisk>();
                }
                PscDetailList.AddIsBusy();
                try
                {
                    List<PSCRisk> pscList = new List<PSCRisk>();
                    // Passes the vessel id, the user id and the fleet type key used for a single
                    // vessel.
                    pscList = await VMService.DataService.AnalysisService.GetInspPSCRiskAnalysis(GetCurrentCancellationToken(), SelectedRiskAnalysisVessel.Entity.vesId, _userId, AnalysisFltTypes.VessFltInclFltTree.GetKeyValue());
                    // A null or empty result adds nothing, and ListTotalCount stays at the 0 that
                    // OnCountClick set.
                    if (pscList != null && pscList.Any())
                    {
                        PscDetailList.AddRange(pscList);
                        ListTotalCount = PscDetailList.Count();
                    }
                }
                catch (OperationCanceledException ex)
                { }
                finally
                {
                    PscDetailList.RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Same flow as GetPscDetailList, for vetting risk rows. The service call takes only the
        /// vessel id, but the guard still requires a user id.
        /// </summary>
        private async Task GetOmvDetailList()
        {
            if (!String.IsNullOrWhiteSpace(_userId) && SelectedRiskAnalysisVessel != null && !String.IsNullOrWhiteSpace(SelectedRiskAnalysisVessel.Entity.vesId))
            {
                if (OmvDetailList == null)
                {
                    OmvDetailList = new SpecialisedObservableCollection<VettingRisk>();
                }
                OmvDetailList.AddIsBusy();
                try
                {
                    List<VettingRisk> omvList = new List<VettingRisk>();
                    // The OMV cases of NavigateToInspectionView later read Ops3TypeId from the
                    // first row loaded here.
                    omvList = await VMService.DataService.AnalysisService.GetVettingRiskAnalysis(SelectedRiskAnalysisVessel.Entity.vesId, GetCurrentCancellationToken());
                    if (omvList != null && omvList.Any())
                    {
                        OmvDetailList.AddRange(omvList);
                        ListTotalCount = OmvDetailList.Count();
                    }
                }
                catch (OperationCanceledException ex)
                { }
                finally
                {
                    OmvDetailList.RemoveIsBusy();
                }
            }

        }

        /// <summary>
        /// With nothing selected in the tree, a responsibility-vessels node is built as the
        /// default; either node is then loaded, so the list fills when the tree first reports.
        /// </summary>
        private void RefreshDetails()
        {
            if (LeftTree != null)
            {
                // The vessel section of the tree is collapsed whenever a filter is applied.
                LeftTree.IsVesselsOpen = false;
                if (LeftTree.SelectedMenuItem == null)
                {
                    // Default node that stands for the user's responsibility vessels. Its type
                    // maps to the VessFltIndFltTree fleet type in GetRiskAnalysisVesselList.
                    SelectedVessel = new UserMenuItem { DisplayText = Constant.ResponsibilitiesMenuItem, UserMenuItemType = UserMenuItemType.NodeResponsibilityVessels }; /*When nothing is Checked*/
                    SelectedTreeNodeItem = new VesselFilterItem(NavigationContext, null, SelectedVessel);
                }
                else
                {
                    SelectedVessel = LeftTree.SelectedMenuItem;
                    SelectedTreeNodeItem = LeftTree.SideListSelectedItem;
                }
                RefreshPageDetails();
            }
        }

        /// <summary>
        /// Replaces the summary data. The shown list is released and set to null before the guard,
        /// so a call without a user id or tree node leaves the grid empty while the original list
        /// keeps its previous contents.
        /// </summary>
        private async Task GetRiskAnalysisVesselList()
        {
            if (RiskAnalysisVesselList != null)
            {
                RiskAnalysisVesselList.Cleanup();
                RiskAnalysisVesselList = null;
            }
            if (!String.IsNullOrWhiteSpace(_userId) && SelectedVessel != null)
            {
                string fleetType = null;
                string vesselId = null;
                // Maps the node type to a fleet type key. Only a single vessel also sets vesselId.
                // Node types that match no branch send a null fleet type.
                if (SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    vesselId = SelectedVessel.Identifier;
                    fleetType = AnalysisFltTypes.VessFltInclFltTree.GetKeyValue(); /*When a vessel is selected*/
                }
                else if (SelectedVessel.UserMenuItemType == UserMenuItemType.NodeResponsibilityVessels)
                {
                    fleetType = AnalysisFltTypes.VessFltIndFltTree.GetKeyValue(); /*For niche Icon*/
                }
                else if (SelectedVessel.UserMenuItemType == UserMenuItemType.NodeFleet || SelectedVessel.UserMenuItemType == UserMenuItemType.Fleet)
                {
                    fleetType = AnalysisFltTypes.VessFltInclFltTree.GetKeyValue(); /*For AnyOther Fleet Except niche Icon*/
                }
                else if (SelectedVessel.UserMenuItemType == UserMenuItemType.FleetCore)
                {
                    fleetType = AnalysisFltTypes.VessFltCoreOnly.GetKeyValue(); /*For Core Icon*/
                }
                else if (SelectedVessel.UserMenuItemType == UserMenuItemType.NodeCompanies || SelectedVessel.UserMenuItemType == UserMenuItemType.Company)
                {
                    fleetType = AnalysisFltTypes.VessFltAllCos.GetKeyValue(); /*For Company Icon */
                }
                else if (SelectedVessel.UserMenuItemType == UserMenuItemType.NodeSubFleet || SelectedVessel.UserMenuItemType == UserMenuItemType.SubFleet)
                {
                    fleetType = AnalysisFltTypes.VessFltExclFltTree.GetKeyValue();
                }
                AddIsBusy();
                try
                {
                    // Passes the period, the user, the fleet type, the node identifier and the
                    // optional vessel id. The cancellation token comes from the page.
                    var inspList = await VMService.DataService.AnalysisService.GetInspSummaryRiskAnalysis(GetCurrentCancellationToken(), FromDate, ToDate, _userId, fleetType, SelectedVessel.Identifier, vesselId);
                    // On a null result neither list is replaced, so RiskAnalysisVesselList stays
                    // null from the clean-up above and the original list keeps the previous load.
                    if (inspList != null)
                    {
                        RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>();
                        if (inspList.Any())
                        {
                            // The grid and the original list are filled by two separate Select
                            // calls, so each one holds its own wrapper objects built from the same
                            // entities.
                            RiskAnalysisVesselList.AddRange(inspList.Select(x => new InspRiskWrapperViewModel(x)));
                        }
                        _riskAnalysisVesselOriginalList = inspList.Select(x => new InspRiskWrapperViewModel(x)).ToList();
                    }
                }
                catch (OperationCanceledException ex)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// The dates are stored without going through the reloading setters, so RefreshPageDetails
        /// runs the only reload.
        /// </summary>
        private void OnPeriodFilter(Period period)
        {
            // The values are stored through Set so that change notifications still go out.
            Set(() => FromDate, ref _fromDate, period.FromDate);
            Set(() => ToDate, ref _toDate, period.ToDate);
            RefreshPageDetails();
        }

        /// <summary>
        /// Async void, called by the refresh command, the tree's apply action and the period
        /// filter. It clears the selection, awaits the reload, releases the grid that was just
        /// loaded, and replaces it with the list the checked menu buttons select.
        /// </summary>
        private async void RefreshPageDetails()
        {
            SelectedRiskAnalysisVessel = null;
            SelectedItemHeader = null;
            SelectedOverviewDetailFlags = null;
            await GetRiskAnalysisVesselList();
            CleanUpGridItems();
            // The argument is not read by GetFilteredListByVesType; only the check state of the
            // menu buttons decides the result.
            RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>(GetFilteredListByVesType(null));
        }


        #region  ListFilter

        #region Overview ListFilter

        /// <summary>
        /// Reads the original list directly. Because &amp;&amp; binds tighter than ||, a PSC value
        /// of 2 qualifies whatever the wet/dry type is, while a vetting value of 2 qualifies only
        /// for wet vessels. So a dry vessel with vetting value 2 and another PSC value is left out.
        /// </summary>
        private List<InspRiskWrapperViewModel> GetAllHighRiskFilteredItems()
        {
            if (_riskAnalysisVesselOriginalList != null && _riskAnalysisVesselOriginalList.Any())
            {
                var filteredList = _riskAnalysisVesselOriginalList
                                          .Where(x => x.Entity.pscriskclr == 2 || x.Entity.vettingriskclr == 2 && x.Entity.vesWetDry != null && x.Entity.vesWetDry.ToUpper() == "WET").Select(y => y).ToList();
                return filteredList;
            }
            else
            {
                return new List<InspRiskWrapperViewModel>();
            }
        }

        /// <summary>
        /// Keeps rows with a PSC value of exactly 2 and applies no wet/dry condition. A null or
        /// empty input gives a new empty list.
        /// </summary>
        private List<InspRiskWrapperViewModel> GetPSCRiskFilteredItems(List<InspRiskWrapperViewModel> originalList)
        {
            if (originalList != null && originalList.Any())
            {
                var filteredList = originalList.Where(x => x.Entity.pscriskclr == 2).ToList();
                return filteredList;
            }
            else
            {
                return new List<InspRiskWrapperViewModel>();
            }
        }

        /// <summary>
        /// Keeps rows flagged VettingNoGo whose wet/dry value is wet in any letter case. Rows with
        /// a null wet/dry value are dropped.
        /// </summary>
        private List<InspRiskWrapperViewModel> GetOMVNoGoFilteredItems(List<InspRiskWrapperViewModel> originalList)
        {
            if (originalList != null && originalList.Any())
            {
                var filteredList = originalList.Where(x => x.Entity.VettingNoGo == true && x.Entity.vesWetDry != null && x.Entity.vesWetDry.ToUpper() == "WET").ToList();
                return filteredList;
            }
            else
            {
                return new List<InspRiskWrapperViewModel>();
            }
        }
        /// <summary>
        /// Vetting value of exactly 2, limited to wet vessels in any letter case.
        /// </summary>
        private List<InspRiskWrapperViewModel> GetOMVHighRiskFilteredItems(List<InspRiskWrapperViewModel> originalList)

        {
            if (originalList != null && originalList.Any())
            {
                return originalList.Where(x => x.Entity.vettingriskclr == 2 && x.Entity.vesWetDry != null && x.Entity.vesWetDry.ToUpper() == "WET").ToList();
            }
            else
            {
                return new List<InspRiskWrapperViewModel>();
            }
        }

        /// <summary>
        /// The guard checks the original list field rather than the parameter. Every caller passes
        /// that same list, so the two agree. Only a CertScore of exactly 10 is kept.
        /// </summary>
        private List<InspRiskWrapperViewModel> GetCertificateIssueFilteredItems(List<InspRiskWrapperViewModel> originalList)
        {
            if (CanUserPerformFiltering())
            {
                return originalList.Where(x => x.Entity.CertScore == 10).ToList();
            }
            else
            {
                return new List<InspRiskWrapperViewModel>();
            }
        }

        /// <summary>
        /// Only an UnderfundedScore of exactly 5 is kept. The guard works as in
        /// GetCertificateIssueFilteredItems.
        /// </summary>
        private List<InspRiskWrapperViewModel> GetClientUnderfundingFilteredItems(List<InspRiskWrapperViewModel> originalList)
        {
            if (CanUserPerformFiltering())
            {
                return originalList.Where(x => x.Entity.UnderfundedScore == 5).ToList();
            }
            else
            {
                return new List<InspRiskWrapperViewModel>();
            }
        }

        /// <summary>
        /// Only a PortScore of exactly 5 is kept. The guard works as in
        /// GetCertificateIssueFilteredItems.
        /// </summary>
        private List<InspRiskWrapperViewModel> GetHighRiskPortVesselFilteredItems(List<InspRiskWrapperViewModel> originalList)
        {
            if (CanUserPerformFiltering())
            {
                return originalList.Where(x => x.Entity.PortScore == 5).ToList();
            }
            else
            {
                return new List<InspRiskWrapperViewModel>();
            }
        }
        #endregion

        #region Filter Menu

        /// <summary>
        /// True only when the last load produced at least one row.
        /// </summary>
        private bool CanUserPerformFiltering()
        {
            if (_riskAnalysisVesselOriginalList != null && _riskAnalysisVesselOriginalList.Any())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Releases the grid currently shown before a new collection replaces it. Its items are
        /// released only when none of them belong to the original list, so that list is not touched.
        /// </summary>
        private void CleanUpGridItems()
        {
            if (RiskAnalysisVesselList != null)
            {
                // List.Contains is a linear search, so this check compares up to grid size times
                // original size pairs.
                if (_riskAnalysisVesselOriginalList == null || !RiskAnalysisVesselList.Any(x => _riskAnalysisVesselOriginalList.Contains(x)))
                {
                    RiskAnalysisVesselList.CleanupItemsOnUI();
                }
                else
                {
                    RiskAnalysisVesselList.ClearList();
                }
                // Runs after either branch, so the outgoing collection is always released before
                // it is replaced.
                RiskAnalysisVesselList.Cleanup();
            }
        }

        /// <summary>
        /// Builds eight mutually exclusive toggle buttons. Each handler releases the current grid,
        /// leaves only its own button checked, and rebuilds the grid from the check state. The
        /// labels also serve as the keys matched in GetFilteredListByIdentifier, so changing a
        /// label here without changing that switch makes the filter return an empty list.
        /// </summary>
        private MenuItemGroup GetOtherFilters()
        {
            // Declared before assignment so that each handler lambda can refer to its own button
            // variable.
            MenuItemToggleButton allVessel = null, allHighRiskVessel = null, allHighRiskPSC = null, omvHighRisk = null, omvNoGo = null, highRiskPort = null,certificateIssue=null, clientUnderfunding=null;

            allVessel = new MenuItemToggleButton("All", "AllRiskAssesmentGeometry", (menuItem, ischecked) =>
            {
                CleanUpGridItems();
                // Must run before GetFilteredListByVesType, which reads which buttons are checked.
                SetActiveInactiveMenuItems(allVessel);
                RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>(NavigationContext, GetFilteredListByVesType(allVessel));
            });
            allHighRiskVessel = new MenuItemToggleButton("All High Risk", "MediumHighRiskAssesmentGeometry", (menuitem, ischecked) =>
            {
                CleanUpGridItems();
                SetActiveInactiveMenuItems(allHighRiskVessel);
                RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>(NavigationContext, GetFilteredListByVesType(allHighRiskVessel));
            });
            allHighRiskPSC = new MenuItemToggleButton("High Risk PSC", "MediumHighRiskAssesmentGeometry", (menuitem, ischecked) =>
            {
                CleanUpGridItems();
                SetActiveInactiveMenuItems(allHighRiskPSC);
                RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>(NavigationContext, GetFilteredListByVesType(allHighRiskPSC));
            });
            omvHighRisk = new MenuItemToggleButton("High Risk OMV", "MediumHighRiskAssesmentGeometry", (menuitem, ischecked) =>
              {
                  CleanUpGridItems();
                  SetActiveInactiveMenuItems(omvHighRisk);
                  RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>(NavigationContext, GetFilteredListByVesType(omvHighRisk));
              });
            omvNoGo = new MenuItemToggleButton("OMV No Go", "NoControlRiskAssesmentGeometry", (menuitem, ischecked) =>
            {
                CleanUpGridItems();
                SetActiveInactiveMenuItems(omvNoGo);
                RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>(NavigationContext, GetFilteredListByVesType(omvNoGo));
            });

            highRiskPort = new MenuItemToggleButton("High Risk Port", "MediumHighRiskAssesmentGeometry", (menuitem, ischecked) =>
             {
                 CleanUpGridItems();
                 SetActiveInactiveMenuItems(highRiskPort);
                 RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>(NavigationContext, GetFilteredListByVesType(highRiskPort));
             });

            certificateIssue = new MenuItemToggleButton("Certificate Issue", "CertificatesGeometry", (menuitem, ischecked) =>
              {
                  CleanUpGridItems();
                  SetActiveInactiveMenuItems(certificateIssue);
                  RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>(NavigationContext, GetFilteredListByVesType(certificateIssue));
              });

            clientUnderfunding = new MenuItemToggleButton("Client Underfunding", "ElectonicPaymentAdministrationGeometry", (menuitem, ischecked) =>
            {
                CleanUpGridItems();
                SetActiveInactiveMenuItems(clientUnderfunding);
                RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>(NavigationContext, GetFilteredListByVesType(clientUnderfunding));
            });


            return new MenuItemGroup("Filter")
            {
                Items =
                {
                    allVessel,
                    allHighRiskVessel,
                    allHighRiskPSC,
                    omvHighRisk,
                    omvNoGo,
                    highRiskPort,
                    certificateIssue,
                    clientUnderfunding
                }
            };
        }


        /// <summary>
        /// Keeps at most one filter button checked. When the clicked button is checked, all others
        /// are unchecked and it is checked. When it was toggled off, the others are unchecked as
        /// well, so nothing stays checked and the full or type-filtered list is shown.
        /// </summary>
        private void SetActiveInactiveMenuItems(MenuItem menuItem)
        {
            if (menuItem != null && menuItem.IsChecked)
            {
                if (OtherFilters != null && OtherFilters.Items != null && OtherFilters.Items.Any())
                {
                    // Buttons are compared with Equals, and ToList takes a snapshot before
                    // unchecking.
                    OtherFilters.Items.Where(y => !y.Equals(menuItem)).ToList().ForEach(x => x.UnCheck());
                }
                menuItem.Check();
            }
            else
            {
                if (OtherFilters != null && OtherFilters.Items != null && OtherFilters.Items.Any())
                {
                    OtherFilters.Items.Where(y => !y.Equals(menuItem)).ToList().ForEach(x => x.UnCheck());
                }
            }

        }

        /// <summary>
        /// The Dry and Wet buttons are independent of each other and of the other group, so both
        /// may be checked at once. Their handlers skip SetActiveInactiveMenuItems.
        /// </summary>
        private MenuItemGroup GetVesselLevelFilter()
        {
            MenuItemToggleButton dry = null, wet = null;

            dry = new MenuItemToggleButton("Dry", "OffHireGeometry", (menuItem, ischecked) =>
            {
                CleanUpGridItems();
                RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>(NavigationContext, GetFilteredListByVesType(menuItem));
            });

            wet = new MenuItemToggleButton("Wet", "InsuranceClaimGeometry", (menuItem, ischecked) =>
            {
                CleanUpGridItems();
                RiskAnalysisVesselList = new SpecialisedObservableCollection<InspRiskWrapperViewModel>(NavigationContext, GetFilteredListByVesType(menuItem));
            });

            return new MenuItemGroup("Type")
            {
                Items =
                {
                    dry,
                    wet
                }
            };
        }

        /// <summary>
        /// Combines the two menus. A checked filter button selects rows by its label, and checked
        /// type buttons then narrow those rows. Type buttons alone narrow the original list. With
        /// nothing checked, the original list object itself is returned. Any remaining case, such
        /// as nothing checked with no loaded data, gives a new empty list.
        /// </summary>
        private List<InspRiskWrapperViewModel> GetFilteredListByVesType(MenuItem menuitem)
        {
            var result = new List<InspRiskWrapperViewModel>();

            if(OtherFilters != null && OtherFilters.Items != null && OtherFilters.Items.Any() && OtherFilters.Items.Any(x => x.IsChecked))
            {
                if (VesselTypeFilter != null && VesselTypeFilter.Items != null && VesselTypeFilter.Items.Any(x => x.IsChecked))
                {
                    // First finds the only checked filter button, because its siblings are
                    // unchecked by the handlers, and uses its label as the key.
                    var filteredList = GetFilteredListByIdentifier(OtherFilters.Items.First(x => x.IsChecked).Label);
                    result = GetVesselOperationalListByVesTypeFilter(filteredList,VesselTypeFilter.Items.Where(x => x.IsChecked).ToList());
                }
                else
                {
                    result = GetFilteredListByIdentifier(OtherFilters.Items.First(x => x.IsChecked).Label);
                }
            }
            else
            {
                if(VesselTypeFilter != null && VesselTypeFilter.Items != null && VesselTypeFilter.Items.Any(x => x.IsChecked))
                {
                    result = GetVesselOperationalListByVesTypeFilter(_riskAnalysisVesselOriginalList, VesselTypeFilter.Items.Where(x => x.IsChecked).ToList());
                }
                else if(VesselTypeFilter != null && VesselTypeFilter.Items != null && !VesselTypeFilter.Items.Any(x => x.IsChecked) && OtherFilters != null 
                        && OtherFilters.Items != null && OtherFilters.Items.Any() && !OtherFilters.Items.Any(x => x.IsChecked) && _riskAnalysisVesselOriginalList != null)
                {
                    // Returns the original list object itself, not a copy, which is why
                    // CleanUpGridItems checks whether the grid holds items from that list.
                    result = _riskAnalysisVesselOriginalList;
                }
            }

            return result;
        }


        /// <summary>
        /// Narrows rows by exact, case-sensitive wet/dry values, unlike the ToUpper comparisons in
        /// the overview filters, so "WET" matches here only when both type buttons are checked. For
        /// example, with only Wet checked a row whose value is "Wet" stays and one with "WET" is
        /// dropped.
        /// </summary>
        private List<InspRiskWrapperViewModel> GetVesselOperationalListByVesTypeFilter(List<InspRiskWrapperViewModel> result, List<MenuItem> vesselTypeFilter)
        {
            if (result != null && result.Any())
            {
                // The all-checked test reads the whole VesselTypeFilter group, while the branches
                // below read the checked items passed in.
                if (VesselTypeFilter.Items.All(x => x.IsChecked == true))
                {
                    return result.Where(x => x.Entity.vesWetDry == "Dry" || x.Entity.vesWetDry == "Wet").ToList();
                }
                else if (vesselTypeFilter.Any(x => x.Label == "Dry"))
                {
                    return result.Where(x => x.Entity.vesWetDry == "Dry").ToList();
                }
                else if (vesselTypeFilter.Any(x => x.Label == "Wet"))
                {
                    return result.Where(x => x.Entity.vesWetDry == "Wet").ToList();
                }
            }

            // A null or empty input, or a checked list with neither label, comes back unchanged.
            return result;
        }

        /// <summary>
        /// Maps a filter button label to its filter method. An unknown label gives a new empty
        /// list, and "All" returns the original list object, which may be null.
        /// </summary>
        private List<InspRiskWrapperViewModel> GetFilteredListByIdentifier(string filterIdentifier)
        {
            var result = new List<InspRiskWrapperViewModel>();
            switch (filterIdentifier)
            {
                case "All":
                    result = _riskAnalysisVesselOriginalList;
                    break;
                case "All High Risk":
                    result = GetAllHighRiskFilteredItems();
                    break;
                case "High Risk PSC":
                    result = GetPSCRiskFilteredItems(_riskAnalysisVesselOriginalList);
                    break;
                case "High Risk OMV":
                    result = GetOMVHighRiskFilteredItems(_riskAnalysisVesselOriginalList);
                    break;
                case "OMV No Go":
                    result = GetOMVNoGoFilteredItems(_riskAnalysisVesselOriginalList);
                    break;
                case "High Risk Port":
                    result = GetHighRiskPortVesselFilteredItems(_riskAnalysisVesselOriginalList);
                    break;
                case "Client Underfunding":
                    result = GetClientUnderfundingFilteredItems(_riskAnalysisVesselOriginalList);
                    break;
                case "Certificate Issue":
                    result = GetCertificateIssueFilteredItems(_riskAnalysisVesselOriginalList);
                    break;
            }

            return result;
        }
        #endregion

        #endregion

        #region Navigation
        /// <summary>
        /// Opens the inspection module for one vessel over the three years up to now, not over the
        /// page's FromDate and ToDate, with all inspections and no type or tab chosen.
        /// </summary>
        private void NavigateToDetails(InspRiskWrapperViewModel detail)
        {
            if(detail!=null && detail.Entity!=null)
            {
                var endDate = DateTime.Now;
                var fromDate = endDate.AddYears(-3);
                var userMenuItem = new UserMenuItem();
                userMenuItem.UserMenuItemType = UserMenuItemType.Vessel;
                userMenuItem.DisplayText = detail.Entity.vesselname;
                userMenuItem.Identifier = detail.Entity.vesId;
                VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate,endDate,detail.Entity.vesId,null,InspectionsFilter.All,userMenuItem)
                {
                    InspectionTypeId = null,
                    IsFindingTabSelected = null
                });
            }
        }
        /// <summary>
        /// A null or blank id is ignored. Otherwise the vessel module opens its listing item for
        /// that id.
        /// </summary>
        private void NavigateVesselDetails(string vesselId)
        {
            if (!String.IsNullOrWhiteSpace(vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId.ToString());
            }
        }
        /// <summary>
        /// Opens the position list for the wrapper's vessel id and name.
        /// </summary>
        private void NavigatePositionList(InspRiskWrapperViewModel  detail)
        {
            if (detail!=null)
            {
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(detail.Entity.vesId, detail.Entity.vesselname);
            }
        }

        /// <summary>
        /// A blank vessel id is ignored. The page's navigation context goes along with the id.
        /// </summary>
        private void NavigateUpcomingPortDetailList(string vesselId)
        {
            if (!String.IsNullOrWhiteSpace(vesselId))
            {
                VMService.ModuleNavigationService.OperationalRiskAnalyzer.NavigateUpcomingPortDetail(NavigationContext, vesselId.ToString());
            }
        }

        /// <summary>
        /// A blank company id is ignored. Otherwise the client underfunding detail opens for that
        /// id.
        /// </summary>
        private void NavigateClientUnderfundingDetailList(string coyId)
        {
            if (!String.IsNullOrWhiteSpace(coyId))
            {
                VMService.ModuleNavigationService.OperationalRiskAnalyzer.NavigateClientUnderfundingDetail(NavigationContext, coyId.ToString());
            }
        }

        /// <summary>
        /// Creates the guidance document view model only while none exists. A later call leaves the
        /// existing one in place until Cleanup releases it.
        /// </summary>
        private void NavigateToORAInstructionView()
        {
            if (GuidanceDocumentDetail == null)
            {
                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(NavigationContext, new Framework.Common.ModuleNavigation.Common.AttachmentParameters()
                {
                    DocumentSubModule = SubModule.OperationalRiskAnalyzer,
                    Category = DocumentCategory.ORAInstruction,
                    SourceId = DocumentCategoryType.ORAInstructions.GetKeyValue(),
                    DctId = DocumentCategoryType.ORAInstructions.GetKeyValue(),
                    EtxId = "GLAS00000129"
                });
            }
        }

        /// <summary>
        /// Opens the certificate module for the selected vessel, showing all certificate ranges
        /// with the valid-and-expired-in-last-three-months status filter. Nothing happens without a
        /// selected vessel and entity.
        /// </summary>
        private void NavigateToCertificateTabView()
        {
            if (SelectedRiskAnalysisVessel != null && SelectedRiskAnalysisVessel.Entity != null)
            {
                CertificatesStartParameter parameter = new CertificatesStartParameter();
                parameter.Filter.UserMenuItem = new UserMenuItem();
                parameter.Filter.UserMenuItem.Identifier = SelectedRiskAnalysisVessel.Entity.vesId;
                parameter.Filter.UserMenuItem.DisplayText = SelectedRiskAnalysisVessel.Entity.vesselname;
                parameter.Filter.UserMenuItem.HasChildren = false;
                parameter.Filter.UserMenuItem.UserMenuItemType = UserMenuItemType.Vessel;
                parameter.IsFromVesselDashboard = true;
                parameter.CertificateRangeTypes = CertificateRangeType.All;
                parameter.CertificateStatus = CertificateStatusFilters.ValidAndExpiredInLastThreeMonths;
                VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(parameter);
            }
        }

        private void NavigateToVesselRiskURL(string url)
        {
            var webBrowser = new System.Windows.Forms.WebBrowser();
            // The second argument of WebBrowser.Navigate asks for the address to open in a new
            // window.
            webBrowser.Navigate(url, true);
        }

        /// <summary>
        /// Opens the inspection module for the selected vessel. The column name selects the
        /// inspection types, the tab and, in one case, the filter. Dates cover the three years up
        /// to now, except PscDetentionLastYear, which uses one year. Unknown names, a blank name or
        /// no selected vessel do nothing.
        /// </summary>
        private void NavigateToInspectionView(string columnName)
        {
            if(!String.IsNullOrWhiteSpace(columnName) && SelectedRiskAnalysisVessel!=null && SelectedRiskAnalysisVessel.Entity!=null)
            {
                var identifier = SelectedRiskAnalysisVessel.Entity.vesId;
                var endDate = DateTime.Now;
                var fromDate = endDate.AddYears(-3);
                var userMenuItem = new UserMenuItem();
                userMenuItem.UserMenuItemType = UserMenuItemType.Vessel;
                userMenuItem.DisplayText = SelectedRiskAnalysisVessel.Entity.vesselname;
                userMenuItem.Identifier = identifier;

                switch (columnName)
                {
                    case "PscDeficienciesLastInspection":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {                            
                            InspectionTypeList = new List<string>{InspectionTypes.PSC.GetKeyValue()},
                            IsFindingTabSelected=true,
                            SelectedTab = "FindingsTabViewModel"
                        });
                        break;
                    case "LastVesselInspectionReportInMonths":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate,endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.Flag.GetKeyValue(), InspectionTypes.ClassSurvey.GetKeyValue(), InspectionTypes.OilCompany.GetKeyValue() },
                            IsFindingTabSelected = null
                        });
                        break;
                    case "LastVesselInspectionReportFindings":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier,null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.Flag.GetKeyValue(), InspectionTypes.ClassSurvey.GetKeyValue(), InspectionTypes.OilCompany.GetKeyValue() },
                            IsFindingTabSelected = true,
                            SelectedTab = "FindingsTabViewModel"
                        });
                        break;

                    case "LastVesselInspectionReportInMonthsOMV":
                        // When the first loaded OMV row has a non-blank Ops3TypeId, only that type
                        // is requested. Otherwise a fixed list of four types is used.
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = (OmvDetailList != null && OmvDetailList.Any() && OmvDetailList.FirstOrDefault().Ops3TypeId !=null && !String.IsNullOrWhiteSpace(OmvDetailList.FirstOrDefault().Ops3TypeId)) ? new List<string> { OmvDetailList.FirstOrDefault().Ops3TypeId } : new List<string> { InspectionTypes.Flag.GetKeyValue(), InspectionTypes.ClassSurvey.GetKeyValue(), InspectionTypes.SIRE.GetKeyValue(), InspectionTypes.FlagDocAudit.GetKeyValue() },
                            IsFindingTabSelected = null
                        });
                        break;
                    case "LastVesselInspectionReportFindingsOMV":
                        // Same first-row rule as above, with a single fallback type, the findings
                        // tab and the outstanding-findings filter.
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = (OmvDetailList != null && OmvDetailList.Any() && OmvDetailList.FirstOrDefault().Ops3TypeId != null && !String.IsNullOrWhiteSpace(OmvDetailList.FirstOrDefault().Ops3TypeId)) ? new List<string> { OmvDetailList.FirstOrDefault().Ops3TypeId } : new List<string> { InspectionTypes.Flag.GetKeyValue() },
                            SelectedTab = "FindingsTabViewModel",
                            InspectionFilter = InspectionsFilter.OutstandingFindings
                        });
                        break;

                    case "LastSafetySelfAssessmentDeficiencies":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.SafetySoc.GetKeyValue() },
                            IsFindingTabSelected = true,
                            SelectedTab = "FindingsTabViewModel"
                        });
                        break;
                    case "LastEnvironmentalComplianceInspectionInMonths":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.CDIEnvironment.GetKeyValue() },
                            IsFindingTabSelected = null
                        });
                        break;
                    case "LastOnboardTrainingVisit":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.CDIOnboardTraining.GetKeyValue() },
                            IsFindingTabSelected = null
                        });
                        break;
                    case "OMVFindings":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.CDITankerVetting.GetKeyValue() },
                            SelectedTab = "FindingsTabViewModel",
                            IsFindingTabSelected = true
                        });
                        break;
                    case "PscDetentionLastYear":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(endDate.AddYears(-1), endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.PSC.GetKeyValue() },
                            IsFindingTabSelected = null
                        });
                        break;
                    case "LastOilMajorVetting":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.CDITankerVetting.GetKeyValue() },
                            IsFindingTabSelected = null,
                            SelectedTab = "FindingsTabViewModel"
                        });
                        break;
                    case "LastOilMajorVettingFinding":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.CDITankerVetting.GetKeyValue() },
                            IsFindingTabSelected = true,
                            SelectedTab = "FindingsTabViewModel"
                        });
                        break;
                    case "PreviousOilMajorVettingFinding":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.CDITankerVetting.GetKeyValue() },
                            IsFindingTabSelected = true,
                            SelectedTab = "FindingsTabViewModel"
                        });
                        break;
                    case "ConditionOfClassMonth":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.COCAction.GetKeyValue() },
                            IsFindingTabSelected = null
                        });
                        break;
                    case "LastPSCOverdueOMV":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.PSC.GetKeyValue() },
                            IsFindingTabSelected = true,
                            SelectedTab = "FindingsTabViewModel"
                        });
                        break;
                    case "LastExternalISMFinding":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.ExternalAudit.GetKeyValue() },
                            IsFindingTabSelected = true,
                            SelectedTab = "FindingsTabViewModel"
                        });
                        break;
                    case "LastInternalISMFinding":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.InternalAudit.GetKeyValue() },
                            IsFindingTabSelected = true,
                            SelectedTab = "FindingsTabViewModel"
                        });
                        break;
                    case "LastCompanyVisit":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.Flag.GetKeyValue(), InspectionTypes.ClassSurvey.GetKeyValue(), InspectionTypes.OilCompany.GetKeyValue(), InspectionTypes.InsuranceInspection.GetKeyValue(), InspectionTypes.FlagDocAudit.GetKeyValue() },
                        });
                        break;
                    case "LastCompanyVisitFinding":
                        VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(fromDate, endDate, identifier, null, null, userMenuItem)
                        {
                            InspectionTypeList = new List<string> { InspectionTypes.Flag.GetKeyValue(), InspectionTypes.ClassSurvey.GetKeyValue(), InspectionTypes.OilCompany.GetKeyValue(), InspectionTypes.InsuranceInspection.GetKeyValue(), InspectionTypes.FlagDocAudit.GetKeyValue() },
                            IsFindingTabSelected = true,
                            SelectedTab = "FindingsTabViewModel"
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the planned maintenance work basket for the vessel of a PSC or vetting row,
        /// covering the last three years, criticality 1, previous months' overdue items and four
        /// fixed status ids. An item of any other type still navigates, but with no vessel name,
        /// identifier or vessel id set.
        /// </summary>
        private void NavigateToMaintenance(object item)
        {
          
            if (item != null)
            {
                var endDate = DateTime.Now;
                var fromDate = endDate.AddYears(-3);
                var toDate = endDate;
                var menuItem = new UserMenuItem();
                menuItem.UserMenuItemType = UserMenuItemType.Vessel;
                var filter = new WorkBasketDetailRequest
                {
                    FromDate = fromDate,
                    ToDate = toDate,
                    ShowPreviousMonthsOverdue = true,
                    Criticality = 1
                };
                if (item is PSCRisk)
                {
                    var vesselItem = item as PSCRisk;
                    menuItem.DisplayText = vesselItem.vesselname;
                    menuItem.Identifier = vesselItem.vesId;
                    filter.VesselId = vesselItem.vesId;
                }
                else if (item is VettingRisk)
                {
                    var vesselItem = item as VettingRisk;
                    menuItem.DisplayText = vesselItem.vesselname;
                    menuItem.Identifier = vesselItem.vesId;
                    filter.VesselId = vesselItem.vesId;
                }

                var statusIds = new List<string>();
                statusIds.Add("GLAS00000002");
                statusIds.Add("GLAS00000016");
                statusIds.Add("GLAS00000008");
                statusIds.Add("GLAS00000017");
                filter.WorkOrderStatusIds = statusIds;

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(menuItem, filter, null, false, false);
            }
        }


        /// <summary>
        /// Opens the defect manager for a vetting row's vessel, limited to the current calendar
        /// quarter and to defects added in the damage form.
        /// </summary>
        private void NavigateToDefectManager(object item)
        {
            if (item != null)
            {
                VettingRisk vesselDetail = item as VettingRisk;
                var userMenuItem = new UserMenuItem { DisplayText = vesselDetail.vesselname, Identifier = vesselDetail.vesId, UserMenuItemType = UserMenuItemType.Vessel };
                DefectWorkBasketResquest filter = new DefectWorkBasketResquest { AddedInDamageForm = true };
                // Picks the first day of the quarter that contains the current month. For month 5
                // this gives the first of April, and ToDate below becomes three months later minus
                // one day, the thirtieth of June.
                switch(DateTime.Now.Month)
                {
                    case 1:
                    case 2:
                    case 3:
                        filter.FromDate = new DateTime(DateTime.Now.Year, 1, 1);
                        break;
                    case 4:
                    case 5:
                    case 6:
                        filter.FromDate = new DateTime(DateTime.Now.Year, 4, 1);
                        break;
                    case 7:
                    case 8:
                    case 9:
                        filter.FromDate = new DateTime(DateTime.Now.Year, 7, 1);
                        break;
                    case 10:
                    case 11:
                    case 12:
                        filter.FromDate = new DateTime(DateTime.Now.Year, 10, 1);
                        break;
                }
                filter.ToDate = filter.FromDate.Value.AddMonths(3).AddDays(-1);
                VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(userMenuItem,filter,null,true,false,false);
            }

        }
        /// <summary>
        /// Runs the report for one vessel in three steps: fetch the report definition, submit a
        /// request with the vessel's parameters, then announce the request id on the messenger. The
        /// file opens later in ReportCreated. The user is told whether the request was accepted.
        /// </summary>
        private async void PrintF11Report(object input)
        {
            var paramater = input as InspRiskWrapperViewModel;
            if (paramater != null && paramater.Entity!=null && !String.IsNullOrWhiteSpace(paramater.Entity.vesId))
            {
                ReportLight reportRequest = await GetReportParameters(ReportMaster.CrewingExperienceCertifierCount);
                if (reportRequest != null)
                {
                    _reportRequestIdForF11Report = await InitiateReportRequest(reportRequest, paramater.Entity.vesId);
                }
                if (!String.IsNullOrWhiteSpace(_reportRequestIdForF11Report))
                {
                    SendRequestMessengerForF11Report(paramater.Entity.vesselname);
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report will be downloaded shortly.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
        }

        /// <summary>
        /// Sets PDF output and fills parameters whose names contain the user, vessel or date
        /// markers. Both dates are set to today. It then replaces the page cancellation token and
        /// submits the request. A cancelled submission returns an empty string.
        /// </summary>
        private async Task<string> InitiateReportRequest(ReportLight reportRequest, string vesId)
        {
            reportRequest.ReportFormat = ReportExportTypes.PDF;
            foreach (var parameters in reportRequest.ReportParameters)
            {
                // Matching uses Contains, so a parameter name that merely includes the marker is
                // filled as well.
                if (parameters.ParameterName.Contains("@sUSR_ID"))
                {
                    parameters.ValueToSet = new List<object> { _userId };
                }
                if (parameters.ParameterName.Contains("@sVES_ID"))
                {
                    parameters.ValueToSet = new List<object> { vesId };
                }
                if (parameters.ParameterName.Contains("@dFromDate"))
                {
                    parameters.ValueToSet = new List<object> { DateTime.Today };
                }
                if (parameters.ParameterName.Contains("@dToDate"))
                {
                    parameters.ValueToSet = new List<object> { DateTime.Today };
                }
            }
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            string reportId = string.Empty;
            AddIsBusy();
            try
            {
                reportId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
            }
            catch (OperationCanceledException exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return reportId;
        }

        /// <summary>
        /// Loads the report definition by the key of the enum value. A cancelled call returns null,
        /// which makes PrintF11Report skip the submission.
        /// </summary>
        private async Task<ReportLight> GetReportParameters(ReportMaster reportName)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            ReportLight reportRequest = null;
            try
            {
                reportRequest = await VMService.DataService.ReportMaintainerService
                                                     .GetReportLightByFilename(reportName.GetKeyValue(),
                                                     CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return reportRequest;
        }

        private void SendRequestMessengerForF11Report(string vesselName)
        {
            // The short file name is the vessel name, a fixed title and a twelve-digit timestamp
            // of two-digit year, month, day, hour, minute and second. The message carries the
            // page's navigation context id.
            var message = new CustomQueueRequest();
            message.RequestId = _reportRequestIdForF11Report;
            message.ShortFileName = vesselName + "_Crewing Experience Certificate Matrix Report" + DateTime.Now.ToString("yyMMddHHmmss");
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(message, ChangeTypes.Update, NavigationContext.ID));
        }

        /// <summary>
        /// Notification service handler. It acts only when the response id equals the latest
        /// request id, compared with ordinal case-sensitive string equality, and the file exists.
        /// The file is then started through the shell.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            if (reportGenerationMessage != null)
            {
                if (string.Equals(reportGenerationMessage.ResponseId, _reportRequestIdForF11Report))
                {
                    if (!String.IsNullOrWhiteSpace(reportGenerationMessage.FilePath))
                    {
                        if (!String.IsNullOrWhiteSpace(reportGenerationMessage.FilePath) && System.IO.File.Exists(reportGenerationMessage.FilePath))
                        {
                            Process.Start(reportGenerationMessage.FilePath);
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Removes the notification handler first so that no report response reaches a page being
        /// torn down. It then releases every owned filter, tree, collection and child view model,
        /// clears the command fields, and calls the base last.
        /// </summary>
        public override void Cleanup()
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            if (_periodFilter != null)
            {
                _periodFilter.Cleanup();
                _periodFilter = null;
            }
            if (_leftTree != null)
            {
                _leftTree.Cleanup();
                _leftTree = null;
            }
            if (_riskAnalysisVesselList != null)
            {
                _riskAnalysisVesselList.Cleanup();
                _riskAnalysisVesselList = null;
            }
            if (_pscDetailList != null)
            {
                _pscDetailList.Cleanup();
                _pscDetailList = null;
            }
            if (_omvDetailList != null)
            {
                _omvDetailList.Cleanup();
                _omvDetailList = null;
            }
            if (_riskAnalysisVesselOriginalList != null)
            {
                // A plain list, so clearing it is all that happens to it. Its wrapper items are
                // not cleaned up here.
                _riskAnalysisVesselOriginalList.Clear();
                _riskAnalysisVesselOriginalList = null;
            }
            if (_otherFilters != null)
            {
                _otherFilters.Cleanup();
                _otherFilters = null;
            }
            if (_vesselTypeFilter != null)
            {
                _vesselTypeFilter.Cleanup();
                _vesselTypeFilter = null;
            }
            if (_selectedTreeNodeItem != null)
            {
                _selectedTreeNodeItem.Cleanup();
                _selectedTreeNodeItem = null;
            }
            if (GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }

            _selectedVessel = null;
            _selectedRiskAnalysisVessel = null;
            _refreshCommand = null;
            _onCountClickCommand = null;
            _vesselDetailsCommand = null;
            _navigateToDetailsCommand = null;
            _navigatePositionListCommand = null;
            _navigateToInspectionCommand = null;
            _navigateToWorkBasketViewCommand = null;
            _navigateUpcomingPortDetailListCommand = null;
            _navigateClientUnderfundingListCommand = null;
            _showOperationalAnalyzerDialogView = null;
            _navigateToCertificateTabViewCommand = null;
            _navigateToVesselRiskURLCommand = null;
            _navigateToDefectManagerCommand = null;
            _printF11ReportCommand = null;


            base.Cleanup();
        }
        #endregion
    }
}
