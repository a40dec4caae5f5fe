/*
 * Loads a per-vessel PSC risk list for the current user and exposes it sorted by vessel name,
 * alongside a date range that is mirrored into a side filter panel. The constructor sets a
 * three-month window ending today, builds the period filter and side panel, pushes the dates into
 * the panel, and then listens to its own property changes. Initialise hooks the navigation
 * context's Activated event, and Cleanup unhooks it and tears down the panel and collections.
 * Refresh starts the risk load without awaiting it, and the busy counter stays raised until that
 * load finishes. The two commands forward a vessel summary row to vessel-detail or position-list
 * navigation.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.Vessel;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Analysis
{
    public class RiskAnalysisStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set to true only for the span in which OnPeriodFilter writes FromDate and ToDate as a
        /// pair.
        /// </summary>
        private bool _suppressPropertyChanged = false;
        private UserMenuItem _selectedVesselMenuItem;

        #region  PublicProperties

        private PeriodFilter _periodFilter;
        public PeriodFilter PeriodFilter
        {
            get { return _periodFilter; }
            set { Set(() => PeriodFilter, ref _periodFilter, value); }
        }

        private MenuItem _report;
        public MenuItem Report
        {
            get { return _report; }
            set { Set(() => Report, ref _report, value); }
        }


        private SideListFilterViewModel _dashboardSideView;
        public SideListFilterViewModel DashboardSideView
        {
            get { return _dashboardSideView; }
            set { Set(() => DashboardSideView, ref _dashboardSideView, value); }
        }

        private SpecialisedObservableCollection<PSCRisk> _risks;
        public SpecialisedObservableCollection<PSCRisk> Risks
        {
            get { return _risks; }
            set { Set(() => Risks, ref _risks, value); }
        }

        private PSCRisk _selectedPscRisk;

        public PSCRisk SelectedPscRisk
        {
            get { return _selectedPscRisk; }
            set { Set(() => SelectedPscRisk, ref _selectedPscRisk, value); }
        }

        private VesselInspectionSummariesViewModel _selectedVessel;

        public VesselInspectionSummariesViewModel SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }

        }

        private double _subGridWidth;

        public double SubGridWidth
        {
            get { return _subGridWidth; }
            set { Set(() => SubGridWidth, ref _subGridWidth, value); }
        }


        private SpecialisedObservableCollection<PSCRisk> _risksDetail;
        public SpecialisedObservableCollection<PSCRisk> InspectionsDetail
        {
            get { return _risksDetail; }
            set { Set(() => InspectionsDetail, ref _risksDetail, value); }
        }


        private string _header = string.Empty;
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        private int _headerDetail;
        public int HeaderDetail
        {
            get { return _headerDetail; }
            set { Set(() => HeaderDetail, ref _headerDetail, value); }
        }

        private string _headerText = string.Empty;
        public string HeaderText
        {
            get { return _headerText; }
            set { Set(() => HeaderText, ref _headerText, value); }
        }


        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // date twice pushes it to the side panel once. The null check covers assignments
                // made before the panel exists or after Cleanup has cleared it.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (DashboardSideView != null)
                        DashboardSideView.FromDate = value;
                }

            }
        }


        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                // This mirrors FromDate: the value goes to the side panel only on a real change
                // and only while the panel exists.
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (DashboardSideView != null)
                        DashboardSideView.ToDate = value;
                }

            }
        }

        private double _subGridHeight;
        public double SubGridHeight
        {
            get { return _subGridHeight; }
            set { Set(() => SubGridHeight, ref _subGridHeight, value); }
        }

        private bool _isTotalSelected;
        public bool IsTotalSelected
        {
            get { return _isTotalSelected; }
            set { Set(() => IsTotalSelected, ref _isTotalSelected, value); }
        }

        private string _fltType;

        private string FltType
        {
            // When _fltType is null, empty or whitespace, the key of AnalysisFltTypes.Inspections
            // is used, so the analysis call always receives a filter type.
            get { return string.IsNullOrWhiteSpace(_fltType) ? EnumsHelper.GetKeyValue(AnalysisFltTypes.Inspections) : _fltType; }
        }

        #endregion

        #region Commands

        private RelayCommand<VesselInspectionSummariesViewModel> _vesselDetailsCommand;
        public RelayCommand<VesselInspectionSummariesViewModel> VesselDetailsCommand
        {
            // The command is created on first access and then cached, so every binding shares one
            // instance.
            get { return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<VesselInspectionSummariesViewModel>(NavigateVesselDetails)); }
        }

        private RelayCommand<VesselInspectionSummariesViewModel> _navigatePositionListCommand;
        public RelayCommand<VesselInspectionSummariesViewModel> NavigatePositionListCommand
        {
            get { return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<VesselInspectionSummariesViewModel>(NavigatePositionList)); }
        }


        #endregion


        public RiskAnalysisStartViewModel() : base("Risk Analyser", "Inspections", new ResourceIcon("InspectionGeometry"))
        {
            // The backing fields are written directly so the setters do not run before
            // DashboardSideView exists. For example, if today is 10 June, the window is 10 March
            // to 10 June, and it is copied into the panel once the panel has been created.
            _fromDate = DateTime.Today.AddMonths(-3);
            _toDate = DateTime.Today;

            SetupPeriodFilter();

            BuildMenuOptions();


            // The side panel is given an empty callback, so anything it reports through that
            // callback has no effect here.
            DashboardSideView = new SideListFilterViewModel(NavigationContext, () =>
            {

            });

            DashboardSideView.FromDate = _fromDate;
            DashboardSideView.ToDate = _toDate;

            // The handler is attached after the constructor's own assignments, so those
            // assignments do not reach it.
            PropertyChanged += DashboardViewModel_PropertyChanged;

        }


        private void NavigationContext_Activated(object sender, EventArgs e)
        {
            RefreshOnNavigated();
        }

        private async Task RefreshOnNavigated()
        {
        }

        private void DashboardViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "FromDate":
                    break;
                case "ToDate":
                    break;

                case "SelectedVessel":
                    break;

                case "Header":
                    // HeaderText is rebuilt only when Header changes. For example, Header "Vessel
                    // A" with HeaderDetail 5 gives "Vessel A - (5)".
                    HeaderText = string.Format("{0} - ({1})", Header, HeaderDetail);
                    break;

                default:

                    break;
            }
        }

        private async Task CallGetVesselHeaderDetail(string vesselId)
        {
            try
            {
                // The previous token is released before a new one is made for this request.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                var vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, cancelToken);

                if (vesselDetail != null)
                {
                    // Assigning Header raises PropertyChanged, and the handler then rebuilds
                    // HeaderText. A null result leaves the header unchanged.
                    Header = vesselDetail.Name;
                }
            }
            catch (OperationCanceledException)
            {
                //cancelled
            }

        }



        private void BuildMenuOptions()
        {
        }

        private void SetupPeriodFilter()
        {
            // OnPeriodFilter is handed to the filter as its callback for a chosen period.
            PeriodFilter = new PeriodFilter(OnPeriodFilter);
        }

        private void OnPeriodFilter(Period period)
        {
            _suppressPropertyChanged = true;

            // Each setter pushes its value to the side panel when it changes, so choosing a period
            // updates both this view model and the panel.
            FromDate = period.FromDate;
            ToDate = period.ToDate;

            _suppressPropertyChanged = false;
        }
        #region Navigation

        private void NavigateVesselDetails(VesselInspectionSummariesViewModel record)
        {
            // Null rows and rows with a blank VesselId are ignored.
            if (record != null && !string.IsNullOrWhiteSpace(record.VesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(record.VesselId);
            }
        }

        private void NavigatePositionList(VesselInspectionSummariesViewModel record)
        {
            // Only a null row is rejected here. VesselId and VesselName are passed on as they are.
            if (record != null)
            {
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(record.VesselId, record.VesselName);
            }
        }
        #endregion



        protected override void Initialise()
        {
            // The subscription made here is removed in Cleanup. The guard skips both steps when
            // there is no navigation context.
            if (NavigationContext != null)
                NavigationContext.Activated += NavigationContext_Activated;

            base.Initialise();
        }


        protected override void Refresh(object parameter)
        {
            // GetPSCRiskAnalysis is async void, so it returns at its first await and base.Refresh
            // runs while the load is still pending.
            GetPSCRiskAnalysis();
            base.Refresh(parameter);
        }

        private async void GetPSCRiskAnalysis()
        {
            // When no current user is available, an empty user id is sent.
            string _userId = string.Empty;
            AddIsBusy();

            // A new cancellation token is made for this request.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                User currentUser = await VMService.UserSessionData.GetCurrentUser();
                if (currentUser != null)
                    _userId = currentUser.UserId;

                var response = await VMService.DataService.AnalysisService.GetInspPSCRiskAnalysis(cancelToken, _userId, FltType);
                if (response != null)
                {
                    // A new sorted collection replaces Risks rather than refilling it. A null
                    // response keeps the previous list.
                    Risks = new SpecialisedObservableCollection<PSCRisk>(response.OrderBy(x => x.vesselname));
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The finally block pairs this call with AddIsBusy, so the busy count drops
                // whether the load completes, is cancelled or throws.
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (NavigationContext != null)
                NavigationContext.Activated -= NavigationContext_Activated;



            if (DashboardSideView != null)
            {
                // The panel is cleaned up before its reference is cleared, which raises a property
                // change for DashboardSideView.
                DashboardSideView.Cleanup();
                DashboardSideView = null;
            }
            if (Risks != null)
            {
                // The items are cleaned up before Clear removes them, while the collection still
                // holds them.
                Risks.CleanupItems();
                Risks.Clear();
                Risks = null;
            }

            if (InspectionsDetail != null)
            {
                InspectionsDetail.CleanupItems();
                // Unlike Risks, this collection is emptied but stays assigned.
                InspectionsDetail.Cleanup();
                InspectionsDetail.Clear();
            }


            // Base cleanup runs last, after this class has released its own subscriptions and
            // collections.
            base.Cleanup();
        }
    }
}
