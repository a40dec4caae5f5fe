/*
 * Shows the job detail pane for a selected TORVALIX job. Refresh takes a
 * TorvalixJobDetailResponseViewModel, copies its job number, name and status into bindable
 * properties, and stores its vessel. It then starts two loads at once under a fresh cancellation
 * token: the vessel's next port position and its header detail. The tab collection in Items gets
 * the vessel id for its summary tab. Each refresh is passed on to Items and then to the base
 * class, and Cleanup tears down the nested view models before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Data;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.TorvalixSafetyAnalysisDetails;
namespace EvraTo.Framework.CrewRiskAssessment.ViewModel
{
    public class CrewRiskAssessmentStartItemViewModel : DetailViewModel<TorvalixJobDetailResponseViewModel>
    {
        #region Variables

        /// <summary>
        /// Vessel id handed to the summary tab. It is set by Refresh from the parameter's vessel,
        /// or by InitialiseItems from SelectedVessel, and keeps its last value when neither has a
        /// usable identifier.
        /// </summary>
        private string _vesselId;
        #endregion

        #region Public Properties
        private bool _isSimopsVisible;
        public bool IsSimopsVisible
        {
            get { return _isSimopsVisible; }
            set { Set(() => IsSimopsVisible, ref _isSimopsVisible, value); }
        }

        private TorvalixJobDetailResponseViewModel _status;
        public TorvalixJobDetailResponseViewModel Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }
        private VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }

        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { if (Set(() => SelectedVessel, ref _selectedVessel, value)) { } }
        }

        /// <summary>
        /// Last refresh parameter, or null when Refresh received some other type; SetJobDetails
        /// reads it, so it must be non-null when that method runs.
        /// </summary>
        private TorvalixJobDetailResponseViewModel _parameter = null;
        private string _jobName;
        public string JobName
        {
            get { return _jobName; }
            set { Set(() => JobName, ref _jobName, value); }
        }
        private bool _isCritical;
        public bool IsCritical
        {
            get { return _isCritical; }
            set { Set(() => IsCritical, ref _isCritical, value); }
        }

        private string _jobNumber;
        public string JobNumber
        {
            get { return _jobNumber; }
            set { Set(() => JobNumber, ref _jobNumber, value); }
        }

        private VesselPreviewViewModel _vesselHeaderDetail;
        public VesselPreviewViewModel VesselHeaderDetail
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
        #endregion

        #region Constructors

        public CrewRiskAssessmentStartItemViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Sample Data
        /// </summary>
        public CrewRiskAssessmentStartItemViewModel() : base(NavigationContext.DesignContext())
        {
            // These sample values are set whether or not the designer is active; the vessel and
            // position samples below are set only in design mode.
            JobNumber = @"V\3";
            JobName = "Replace fall cable on davit-fall lifeboat no. 1.";
            if (IsInDesignMode)
            {
                SelectedVessel = new UserMenuItem();
                SelectedVessel.DisplayText = "HORIZON APHRODITE";
                VesselHeaderDetail = new VesselPreviewViewModel();
                VesselHeaderDetail.Name = "HORIZON APHRODITE";
                VesselHeaderDetail.Imo = "948056";
                VesselHeaderDetail.Type = "Barge";

                VesselNextPosition = new VesselPostionViewModel(new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition(), NavigationContext);
                VesselNextPosition.Entity = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition();
                VesselNextPosition.Entity.FromPort = "Singapore OPL";
                VesselNextPosition.Entity.CountryName = "Singapore";
                VesselNextPosition.Entity.DateOfArrival = System.DateTime.Today.AddDays(6);
                VesselNextPosition.Entity.Status = "ACT";

                // Builds the view model in design mode so the designer shows the sample data.
                Initialise();
            }
        }
        #endregion

        #region Methods

        private void SetJobDetails()
        {
            // Combines both fields for display, e.g. number "J-12" and name "Replace cable" give
            // "J-12 - Replace cable"; JobName keeps the name alone.
            JobNumber = _parameter.JobNumber + " - " + _parameter.JobName;
            JobName = _parameter.JobName;
            Status = _parameter;

            // The earlier token is released before a new one is created, so the loads started here
            // run under a token of their own rather than one from a previous refresh.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // Both loads run concurrently and the combined task is not awaited, so SetJobDetails
            // returns at once and VesselNextPosition and VesselHeaderDetail are updated whenever
            // each call finishes.
            var navigationTask = Task.WhenAll(this.GetVesselPosition(cancelToken),
                                        this.GetVesselDetail(this.SelectedVessel, cancelToken));
        }

        #region Command Event Handlers

        #region Navigate Vessel

        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        private void NavigateVessel()
        {
            if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(this.SelectedVessel.Identifier);
            }
        }

        #endregion

        /// <summary>
        /// The old position view model is cleaned up and cleared before the request, so the view
        /// never shows the previous vessel's position while the new one loads.
        /// </summary>
        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition nextPosition = null;
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            try
            {
                if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier))
                {
                    var positions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { this.SelectedVessel.Identifier }, cancelToken);
                    // Of all the positions returned, the one with the earliest arrival date is
                    // shown as the next port call. A failed call returns no list.
                    nextPosition = positions != null ? positions.OrderBy(x => x.DateOfArrival).FirstOrDefault() : null;
                }
            }
            catch (System.OperationCanceledException) { /* ignore */}
            // When no position came back (no vessel id, empty result or cancellation), a
            // placeholder is built from the vessel's identifier and display text instead of
            // leaving the property null.
            VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext) : new VesselPostionViewModel(NavigationContext, this.SelectedVessel.Identifier, this.SelectedVessel.DisplayText);
        }

        /// <summary>
        /// The parameter hides the property of the same name, so this method uses the vessel
        /// captured when the load started.
        /// </summary>
        private async Task GetVesselDetail(UserMenuItem SelectedVessel, CancellationToken cancelToken)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview vesselDetail = null;
            if (SelectedVessel != null)
            {
                try
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(SelectedVessel.Identifier, cancelToken);
                }
                catch (System.OperationCanceledException) { /* ignore */}
            }
            // A null vessel, a null result or a cancelled call all lead to an empty preview view
            // model, so the header is always replaced.
            if (vesselDetail != null)
            {
                VesselHeaderDetail = new EvraTo.Framework.Common.Module.ViewModelBase.VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new EvraTo.Framework.Common.Module.ViewModelBase.VesselPreviewViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Job details and the vessel loads are updated only when the parameter is a job detail
        /// view model with a vessel whose identifier is not blank; otherwise earlier values stay,
        /// but Items and the base class are still refreshed.
        /// </summary>
        public override void Refresh(object parameter)
        {
            _parameter = parameter as TorvalixJobDetailResponseViewModel;
            if (_parameter != null)
            {
                if (_parameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(_parameter.SelectedVessel.Identifier))
                {
                    this._vesselId = _parameter.SelectedVessel.Identifier;
                    this.SelectedVessel = _parameter.SelectedVessel;
                    SetJobDetails();
                }
            }
            if (Items != null)
            {
                Items.Refresh(parameter);
            }
            base.Refresh(parameter);
        }

        #endregion

        #endregion

        /// <summary>
        /// Tabs appear in the order given: summary, then risk assessment, then logs; only the
        /// summary tab receives the vessel id.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier))
            {
                this._vesselId = this.SelectedVessel.Identifier;
            }
            return new TabCollectionViewModel(NavigationContext,
               false,
               new TorvalixSafetyAnalysisSummaryTabViewModel(NavigationContext, _vesselId),
               new TorvalixSafetyAnalysisRiskAssessmentTabViewModel(NavigationContext),
               new TorvalixSafetyAnalysisLogsTabViewModel(NavigationContext)
            );
        }

        #region Cleanup

        /// <summary>
        /// Each nested view model is cleaned up before its reference is dropped, and the command is
        /// cleared so it is rebuilt on next access.
        /// </summary>
        public override void Cleanup()
        {
            if (Status != null)
            {
                Status.Cleanup();
                Status = null;
            }
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            SelectedVessel = null;
            _parameter = null;
            _navigateVesselCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
