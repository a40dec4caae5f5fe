/*
 * Drives the "Job Details" step of the report-work-done wizard and shares one
 * ReportWorkOrderViewModel with the other steps. The constructor decides from PstId, work-planning
 * access and the caller's flags which HSE sections the shared data will show. It then starts
 * SetInitialDetails without awaiting it. That method fetches the vessel job description, builds
 * the guidance attachments list for the vessel and job, and composes the office job description
 * HTML. Three toggle commands switch among three panels, leaving one visible at a time. GoNext
 * copies the vessel guidelines and a JSA count into the shared data before advancing, and Cleanup
 * releases the child view models and commands.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Module.Model;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Module.ViewModel.Attachments;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Resource.Models;

    public class JobDetailsWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        /// <summary>
        /// Holds the same delegate passed to the constructor as raiseCommandChangesAction, and
        /// Cleanup clears it.
        /// </summary>
        public Action ExternalChanges;
        private string _vesselId;
        private string _sourceId;
        /// <summary>
        /// This field and _mlaIdSourceType are filled in SetInitialDetails with enum key values,
        /// chosen by whether the shared data has a PwhId.
        /// </summary>
        private string _mlaSourceId;
        private string _mlaIdSourceType;
        private List<HazardDetailViewModel> _workActivityListForDelete;
        private bool _isEditReportWorkDone;
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        private string _pstId;
        private bool _isEdit;
        private int _lastSeqNo;
        private string _jobId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        private string _workPlanningId;

        private bool _showVesselGuildelines;
        private bool _showGuidanceAttachments;
        private string _vesselGuidelines;
        private string _officeJobDescription;
        private bool _hasWorkPlanningAccess;
        private DocumentDetailCollectionViewModel _guidanceAttachments;
        private bool _isGuidanceAttachmentVisible;
        private RelayCommand _toggleJobDescriptionCommand;
        private RelayCommand _toggleVesselGuidelinesCommand;
        private RelayCommand _toggleGuidanceAttachmentsCommand;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        public string WorkPlanningId
        {
            get { return _workPlanningId; }
            set { Set(() => WorkPlanningId, ref _workPlanningId, value); }
        }

        /// <summary>
        /// Starts as true while the other two panel flags start as false, so the job description
        /// panel shows when the step opens.
        /// </summary>
        private bool _showJobDescription = true;
        public bool ShowJobDescription
        {
            get { return _showJobDescription; }
            set { Set(() => ShowJobDescription, ref _showJobDescription, value); }
        }

        public bool ShowVesselGuildelines
        {
            get { return _showVesselGuildelines; }
            set { Set(() => ShowVesselGuildelines, ref _showVesselGuildelines, value); }
        }

        public bool ShowGuidanceAttachments
        {
            get { return _showGuidanceAttachments; }
            set { Set(() => ShowGuidanceAttachments, ref _showGuidanceAttachments, value); }
        }

        public string VesselGuidelines
        {
            get { return _vesselGuidelines; }
            set { Set(() => VesselGuidelines, ref _vesselGuidelines, value); }
        }

        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        public bool HasWorkPlanningAccess
        {
            get { return _hasWorkPlanningAccess; }
            set { Set(() => HasWorkPlanningAccess, ref _hasWorkPlanningAccess, value); }
        }

        public DocumentDetailCollectionViewModel GuidanceAttachments
        {
            get { return _guidanceAttachments; }
            set { Set(() => GuidanceAttachments, ref _guidanceAttachments, value); }
        }

        /// <summary>
        /// Computed again on every read and true only for a non-null collection with at least one
        /// item. Nothing raises its change when the collection changes on its own, so
        /// RefreshManualAttachments raises it through OnRefreshComplete.
        /// </summary>
        public bool IsGuidanceAttachmentVisible => _isGuidanceAttachmentVisible = _guidanceAttachments != null && _guidanceAttachments.Any();

        /// <summary>
        /// Created lazily on first read. After Cleanup nulls the field, the next read builds a new
        /// command.
        /// </summary>
        public RelayCommand ToggleJobDescriptionCommand
        {
            get
            {
                return _toggleJobDescriptionCommand
                       ?? (_toggleJobDescriptionCommand = new RelayCommand(ToggleJobDescription));
            }
        }

        public RelayCommand ToggleVesselGuidelinesCommand
        {
            get
            {
                return _toggleVesselGuidelinesCommand
                       ?? (_toggleVesselGuidelinesCommand = new RelayCommand(ToggleVesselGuidelines));
            }
        }

        public RelayCommand ToggleGuidanceAttachmentsCommand
        {
            get
            {
                return _toggleGuidanceAttachmentsCommand
                       ?? (_toggleGuidanceAttachmentsCommand = new RelayCommand(ToggleGuidanceAttachments));
            }
        }

        public JobDetailsWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, ReportWorkOrderViewModel sharedData, UserMenuItem selectedVessel, bool isEdit, string workPlanningId, bool hasWorkPlanningAccess, bool pmsWorkOrdersCanUseRiskAssessment, bool isEnableHseAndSafetyPrecForSWO)
            : base(context, "Job Details", raiseCommandChangesAction, sharedData)
        {
            WorkPlanningId = workPlanningId;
            _isEditReportWorkDone = isEdit;
            ExternalChanges = raiseCommandChangesAction;
            HasWorkPlanningAccess = hasWorkPlanningAccess;
            _pmsWorkOrdersCanUseRiskAssessment = pmsWorkOrdersCanUseRiskAssessment;

            // With no PstId, the risk assessment section follows isEnableHseAndSafetyPrecForSWO
            // alone, and ShowOldHseDetails is left as it was.
            if (SharedData != null && string.IsNullOrWhiteSpace(SharedData.PstId))
            {
                SharedData.ShowRiskAssessment = isEnableHseAndSafetyPrecForSWO;
            }
            else
            {
                // Without work-planning access and with HSE required, exactly one of the two
                // sections is chosen. For example, pmsWorkOrdersCanUseRiskAssessment true gives
                // ShowOldHseDetails false and ShowRiskAssessment true. With access, only
                // ShowRiskAssessment is forced on. In any other case neither flag changes.
                if (!HasWorkPlanningAccess && SharedData?.HSEAssessmentRequired == true)
                {
                    SharedData.ShowOldHseDetails = _pmsWorkOrdersCanUseRiskAssessment ? false : true;
                    SharedData.ShowRiskAssessment = _pmsWorkOrdersCanUseRiskAssessment;
                }
                else if (HasWorkPlanningAccess)
                {
                    SharedData.ShowRiskAssessment = true;
                }
            }

            // HSE counts as required when either the old details or the risk assessment will be
            // shown.
            SharedData.IsHseRequired = SharedData.ShowOldHseDetails || SharedData.ShowRiskAssessment;
            _pstId = SharedData?.PstId;
#pragma warning disable 4014
            SetInitialDetails();
#pragma warning restore 4014
        }

        /// <summary>
        /// Parameterless constructor for the designer. It uses the design navigation context and
        /// passes no shared data.
        /// </summary>
        public JobDetailsWizardStepViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Job Details")
        {
            if (IsInDesignMode)
            {
            }
        }

        public override void GoNext()
        {
            if (SharedData != null)
            {
                SharedData.VesselJobDescription = VesselGuidelines;
                // Gives 1 only when a JSA object is mapped and its JsaJobId is not blank.
                // Otherwise it gives 0, so a mapped JSA with a blank job id still counts as none.
                SharedData.MappedJsaCount = (SharedData.MappedJsa == null || string.IsNullOrWhiteSpace(SharedData.JsaJobId)) ? 0 : 1;
            }

            base.GoNext();
        }

        /// <summary>
        /// These toggle methods write the backing fields directly and raise the change themselves,
        /// so the view is notified even if a flag already held that value. Together they keep
        /// exactly one of the three panel flags true.
        /// </summary>
        private void ToggleJobDescription()
        {
            _showJobDescription = true;
            RaisePropertyChanged(() => ShowJobDescription);
            _showVesselGuildelines = false;
            RaisePropertyChanged(() => ShowVesselGuildelines);
            ShowGuidanceAttachments = false;
        }

        private void ToggleVesselGuidelines()
        {
            _showJobDescription = false;
            RaisePropertyChanged(() => ShowJobDescription);
            _showVesselGuildelines = true;
            RaisePropertyChanged(() => ShowVesselGuildelines);
            ShowGuidanceAttachments = false;
        }

        private void ToggleGuidanceAttachments()
        {
            _showJobDescription = false;
            RaisePropertyChanged(() => ShowJobDescription);
            _showVesselGuildelines = false;
            RaisePropertyChanged(() => ShowVesselGuildelines);
            _showGuidanceAttachments = true;
            RaisePropertyChanged(() => ShowGuidanceAttachments);
        }

        /// <summary>
        /// The shared data must be in place before this runs, because the fetch and the attachments
        /// read ids taken from it.
        /// </summary>
        private async Task SetInitialDetails()
        {
            if (SharedData != null)
            {
                _vesselId = SharedData.VesId;
                _jobId = SharedData.PjbId;
                // PwhId wins over PwoId when both are present. The same test picks the
                // hierarchy-based or work-order-based source keys on the next two lines.
                _sourceId = !string.IsNullOrWhiteSpace(SharedData.PwhId) ? SharedData.PwhId : SharedData.PwoId;
                _mlaSourceId = !string.IsNullOrWhiteSpace(SharedData.PwhId) ? EnumsHelper.GetKeyValue(RiskAssessmentSource.CommonComponentHierarchy) : EnumsHelper.GetKeyValue(RiskAssessmentSource.PlannedWorkOrder);
                _mlaIdSourceType = !string.IsNullOrWhiteSpace(SharedData.PwhId) ? EnumsHelper.GetKeyValue(SafetyPrecautionSource.CommonComponentHierarchy) : EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrder);
            }

            // A fresh token is created for this load, and that token is the one passed to the
            // vessel description fetch.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Marks the step busy only while the remote fetch runs. The attachment and office
            // description setup that follows runs after the busy mark is removed.
            AddIsBusy();

            await Task.WhenAll(new List<Task>
            {
                GetVesselJobDescription(token)
            });
            RemoveIsBusy();

            // Runs after the fetch so that _vesselId and _jobId, set above, are ready when the
            // attachment parameters are filled.
            RefreshManualAttachments();

            SetOfficeJobDescriptionDetails();
        }

        /// <summary>
        /// Builds the text as guideline text, then a "&lt;br/&gt;" separator, then the job
        /// description. A null guideline text concatenates as empty, giving a leading
        /// "&lt;br/&gt;". A description that is blank or already starts with "&lt;!DOCTYPE html" is
        /// appended unchanged. Any other description is first converted by
        /// GetJobDescriptionInHtmlFormat.
        /// </summary>
        private void SetOfficeJobDescriptionDetails()
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                OfficeJobDescription = SharedData.Entity.JobGuidelineText + "<br/>";

                if (!string.IsNullOrWhiteSpace(SharedData.Entity.JobDescription) && !SharedData.Entity.JobDescription.StartsWith("<!DOCTYPE html"))
                {
                    OfficeJobDescription += SharedFunctions.GetJobDescriptionInHtmlFormat(SharedData.Entity.JobDescription);
                }
                else
                {
                    OfficeJobDescription += SharedData.Entity.JobDescription;
                }
            }
        }

        /// <summary>
        /// Only asks the vessel service when the entity has a non-blank PjbId. Note that this reads
        /// the entity's PjbId, not the shared data's PjbId used for _jobId.
        /// </summary>
        private async Task GetVesselJobDescription(CancellationToken token)
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(SharedData.Entity.PjbId))
                    {
                        VesselGuidelines = await VMService.DataService.VesselServiceCoreAPI.GetVesselJobDescription(SharedData.Entity.PjbId, token);
                    }
                }
                catch (OperationCanceledException)
                {
                }

                // Plain text is wrapped into HTML, while a value that is already a full HTML
                // document is left as returned.
                if (!string.IsNullOrWhiteSpace(VesselGuidelines) && !VesselGuidelines.StartsWith("<!DOCTYPE html"))
                {
                    VesselGuidelines = SharedFunctions.GetJobDescriptionInHtmlFormat(VesselGuidelines);
                }
            }
        }

        private void RefreshManualAttachments()
        {
            #region Guidance Attachments

            // The collection is built only once, for planned-maintenance guideline documents.
            // Later calls reuse it and only update its ids.
            if (GuidanceAttachments is null)
            {
                GuidanceAttachments = new DocumentDetailCollectionViewModel(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters
                {
                    DocumentSubModule = SubModule.PlannedMaintenance,
                    Category = DocumentCategory.MaintenanceGuideline,
                    EtxId = "GLAS00000084"
                });
            }

            if (GuidanceAttachments != null)
            {
                if (GuidanceAttachments.Parameters != null)
                {
                    // The ids are written again on every call, so a refresh always queries the
                    // current vessel and job.
                    GuidanceAttachments.Parameters.VesselId = _vesselId;
                    GuidanceAttachments.Parameters.SourceId = _jobId;
                }
                // Replaced on each call rather than chained, so only one handler is kept. It tells
                // the view to re-read IsGuidanceAttachmentVisible once loading finishes.
                GuidanceAttachments.OnRefreshComplete = new Action(() => RaisePropertyChanged(() => IsGuidanceAttachmentVisible));
            }
            GuidanceAttachments.Refresh();
            #endregion
        }

        /// <summary>
        /// Child view models that own resources get their own Cleanup before being dropped. The
        /// component hierarchy list is only dereferenced. base.Cleanup runs last, after this
        /// class's references are cleared.
        /// </summary>
        public override void Cleanup()
        {
            #region Clean temp objects
            _workActivityListForDelete = null;
            #endregion

            #region Clean Actions
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }
            #endregion

            #region Clean External View Model

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy = null;
            }

            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }

            if (_workActivityListForDelete != null)
            {
                _workActivityListForDelete.ForEach(x => x.Cleanup());
                _workActivityListForDelete.Clear();
                _workActivityListForDelete = null;
            }
            if (_guidanceAttachments != null)
            {
                _guidanceAttachments.Cleanup();
                _guidanceAttachments = null;
            }
            #endregion

            #region Clean relay cmmadn

            // Nulling the lazy commands means any later binding read will create new instances.
            _toggleGuidanceAttachmentsCommand = null;
            _toggleJobDescriptionCommand = null;
            _toggleVesselGuidelinesCommand = null;
            #endregion

            base.Cleanup();
        }
    }
}
