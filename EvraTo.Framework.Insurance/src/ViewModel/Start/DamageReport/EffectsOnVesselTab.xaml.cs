/*
 * Backs a damage report tab titled "EFFECTS ON VESSEL". It holds the damage details passed in
 * through Refresh, keeps an attachment collection tied to that report's id, and offers commands to
 * edit the report and to export it as a PDF. Refresh stores the details and then rebuilds or
 * reloads the attachments, and attachment changes are forwarded to whoever set OnExternalChange.
 * Printing fetches the claim damage report definition, fills its claim, vessel and damage report
 * parameters from DamageDetails, and exports it with a progress indicator that is dropped when
 * progress completes or the export ends.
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
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Insurance.ViewModel.Start.DamageReport
{
    public class EffectsOnVesselTabViewModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// Invoked by RaiseExternalChange whenever the attachment collection reports a change;
        /// Cleanup sets it back to null.
        /// </summary>
        public Action OnExternalChange;

        /// <summary>
        /// Starts true, so editing is enabled unless the three-argument constructor passes false;
        /// CanEditDamageReport reads it through IsView.
        /// </summary>
        bool _isView = true;
        #endregion

        #region Constructor
        /// <summary>
        /// The vessel id kept here becomes the VesselId of every attachment collection
        /// InitialiseAttachments builds.
        /// </summary>
        public EffectsOnVesselTabViewModel(INavigationContext navigationContext, string vesselId)
            : base(navigationContext, "EFFECTS ON VESSEL", true, true)
        {
            _vesselId = vesselId;
        }
        /// <summary>
        /// Chains to the two-argument constructor first, so the vessel id is stored before the view
        /// flag replaces its default of true.
        /// </summary>
        public EffectsOnVesselTabViewModel(INavigationContext navigationContext, bool IsView, string vesselId) : this(navigationContext, vesselId)
        {
            _isView = IsView;
        }
        #endregion

        private string _vesselId;
        #region Properties

        /// <summary>
        /// Exists only while a print export runs: CreateProgess creates it and CleanupProgess
        /// clears it.
        /// </summary>
        ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }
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
        /// Set by Refresh; supplies the claim, vessel and report ids for printing, the SourceId for
        /// attachments and the payload for edit navigation.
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

        private DocumentDetailCollectionViewModel _effectsOnVesselAttachments;
        /// <summary>
        /// Holds the DamageReportId the current collection was built with. It is null both before
        /// the first build and after a build with no report id, which is why InitialiseAttachments
        /// also checks the collection itself for null.
        /// </summary>
        private string _attachmentSourceId;
        public DocumentDetailCollectionViewModel EffectsOnVesselAttachments
        {
            get { return _effectsOnVesselAttachments; }
            set { Set(() => EffectsOnVesselAttachments, ref _effectsOnVesselAttachments, value); }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _editDamageReportCommand;
        /// <summary>
        /// Built on first read and cached, with CanEditDamageReport as its enable check.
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
        /// Built on first read and cached; it runs PrintInsuranceClaimDamageReport and is enabled
        /// only while CanPrintInsuranceClaimDamageReport returns true.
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
        /// The check compares exact types, so a null parameter, another type or a subclass leaves
        /// DamageDetails unchanged; attachments are initialised in every case.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter.GetType() == typeof(InsuranceClaimDamageDetailsResponseViewModel))
            {
                DamageDetails = parameter as InsuranceClaimDamageDetailsResponseViewModel;
            }

            // Not awaited, so Refresh returns once InitialiseAttachments reaches its first await
            // and the collection may still be loading.
            InitialiseAttachments();
        }

        private bool CanPrintInsuranceClaimDamageReport()
        {
            // Both the details object and its Entity must be present for printing to be enabled.
            return DamageDetails != null && DamageDetails.Entity != null;
        }

        private void PrintInsuranceClaimDamageReport()
        {
            // Starts the export without awaiting it, so the command returns at once.
            PrintInsuranceClaimDamageReportAsync();
        }

        private async Task PrintInsuranceClaimDamageReportAsync()
        {
            // Busy state is added first and removed in the finally block, so it stays balanced
            // whether the export finishes, is cancelled or throws.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // One token serves both the definition lookup and the export, so cancelling it stops
            // whichever step is running.
            CancellationToken token = CreateCurrentCancelationToken();
            UserLoginLogDetail currentUser = VMService.SecurityService.UserLoginLogDetail;
            try
            {
                // A null definition leads to the warning below and no export.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.CLAIM_DAMAGEREPORT.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Each parameter is tested against all three markers with Contains rather than
                    // equality, so any name containing "@VesId" receives VesselId. If a name
                    // contained two markers, the later assignment would win, and a name containing
                    // none keeps its value.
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

                    // The indicator must exist before the export call receives it; one that is
                    // already present is reused.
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
                // Runs after success, cancellation or any other exception; CleanupProgess does
                // nothing if the completion handler has already dropped the indicator.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// The attachment collection is rebuilt whenever the DamageReportId differs from the one
        /// it was built with, which becomes its SourceId.
        /// </summary>
        async Task InitialiseAttachments()
        {
            // Example: the first call with DamageReportId "A" builds with SourceId "A". A later
            // call still on "A" skips this block and only refreshes. Switching to null details
            // compares "A" with null, so the old collection is cleaned up and a new one is built
            // with SourceId null.
            if (_effectsOnVesselAttachments == null || _attachmentSourceId != _damageDetails?.DamageReportId)
            {
                // The replaced collection is cleaned up before the new one takes its place.
                if (_effectsOnVesselAttachments != null)
                    _effectsOnVesselAttachments.Cleanup();
                _attachmentSourceId = _damageDetails?.DamageReportId;
                EffectsOnVesselAttachments = new DocumentDetailCollectionViewModel(
                                    NavigationContext,
                                    new AttachmentParameters()
                                    {
                                        DocumentSubModule = SubModule.VESSEL,
                                        Category = DocumentCategory.BATCH_STARTER_DOCUMENTS,
                                        DctId = DocumentCategoryType.DAMAGE_REPORT_EFFECTS_ON_VESSEL.GetKeyValue(),
                                        EtxId = "GLAS00000211",
                                        VesselId = _vesselId,
                                        SourceId = _damageDetails?.DamageReportId, ShowSuccessMessage = true
                                    });
            }

            // An existing report id means refresh. Null details or a blank or whitespace-only id,
            // which still became SourceId above, instead load module details, and that call is
            // awaited.
            if (_damageDetails != null && !string.IsNullOrWhiteSpace(_damageDetails.DamageReportId))
            {
                EffectsOnVesselAttachments.Refresh();
            }
            else
            {
                await EffectsOnVesselAttachments.GetModuleDetailForAttachment();
            }

            // Assigned on every call after loading, replacing any earlier handler, so a freshly
            // built collection is wired too.
            EffectsOnVesselAttachments.OnDocumentCollectionChanged = RaiseExternalChange;
        }
        private void RaiseExternalChange()
        {
            // Does nothing when no listener was set or after Cleanup has cleared it.
            if (OnExternalChange != null)
                OnExternalChange();
        }

        bool CanEditDamageReport()
        {
            // Editing is offered only while IsView is true.
            return IsView;
        }

        void EditDamageReport()
        {
            // Passes the current DamageDetails, which is null if Refresh has not yet received
            // details.
            VMService.ModuleNavigationService.Insurance.NavigateAddEditDamageReport(NavigationContext, DamageDetails);
        }

        void CreateProgess()
        {
            // The guard keeps one indicator and one subscription per export.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion drops the indicator, so the finally block of the print method later finds
            // nothing to clear.
            CleanupProgess();
        }
        void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribes before dropping the reference so the indicator keeps no handler
                // pointing back at this object.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion

        #region Action
        public override void Cleanup()
        {
            _editDamageReportCommand = null;
            // Cleared before the attachments are cleaned up, so RaiseExternalChange forwards
            // nothing from here on.
            OnExternalChange = null;
            // Details and attachments each get their own Cleanup before being dropped; the
            // attachment field is nulled directly, bypassing the property setter.
            if (DamageDetails != null)
            {
                DamageDetails.Cleanup();
                DamageDetails = null;
            }
            if (_effectsOnVesselAttachments != null)
            {
                _effectsOnVesselAttachments.Cleanup();
                _effectsOnVesselAttachments = null;
            }

            // Base cleanup runs last, after this class has released what it holds.
            base.Cleanup();
        }
        #endregion
    }
}
