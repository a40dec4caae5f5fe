/*
 * Backs a damage report tab titled "NATURE OF INCIDENT". Refresh takes in the damage details and
 * then builds or reloads an attachment collection keyed on their DamageReportId, forwarding
 * collection changes through OnExternalChange. Two commands act on the same details: one navigates
 * to the edit screen, and the other exports the claim damage report as a PDF with a short-lived
 * progress indicator. A parameterless constructor exists alongside the two that take a navigation
 * context and vessel id. Cleanup releases the details and attachments before clearing the listener
 * and calling the base cleanup.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.InsuranceClaim;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading;
using EvraTo.Framework.Common.Services.Default;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Insurance.ViewModel.Start.DamageReport
{
    public class NatureOfIncidentTabViewModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// Receives attachment change notifications through RaiseExternalChange; Cleanup clears it.
        /// </summary>
        public Action OnExternalChange;

        /// <summary>
        /// Defaults to true, so the edit command is enabled unless the three-argument constructor
        /// passes false.
        /// </summary>
        bool _isView = true;
        #endregion

        #region Constructor
        /// <summary>
        /// The vessel id stored here becomes the VesselId of each attachment collection
        /// InitialiseAttachments builds.
        /// </summary>
        public NatureOfIncidentTabViewModel(INavigationContext navigationContext, string vesselId)
            : base(navigationContext, "NATURE OF INCIDENT", true, true)
        {
            _vesselId = vesselId;
        }
        /// <summary>
        /// Runs the two-argument constructor first, then overrides the view flag.
        /// </summary>
        public NatureOfIncidentTabViewModel(INavigationContext navigationContext, bool IsView, string vesselId) : this(navigationContext, vesselId)
        {
            _isView = IsView;
        }

        /// <summary>
        /// Uses a context from NavigationContext.DesignContext() and sets no vessel id, so
        /// attachments built afterwards get a null VesselId.
        /// </summary>
        public NatureOfIncidentTabViewModel() : base(NavigationContext.DesignContext(), "NATURE OF INCIDENT", true, true)
        {
        }
        #endregion

        /// <summary>
        /// Non-null only during a print export: CreateProgess sets it and CleanupProgess clears it.
        /// </summary>
        ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        string _vesselId;
        #region Properties
        public bool IsView
        {
            get
            {
                return _isView;
            }
            set
            {
                _isView = value;
            }
        }
        /// <summary>
        /// Assigned by Refresh and read for printing, for the attachment SourceId and for edit
        /// navigation.
        /// </summary>
        InsuranceClaimDamageDetailsResponseViewModel _damageDetails;
        public InsuranceClaimDamageDetailsResponseViewModel DamageDetails
        {
            get { return _damageDetails; }
            set
            {
                Set(() => DamageDetails, ref _damageDetails, value);
            }
        }

        private DocumentDetailCollectionViewModel _natureOfIncidentAttachments;
        /// <summary>
        /// The DamageReportId the current collection was built with. It is null both before any
        /// build and after a build with a null id, which is why the collection's own null check is
        /// also needed.
        /// </summary>
        private string _attachmentSourceId;
        public DocumentDetailCollectionViewModel NatureOfIncidentAttachments
        {
            get { return _natureOfIncidentAttachments; }
            set { Set(() => NatureOfIncidentAttachments, ref _natureOfIncidentAttachments, value); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _editDamageReportCommand;
        /// <summary>
        /// Created on first access and cached; CanEditDamageReport decides whether it is enabled.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand EditDamageReportCommand
        {
            get
            {
                return _editDamageReportCommand
                       ?? (_editDamageReportCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                                          EditDamageReport,
                                          CanEditDamageReport));
            }
        }

        GalaSoft.MvvmLight.Command.RelayCommand _printInsuranceClaimDamageReportCommand;
        /// <summary>
        /// Created on first access and cached; it runs the PDF export and is enabled only while
        /// CanPrintInsuranceClaimDamageReport returns true.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand PrintInsuranceClaimListingReportCommand
        {
            get
            {
                return _printInsuranceClaimDamageReportCommand
                       ?? (_printInsuranceClaimDamageReportCommand = new GalaSoft.MvvmLight.Command.RelayCommand(
                                          PrintInsuranceClaimDamageReport,
                                          CanPrintInsuranceClaimDamageReport));
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Only an object whose runtime type is exactly
        /// InsuranceClaimDamageDetailsResponseViewModel replaces DamageDetails. Null or any other
        /// type, subclasses included, keeps the current value, and attachments are initialised
        /// regardless.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter.GetType() == typeof(InsuranceClaimDamageDetailsResponseViewModel))
            {
                DamageDetails = parameter as InsuranceClaimDamageDetailsResponseViewModel;
            }

            // The returned task is not awaited, so attachment loading can still be running when
            // Refresh returns.
            InitialiseAttachments();
        }

        private bool CanPrintInsuranceClaimDamageReport()
        {
            // Requires the details and their Entity; details without an Entity keep the print
            // command disabled.
            return DamageDetails != null && DamageDetails.Entity != null;
        }

        private void PrintInsuranceClaimDamageReport()
        {
            // Fires the export and returns without waiting for it.
            PrintInsuranceClaimDamageReportAsync();
        }

        private async Task PrintInsuranceClaimDamageReportAsync()
        {
            // Busy is raised before any work and lowered in finally, keeping the pair matched on
            // success, cancellation or error.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // The token is shared by the lookup and the export.
            CancellationToken token = CreateCurrentCancelationToken();
            UserLoginLogDetail currentUser = VMService.SecurityService.UserLoginLogDetail;
            try
            {
                // Fetches the report definition by the key value of CLAIM_DAMAGEREPORT; when
                // nothing comes back, the user sees a warning instead.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.CLAIM_DAMAGEREPORT.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Matching uses Contains, so "@IclId", "@VesId" and "@IdrId" also match longer
                    // names that include them. The three tests are independent, so a name
                    // containing two markers ends with the later value, and unmatched parameters
                    // keep theirs.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@IclId"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object> { DamageDetails.ClaimId };
                        }
                        if (reportParameter.ParameterName.Contains("@VesId"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object> { DamageDetails.VesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@IdrId"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object> { DamageDetails.DamageReportId };
                        }
                    }

                    // Created only when absent, and always before the export, which receives it.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
                
            }
            catch (OperationCanceledException)
            {
                //Ignore
            }
            finally
            {
                // Always runs; clearing progress here covers exports that end without raising
                // ProgressComplete, and does nothing if that event already cleared it.
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        bool CanEditDamageReport()
        {
            return IsView;
        }

        void EditDamageReport()
        {
            VMService.ModuleNavigationService.Insurance.NavigateAddEditDamageReport(NavigationContext, DamageDetails);
        }

        /// <summary>
        /// The attachment collection is rebuilt whenever the DamageReportId differs from the one
        /// it was built with, which becomes its SourceId.
        /// </summary>
        async Task InitialiseAttachments()
        {
            // Example: Refresh with DamageReportId "B" first builds a collection with SourceId
            // "B". Refreshing again with "B" reuses it. Refreshing with details whose id is null
            // compares "B" with null and rebuilds with SourceId null.
            if (_natureOfIncidentAttachments == null || _attachmentSourceId != _damageDetails?.DamageReportId)
            {
                // The old collection is cleaned up before it is replaced.
                if (_natureOfIncidentAttachments != null)
                    _natureOfIncidentAttachments.Cleanup();
                _attachmentSourceId = _damageDetails?.DamageReportId;
                // Assigning through the property lets bindings see the new collection.
                NatureOfIncidentAttachments = new DocumentDetailCollectionViewModel(
                                    NavigationContext,
                                    new AttachmentParameters()
                                    {
                                        DocumentSubModule = SubModule.VESSEL,
                                        Category = DocumentCategory.BATCH_STARTER_DOCUMENTS,
                                        DctId = DocumentCategoryType.DAMAGE_REPORT_NATURE_OF_INCIDENT.GetKeyValue(),
                                        EtxId = "GLAS00000211",
                                        VesselId = _vesselId,
                                        SourceId = _damageDetails?.DamageReportId, ShowSuccessMessage = true
                                    });
            }

            // A non-blank report id refreshes the collection. Null details, or an id that is empty
            // or only whitespace, load module details instead; only that branch is awaited.
            if (_damageDetails != null && !string.IsNullOrWhiteSpace(_damageDetails.DamageReportId))
            {
                NatureOfIncidentAttachments.Refresh();
            }
            else
            {
                await NatureOfIncidentAttachments.GetModuleDetailForAttachment();
            }

            // Plain assignment on each call replaces any earlier handler, so rebuilt and reused
            // collections both report to RaiseExternalChange once.
            NatureOfIncidentAttachments.OnDocumentCollectionChanged = RaiseExternalChange;
        }
        private void RaiseExternalChange()
        {
            // Skipped when nothing is listening, including after Cleanup.
            if (OnExternalChange != null)
                OnExternalChange();
        }
        void CreateProgess()
        {
            // Prevents a second indicator and a second handler subscription if one already exists.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion clears the indicator, leaving nothing for the finally block in the print
            // method to clear.
            CleanupProgess();
        }
        void CleanupProgess()
        {
            if (Progress != null)
            {
                // The handler is detached before the reference is dropped.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion

        #region Action
        public override void Cleanup()
        {
            // Dropping the cached command means a later read builds a fresh one.
            _editDamageReportCommand = null;
            if (DamageDetails != null)
            {
                DamageDetails.Cleanup();
                DamageDetails = null;
            }
            if (_natureOfIncidentAttachments != null)
            {
                _natureOfIncidentAttachments.Cleanup();
                _natureOfIncidentAttachments = null;
            }
            // Cleared only after the attachments are cleaned up, so the listener is still set
            // while that cleanup runs.
            OnExternalChange = null;
            // The base cleanup comes last.
            base.Cleanup();
        }
        #endregion
    }
}
