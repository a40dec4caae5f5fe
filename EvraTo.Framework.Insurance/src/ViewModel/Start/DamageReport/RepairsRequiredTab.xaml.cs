/*
 * Backs a damage report tab titled "REPAIRS REQUIRED". It keeps the damage details delivered by
 * Refresh, an attachment collection built for their DamageReportId and the vessel id given at
 * construction, and a lazily created command for editing and one for printing. Refresh updates the
 * details and then starts attachment loading without waiting for it; later attachment changes
 * reach OnExternalChange. Printing fetches the claim damage report definition, sets its claim,
 * vessel and report parameters from DamageDetails, and exports a PDF while a progress indicator
 * exists. Cleanup lets go of the details and attachments before the base cleanup.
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
using EvraTo.Contracts.DtoClasses.ReportLightTypes;

namespace EvraTo.Framework.Insurance.ViewModel.Start.DamageReport
{
    public class RepairsRequiredTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Called through RaiseExternalChange when the attachment collection changes; Cleanup
        /// resets it to null.
        /// </summary>
        public Action OnExternalChange;

        /// <summary>
        /// Supplies VesselId to every attachment collection InitialiseAttachments creates.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// Present only while an export runs: CreateProgess sets it and CleanupProgess clears it.
        /// </summary>
        ProgressIndicator _progress;
        InsuranceClaimDamageDetailsResponseViewModel _damageDetails;
        DocumentDetailCollectionViewModel _repairsRequiredAttachments;
        /// <summary>
        /// The DamageReportId the live collection was built with. It is null both before the first
        /// build and after a build without an id, so InitialiseAttachments also checks whether the
        /// collection exists.
        /// </summary>
        string _attachmentSourceId;
        GalaSoft.MvvmLight.Command.RelayCommand _editDamageReportCommand;
        /// <summary>
        /// True unless the three-argument constructor passes false; it drives CanEditDamageReport.
        /// </summary>
        bool _isView = true;
        GalaSoft.MvvmLight.Command.RelayCommand _printInsuranceClaimDamageReportCommand;

        /// <summary>
        /// Keeps only the vessel id and leaves the view flag at its default.
        /// </summary>
        public RepairsRequiredTabViewModel(INavigationContext navigationContext, string vesselId)
            : base(navigationContext, "REPAIRS REQUIRED", true, true)
        {
            _vesselId = vesselId;
        }
        /// <summary>
        /// Chains to the two-argument constructor, then overrides the view flag.
        /// </summary>
        public RepairsRequiredTabViewModel(INavigationContext navigationContext, bool IsView, string vesselId) : this(navigationContext, vesselId)
        {
            _isView = IsView;
        }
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
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public InsuranceClaimDamageDetailsResponseViewModel DamageDetails
        {
            get { return _damageDetails; }
            set
            {
                Set(() => DamageDetails, ref _damageDetails, value);
            }
        }

        public DocumentDetailCollectionViewModel RepairsRequiredAttachments
        {
            get { return _repairsRequiredAttachments; }
            set { Set(() => RepairsRequiredAttachments, ref _repairsRequiredAttachments, value); }
        }

        /// <summary>
        /// Lazily created and cached; its enable check is CanEditDamageReport.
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

        /// <summary>
        /// Lazily created and cached; it runs the PDF export and is enabled only while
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
        /// DamageDetails changes only for a non-null parameter of exactly this type, not a subclass
        /// or anything else; attachments are initialised either way.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter!=null && parameter.GetType() == typeof(InsuranceClaimDamageDetailsResponseViewModel))
            {
                DamageDetails = parameter as InsuranceClaimDamageDetailsResponseViewModel;
            }

            // Not awaited, so loading can continue after Refresh returns.
            InitialiseAttachments(); 
        }

        private bool CanPrintInsuranceClaimDamageReport()
        {
            // Printing needs both the details and their Entity.
            return DamageDetails != null && DamageDetails.Entity != null;
        }

        private void PrintInsuranceClaimDamageReport()
        {
            // Launches the export without waiting for its result.
            PrintInsuranceClaimDamageReportAsync();
        }

        private async Task PrintInsuranceClaimDamageReportAsync()
        {
            // Busy is raised here and lowered in finally, so the count stays matched whatever
            // happens in between.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // This token is handed to both the lookup and the export.
            CancellationToken token = CreateCurrentCancelationToken();
            UserLoginLogDetail currentUser = VMService.SecurityService.UserLoginLogDetail;
            try
            {
                // Looks up the definition by the key value of CLAIM_DAMAGEREPORT; a null result
                // shows a warning and skips the export.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.CLAIM_DAMAGEREPORT.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Every parameter is checked against all three markers with Contains. For
                    // example, a parameter named "@IdrId" gets DamageReportId, while one matching
                    // no marker is left as it was. If a name held two markers, the later check
                    // would decide its value.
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

                    // The indicator is created before the export receives it and reused if one
                    // already exists.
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
                // Cleanup of busy state and progress runs on every exit path; CleanupProgess is a
                // no-op when ProgressComplete already cleared the indicator.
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
            // Example: details with DamageReportId "C" build a collection with SourceId "C". A
            // second Refresh with "C" reuses it. Moving to details with a different id "D" cleans
            // up the "C" collection and builds a new one for "D".
            if (_repairsRequiredAttachments == null || _attachmentSourceId != _damageDetails?.DamageReportId)
            {
                if (_repairsRequiredAttachments != null)
                    _repairsRequiredAttachments.Cleanup();
                // Recorded before the build so the next call can compare against it.
                _attachmentSourceId = _damageDetails?.DamageReportId;
                RepairsRequiredAttachments = new DocumentDetailCollectionViewModel(
                                    NavigationContext,
                                    new AttachmentParameters()
                                    {
                                        DocumentSubModule = SubModule.VESSEL,
                                        Category = DocumentCategory.BATCH_STARTER_DOCUMENTS,
                                        DctId = DocumentCategoryType.DAMAGE_REPORT_REPAIRS_REQUIRED.GetKeyValue(),
                                        EtxId = "GLAS00000211",
                                        VesselId = _vesselId,
                                        SourceId = _damageDetails?.DamageReportId, ShowSuccessMessage = true
                                    });
            }

            // A non-blank id refreshes the existing data. Null details or a blank or
            // whitespace-only id load module details instead, and only that path is awaited.
            if (_damageDetails != null && !string.IsNullOrWhiteSpace(_damageDetails.DamageReportId))
            {
                RepairsRequiredAttachments.Refresh();
            }
            else
            {
                await RepairsRequiredAttachments.GetModuleDetailForAttachment();
            }

            // Set on every call, replacing rather than adding a handler, so whichever collection
            // is current reports to RaiseExternalChange.
            RepairsRequiredAttachments.OnDocumentCollectionChanged = RaiseExternalChange;
        }
        private void RaiseExternalChange()
        {
            // No call is made when no listener is assigned or after Cleanup.
            if (OnExternalChange != null)
                OnExternalChange();
        }

        bool CanEditDamageReport()
        {
            // Enabled exactly while IsView is true.
            return IsView;
        }

        void EditDamageReport()
        {
            // Navigates with the current DamageDetails, which is null until Refresh has supplied
            // details.
            VMService.ModuleNavigationService.Insurance.NavigateAddEditDamageReport(NavigationContext, DamageDetails);
        }

        void CreateProgess()
        {
            // At most one indicator and one handler subscription exist at a time.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion clears the indicator, so the later finally call finds nothing to do.
            CleanupProgess();
        }
        void CleanupProgess()
        {
            if (Progress != null)
            {
                // Detaching before clearing leaves the indicator with no handler pointing back
                // here.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion

        #region Action
        public override void Cleanup()
        {
            _editDamageReportCommand = null;
            // Cleared first, so no attachment change is forwarded from this point on.
            OnExternalChange = null;
            if (DamageDetails != null)
            {
                DamageDetails.Cleanup();
                DamageDetails = null;
            }
            // The attachment field is nulled directly after its own Cleanup, without going through
            // the property setter.
            if (_repairsRequiredAttachments != null)
            {
                _repairsRequiredAttachments.Cleanup();
                _repairsRequiredAttachments = null;
            }

            // Runs after this class has released its details and attachments.
            base.Cleanup();
        }
        #endregion
    }
}
