/*
 * Runs a multi-step wizard that records work done on a ship defect work order, from loading the
 * data through saving it and closing. RefreshAsync reads a parameter dictionary and loads linked
 * hazard-occurrence records. In edit mode it loads the saved report; otherwise it creates a new
 * report and loads related jobs. It then fetches header data in two parallel phases, builds the
 * attachment collection and rebuilds the steps. Every step shares the same SharedData report and
 * the header values fetched here. Finish asks for confirmation and saves SharedData, and when
 * SharedData raises SaveExecuted the class uploads attachments, saves hazard-occurrence links,
 * broadcasts messenger notifications and closes.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using DataEnumerations = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectReportWorkDoneWizardViewModel : WizardViewModel<DefectReportWorkOrderViewModel>
    {
        #region Variables
        /// <summary>
        /// Callback taken from the optional "SaveAction" entry. It runs after a save only when the
        /// wizard was opened from a break-in or sea passage, and Cleanup drops it.
        /// </summary>
        private Action _onSaveAction;

        /// <summary>
        /// Selected Vessel
        /// </summary>
        public UserMenuItem _selectedVessel;

        /// <summary>
        /// Is EditMode
        /// </summary>
        private bool _isEditMode;

        /// <summary>
        /// Attachment file collection
        /// </summary>
        private DocumentDetailCollectionViewModel _documents;

        /// <summary>
        /// Vessel Id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Vessel Name
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// DefectWorkOrderId
        /// </summary>
        private string _defectWorkOrderId;

        /// <summary>
        /// Parent Id
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Break In/Sea passage defect sgared object
        /// </summary>
        private DefectWorkOrderViewModel _defectSharedObject;

        /// <summary>
        /// Is from break in/Sea Passage
        /// </summary>
        private bool _isFromBreakInPassage;

        /// <summary>
        /// Defect details
        /// </summary>
        private DefectDetail _defectDetails;

        /// <summary>
        /// Vessel Header Detail
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// System Area Path
        /// </summary>
        private string _systemAreaPath;

        /// <summary>
        /// Component Details
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;

        /// <summary>
        /// Component Id
        /// </summary>
        private string _componentId;

        /// <summary>
        /// System Area Id
        /// </summary>
        private string _systemAreaId;

        /// <summary>
        /// Parent Component Id
        /// </summary>
        private string _parentComponentId;

        /// <summary>
        /// Is Refresh Complete
        /// </summary>
        private bool _isRefreshComplete;

        /// <summary>
        /// Defect Work Order Attribute
        /// </summary>
        private List<DefectWorkOrderAttribute> _filter;      
       
        /// <summary>
        /// Is Approval Details Visible
        /// </summary>
        private bool _isApprovalDetailsVisible;
        /// <summary>
        /// Set in GetHeaderDetails to true only when the defect has a non-blank DwcId and a COC
        /// status equal to COCRequired. It decides whether COC details are fetched, and it is
        /// handed to the job description and summary steps.
        /// </summary>
        public bool IsApprovalDetailsVisible
        {
            get
            {
                return _isApprovalDetailsVisible;
            }

            set
            {
                Set(() => IsApprovalDetailsVisible, ref _isApprovalDetailsVisible, value);
            }
        }
        /// <summary>
        /// PMS Work Orders Can Use Risk Assessment
        /// </summary>
        private bool _pmsWorkOrdersCanUseRiskAssessment;

        /// <summary>
        /// Defect COC Details
        /// </summary>
        private UpdateDefectCOCDetailsResponseViewModel _defectCOCDetails;
        /// <summary>
        /// Filled only by GetDefectCOCDetails, so it stays null unless approval details are
        /// visible. Finish reads its link list to find an inspection finding, and the job
        /// description and summary steps receive it.
        /// </summary>
        public UpdateDefectCOCDetailsResponseViewModel DefectCOCDetails
        {
            get
            {
                return _defectCOCDetails;
            }

            set
            {
                Set(() => DefectCOCDetails, ref _defectCOCDetails, value);
            }
        }
        /// <summary>
        /// Linked BreakIn/Passage Details
        /// </summary>
        private List<BreakInHeaderResponseViewModel> _linkedBreakInList;

        /// <summary>
        /// Selected Sea Passage
        /// </summary>
        private SeaPassageHeaderDetailResponseViewModel _seaPassageHeader;

        /// <summary>
        /// Linked Hazocc Details
        /// </summary>
        private List<HazoccLinkResponseViewModel> _linkedHazocc;

        /// <summary>
        /// Defect Risk And Safety Mandatory
        /// </summary>
        private bool _defectRiskAndSafetyMandatory;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public DefectReportWorkDoneWizardViewModel()
            : base("Report Work Done", "Report Work Done", new ResourceIcon("DefectManagerGeometry"))
        {
            // Check whether we are at design-time
            if (IsInDesignMode)
            {
                //Do nothing
            }
        }
        #endregion Construction

        #region Implementation

        /// <summary>
        /// Method to Refresh View Model
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Clears dirty flags on any report kept from an earlier run, on all steps and on the
            // navigation context before the data is reloaded.
            PrepareCancel();
            // Any parameter that is not a string-keyed dictionary, including null, skips the
            // reading below, and the loads then use the field values left from an earlier refresh.
            Dictionary<string, object> data = parameter as Dictionary<string, object>;

            if (data != null)
            {
                // get _vesselId, _VesselName & _defectWorkOrderId from parameter object based on key
                _vesselId = data["VesselId"] as string;
                _vesselName = data["VesselName"] as string;
                _defectWorkOrderId = data["DefectWorkOrderId"] as string;
                // Kept only when the value really is a DefectWorkOrderViewModel. SaveExecutedAsync
                // sends it back through the messenger after a save from a break-in passage.
                _defectSharedObject = data.ContainsKey("SharedObject") && data["SharedObject"] is DefectWorkOrderViewModel ? data["SharedObject"] as DefectWorkOrderViewModel : null;
                _linkedBreakInList = data.ContainsKey("BreakInPassageHeader") ? data["BreakInPassageHeader"] as List<BreakInHeaderResponseViewModel> : null;
                _seaPassageHeader = data.ContainsKey("SeaPassageHeader") ? data["SeaPassageHeader"] as SeaPassageHeaderDetailResponseViewModel : null;
                _isFromBreakInPassage = data.ContainsKey("IsFromBreakInPassage") ? Convert.ToBoolean(data["IsFromBreakInPassage"]) : false;
                _onSaveAction = data.ContainsKey("SaveAction") ? data["SaveAction"] as Action : null;
                _parentId = data.ContainsKey("ParentId") ? data["ParentId"] as string : null;
                // Convert.ToBoolean turns a null value into false, so a null IsEditMode entry
                // opens the wizard in create mode.
                _isEditMode = Convert.ToBoolean(data["IsEditMode"]);
                _defectRiskAndSafetyMandatory = data.ContainsKey("DefectRiskAndSafetyMandatory") ? Convert.ToBoolean(data["DefectRiskAndSafetyMandatory"]) : false;

                // The vessel menu item is built only when none exists, so a later refresh keeps
                // the item made on the first refresh.
                if (_selectedVessel == null)
                {
                    _selectedVessel = new UserMenuItem();
                    _selectedVessel.DisplayText = _vesselName;
                    _selectedVessel.Identifier = _vesselId;
                }
            }

            // Drops the previous load token and creates a fresh one, so all the fetches below
            // share one token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            // Hazard-occurrence links are loaded first because OnOffhireRequired, which is handed
            // to the report below, reads _linkedHazocc.
            await GetLinkedHazoccDefectDetailsAsync(cancelToken);

            if (_isEditMode)
            {
                // Replaces SharedData only when the service returns a saved report. Otherwise
                // SharedData keeps its previous value, which may be null.
                await GetDefectReportWOForEdit(cancelToken);
            }
            else
            {
                // New report: an empty DefectReportWorkOrder is wrapped with the vessel id, linked
                // to the defect through DwoId, and given OnOffhireRequired as its off-hire
                // callback.
                SharedData = new DefectReportWorkOrderViewModel(new DefectReportWorkOrder(), NavigationContext, _vesselId, false)
                {
                    DwoId = _defectWorkOrderId,
                    LinkOriginalHazoccOnOffhireRequired = OnOffhireRequired
                };
                SharedData.DwoId = _defectWorkOrderId;
                // Any property change on the new report re-evaluates the wizard commands, so Next
                // and Finish follow the user's edits.
                SharedData.PropertyChanged += (sender, evenArgs) => { RaiseCommandChanges(); };
                // Related jobs are fetched only in create mode. They fill AdditionalJobs, which
                // decides whether CreateItems adds the additional jobs step.
                await GetRelatedJobDetailForDefect(cancelToken);
            }
            // Must run after SharedData is set: GetHeaderDetails does nothing while SharedData is
            // null, and GetDefectDetails copies defect values into it.
            await GetHeaderDetails();

            if (SharedData != null)
            {
                // SharedData raises this event after its save. The handler carries on with
                // attachments, links, notifications and closing.
                SharedData.SaveExecuted += SaveExecuted;

                // Break-in and sea passage context is copied onto the report only when the wizard
                // came from there. The lists may have been passed in or fetched by
                // GetVoyageHeaders.
                if (_isFromBreakInPassage)
                {
                    SharedData.IsFromBreakInPassage = true;
                    SharedData.LinkedBreakInList = _linkedBreakInList;
                    SharedData.SeaPassageHeader = _seaPassageHeader;
                }
            }
            // The attachment collection is built once and reused by later refreshes. It is keyed
            // on the defect work order id and vessel id current at that first build.
            if (_documents == null)
            {
                _documents = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _defectWorkOrderId,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.DefectReportWorkOrder,
                    Category = DocumentCategory.DefectManagerAttachment,
                    EtxId = "GLAS00000092"
                });
            }
            // Adding or removing attachments re-evaluates the wizard commands.
            _documents.OnDocumentCollectionChanged += RaiseCommandChanges;
            _documents.Refresh();

            if (SharedData != null)
            {
                // Called after every loaded value has been copied into the report, so whatever
                // baseline it records already includes them.
                SharedData.SetStartMarkDirty();
            }

            // Must be set before CreateItems runs, because CreateItems returns an empty list while
            // this flag is false.
            _isRefreshComplete = true;

            Steps.Clear(); //To clear all Steps, if user has made any changes.

            Steps.AddRange(CreateItems(NavigationContext));

            RaisePropertyChanged(() => Steps);
            // After every refresh the wizard restarts on the first step, the defect details step.
            CurrentStep = Steps.FirstOrDefault();
            CurrentStep.IsSelected = true;
        }

        /// <summary>
        /// Set Work order item
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        protected override IEnumerable<WizardStepViewModel<DefectReportWorkOrderViewModel>> CreateItems(INavigationContext navigationContext)
        {
            // Steps come in a fixed order: details, HSE assessment, job description, parts used,
            // optional additional jobs, then summary. Each step receives the same SharedData, the
            // RaiseCommandChanges callback and the header values fetched during refresh.
            List<WizardStepViewModel<DefectReportWorkOrderViewModel>> items = new List<WizardStepViewModel<DefectReportWorkOrderViewModel>>();

            if (_isRefreshComplete)
            {
                items.Add(new DefectDetailsWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData)
                {
                    VesselHeaderDetail = _vesselHeaderDetail,
                    SystemAreaPath = _systemAreaPath,
                    ComponentDetails = _componentDetails,
                    DefectAttribute = _defectDetails
                });

                items.Add(new DefectHseAssessmentWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData)
                {
                    VesselHeaderDetail = _vesselHeaderDetail,
                    SystemAreaPath = _systemAreaPath,
                    ComponentDetails = _componentDetails,
                    DefectAttribute = _defectDetails,
                    DefectRiskAndSafetyMandatory = _defectRiskAndSafetyMandatory
                });

                items.Add(new DefectJobDescriptionWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _vesselHeaderDetail, _systemAreaPath, _componentDetails, _defectDetails, _documents, _isEditMode, _selectedVessel, _filter, DefectCOCDetails, IsApprovalDetailsVisible));

                items.Add(new DefectPartUsedWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _vesselHeaderDetail, _systemAreaPath, _componentDetails, _defectDetails, _selectedVessel));

                // The additional jobs step appears only when the report entity has at least one
                // additional job. In this class those jobs are assigned only by
                // GetRelatedJobDetailForDefect.
                if (SharedData != null && SharedData.Entity != null && SharedData.Entity.AdditionalJobs != null && SharedData.Entity.AdditionalJobs.Any())
                {
                    items.Add(new DefectAdditionalJobsWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _vesselHeaderDetail, _systemAreaPath, _componentDetails, _defectDetails, _selectedVessel, _pmsWorkOrdersCanUseRiskAssessment));
                }
                items.Add(new DefectSummaryWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _vesselHeaderDetail, _systemAreaPath, _componentDetails, _defectDetails, _selectedVessel, _documents, _defectCOCDetails, IsApprovalDetailsVisible));
            }

            return items;
        }

        /// <summary>
        /// Clears dirty state at three levels, the report, all steps and the navigation context, so
        /// no pending-change flag remains on any of them. Each of the three can be absent: the
        /// report and context are null-checked.
        /// </summary>
        public override void PrepareCancel()
        {
            if (SharedData != null)
            {
                SharedData.ClearIsDirty();
            }
            ClearAllIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        /// Finish
        /// </summary>
        /// <returns></returns>
        protected override async Task Finish()
        {
            // Finish awaits nothing itself; the report is saved inside the confirmation callback,
            // and only after a yes answer.
            VMService.DialogService.Confirm("Do you want to report work order?", async (confirmFinish) =>
            {
                // A null or false answer ends the callback without saving.
                if (confirmFinish.HasValue && confirmFinish.Value)
                {
                    // When the COC details list an inspection-finding link, the first such link's
                    // SourceId is stored on the report and ClearCocDefectLinkedFinding is set true
                    // before the save.
                    if (DefectCOCDetails != null && DefectCOCDetails.Entity != null && DefectCOCDetails.Entity.LinkDetailList != null && DefectCOCDetails.Entity.LinkDetailList.Any())
                    {
                        EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail finding = DefectCOCDetails.Entity.LinkDetailList.FirstOrDefault(x => x.AssociationTypeId == EnumsHelper.GetKeyValue(VesselModuleAssociationType.InspectionFindingLinked));
                        if (finding != null)
                        {
                            SharedData.FindingId = finding.SourceId;
                            SharedData.ClearCocDefectLinkedFinding = true;
                        }
                    }
                    await ReportWorkDone();
                }
                else
                {
                    return;
                }
            });
        }

        /// <summary>
        /// Can Close
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            // Closing is refused until a report exists, and while the report is busy.
            return SharedData != null && !SharedData.IsBusy;

        }

        /// <summary>
        /// Go to next step
        /// </summary>
        protected override void Next()
        {
            // These checks apply only while the job description step is current, and they run in
            // order. A required JSA whose selected status is neither Addition_In_Progress nor
            // Approved shows an error and stays. Next, a required off-hire with no linked incident
            // shows a notice and stays. Otherwise the wizard moves on only if Validate returns
            // true. Any other step advances without checks.
            if (CurrentStep != null && CurrentStep.GetType() == typeof(DefectJobDescriptionWizardStepViewModel) && SharedData != null && SharedData.IsJSARequired && SharedData.JsaLookup != null && SharedData.JsaLookup.SelectedItem != null && SharedData.JsaLookup.SelectedItem.Entity != null &&
                (SharedData.JsaLookup.SelectedItem.Entity.Status != EnumsHelper.GetDescription(JSAStatus.Addition_In_Progress) && SharedData.JsaLookup.SelectedItem.Entity.Status != EnumsHelper.GetDescription(JSAStatus.Approved)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Only approved MOC and JSA numbers can be added in defect report work done.");
                return;
            }
            else if (CurrentStep != null && CurrentStep.GetType() == typeof(DefectJobDescriptionWizardStepViewModel) && SharedData != null && SharedData.IsOffHireRequired && SharedData.LinkedOffhireIncident == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Offhire incident linking is required.");
                return;
            }
            else if (CurrentStep != null && CurrentStep.GetType() == typeof(DefectJobDescriptionWizardStepViewModel) && ((DefectJobDescriptionWizardStepViewModel)CurrentStep).SharedData != null && ((DefectJobDescriptionWizardStepViewModel)CurrentStep).SharedData.Validate())
            {
                base.Next();
            }
            else if (CurrentStep != null && CurrentStep.GetType() != typeof(DefectJobDescriptionWizardStepViewModel))
            {
                base.Next();
            }
        }
        #endregion Implementation

        #region CustomMethod
        /// <summary>
        /// Save Defect Attachments
        /// </summary>
        /// <returns></returns>
        private async Task SaveDefectAttachments()
        {
            AddIsBusy();
            try
            {
                // Uploads only when the collection holds items and a defect work order id exists;
                // otherwise nothing is sent.
                if (_documents != null && _documents.Any() && !string.IsNullOrWhiteSpace(_defectWorkOrderId))
                {
                    await _documents.UploadAttachments(_vesselId, _defectWorkOrderId, DocumentCategory.DefectManagerAttachment);
                }
            }
            catch (OperationCanceledException) //// if operation gets cancelled while getting records
            {
                //// cancelToken handles messaging
            }
            finally
            {
                ClearIsBusy();
            }
        }

        /// <summary>
        /// Report Work Done
        /// </summary>
        /// <returns></returns>
        private async Task ReportWorkDone()
        {
            AddIsBusy();
            try
            {
                // Nothing else happens here after the save; the follow-up work runs in
                // SaveExecuted when the report raises that event.
                await SharedData.Save();
            }
            catch (OperationCanceledException) //// if operation gets cancelled while getting records
            {
                //// cancelToken handles messaging
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Runs only when a report, a vessel id and a defect work order id all exist, and it works
        /// in two phases. The first phase fetches defect details, voyage headers and vessel
        /// configuration in parallel. The second phase depends on it: component and system area ids
        /// come from GetDefectDetails, and the COC fetch needs its DwcId.
        /// </summary>
        private async Task GetHeaderDetails()
        {
            if (SharedData != null && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                // Replaces the token created in RefreshAsync, so these calls run under a new
                // token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                await Task.WhenAll(
                    GetDefectDetails(token),
                    GetVoyageHeaders(token),
                    GetVesselConfigurationDetails(token)
               );

                // For example, a defect with a non-blank DwcId whose COCStatusId matches the
                // COCRequired key sets this true, and COC details are fetched as a fifth parallel
                // call. A blank DwcId sets it false, and only four calls run.
                IsApprovalDetailsVisible = _defectDetails != null && !string.IsNullOrWhiteSpace(_defectDetails.DwcId) && _defectDetails.COCStatusId == EnumsHelper.GetKeyValue(DefectCocStatus.COCRequired);
                if (IsApprovalDetailsVisible)
                {
                    await Task.WhenAll(
                        GetVesselHeaderDetail(_vesselId),
                        GetComponenDetail(token),
                        GetSystemAreaPath(token),
                        GetDropdownData(token),
                        GetDefectCOCDetails(token)
                );
                }
                else
                {
                    await Task.WhenAll(
                        GetVesselHeaderDetail(_vesselId),
                        GetComponenDetail(token),
                        GetSystemAreaPath(token),
                        GetDropdownData(token)
                        );
                }
            }
        }
        /// <summary>
        /// Reads whether the vessel's PMS work orders can use risk assessment. The field keeps its
        /// previous value when the vessel id is blank, the call is cancelled or nothing is
        /// returned; the value is handed to the additional jobs step.
        /// </summary>
        private async Task GetVesselConfigurationDetails(CancellationToken cancelToken)
        {
            AddIsBusy();

            VesselConfigurationDetails vesselConfiguration = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) //// if operation gets cancelled while getting records
            {
                //// cancelToken handles messaging
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselConfiguration != null)
            {
                _pmsWorkOrdersCanUseRiskAssessment = vesselConfiguration.PMSWorkOrdersCanUseRiskAssessment;
            }
        }

        /// <summary>
        /// Reached only from the branch where approval details are visible, which already requires
        /// non-null defect details.
        /// </summary>
        private async Task GetDefectCOCDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_defectDetails.DwcId))
            {
                UpdateDefectCOCDetailsResponse cocDetail = null;
                AddIsBusy();
                try
                {
                    // The lookup is keyed by the defect's DwcId together with the defect work
                    // order id and vessel id.
                    cocDetail = await VMService.DataService.VesselPMSService.GetDefectCOCDetailsResponse(_defectDetails.DwcId, _defectWorkOrderId, _vesselId, token);
                }
                catch (OperationCanceledException) //// if operation gets cancelled while getting records
                {
                    //// cancelToken handles messaging
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (cocDetail != null)
                {
                    DefectCOCDetails = new UpdateDefectCOCDetailsResponseViewModel(cocDetail, NavigationContext, false);
                }
            }
        }

        /// <summary>
        /// On a non-empty result, copies the related jobs into a new list on the report entity and
        /// marks the additional jobs as visible. A null or empty result, or a missing entity,
        /// changes nothing.
        /// </summary>
        private async Task GetRelatedJobDetailForDefect(CancellationToken token)
        {
            List<RelatedJobsDetailResponse> additionalJob = null;
            AddIsBusy();

            try
            {
                additionalJob = await VMService.DataService.VesselServiceCoreAPI.GetRelatedJobDetailForDefect(_defectWorkOrderId, token);
            }
            catch (OperationCanceledException) //// if operation gets cancelled while getting records
            {
                //// cancelToken handles messaging
            }
            finally
            {
                RemoveIsBusy();
            }

            if (additionalJob != null && additionalJob.Any() && SharedData != null && SharedData.Entity != null)
            {
                SharedData.Entity.AdditionalJobs = new List<RelatedJobsDetailResponse>(additionalJob);
                SharedData.IsAdditionalJobVisible = additionalJob != null && additionalJob.Any();
            }
        }

        /// <summary>
        /// Builds the report from the saved record with the vessel id and off-hire callback.
        /// IsOffHireRequired is reset to false here, and GetDefectDetails later sets it again from
        /// the defect's IsOffHire value.
        /// </summary>
        private async Task GetDefectReportWOForEdit(CancellationToken token)
        {
            DefectReportWorkOrder reportWODetail = null;
            AddIsBusy();

            try
            {
                reportWODetail = await VMService.DataService.VesselServiceCoreAPI.GetDefectReportWOForEdit(_defectWorkOrderId, token);
            }
            catch (OperationCanceledException) //// if operation gets cancelled while getting records
            {
                //// cancelToken handles messaging
            }
            finally
            {
                RemoveIsBusy();
            }
            if (reportWODetail != null)
            {
                SharedData = new DefectReportWorkOrderViewModel(reportWODetail, NavigationContext)
                {
                    VesselId = _vesselId,
                    LinkOriginalHazoccOnOffhireRequired = OnOffhireRequired
                };
                SharedData.IsOffHireRequired = false;
            }
        }

        /// <summary>
        /// Asks for hazard-occurrence links whose related entity is this defect work order and
        /// whose association type is HazoccLinked, only when both ids are present. _linkedHazocc is
        /// replaced only by a non-empty result, so an empty one keeps any earlier list.
        /// </summary>
        private async Task GetLinkedHazoccDefectDetailsAsync(CancellationToken token)
        {
            List<HazoccLinkResponse> response = null;
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    LinkedHazoccListRequest request = new LinkedHazoccListRequest()
                    {
                        VesselId = _vesselId,
                        RelatedToId = _defectWorkOrderId,
                        RelatedEntity = VesselModuleAssociationTable.DefectWorkOrder,
                        VlkAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazoccLinked)
                    };

                    response = await VMService.DataService.VesselPMSService.GetLinkedHazoccDefectDetails(request, token);
                }
            }
            catch (OperationCanceledException) //// if operation gets cancelled while getting records
            {
                //// cancelToken handles messaging
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                _linkedHazocc = new List<HazoccLinkResponseViewModel>();
                _linkedHazocc.AddRange(response.Select(x => new HazoccLinkResponseViewModel(x, NavigationContext)).ToList());
            }
        }

        /// <summary>
        /// Callback given to the report. It picks the first linked hazard occurrence in the REF1
        /// category as the linked off-hire incident and changes nothing when none exists.
        /// </summary>
        private void OnOffhireRequired()
        {
            if (SharedData != null && _linkedHazocc != null && _linkedHazocc.Any(x => x.CategoryId == EnumsHelper.GetKeyValue(HazOccReportCodes.REF1)))
            {
                SharedData.LinkedOffhireIncident = _linkedHazocc.FirstOrDefault(x => x.CategoryId == EnumsHelper.GetKeyValue(HazOccReportCodes.REF1));
            }
        }

        /// <summary>
        /// Uses the component and system area ids that GetDefectDetails set in the first phase. The
        /// hierarchy names are joined from highest Index to lowest: entries Pump at 0, Engine Room
        /// at 1 and Machinery at 2 give "Machinery &gt; Engine Room &gt; Pump".
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            List<ComponentHierarchyResponse> componentPathList = null;
            AddIsBusy();

            try
            {
                componentPathList = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                {
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    SystemAreaId = _systemAreaId
                }, token);

            }
            catch (OperationCanceledException) //// if operation gets cancelled while getting records
            {
                //// cancelToken handles messaging
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentPathList != null && componentPathList.Any())
            {
                _systemAreaPath = string.Join(" > ", componentPathList.OrderByDescending(x => x.Index).Select(x => x.Name));
            }
        }

        /// <summary>
        /// Component header data is fetched only for a non-blank component id. Otherwise
        /// _componentDetails keeps any earlier value.
        /// </summary>
        private async Task GetComponenDetail(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException) //// if operation gets cancelled while getting records
            {
                //// cancelToken handles messaging
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentDetail != null)
            {
                _componentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Get Defect Details
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetDefectDetails(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _defectDetails = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(_defectWorkOrderId, token);
            }
            catch (OperationCanceledException) //// if operation gets cancelled while getting records
            {
                //// cancelToken handles messaging
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_defectDetails != null && _defectDetails.HeaderDetail != null)
            {
                if (SharedData != null)
                {
                    SharedData.EstimatedCost = _defectDetails.EstimatedCost;
                    SharedData.IsOffHireRequired = _defectDetails.IsOffHire;
                    SharedData.ActualTime = _defectDetails.EstimatedPeriod;
                    SharedData.OffHireHours = _defectDetails.OffHireHours;
                    SharedData.OffHireMins = _defectDetails.OffHireMins;
                    SharedData.OffHirePeriodId = _defectDetails.OffHirePeriodId;
                    SharedData.ImpactId = _defectDetails.ImpactId;
                    SharedData.IsRegulatoryAuthority = _defectDetails.IsClassApprovalRequired;
                    SharedData.DispensationInPlace = _defectDetails.DispensationInPlace;
                    SharedData.IsJSARequired = _defectDetails.IsJSARequired;
                    SharedData.IsMOCRequired = _defectDetails.IsMOCRequired;
                    SharedData.IsGasFree = _defectDetails.IsGasFree;
                    SharedData.CurId = _defectDetails.CurId;
                    SharedData.PlkIdOffHireType = _defectDetails.PlkIdOffHireType;
                    SharedData.HotelDefectWorkOrderId = _defectDetails.HotelDefectWorkOrderId;
                }

                if (!string.IsNullOrWhiteSpace(_defectDetails.HeaderDetail.PtrId))
                {
                    // When PtrId is set, _systemAreaId is left unchanged and keeps any earlier
                    // value.
                    _componentId = _defectDetails.HeaderDetail.PtrId;
                }
                else
                {
                    _componentId = _defectDetails.HeaderDetail.ParentComponentId;
                    _systemAreaId = _defectDetails.HeaderDetail.PgrId;
                }
            }
        }
        /// <summary>
        /// The break-in list is fetched only if none was passed in. The sea passage header is
        /// fetched only if none was passed in and at least one break-in exists, because its request
        /// uses that break-in's vessel and position ids, so the two calls run one after the other.
        /// </summary>
        private async Task GetVoyageHeaders(CancellationToken token)
        {
            try
            {
                if (_linkedBreakInList == null)
                {
                    await GetLinkedBreakInPassageDetails(token);
                }

                if (_seaPassageHeader == null && _linkedBreakInList != null && _linkedBreakInList.Any())
                {
                    await GetSeaPassageHeaderDetails(token);
                }
            }
            catch (OperationCanceledException) //// if operation gets cancelled while getting records
            {
                //// cancelToken handles messaging
            }
        }

        /// <summary>
        /// Clears any existing list before asking for the sea passages this defect work order is
        /// associated with. The list is rebuilt only from a non-empty response, so an empty one
        /// leaves it null.
        /// </summary>
        private async Task GetLinkedBreakInPassageDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                //// clear all contents if already any item exists
                if (_linkedBreakInList != null)
                {
                    _linkedBreakInList.Clear();
                    _linkedBreakInList = null;
                }
                VesModuleAssociationDetail request = GetVesModuleAssociationRequest();

                List<BreakInHeaderResponse> response = null;

                try
                {
                    response = await VMService.DataService.SSMarineAPI.GetLinkedBreakInPassageDetails(request, token);
                }
                catch (OperationCanceledException) //// if operation gets cancelled while getting records
                {
                    //// cancelToken handles messaging
                }

                if (response != null && response.Any())
                {
                    _linkedBreakInList = new List<BreakInHeaderResponseViewModel>(response.Select(x => new BreakInHeaderResponseViewModel(x, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Get VesModule AssociationDetail Request
        /// </summary>
        /// <returns></returns>
        private VesModuleAssociationDetail GetVesModuleAssociationRequest()
        {
            // The defect work order is the source side of an Original association to a sea
            // passage. RelatedId is left null so that no single passage is named.
            return new VesModuleAssociationDetail()
            {
                VesId = _vesselId,
                RelatedId = null,
                SourceId = _defectWorkOrderId,
                RelatedTo = EnumsHelper.GetKeyValue(DataEnumerations.VesselModuleAssociationTable.SeaPassage),
                SourceName = EnumsHelper.GetKeyValue(DataEnumerations.VesselModuleAssociationTable.DefectWorkOrder),
                AssociationTypeId = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.Original),
                IsSource = false
            };
        }

        /// <summary>
        /// Get Sea Passage Header Details
        /// </summary>
        /// <param name="token"> cancellation token</param>
        /// <returns></returns>
        private async Task GetSeaPassageHeaderDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                // Only the first linked break-in is used to look up the sea passage header.
                BreakInHeaderResponseViewModel selectedBreak = _linkedBreakInList.FirstOrDefault();
                if (selectedBreak != null)
                {
                    SeaPassageHeaderRequest request = new SeaPassageHeaderRequest()
                    {
                        VesId = selectedBreak.VesId,
                        PosId = selectedBreak.PosId
                    };

                    SeaPassageHeaderDetailResponse response = null;

                    try
                    {
                        response = await VMService.DataService.SSMarineAPI.GetSeaPassageHeaderDetails(request, token);
                    }
                    catch (OperationCanceledException) //// if operation gets cancelled while getting records
                    {
                        //// cancelToken handles messaging
                    }

                    if (response != null)
                    {
                        _seaPassageHeader = new SeaPassageHeaderDetailResponseViewModel(response, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// Get Vessel Header Detail
        /// </summary>
        /// <param name="vesselId"></param>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused; later calls only change its vessel
            // id. The refresh takes no cancellation token.
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            _vesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await _vesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }


        /// <summary>
        /// Get dropdown data
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetDropdownData(CancellationToken token)
        {
            // Requests the nature and cause attribute lists for defect work orders. The result is
            // handed to the job description step.
            List<DefectAttribute> filterRequest = new List<DefectAttribute>();
            filterRequest.Add(DefectAttribute.DefectWorkOrderCodeNature);
            filterRequest.Add(DefectAttribute.DefectWorkOrderCodeCause);

            AddIsBusy();

            try
            {
                _filter = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderAttribute(filterRequest, token);
            }
            catch (OperationCanceledException) //// if operation gets cancelled while getting records
            {
                //// cancelToken handles messaging
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Clear Linked Inspection Finding
        /// </summary>
        /// <returns></returns>
        private async Task ClearLinkedFinding()
        {
            // Looks up the first inspection-finding link in the COC details and loads that
            // finding. If the finding has no DateCleared yet, it is stamped with the report's
            // work-done date, or the current time when no report exists, flagged IsClearActions
            // and saved. A null result or zero affected records shows a failure notice. The method
            // replaces the current token first.
            if (DefectCOCDetails != null && DefectCOCDetails.Entity != null && DefectCOCDetails.Entity.LinkDetailList != null)
            {
                EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail finding = DefectCOCDetails.Entity.LinkDetailList.FirstOrDefault(x => x.AssociationTypeId == EnumsHelper.GetKeyValue(VesselModuleAssociationType.InspectionFindingLinked));
                string findingId = finding != null ? finding.SourceId : null;
                UpdateResponse<InspectionFindingLite> result = null;
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                try
                {
                    InspectionFindingLite findingEntity = null;
                    if (!string.IsNullOrWhiteSpace(findingId))
                    {
                        findingEntity = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingById(findingId, cancelToken);
                    }
                    if (findingEntity != null && !findingEntity.DateCleared.HasValue)
                    {
                        findingEntity.DateCleared = SharedData != null ? SharedData.ReportWorkDoneDate : DateTime.Now;
                        findingEntity.IsClearActions = true;
                        result = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionFinding(findingEntity, cancelToken);
                        if (result == null || result.RecordsAffected == 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Clear finding operation failed.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "Clear finding operation successful.");
                        }
                    }
                }
                catch (OperationCanceledException) //// if operation gets cancelled while getting records
                {
                    //// cancelToken handles messaging
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// To Save Executed
        /// </summary>
        private void SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Only a true Data value starts the post-save work.
            if (eventArgs != null && eventArgs.Data)
            {
                SaveExecutedAsync();
            }
        }

        /// <summary>
        /// Save Executed
        /// </summary>
        private async Task SaveExecutedAsync()
        {
            // The steps run in this order: upload attachments, save hazard-occurrence links,
            // broadcast messenger notifications, clear dirty state and close. The save callback
            // runs last, after closing, and only for a break-in passage.
            if (SharedData != null && SharedData.Entity != null)
            {
                await SaveDefectAttachments();
                await SaveOtherModuleAssociationLinks();
                // These two notifications are sent every time. The technical notification follows
                // only when the report is tied to a hotel defect work order.
                Messenger.Default.Send(true, "DefectReportWorkDoneToken");
                Messenger.Default.Send(true, "NewDefectAdded");
                if (!string.IsNullOrWhiteSpace(SharedData.HotelDefectWorkOrderId))
                {
                    Messenger.Default.Send(true, "TechnicalDefectReportWorkDone");
                }
                // Send Defect data in (SharedObject) to Hazocc view through messenger service
                if (_isFromBreakInPassage)
                {
                    // The token is the parent id followed by "CreateDefect", so only a listener
                    // registered for that parent receives it: parent id P7 gives "P7CreateDefect".
                    Messenger.Default.Send(_defectSharedObject, _parentId + "CreateDefect");
                }
                ClearAllIsDirty();
                ClearIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                CloseAfterSave();
                if (_isFromBreakInPassage && _onSaveAction != null)
                {
                    _onSaveAction();
                }
            }
        }

        /// <summary>
        /// Builds the hazard-occurrence link changes for the saved defect and prefers the report's
        /// DwoId when one is set. The current off-hire incident is added when it has no VmaId yet.
        /// Any other REF1 link with a different VmaId is marked deleted. For example, incident A
        /// with no VmaId and an existing REF1 link B with VmaId v1 add A as a new link and B as a
        /// deletion.
        /// </summary>
        public async Task SaveOtherModuleAssociationLinks()
        {
            if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.DwoId))
            {
                _defectWorkOrderId = SharedData.DwoId;
            }

            VesselModuleAssociationRequest linkRequest = new VesselModuleAssociationRequest();
            linkRequest.ModuleAssociations = new List<VesModuleAssociationDetail>();

            List<HazoccLinkResponseViewModel> hazoccToLink = new List<HazoccLinkResponseViewModel>();

            if (SharedData != null && SharedData.LinkedOffhireIncident != null)
            {
                if (string.IsNullOrWhiteSpace(SharedData.LinkedOffhireIncident.VmaId))
                {
                    hazoccToLink.Add(SharedData.LinkedOffhireIncident);
                }
                if (_linkedHazocc != null)
                {
                    foreach (var item in _linkedHazocc)
                    {
                        if (item.CategoryId == EnumsHelper.GetKeyValue(HazOccReportCodes.REF1) && item.VmaId != SharedData.LinkedOffhireIncident.VmaId)
                        {
                            item.IsDeleted = true;
                            hazoccToLink.Add(item);
                        }
                    }
                }
            }

            // The incident marked for removal is added as a deletion unless an entry with the same
            // VmaId is already in the list, so one association is never sent twice.
            if (SharedData != null && SharedData.OffhireIncidentForDelete != null && !hazoccToLink.Any(x => x.VmaId == SharedData.OffhireIncidentForDelete.VmaId))
            {
                SharedData.OffhireIncidentForDelete.IsDeleted = true;
                hazoccToLink.Add(SharedData.OffhireIncidentForDelete);
            }

            if (hazoccToLink != null)
            {
                foreach (var item in hazoccToLink)
                {
                    // Each entry makes the hazard occurrence the source and the defect work order
                    // the related item. Entries taken from the off-hire incident without a VmaId
                    // carry a blank VmaId.
                    linkRequest.ModuleAssociations.Add(new VesModuleAssociationDetail()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazoccLinked),
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectWorkOrder),
                        RelatedId = _defectWorkOrderId,
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Hazocc),
                        VesId = _vesselId,
                        SourceId = item.Identifier,
                        VmaId = item.VmaId,
                        IsDeleted = item.IsDeleted
                    });
                }
            }

            // The service is called only when at least one change exists. A non-null response
            // shows the success notice.
            if (linkRequest.ModuleAssociations != null && linkRequest.ModuleAssociations.Any())
            {
                UpdateResponse<bool> response = null;
                AddIsBusy();

                try
                {
                    // Runs under the token created most recently, in RefreshAsync or
                    // GetHeaderDetails.
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) //// if operation gets cancelled while getting records
                {
                    //// cancelToken handles messaging
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Links Updated successfully");
                }
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Unhooks the attachment handler and cleans up the child view models before releasing
            // the cached lists and the save callback, then runs the base cleanup. Because
            // _documents becomes null, a later refresh builds a fresh attachment collection.
            ClearAllIsDirty();
            if (_documents != null)
            {
                _documents.OnDocumentCollectionChanged -= RaiseCommandChanges;
                _documents.Cleanup();
                _documents = null;
            }

            if (_defectDetails != null)
            {
                _defectDetails = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_seaPassageHeader != null)
            {
                _seaPassageHeader.Cleanup();
                _seaPassageHeader = null;
            }
            if (_linkedBreakInList != null)
            {
                _linkedBreakInList.Clear();
                _linkedBreakInList = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_filter != null)
            {
                _filter.Clear();
                _filter = null;
            }
            _onSaveAction = null;
            base.Cleanup();
        }
        #endregion CustomMethod
    }
}
