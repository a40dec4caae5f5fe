/*
 * Backs a callout that shows a work order's mapped job safety analysis. The constructor stores the
 * ids and flags, then sets the tooltip and the mapped or to-be-mapped icon flags. If the number is
 * shown, it also starts a detail fetch straight away; the details command starts the same fetch on
 * demand. GetJsaDetails loads the analysis and fills Details and PermitsList. It then passes the
 * same cancellation token to GetLinkedEPermitsList, which fills EPermitList. ViewJob navigates to
 * the analysis list using parameters built from the vessel fields and the fetched Details dates,
 * and IsBusy wraps each service call.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using System.Windows.Controls;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    public partial class MappedJsaCalloutViewModel : BaseViewModel
    {
        #region PrivateProps
        /// <summary>
        /// Null or whitespace means no analysis is mapped, which disables both commands and skips
        /// the detail and linked e-permit requests.
        /// </summary>
        private string _mappedJsaId = null;
        private bool _isJsaRequired;
        private bool _isJsaPermitRequired;
        private string _workOrderId;
        private string _workOrderHistoryId;
        private bool _isDisplayJsaNo;
        private string _jsaTooltip;
        /// <summary>
        /// These two flags change only when an analysis is required; then they are opposites,
        /// otherwise both keep their defaults.
        /// </summary>
        private bool _hasMappedJsa = false;
        private bool _isJsaToBeMapped;
        /// <summary>
        /// Each fetch replaces this, and Cleanup calls its Cleanup and clears it.
        /// </summary>
        private WorkOrderJsaJobDetailViewModel _details = null;
        private SpecialisedObservableCollection<JSAAttributeDetailViewModel> _permitsList = null;
        /// <summary>
        /// Replaced only when the e-permit service returns a list, so a null or cancelled response
        /// keeps the previous contents.
        /// </summary>
        private SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> _ePermitList = null;
        /// <summary>
        /// The constructor does not set these; they reach the request and navigation parameters
        /// only through VesselId and VesselName.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        #endregion PrivateProps

        #region PublicProps

        RelayCommand _mappedJsaDetailsCommand = null;
        public RelayCommand MappedJsaDetailsCommand
        {
            // Created lazily on first read; after Cleanup nulls the field, the next read builds a
            // new command.
            get { return _mappedJsaDetailsCommand ?? (_mappedJsaDetailsCommand = new RelayCommand(MappedJsaDetails, CanMappedJsaDetails)); }
        }

        RelayCommand _viewJobCommand = null;
        public RelayCommand ViewJobCommand
        {
            get { return _viewJobCommand ?? (_viewJobCommand = new RelayCommand(ViewJob, CanViewJob)); }
        }

        #endregion PublicProps

        #region Ctor
        public MappedJsaCalloutViewModel(INavigationContext context, string workOrderId, string workOrderHistoryId, string mappedJsaId, bool jsaRequired, bool jsaPermitRequired, bool isDisplayJsaNo = false) 
            : base(context)
        {
            _mappedJsaId = mappedJsaId;
            _isJsaRequired = jsaRequired; _isJsaPermitRequired = jsaPermitRequired;
            _workOrderId = workOrderId;
            _workOrderHistoryId = workOrderHistoryId;
            _isDisplayJsaNo = isDisplayJsaNo;
            // Runs after every field is assigned, because the tooltip and icon flags are derived
            // from them.
            OnInitialsed();
        }
        void OnInitialsed()
        {
            SetJsaTooltip();
            SetJsaIconVisibility();

            if (_isDisplayJsaNo)
                _ = GetJsaDetails();
        }
        #endregion Ctor
        #region Methods
        /// <summary>
        /// Loads the analysis for the current work order or history entry. It always assigns fresh
        /// Details and PermitsList objects, empty ones when nothing came back, and then loads
        /// linked e-permits.
        /// </summary>
        private async Task GetJsaDetails()
        {
            base.AddIsBusy();
            WorkOrderJsaJobDetail details = null;
            // The previous token is released before a new one is created, so this fetch and the
            // e-permit call that follows share one token of their own.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_mappedJsaId))
                {
                    GetJsaDetailForWorkOrderRequest jsaRequest = new GetJsaDetailForWorkOrderRequest
                    {
                        JsaId = _mappedJsaId,
                        WorkOrderId = string.IsNullOrWhiteSpace(_workOrderHistoryId) ? _workOrderId : null,
                        WorkOrderHistoryId = _workOrderHistoryId
                    };

                    details = await VMService.DataService.VesselServiceCoreAPI.GetJsaDetailForWorkOrder(jsaRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (details != null)
                Details = new WorkOrderJsaJobDetailViewModel(details, NavigationContext);
            else
                Details = new WorkOrderJsaJobDetailViewModel(NavigationContext);

            #region Permits

            // An empty collection is assigned instead of null when there are no permits, so
            // bindings always see a list after a fetch.
            if (details != null && details.JsaPermitList != null && details.JsaPermitList.Any())
            {
                PermitsList = new SpecialisedObservableCollection<JSAAttributeDetailViewModel>(NavigationContext, details.JsaPermitList.Select(x => new JSAAttributeDetailViewModel(x, NavigationContext, false)));
            }
            else
            {
                PermitsList = new SpecialisedObservableCollection<JSAAttributeDetailViewModel>(NavigationContext);
            }

            // Awaited with the token created above, so cancelling the detail fetch also cancels
            // the e-permit lookup.
            await GetLinkedEPermitsList(token);
            
            #endregion Permits
        }

        /// <summary>
        /// Fetches e-permits linked to the mapped analysis and wraps each one in a read view model.
        /// </summary>
        async Task GetLinkedEPermitsList(CancellationToken cancelToken)
        {
            AddIsBusy();

            LinkedEpermitDetailRequest request = GetLinkedEpermitDetailRequest();
            List<LinkedEPermitDetailResponse> response = null;

            try
            {
                // The request is null when no analysis is mapped, and then the service is not
                // called.
                if (request != null)
                    response = await VMService.DataService.SSMarineAPI.GetLinkedEPermit(request, cancelToken);                
            }

            catch (OperationCanceledException) { }

            finally { RemoveIsBusy(); }

            if (response != null)
            {
                EPermitList = new SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel>(NavigationContext, response.Select(x => new LinkedEPermitDetailResponseViewModel(x, NavigationContext, false)));
            }
        }

        private LinkedEpermitDetailRequest GetLinkedEpermitDetailRequest()
        {
            // Identifies the link by the analysis id, the JobSafetyAnalysis association type and
            // the Job table, both sent as key values from EnumsHelper.
            return string.IsNullOrWhiteSpace(_mappedJsaId) ? null : new LinkedEpermitDetailRequest()
            {
                VesselId = _vesselId,
                VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.JobSafetyAnalysis),
                LinkedPkId = _mappedJsaId,
                LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Job)
            };
        }
        
        private void SetJsaTooltip()
        {
            if (_isJsaRequired)
            {
                // When no analysis is required, the tooltip is left untouched and stays null.
                _jsaTooltip = _isJsaPermitRequired ? "JSA required with permit." : "JSA required.";
                // The field is set directly and the change raised here, rather than going through
                // the JsaTooltip setter.
                RaisePropertyChanged(() => JsaTooltip);
            }
        }
        void SetJsaIconVisibility()
        {
            if (_isJsaRequired)
            {
                // With an analysis required and id "J7", HasMappedJsa is true and IsJsaToBeMapped
                // is false; a blank id reverses both.
                _hasMappedJsa = !string.IsNullOrWhiteSpace(_mappedJsaId);
                _isJsaToBeMapped = !_hasMappedJsa;
                RaisePropertyChanged(() => HasMappedJsa);
                RaisePropertyChanged(() => IsJsaToBeMapped);
            }
        }

        /// <summary>
        /// Builds the navigation arguments for the analysis list view: vessel identity, a
        /// dashboard-origin flag, no risk-assessment filter and a fixed set of six statuses.
        /// </summary>
        Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> dictParams = new Dictionary<string, object>();
            List<JSAStatus> statusList = new List<JSAStatus>
            {
                JSAStatus.Initiated,
                JSAStatus.PendingApprovalL2,
                JSAStatus.PendingApprovalL3,
                JSAStatus.Completed,
                JSAStatus.Close,
                JSAStatus.PendingClosure
            };

            dictParams.Add("VesselId", _vesselId);
            dictParams.Add("IsVesselClickedKey", false);
            dictParams.Add("VesselName", !string.IsNullOrWhiteSpace(_vesselName) ? _vesselName : string.Empty);
            dictParams.Add("IsFromVesselDashboard", true);
            dictParams.Add("SelectedRiskAssessment", RiskAssessment.None);

            if (!dictParams.ContainsKey("JSAStatusList") && statusList != null && statusList.Any())
            {
                dictParams.Add("JSAStatusList", statusList);
            }
            else if (statusList != null && statusList.Any())
            {
                dictParams["JSAStatusList"] = statusList;
            }

            if (!string.IsNullOrWhiteSpace(_mappedJsaId))
            {
                // JobId is added only for a mapped analysis, which narrows the list to that job.
                dictParams.Add("JobId", _mappedJsaId);
            }

            // Date bounds are added only once a fetch has produced Details with those dates set.
            if (Details != null)
            {
                if (Details.ProposedStartDate.HasValue)
                {
                    dictParams.Add("FromDate", Details.ProposedStartDate);
                }

                if (Details.EstimatedEndDate.HasValue)
                {
                    dictParams.Add("ToDate", Details.EstimatedEndDate);
                }
            }

            return dictParams;
        }
        /// <summary>
        /// Cleans up and drops the details and permit view models, clears both cached commands, and
        /// then hands off to the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_details != null)
            {
                _details.Cleanup();
                _details = null;
            }

            if (_permitsList != null)
            {
                _permitsList.Cleanup();
                _permitsList = null;
            }

            _mappedJsaDetailsCommand = null;
            _viewJobCommand = null;
            base.Cleanup();
        }
        #endregion Methods

        public string WorkOrderId
        {
            get { return _workOrderId; }
            set
            {
                _workOrderId = value;
                RaisePropertyChanged(() => WorkOrderId);
            }
        }

        public string WorkOrderHistoryId
        {
            get { return _workOrderHistoryId; }
            set
            {
                _workOrderHistoryId = value;
                RaisePropertyChanged(() => WorkOrderHistoryId);
            }
        }

        public string JsaTooltip
        {
            get { return _jsaTooltip; }
            set
            {
                _jsaTooltip = value;
                RaisePropertyChanged(() => JsaTooltip);
            }
        }

        public bool HasMappedJsa
        {
            get { return _hasMappedJsa; }
            set
            {
                _hasMappedJsa = value;
                RaisePropertyChanged(() => HasMappedJsa);
            }
        }

        public bool IsJsaToBeMapped
        {
            get { return _isJsaToBeMapped; }
            set
            {
                _isJsaToBeMapped = value;
                RaisePropertyChanged(() => IsJsaToBeMapped);
            }
        }

        public SpecialisedObservableCollection<JSAAttributeDetailViewModel> PermitsList
        {
            get { return _permitsList; }
            set
            {
                _permitsList = value;
                RaisePropertyChanged(() => PermitsList);
            }
        }

        public SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> EPermitList
        {
            get { return _ePermitList; }
            set
            {
                _ePermitList = value;
                RaisePropertyChanged(() => EPermitList);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            // Unlike the other setters, MvvmLight's Set raises the change only when the value
            // actually differs.
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public WorkOrderJsaJobDetailViewModel Details
        {
            get { return _details; }
            set
            {
                _details = value;
                RaisePropertyChanged(() => Details);
            }
        }
        
        /// <summary>
        /// Opening the callout fetches the mapped analysis with its permits; when the number is
        /// shown the constructor has already fetched them, and this fetches them again.
        /// </summary>
        private void MappedJsaDetails()
        {
            _ = GetJsaDetails();
        }

        /// <summary>
        /// The details command is enabled only when an analysis id is mapped.
        /// </summary>
        private bool CanMappedJsaDetails()
        {
            return !string.IsNullOrWhiteSpace(_mappedJsaId);
        }

        /// <summary>
        /// Opens the job safety analysis list filtered to the mapped job (see GetParameters).
        /// </summary>
        private void ViewJob()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(GetParameters());
        }

        private bool CanViewJob()
        {
            // Also disabled while any busy count is held, for example during a detail or e-permit
            // fetch.
            return !string.IsNullOrWhiteSpace(_mappedJsaId) && !IsBusy;
        }
    }
}
