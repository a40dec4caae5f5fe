/*
 * Backs the Links tab of a work planning item. On refresh it reads the vessel id, work planning
 * id, work order flag and source id from the navigation parameter. It then runs seven loaders at
 * the same time: the work planning header, the vessel header, the first linked JSA, the first
 * linked MOC, all linked HSE items, all linked e-permits, and the maximum risk. Each loader
 * assigns its bindable property only when it gets a non-empty result, so earlier values stay in
 * place otherwise. ViewHse opens the linked HSE assessment read-only, and Cleanup releases every
 * child view model before the base class cleans up.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using GetMaxRiskRequest = EvraTo.Framework.Common.Model.Marine.Common.GetMaxRiskRequest;
using MaxRiskResponse = EvraTo.Framework.Common.Model.Marine.Common.MaxRiskResponse;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public class WorkPlanningLinksNavigationViewModel : BaseNavigationViewModel
    {
        #region Variables

        private string _vesselId;
        private string _ppwId;
        /// <summary>
        /// Decides which id and source type identify this item for the risk lookup and the HSE
        /// navigation. When true, _sourceId is used with the WorkOrder source type; otherwise
        /// _ppwId is used with the MLA source type.
        /// </summary>
        private bool _isWorkOder;
        private string _sourceId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private WorkPlanningHeaderDetailResponseViewModel _workPlanningHeaderDetail;
        private LinkedWorkPlanningJsaResponseViewModel _linkedJsaDetails;
        private LinkedWorkPlanningMocResponseViewModel _linkedMocDetails;
        private SpecialisedObservableCollection<LinkedWorkPlanningHseResponseViewModel> _linkedHseDetails;
        private SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> _linkedPermits;
        private Common.Model.KPI _riskColor;
        private string _riskDescription;
        private bool _isInViewMode;
        private RelayCommand _viewHseCommand;
        /// <summary>
        /// Highest leading risk digit seen so far. It starts at 0 and nothing shown resets it, so
        /// across repeated refreshes of one instance the shown risk can only stay the same or rise.
        /// </summary>
        private int _maxRiskCount = 0;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Property to set vessel header details
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Property to set work planning header details
        /// </summary>
        public WorkPlanningHeaderDetailResponseViewModel WorkPlanningHeaderDetail
        {
            get { return _workPlanningHeaderDetail; }
            set { Set(() => WorkPlanningHeaderDetail, ref _workPlanningHeaderDetail, value); }
        }

        /// <summary>
        /// Property to set linked jsa details
        /// </summary>
        public LinkedWorkPlanningJsaResponseViewModel LinkedJsaDetails
        {
            get { return _linkedJsaDetails; }
            set { Set(() => LinkedJsaDetails, ref _linkedJsaDetails, value); }
        }

        /// <summary>
        /// Property to set linked moc details
        /// </summary>
        public LinkedWorkPlanningMocResponseViewModel LinkedMocDetails
        {
            get { return _linkedMocDetails; }
            set { Set(() => LinkedMocDetails, ref _linkedMocDetails, value); }
        }

        /// <summary>
        /// Property to set linked hse details
        /// </summary>
        public SpecialisedObservableCollection<LinkedWorkPlanningHseResponseViewModel> LinkedHseDetails
        {
            get { return _linkedHseDetails; }
            set { Set(() => LinkedHseDetails, ref _linkedHseDetails, value); }
        }

        /// <summary>
        /// Property to set linked epermit details
        /// </summary>
        public SpecialisedObservableCollection<LinkedWorkPlanningEPermitResponseViewModel> LinkedPermits
        {
            get { return _linkedPermits; }
            set { Set(() => LinkedPermits, ref _linkedPermits, value); }
        }

        /// <summary>
        /// Property to set risk color
        /// </summary>
        public Common.Model.KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value);}
        }

        /// <summary>
        /// Property to set risk description
        /// </summary>
        public string RiskDesription
        {
            get { return _riskDescription;}
            set { Set(() => RiskDesription, ref _riskDescription, value);}
        }

        /// <summary>
        /// Turned on by ExtractParameters whenever a PMSNavigationParameter arrives; nothing shown
        /// turns it back off.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        public RelayCommand ViewHseCommand
        {
            // Creates the command on first access and returns the same instance afterwards, so
            // bindings always see one command.
            get { return _viewHseCommand ?? (_viewHseCommand = new RelayCommand(ViewHse)); }
        }
        #endregion Properties

        /// <summary>
        /// Passes "Links" as both of the first two base arguments. In the designer, a parameterless
        /// vessel header is created so bindings have something to show.
        /// </summary>
        public WorkPlanningLinksNavigationViewModel() : base("Links", "Links", null)
        {
            if (IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Must run before the loaders start, because every loader reads the fields it fills
            // in.
            ExtractParameters(parameter);

            AddIsBusy();
            // The previous token is released before a new one is created, and all seven loaders
            // share this new token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // All loaders run at the same time. WhenAll waits for every one to finish, so an
                // exception other than a cancellation from any loader is rethrown only after the
                // others complete. The finally block still removes the busy flag.
                await Task.WhenAll(GetWorkPlanningHeaderDetail(cancelToken), GetVesselHeaderDetail(cancelToken), 
                    GetLinkedJsaDetail(cancelToken), GetLinkedMocDetail(cancelToken), GetLinkedHseDetail(cancelToken),
                    GetMaxRisk(cancelToken), GetLinkedPermitDetail(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// If the parameter is not a PMSNavigationParameter, the ids from the previous call are
        /// kept and IsInViewMode is not touched.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter parameters)
            {
                _vesselId = parameters.VesselId;
                _ppwId = parameters.WorkPlanningId;
                _isWorkOder = parameters.IsWorkOrder;
                _sourceId = parameters.SourceId;
                IsInViewMode = true;
            }
        }
        /// <summary>
        /// Skips the service call when either id is blank and treats a cancellation as no result.
        /// The header view model is replaced only when a response came back, so a failed or skipped
        /// load leaves the old header visible.
        /// </summary>
        private async Task GetWorkPlanningHeaderDetail(CancellationToken cancelToken)
        {
            WorkPlanningHeaderDetailResponse WorkPlanningHeaderDetails = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_ppwId))
                {
                    WorkPlanningHeaderDetails = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningHeaderDetail(_vesselId, _ppwId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (WorkPlanningHeaderDetails != null)
            {
                WorkPlanningHeaderDetail = new WorkPlanningHeaderDetailResponseViewModel(WorkPlanningHeaderDetails, NavigationContext);
            }

        }
        /// <summary>
        /// The vessel header view model is created once and reused on later refreshes, with only
        /// its VesselId updated. Unlike the other loaders, this one does not check for blank ids
        /// and does not pass the token to RefreshDetail.
        /// </summary>
        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }
        private async Task GetLinkedJsaDetail(CancellationToken cancelToken)
        {
            List<LinkedWorkPlanningJsaResponse> linkedJsaDetail = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_ppwId))
                {
                    linkedJsaDetail = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningJsa(_vesselId, _ppwId, cancelToken);
                } 
            }
            catch (OperationCanceledException) { }

            // Only the first JSA in the list is shown. The vessel id is copied onto the view model
            // because the response wrapper does not receive it through its constructor.
            if (linkedJsaDetail != null && linkedJsaDetail.Any())
            {
                LinkedJsaDetails = new LinkedWorkPlanningJsaResponseViewModel(linkedJsaDetail.FirstOrDefault(), NavigationContext) { VesselId =  _vesselId};
            }
        }
        private async Task GetLinkedMocDetail(CancellationToken cancelToken)
        {
            List<LinkedWorkPlanningMocResponse> linkedMocDetail = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_ppwId))
                {
                    linkedMocDetail = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningMoc(_vesselId, _ppwId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // As with the JSA, only the first linked MOC is wrapped. An empty list leaves the
            // previous MOC in place.
            if (linkedMocDetail != null && linkedMocDetail.Any())
            {
                LinkedMocDetails = new LinkedWorkPlanningMocResponseViewModel(linkedMocDetail.FirstOrDefault(), NavigationContext) ;
            }
        }
        private async Task GetLinkedHseDetail(CancellationToken cancelToken)
        {
            List<LinkedWorkPlanningHseResponse> linkedHseDetail = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_ppwId))
                {
                    linkedHseDetail = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningHse(_vesselId, _ppwId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // Every HSE response is wrapped in its own view model. An empty or missing list keeps
            // whatever collection was there before.
            if (linkedHseDetail != null && linkedHseDetail.Any())
            {
                LinkedHseDetails = new SpecialisedObservableCollection<Common.Module.ViewModel.WorkPlanning.LinkedWorkPlanningHseResponseViewModel>(NavigationContext, linkedHseDetail.Select(x => new Common.Module.ViewModel.WorkPlanning.LinkedWorkPlanningHseResponseViewModel(x, NavigationContext)));
            }
        }
        private async Task GetLinkedPermitDetail(CancellationToken cancelToken)
        {
            List<LinkedWorkPlanningEPermitResponse> response = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_ppwId))
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetLinkedWorkPlanningEPermit(_vesselId, _ppwId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (response != null && response.Any())
            {
                // Gives each permit its own shared size scope name. The counter is
                // pre-incremented, so three permits get "PermitDetail1", "PermitDetail2" and
                // "PermitDetail3". The numbering follows the order in which the collection
                // enumerates the Select.
                var counter = 0;
                LinkedPermits = new SpecialisedObservableCollection<Common.Module.ViewModel.WorkPlanning.LinkedWorkPlanningEPermitResponseViewModel>(NavigationContext, response.Select(x => 
                {
                    var vm = new Common.Module.ViewModel.WorkPlanning.LinkedWorkPlanningEPermitResponseViewModel(x, NavigationContext);
                    vm.WorkPlanningSharedSizeScope = "PermitDetail" + ++counter;
                    return vm;
                }));

            }
        }
        /// <summary>
        /// Builds the request first; a null request means an id was blank, and the call is skipped.
        /// Only MaxRiskFactorDesc from the response is used.
        /// </summary>
        private async Task GetMaxRisk(CancellationToken cancelToken)
        {
            MaxRiskResponse response = null;
            GetMaxRiskRequest request = GetMaxRiskRequest();
            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.SSMarineAPI.GetMaxRisk(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (response != null)
            {
                SetRiskAssessmentProperties(response.MaxRiskFactorDesc);
            }
        }
        /// <summary>
        /// Example: for a work order, SourceId is _sourceId with the WorkOrder key; for a planned
        /// item, SourceId is _ppwId with the MLA key. The vessel id is sent in both cases.
        /// </summary>
        private GetMaxRiskRequest GetMaxRiskRequest()
        {
            if (!String.IsNullOrWhiteSpace(_vesselId) && !String.IsNullOrWhiteSpace(_ppwId))
            {
                return new GetMaxRiskRequest
                {
                    SourceId = _isWorkOder ? _sourceId : _ppwId,
                    MlaIdSource = _isWorkOder ? RiskAssessmentSource.WorkOrder.GetKeyValue() : RiskAssessmentSource.MLA.GetKeyValue(),
                    VesselId = _vesselId,
                };
            }
            return null;
        }
        /// <summary>
        /// Treats the first character of the description as the risk level. Example: with
        /// _maxRiskCount at 0, "4 ..." parses to 4, which is greater, so the description is stored
        /// and the color becomes ORANGE. A later "2 ..." would be ignored. A first character that
        /// is not a digit makes Convert.ToInt32 throw a FormatException, and that exception
        /// surfaces through RefreshAsync.
        /// </summary>
        private void SetRiskAssessmentProperties(string riskFactorDescription)
        {
            if (!String.IsNullOrWhiteSpace(riskFactorDescription) && _maxRiskCount < Convert.ToInt32(riskFactorDescription.Substring(0, 1)))
            {
                _maxRiskCount = Convert.ToInt32(riskFactorDescription.Substring(0, 1));
                RiskDesription = riskFactorDescription;
                RiskColor = GetRiskColor(_maxRiskCount);
            }
        }
        /// <summary>
        /// Maps levels 1–2 to Green, 3–4 to ORANGE and 5–6 to Red. Any other value, including 0 or
        /// 7 and above, falls back to Green.
        /// </summary>
        private Common.Model.KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return Common.Model.KPI.Green;
                case 3:
                case 4:
                    return Common.Model.KPI.ORANGE;
                case 5:
                case 6:
                    return Common.Model.KPI.Red;
                default:
                    return Common.Model.KPI.Green;
            }
        }
        private void ViewHse()
        {
            // Always opens the assessment read-only by passing true for view mode.
            VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, GetHSEAssessmentRequest(true));
        }
        /// <summary>
        /// Uses the same work order versus planned item choice of source id and source type as
        /// GetMaxRiskRequest, so the HSE screen and the risk lookup refer to the same source. The
        /// remaining flags skip defaults and hide the safety precautions and the HSE header on the
        /// target screen.
        /// </summary>
        private PMSNavigationParameter GetHSEAssessmentRequest(bool isViewMode = false)
        {
            return new PMSNavigationParameter
            {
                VesselId = _vesselId,
                SourceId = _isWorkOder ? _sourceId : _ppwId,
                SourceTypeId = _isWorkOder ? RiskAssessmentSource.WorkOrder.GetKeyValue() : RiskAssessmentSource.MLA.GetKeyValue(),
                IsInViewMode = isViewMode,
                SkipDefault = true, 
                IsSafetyPrecautionsHidden = true,
                HideHseHeader = true
            };
        }
        /// <summary>
        /// Cleans up each child and then nulls it through its backing field rather than its
        /// property, so no property change notifications are raised during teardown. The base
        /// cleanup runs last, after the children are released.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup(); 
                _vesselHeaderDetail = null;
            }
            if (_workPlanningHeaderDetail != null)
            {
                _workPlanningHeaderDetail.Cleanup(); 
                _workPlanningHeaderDetail = null;
            }
            if (_linkedJsaDetails != null)
            {
                _linkedJsaDetails.Cleanup(); 
                _linkedJsaDetails = null;
            }
            if (_linkedMocDetails != null)
            {
                _linkedMocDetails.Cleanup();
                _linkedMocDetails = null;
            }
            if (_linkedHseDetails != null)
            {
                _linkedHseDetails.Cleanup(); 
                _linkedHseDetails = null;
            }
            if (_linkedPermits != null)
            {
                _linkedPermits.Cleanup();
                _linkedPermits = null;
            }
            base.Cleanup();
        }

    }
}
