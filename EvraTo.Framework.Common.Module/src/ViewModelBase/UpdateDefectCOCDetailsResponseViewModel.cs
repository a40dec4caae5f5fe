/*
 * Wraps an UpdateDefectCOCDetailsResponse entity for a defect's class and flag approval form. Most
 * properties read and write the entity directly and mark the wrapper dirty when a value really
 * changes, while paired Yes/No booleans mirror each nullable answer for radio-style binding.
 * OnInitialised seeds those mirrors and snapshots both expiry dates at construction; a later
 * change to an issued expiry date is compared with that snapshot to flag it, demand a comment and
 * clear the current one. CreateCOCValidations registers chained rules, each answer being required
 * only when the previous answer in its chain is true. Commands open the attachments dialog or load
 * linked findings and certificates into callouts, and Cleanup releases callbacks, commands and
 * child lists before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkCertificate;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using VDSC = EvraTo.DataServices.Shared.Contracts;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UpdateDefectCOCDetailsResponseViewModel : BaseEntityWrapper<UpdateDefectCOCDetailsResponse>
    {
        /// <summary>
        /// Every instance runs OnInitialised right after the base constructor, so the Yes/No
        /// mirrors, the date snapshots and IsCommentRequired reflect the entity as loaded.
        /// </summary>
        public UpdateDefectCOCDetailsResponseViewModel(UpdateDefectCOCDetailsResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Must run after base construction because it reads the entity through the wrapper
            // properties, which return null or 0 while Entity is null.
            OnInitialised();
        }

        /// <summary>
        /// Assigned by the owner; Cleanup sets it to null so this view model stops holding the
        /// owner's delegate.
        /// </summary>
        public Action OnClassApprovalChanged;

        /// <summary>
        /// Invoked through OnIsRelevantClassStatusChangedChanged whenever
        /// IsRelevantClassStatusChanged takes a new value on the entity; Cleanup clears it.
        /// </summary>
        public Action OnCertificateRequiredChanged;

        #region Members

        /// <summary>
        /// Receives the comment that UpdateComment removes from the entity after an issued expiry
        /// date changes; a blank comment is never moved here.
        /// </summary>
        private string _tempComment;

        /// <summary>
        /// COCExpiryDate as loaded; OnCOCExpiryDateChanged compares every later value against it,
        /// and nothing in this class refreshes it after OnInitialised.
        /// </summary>
        private DateTime? _tempDate;

        /// <summary>
        /// FlagExpiryDate as loaded, used by OnFlagExpiryDateChanged the same way as _tempDate.
        /// </summary>
        private DateTime? _tempFlagDate;

        private RelayCommand _openAttachmentsCommand;

        private RelayCommand _openFindingCommand;

        private RelayCommand _openCertificateCommand;

        private RelayCommand _toggleClassApprovalCommand;

        private RelayCommand _toggleFlagApprovalCommand;
        private RelayCommand _toggleAttachmentLinksCommand;

        #endregion Members

        #region Propert /Commands


        /// <summary>
        /// Built on first access and cached; it can execute only while DWC_ID is not blank. Cleanup
        /// nulls the field, so a later access builds a new command.
        /// </summary>
        public RelayCommand OpenAttachmentsCommand => _openAttachmentsCommand
           ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments, CanOpenAttachments));

        /// <summary>
        /// Can execute only when the entity reports at least one linked finding; with no entity the
        /// count reads 0 and the command is disabled.
        /// </summary>
        public RelayCommand OpenFindingCommand => _openFindingCommand
         ?? (_openFindingCommand = new RelayCommand(OpenFinding, CanOpenFinding));

        /// <summary>
        /// Can execute only when the entity reports at least one linked certificate, using the same
        /// 0 fallback as LinkCertificateCount.
        /// </summary>
        public RelayCommand OpenCertificateCommand => _openCertificateCommand
         ?? (_openCertificateCommand = new RelayCommand(OpenCertificate, CanOpenCertificate));

        /// <summary>
        /// The three toggle commands have no can-execute check; each only sets the two selection
        /// flags that decide which section is shown.
        /// </summary>
        public RelayCommand ToggleClassApprovalCommand => _toggleClassApprovalCommand
        ?? (_toggleClassApprovalCommand = new RelayCommand(ToggleClassApproval));

        public RelayCommand ToggleFlagApprovalCommand => _toggleFlagApprovalCommand
        ?? (_toggleFlagApprovalCommand = new RelayCommand(ToggleFlagApproval));

        public RelayCommand ToggleAttachmentLinksCommand => _toggleAttachmentLinksCommand
        ?? (_toggleAttachmentLinksCommand = new RelayCommand(ToggleAttachmentLinks));

        #endregion Propert /Commands


        /// <summary>
        /// Needs a comment when either expiry date has been flagged as changed or when class or
        /// flag approval is answered No; an unanswered (null) approval does not count. Example:
        /// IsClassApprovalRequired false with no date change gives true.
        /// </summary>
        private void SetIsCommentRequired()
        {
            // Same condition as the Comment validation rule in CreateCOCValidations, so the
            // required marker and the validation error agree.
            IsCommentRequired = ExpiryDateChanged
                || FlagExpiryDateChanged
                || (IsClassApprovalRequired != null && !IsClassApprovalRequired.Value) || (IsFlagApprovalRequired != null && !IsFlagApprovalRequired.Value);
        }

        /// <summary>
        /// Opens the attachments dialog for this record, with ID as parent and DWC_ID both as
        /// source and as the SourceId inside the attachment parameters.
        /// </summary>
        private void OpenAttachments()
        {
            var dicPara = new Dictionary<string, object>
            {
                {"ParentId",   ID },
                { "SourceId", DWC_ID },
                {"AttachmentParameters", GetAttachmentParameters(DWC_ID)}
            };
            VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(NavigationContext, dicPara);
        }

        private bool CanOpenAttachments()
        {
            // DWC_ID is the attachments' source key, so without it there is nothing to open.
            return !string.IsNullOrWhiteSpace(DWC_ID);
        }

        /// <summary>
        /// Loads the inspection findings linked to the defect and shows them in the finding callout.
        /// </summary>
        private async void OpenFinding()
        {
            // Runs before the callout opens so the list is filled first; if DwoId is blank or the
            // load is cancelled, the callout still opens and shows whatever FindingList held
            // before.
            await GetDefectFindingDetails(CancellationToken.None);
            IsFindingCalloutOpen = true;
        }

        private bool CanOpenFinding()
        {
            // Uses the count stored on the entity, not the loaded FindingList, so it works before
            // any finding has been loaded.
            return LinkFindingCount > 0;
        }

        /// <summary>
        /// Loads the certificates linked to the defect and shows them in the certificate callout.
        /// </summary>
        private async void OpenCertificate()
        {
            // Loads before opening, with the same behaviour as OpenFinding when the load is
            // skipped or cancelled.
            await GetDefectCertificateDetails(CancellationToken.None);
            IsCertificatesCalloutOpen = true;
        }

        private bool CanOpenCertificate()
        {
            return LinkCertificateCount > 0;
        }

        /// <summary>
        /// Passed to every finding item as OnNavigate, so the callout closes when the user leaves
        /// it from an item.
        /// </summary>
        private void CloseFindingCallout()
        {
            IsFindingCalloutOpen = false;
        }

        /// <summary>
        /// Passed to every certificate item as OnNavigate, for the same reason as
        /// CloseFindingCallout.
        /// </summary>
        private void CloseCertificateCallout()
        {
            IsCertificatesCalloutOpen = false;
        }

        /// <summary>
        /// Shows the class approval questions: neither the flag approval nor the attachment links are
        /// selected.
        /// </summary>
        private void ToggleClassApproval()
        {
            // Two flags encode three sections: both false means class approval, and the other
            // toggles set exactly one of them.
            IsFlagApprovalSelected = false;
            IsAttachmentLinksSelected = false;
        }

        private void ToggleFlagApproval()
        {
            // Flag approval section: IsFlagApprovalSelected true, attachment links false.
            IsFlagApprovalSelected = true;
            IsAttachmentLinksSelected = false;
        }

        private void ToggleAttachmentLinks()
        {
            // Attachment links section: IsAttachmentLinksSelected true, flag approval false; none
            // of the toggles sets both flags to true.
            IsFlagApprovalSelected = false;
            IsAttachmentLinksSelected = true;
        }

        /// <summary>
        /// Loads the inspection findings linked to DwoId on vessel VesId and replaces FindingList
        /// with a new view model per item. A blank DwoId returns at once and leaves the list as it
        /// was.
        /// </summary>
        private async Task GetDefectFindingDetails(CancellationToken token)
        {
            if (string.IsNullOrWhiteSpace(DwoId))
                return;

            List<InspectionFindingDetailSearchResponse> cocDetail = null;

            // The busy count is raised before the call and lowered in finally, so the indicator is
            // released on success, cancellation or any other exception.
            AddIsBusy();
            try
            {
                // A cancellation is swallowed and leaves cocDetail null, which keeps the previous
                // list; any other exception still propagates once the busy count is lowered.
                cocDetail = await VMService.DataService.VesselPMSService.GetLinkedInspectionDefectCOCDetails(DwoId, VesId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A new collection replaces the old one rather than being merged into it, so each load
            // shows exactly the latest server result.
            if (cocDetail != null)
                FindingList = new SpecialisedObservableCollection<InspectionFindingDetailSearchResponseViewModel>(NavigationContext, cocDetail.Select(x => new InspectionFindingDetailSearchResponseViewModel(x, NavigationContext, false)
                {
                    OnNavigate = CloseFindingCallout
                }));
        }

        /// <summary>
        /// Same flow as GetDefectFindingDetails, but for certificates linked to DwoId, filling
        /// CertificateList.
        /// </summary>
        private async Task GetDefectCertificateDetails(CancellationToken token)
        {
            if (string.IsNullOrWhiteSpace(DwoId))
                return;

            List<CertificatePreview> cocDetail = null;

            // Paired with RemoveIsBusy in finally, as in GetDefectFindingDetails.
            AddIsBusy();
            try
            {
                cocDetail = await VMService.DataService.VesselPMSService.GetLinkedCertificateDefectCOCDetails(DwoId, VesId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Wraps each CertificatePreview, with the navigation context as first argument here,
            // and wires its OnNavigate to close the certificate callout.
            if (cocDetail != null)
                CertificateList = new SpecialisedObservableCollection<CommonVesselCertificatePreviewViewModel>(NavigationContext, cocDetail.Select(x => new CommonVesselCertificatePreviewViewModel(NavigationContext, x, false)
                {
                    OnNavigate = CloseCertificateCallout
                }));
        }

        /// <summary>
        /// Builds the fixed attachment settings for the defect certificate association category;
        /// only SourceId varies, taken from the caller, and EtxId is a fixed identifier passed as
        /// is.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string dwcId)
        {
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.DefectCOCDetails,
                Category = DocumentCategory.DefectCertificateAssociation,
                SourceId = dwcId,
                IsLinkButtonVisible = false,
                EtxId = "GLAS00000181"
            };
        }

        /// <summary>
        /// Turns the two radio mirrors back into the nullable entity value: Yes wins (true), else
        /// No gives false, and neither selected gives null. Example: Yes false, No true sets false.
        /// </summary>
        private void SetIsRelevantClassStatusChanged()
        {
            IsRelevantClassStatusChanged = IsRelevantClassStatusChangedYes ? true : IsRelevantClassStatusChangedNo ? false : null;
        }

        /// <summary>
        /// Registers rule lambdas that are evaluated against current values each time validation
        /// runs, so they apply only after this method has been called. Class chain: class approval,
        /// informed class society, condition of class required, COC issued, COC expiry date. Flag
        /// chain: flag approval (only when class approval is true), informed vessel flag, flag
        /// dispensation, COE issued, flag expiry date.
        /// </summary>
        public void CreateCOCValidations()
        {
            // The expiry date is required only when IsCOCIssued is true; null or false IsCOCIssued
            // never raises this error.
            AddPropertyValidation(() => COCExpiryDate, () => IsCOCIssued.GetValueOrDefault() && COCExpiryDate == null ? string.Format("{0} cannot be blank", "Expiry Date") : null);
            // The head of both chains, so this rule fails whenever the answer is still null.
            AddPropertyValidation(() => IsClassApprovalRequired, () => IsClassApprovalRequired == null ? "Confirmation required on class approval is required or not." : null);
            // Each following rule fires only when the previous answer is exactly true; a No or
            // unanswered previous answer leaves this one optional.
            AddPropertyValidation(() => HasInformedClassSociety, () => IsClassApprovalRequired == true && HasInformedClassSociety == null ? "Confirmation required on Class Society has been informed about this defect or not." : null);
            AddPropertyValidation(() => IsConditionOfClassRequired, () => HasInformedClassSociety == true && IsConditionOfClassRequired == null ? "Confirmation required on condition of class is required or not." : null);
            AddPropertyValidation(() => IsCOCIssued, () => IsConditionOfClassRequired == true && IsCOCIssued == null ? "Confirmation required on condition of class is issued or not." : null);
            // Reads as (no date flagged and neither approval answered No) or a non-blank comment
            // gives no error, because && binds tighter than ||. Example: IsFlagApprovalRequired
            // false and Comment empty yields "Comment required".
            AddPropertyValidation(() => Comment, () => !ExpiryDateChanged && !FlagExpiryDateChanged && ((IsClassApprovalRequired == null || IsClassApprovalRequired == true) && (IsFlagApprovalRequired == null || IsFlagApprovalRequired == true)) || (!string.IsNullOrWhiteSpace(Comment)) ? null : "Comment required");
            AddPropertyValidation(() => FlagExpiryDate, () => IsCOEIssued.GetValueOrDefault() && FlagExpiryDate == null ? string.Format("{0} cannot be blank", "Flag Expiry Date") : null);
            // The flag chain starts from IsClassApprovalRequired being true, not from a separate
            // flag question.
            AddPropertyValidation(() => IsFlagApprovalRequired, () => IsClassApprovalRequired == true && IsFlagApprovalRequired == null ? "Confirmation required on Flag Approval is required or not." : null);
            AddPropertyValidation(() => HasInformedVesselFlag, () => IsFlagApprovalRequired == true && HasInformedVesselFlag == null ? "Confirmation required on Flag Approval has been informed about this defect or not." : null);
            AddPropertyValidation(() => IsFlagDispensationRequired, () => HasInformedVesselFlag == true && IsFlagDispensationRequired == null ? "Confirmation required on flag dispensation is required or not." : null);
            AddPropertyValidation(() => IsCOEIssued, () => IsFlagDispensationRequired == true && IsCOEIssued == null ? "Confirmation required on flag dispensations is issued or not." : null);
        }
        /// <summary>
        /// Moves a non-blank comment into _tempComment and clears it, so the comment rule asks for
        /// a fresh one after an issued expiry date changes; a blank comment is left alone.
        /// </summary>
        private void UpdateComment()
        {
            if (string.IsNullOrWhiteSpace(Comment))
                return;

            _tempComment = Comment;
            // Goes through the Comment setter, so the entity is updated and marked dirty like any
            // user edit.
            Comment = null;
        }

        /// <summary>
        /// Called by the base class to store the entity; the service result is returned unchanged
        /// to the caller.
        /// </summary>
        protected override Task<VDSC.UpdateResponse<UpdateDefectCOCDetailsResponse>> ExecuteSave(UpdateDefectCOCDetailsResponse entity, CancellationToken token)
        {
            return VMService.DataService.VesselPMSService.UpdateDefectCOCDetails(entity, true, token);
        }


        /// <summary>
        /// Releases callbacks and commands, cleans up the child lists, then lets the base class
        /// clean up last, after this class no longer needs base state.
        /// </summary>
        public override void Cleanup()
        {
            #region Actions

            OnClassApprovalChanged = null;

            OnCertificateRequiredChanged = null;

            #endregion Actions
            #region Commands

            // Nulling the command fields only drops the cache; the lazy getters would build new
            // commands if accessed again.
            _openAttachmentsCommand = null;

            _openFindingCommand = null;

            _openCertificateCommand = null;

            _toggleAttachmentLinksCommand = null;

            _toggleClassApprovalCommand = null;

            _toggleFlagApprovalCommand = null;

            #endregion Commands
            #region ViewModels

            // Each child list is cleaned up before it is dropped, so its item view models release
            // their own resources.
            if (FindingList != null)
            {
                FindingList.Cleanup();
                FindingList = null;
            }

            if (CertificateList != null)
            {
                CertificateList.Cleanup();
                CertificateList = null;
            }

            #endregion ViewModels


            // Runs last so the base cleanup happens after this class's own members are released.
            base.Cleanup();
        }

        /// <summary>
        /// All entity-backed properties follow one pattern: with no entity the getter returns null
        /// or 0 and the setter does nothing; otherwise the entity is written and marked dirty only
        /// when the value differs, and a change notification is raised either way.
        /// </summary>
        public bool? IsFlagApprovalRequired
        {
            get => Entity?.IsFlagApprovalRequired;
            set
            {
                if (Entity == null)
                    return;

                // Object.Equals compares the boxed nullable values, so null against null counts as
                // equal and does not mark the wrapper dirty.
                if (!Object.Equals(Entity.IsFlagApprovalRequired, value))
                {
                    Entity.IsFlagApprovalRequired = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsFlagApprovalRequired);
            }
        }

        /// <summary>
        /// Second answer in the flag chain; its validation applies only when IsFlagApprovalRequired
        /// is true.
        /// </summary>
        public bool? HasInformedVesselFlag
        {
            get => Entity?.HasInformedVesselFlag;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.HasInformedVesselFlag, value))
                {
                    Entity.HasInformedVesselFlag = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HasInformedVesselFlag);
            }
        }

        /// <summary>
        /// Final answer in the flag chain; when true, FlagExpiryDate becomes required and flag date
        /// edits can raise FlagExpiryDateChanged.
        /// </summary>
        public bool? IsCOEIssued
        {
            get => Entity?.IsCOEIssued;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.IsCOEIssued, value))
                {
                    Entity.IsCOEIssued = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsCOEIssued);
            }
        }

        /// <summary>
        /// Head of both validation chains; a false value on its own makes a comment required.
        /// </summary>
        public bool? IsClassApprovalRequired
        {
            get => Entity?.IsClassApprovalRequired;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.IsClassApprovalRequired, value))
                {
                    Entity.IsClassApprovalRequired = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsClassApprovalRequired);
            }
        }

        /// <summary>
        /// Second answer in the class chain, checked only when IsClassApprovalRequired is true.
        /// </summary>
        public bool? HasInformedClassSociety
        {
            get => Entity?.HasInformedClassSociety;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.HasInformedClassSociety, value))
                {
                    Entity.HasInformedClassSociety = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HasInformedClassSociety);
            }
        }

        /// <summary>
        /// When true, COCExpiryDate becomes required and COC date edits can raise
        /// ExpiryDateChanged.
        /// </summary>
        public bool? IsCOCIssued
        {
            get => Entity?.IsCOCIssued;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.IsCOCIssued, value))
                {
                    Entity.IsCOCIssued = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsCOCIssued);
            }
        }

        /// <summary>
        /// Unlike most properties, a real change also notifies the owner through
        /// OnCertificateRequiredChanged; setting the same value notifies only bindings.
        /// </summary>
        public bool? IsRelevantClassStatusChanged
        {
            get => Entity?.IsRelevantClassStatusChanged;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.IsRelevantClassStatusChanged, value))
                {
                    Entity.IsRelevantClassStatusChanged = value;
                    AddConditionalIsDirty();
                    // Called after the entity is updated, so the owner's callback reads the new
                    // value.
                    OnIsRelevantClassStatusChangedChanged();
                }

                RaisePropertyChanged(() => IsRelevantClassStatusChanged);
            }
        }

        /// <summary>
        /// A real change runs OnCOCExpiryDateChanged after the entity holds the new date, which is
        /// what that method compares with the snapshot.
        /// </summary>
        public DateTime? COCExpiryDate
        {
            get => Entity?.COCExpiryDate;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.COCExpiryDate, value))
                {
                    Entity.COCExpiryDate = value;
                    AddConditionalIsDirty();
                    OnCOCExpiryDateChanged();

                }

                RaisePropertyChanged(() => COCExpiryDate);
            }
        }

        /// <summary>
        /// Required by the comment validation rule when a date change or a No approval is present;
        /// UpdateComment may clear it.
        /// </summary>
        public string Comment
        {
            get => Entity?.Comment;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.Comment, value))
                {
                    Entity.Comment = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Comment);
            }
        }

        /// <summary>
        /// Key used by both linked-detail loads; while blank they return without calling the
        /// service.
        /// </summary>
        public string DwoId
        {
            get => Entity?.DwoId;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.DwoId, value))
                {
                    Entity.DwoId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DwoId);
            }
        }

        /// <summary>
        /// Passed with DwoId to both linked-detail service calls.
        /// </summary>
        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.VesId, value))
                {
                    Entity.VesId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesId);
            }
        }

        /// <summary>
        /// Source key for attachments; OpenAttachmentsCommand is disabled while it is blank.
        /// </summary>
        public string DWC_ID
        {
            get => Entity?.DWC_ID;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.DWC_ID, value))
                {
                    Entity.DWC_ID = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DWC_ID);
            }
        }
        /// <summary>
        /// Drives CanOpenFinding; the getter falls back to 0 when there is no entity.
        /// </summary>
        public int LinkFindingCount
        {
            get => Entity?.LinkFindingCount ?? 0;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.LinkFindingCount, value))
                {
                    Entity.LinkFindingCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LinkFindingCount);
            }
        }
        /// <summary>
        /// Drives CanOpenCertificate, with the same 0 fallback.
        /// </summary>
        public int LinkCertificateCount
        {
            get => Entity?.LinkCertificateCount ?? 0;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.LinkCertificateCount, value))
                {
                    Entity.LinkCertificateCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LinkCertificateCount);
            }
        }
        /// <summary>
        /// Returns 0 when there is no entity; setting it follows the usual dirty-marking pattern.
        /// </summary>
        public int AttachmentCount
        {
            get => Entity?.AttachmentCount ?? 0;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.AttachmentCount, value))
                {
                    Entity.AttachmentCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AttachmentCount);
            }
        }
        public string COCStatusId
        {
            get => Entity?.COCStatusId;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.COCStatusId, value))
                {
                    Entity.COCStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => COCStatusId);
            }
        }
        /// <summary>
        /// Third answer in the flag chain; when true, IsCOEIssued becomes required.
        /// </summary>
        public bool? IsFlagDispensationRequired
        {
            get => Entity?.IsFlagDispensationRequired;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.IsFlagDispensationRequired, value))
                {
                    Entity.IsFlagDispensationRequired = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsFlagDispensationRequired);
            }
        }

        /// <summary>
        /// A real change runs OnFlagExpiryDateChanged after the entity is updated, mirroring
        /// COCExpiryDate.
        /// </summary>
        public DateTime? FlagExpiryDate
        {
            get => Entity?.FlagExpiryDate;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.FlagExpiryDate, value))
                {
                    Entity.FlagExpiryDate = value;
                    AddConditionalIsDirty();
                    OnFlagExpiryDateChanged();
                }

                RaisePropertyChanged(() => FlagExpiryDate);
            }
        }
        public string FlagStatusId
        {
            get => Entity?.FlagStatusId;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.FlagStatusId, value))
                {
                    Entity.FlagStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FlagStatusId);
            }
        }

        /// <summary>
        /// Third answer in the class chain; when true, IsCOCIssued becomes required.
        /// </summary>
        public bool? IsConditionOfClassRequired
        {
            get => Entity?.IsConditionOfClassRequired;
            set
            {
                if (Entity == null)
                    return;

                if (!Object.Equals(Entity.IsConditionOfClassRequired, value))
                {
                    Entity.IsConditionOfClassRequired = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsConditionOfClassRequired);
            }
        }


        #region Methods

        #region Members

        /// <summary>
        /// Yes/No pairs mirror each nullable answer for binding: true sets Yes, false sets No, null
        /// leaves both false. Their setters do not write back to the entity.
        /// </summary>
        private bool _isFlagApprovalRequiredYes;

        private bool _isFlagApprovalRequiredNo;

        private bool _hasInformedVesselFlagYes;

        private bool _hasInformedVesselFlagNo;

        private bool _isFlagDispensationRequiredYes;

        private bool _isFlagDispensationRequiredNo;

        private bool _isCOEIssuedNo;

        private bool _isCOEIssuedYes;

        private bool _isClassApprovalRequiredYes;

        private bool _isClassApprovalRequiredNo;

        private bool _hasInformedClassSocietyYes;

        private bool _hasInformedClassSocietyNo;

        private bool _isConditionOfClassRequiredYes;

        private bool _isConditionOfClassRequiredNo;

        private bool _isCOCIssuedYes;

        private bool _isCOCIssuedNo;

        private bool _isRelevantClassStatusChangedYes;

        private bool _isRelevantClassStatusChangedNo;
        /// <summary>
        /// Bound to the finding callout; OpenFinding opens it and CloseFindingCallout closes it.
        /// </summary>
        private bool _isFindingCalloutOpen;

        private bool _isCertificatesCalloutOpen;
        private bool _showReportWorkDoneAlert;
        private bool _isCocTagVisible;
        private string _cocRequiredNote;
        /// <summary>
        /// Only set to true in this class, so once an issued COC date has changed the comment stays
        /// required even if the date is set back.
        /// </summary>
        private bool _expiryDateChanged;
        private bool _flagExpiryDateChanged;
        /// <summary>
        /// Together with _isAttachmentLinksSelected chooses the visible section, with both false
        /// meaning class approval.
        /// </summary>
        private bool _isFlagApprovalSelected;
        private bool _isAttachmentLinksSelected;
        private bool _isCommentRequired;

        #endregion Members

        #region Property


        /// <summary>
        /// Each load replaces the collection, and Cleanup cleans up and drops the current one.
        /// </summary>
        private SpecialisedObservableCollection<InspectionFindingDetailSearchResponseViewModel> _findingList;
        private SpecialisedObservableCollection<CommonVesselCertificatePreviewViewModel> _certificateList;

        #endregion Property

        /// <summary>
        /// Seeds every Yes/No mirror from the loaded entity, snapshots both expiry dates and
        /// computes IsCommentRequired. It writes the fields directly and then raises notifications,
        /// so no setter logic or dirty marking runs here.
        /// </summary>
        private void OnInitialised()
        {
            // A null answer leaves both mirrors false; only a stored true or false selects one of
            // them.
            _isFlagApprovalRequiredNo = IsFlagApprovalRequired != null && !IsFlagApprovalRequired.Value;
            _isFlagApprovalRequiredYes = IsFlagApprovalRequired != null && IsFlagApprovalRequired.Value;

            _isCOCIssuedYes = IsCOCIssued != null && IsCOCIssued == true;
            _isCOCIssuedNo = IsCOCIssued != null && IsCOCIssued == false;

            _isCOEIssuedNo = IsCOEIssued != null && IsCOEIssued == false;
            _isCOEIssuedYes = IsCOEIssued != null && IsCOEIssued == true;

            _isClassApprovalRequiredNo = IsClassApprovalRequired != null && !IsClassApprovalRequired.Value;
            _isClassApprovalRequiredYes = IsClassApprovalRequired != null && IsClassApprovalRequired.Value;

            _isRelevantClassStatusChangedNo = IsRelevantClassStatusChanged != null && !IsRelevantClassStatusChanged.Value;
            _isRelevantClassStatusChangedYes = IsRelevantClassStatusChanged != null && IsRelevantClassStatusChanged == true;

            _hasInformedClassSocietyNo = HasInformedClassSociety != null && !HasInformedClassSociety.Value;
            _hasInformedClassSocietyYes = HasInformedClassSociety != null && HasInformedClassSociety.Value;

            _hasInformedVesselFlagNo = HasInformedVesselFlag != null && !HasInformedVesselFlag.Value;
            _hasInformedVesselFlagYes = HasInformedVesselFlag != null && HasInformedVesselFlag.Value;

            // Snapshot taken before any edit; later COC date changes are compared against this
            // value.
            _tempDate = COCExpiryDate;

            _isFlagDispensationRequiredNo = IsFlagDispensationRequired != null && !IsFlagDispensationRequired.Value;
            _isFlagDispensationRequiredYes = IsFlagDispensationRequired != null && IsFlagDispensationRequired == true;

            _isConditionOfClassRequiredNo = IsConditionOfClassRequired != null && !IsConditionOfClassRequired.Value;
            _isConditionOfClassRequiredYes = IsConditionOfClassRequired != null && IsConditionOfClassRequired == true;

            // Snapshot of the loaded flag date, used by OnFlagExpiryDateChanged.
            _tempFlagDate = FlagExpiryDate;

            RaisePropertyChanged(() => HasInformedClassSocietyNo);
            RaisePropertyChanged(() => HasInformedClassSocietyYes);
            RaisePropertyChanged(() => IsCOCIssuedYes);
            RaisePropertyChanged(() => IsCOCIssuedNo);
            RaisePropertyChanged(() => HasInformedVesselFlagNo);
            RaisePropertyChanged(() => HasInformedVesselFlagYes);
            RaisePropertyChanged(() => IsCOEIssuedYes);
            RaisePropertyChanged(() => IsCOEIssuedNo);
            RaisePropertyChanged(() => IsClassApprovalRequiredNo);
            RaisePropertyChanged(() => IsClassApprovalRequiredYes);
            RaisePropertyChanged(() => IsFlagApprovalRequiredNo);
            RaisePropertyChanged(() => IsFlagApprovalRequiredYes);
            RaisePropertyChanged(() => IsRelevantClassStatusChangedYes);
            RaisePropertyChanged(() => IsRelevantClassStatusChangedNo);
            RaisePropertyChanged(() => _isFlagDispensationRequiredNo);
            RaisePropertyChanged(() => _isFlagDispensationRequiredYes);
            RaisePropertyChanged(() => _isConditionOfClassRequiredNo);
            RaisePropertyChanged(() => _isConditionOfClassRequiredYes);

            // At load neither date flag is set yet, so only a stored No on class or flag approval
            // makes a comment required. Example: a record saved with IsFlagApprovalRequired false
            // needs a comment at once.
            IsCommentRequired = (ExpiryDateChanged
                || FlagExpiryDateChanged
                || (IsClassApprovalRequired != null && !IsClassApprovalRequired.Value) || (IsFlagApprovalRequired != null && !IsFlagApprovalRequired.Value));
        }

        /// <summary>
        /// Forwards the change to the owner's callback, if one is assigned.
        /// </summary>
        private void OnIsRelevantClassStatusChangedChanged()
        {
            OnCertificateRequiredChanged?.Invoke();
        }

        /// <summary>
        /// Flags a change only when the new date differs from the load-time snapshot and the COC is
        /// issued (null counts as not issued). Example: snapshot null, a date entered with
        /// IsCOCIssued true sets ExpiryDateChanged, requires a comment and clears the current one.
        /// </summary>
        private void OnCOCExpiryDateChanged()
        {
            if (_tempDate != COCExpiryDate && (IsCOCIssued ?? false))
            {
                ExpiryDateChanged = true;
                // Recomputes the required marker before the comment is cleared, so the view shows
                // the comment as required when it turns empty.
                SetIsCommentRequired();
                UpdateComment();
            }
        }

        private void OnFlagExpiryDateChanged()
        {
            // Same rule for the flag date, gated on IsCOEIssued instead of IsCOCIssued.
            if (_tempFlagDate != FlagExpiryDate && (IsCOEIssued ?? false))
            {
                FlagExpiryDateChanged = true;
                SetIsCommentRequired();
                UpdateComment();
            }
        }
        #endregion Methods

        /// <summary>
        /// Mirror setters raise a notification on every set, even when the value is unchanged, and
        /// leave the entity untouched.
        /// </summary>
        public bool IsFlagApprovalRequiredYes
        {
            get { return _isFlagApprovalRequiredYes; }
            set
            {
                _isFlagApprovalRequiredYes = value;
                RaisePropertyChanged(() => IsFlagApprovalRequiredYes);
            }
        }

        public bool IsFlagApprovalRequiredNo
        {
            get { return _isFlagApprovalRequiredNo; }
            set
            {
                _isFlagApprovalRequiredNo = value;
                RaisePropertyChanged(() => IsFlagApprovalRequiredNo);
            }
        }

        public bool HasInformedVesselFlagYes
        {
            get { return _hasInformedVesselFlagYes; }
            set
            {
                _hasInformedVesselFlagYes = value;
                RaisePropertyChanged(() => HasInformedVesselFlagYes);
            }
        }

        public bool HasInformedVesselFlagNo
        {
            get { return _hasInformedVesselFlagNo; }
            set
            {
                _hasInformedVesselFlagNo = value;
                RaisePropertyChanged(() => HasInformedVesselFlagNo);
            }
        }

        public bool IsCOEIssuedNo
        {
            get { return _isCOEIssuedNo; }
            set
            {
                _isCOEIssuedNo = value;
                RaisePropertyChanged(() => IsCOEIssuedNo);
            }
        }

        public bool IsCOEIssuedYes
        {
            get { return _isCOEIssuedYes; }
            set
            {
                _isCOEIssuedYes = value;
                RaisePropertyChanged(() => IsCOEIssuedYes);
            }
        }

        public bool IsClassApprovalRequiredYes
        {
            get { return _isClassApprovalRequiredYes; }
            set
            {
                _isClassApprovalRequiredYes = value;
                RaisePropertyChanged(() => IsClassApprovalRequiredYes);
            }
        }

        public bool IsClassApprovalRequiredNo
        {
            get { return _isClassApprovalRequiredNo; }
            set
            {
                _isClassApprovalRequiredNo = value;
                RaisePropertyChanged(() => IsClassApprovalRequiredNo);
            }
        }

        public bool HasInformedClassSocietyYes
        {
            get { return _hasInformedClassSocietyYes; }
            set
            {
                _hasInformedClassSocietyYes = value;
                RaisePropertyChanged(() => HasInformedClassSocietyYes);
            }
        }

        public bool HasInformedClassSocietyNo
        {
            get { return _hasInformedClassSocietyNo; }
            set
            {
                _hasInformedClassSocietyNo = value;
                RaisePropertyChanged(() => HasInformedClassSocietyNo);
            }
        }

        public bool IsCOCIssuedYes
        {
            get { return _isCOCIssuedYes; }
            set
            {
                _isCOCIssuedYes = value;
                RaisePropertyChanged(() => IsCOCIssuedYes);
            }
        }

        public bool IsCOCIssuedNo
        {
            get { return _isCOCIssuedNo; }
            set
            {
                _isCOCIssuedNo = value;
                RaisePropertyChanged(() => IsCOCIssuedNo);
            }
        }

        /// <summary>
        /// With IsRelevantClassStatusChangedNo, this is the input of
        /// SetIsRelevantClassStatusChanged, which maps the pair back to the entity.
        /// </summary>
        public bool IsRelevantClassStatusChangedYes
        {
            get { return _isRelevantClassStatusChangedYes; }
            set
            {
                _isRelevantClassStatusChangedYes = value;
                RaisePropertyChanged(() => IsRelevantClassStatusChangedYes);
            }
        }

        public bool IsRelevantClassStatusChangedNo
        {
            get { return _isRelevantClassStatusChangedNo; }
            set
            {
                _isRelevantClassStatusChangedNo = value;
                RaisePropertyChanged(() => IsRelevantClassStatusChangedNo);
            }
        }

        /// <summary>
        /// Read by SetIsCommentRequired and by the comment validation rule.
        /// </summary>
        public bool ExpiryDateChanged
        {
            get { return _expiryDateChanged; }
            set
            {
                _expiryDateChanged = value;
                RaisePropertyChanged(() => ExpiryDateChanged);
            }
        }

        public bool FlagExpiryDateChanged
        {
            get { return _flagExpiryDateChanged; }
            set
            {
                _flagExpiryDateChanged = value;
                RaisePropertyChanged(() => FlagExpiryDateChanged);
            }
        }

        /// <summary>
        /// Recomputed by SetIsCommentRequired after each flagged date change and set once in
        /// OnInitialised.
        /// </summary>
        public bool IsCommentRequired
        {
            get { return _isCommentRequired; }
            set
            {
                _isCommentRequired = value;
                RaisePropertyChanged(() => IsCommentRequired);
            }
        }

        public bool IsFindingCalloutOpen
        {
            get { return _isFindingCalloutOpen; }
            set
            {
                _isFindingCalloutOpen = value;
                RaisePropertyChanged(() => IsFindingCalloutOpen);
            }
        }

        public bool IsCertificatesCalloutOpen
        {
            get { return _isCertificatesCalloutOpen; }
            set
            {
                _isCertificatesCalloutOpen = value;
                RaisePropertyChanged(() => IsCertificatesCalloutOpen);
            }
        }

        public bool IsFlagApprovalSelected
        {
            get { return _isFlagApprovalSelected; }
            set
            {
                _isFlagApprovalSelected = value;
                RaisePropertyChanged(() => IsFlagApprovalSelected);
            }
        }

        public bool IsAttachmentLinksSelected
        {
            get { return _isAttachmentLinksSelected; }
            set
            {
                _isAttachmentLinksSelected = value;
                RaisePropertyChanged(() => IsAttachmentLinksSelected);
            }
        }

        /// <summary>
        /// Filled only by GetDefectFindingDetails; null until the first load.
        /// </summary>
        public SpecialisedObservableCollection<InspectionFindingDetailSearchResponseViewModel> FindingList
        {
            get { return _findingList; }
            set
            {
                _findingList = value;
                RaisePropertyChanged(() => FindingList);
            }
        }

        /// <summary>
        /// Filled only by GetDefectCertificateDetails; null until the first load.
        /// </summary>
        public SpecialisedObservableCollection<CommonVesselCertificatePreviewViewModel> CertificateList
        {
            get { return _certificateList; }
            set
            {
                _certificateList = value;
                RaisePropertyChanged(() => CertificateList);
            }
        }

        public string CocRequiredNote
        {
            get { return _cocRequiredNote; }
            // Set raises a notification only when the value actually changes, unlike the
            // hand-written setters above.
            set { Set(() => CocRequiredNote, ref _cocRequiredNote, value); }
        }

        public bool IsCocTagVisible
        {
            get { return _isCocTagVisible; }
            set { Set(() => IsCocTagVisible, ref _isCocTagVisible, value); }
        }

        public bool ShowReportWorkDoneAlert
        {
            get { return _showReportWorkDoneAlert; }
            set { Set(() => ShowReportWorkDoneAlert, ref _showReportWorkDoneAlert, value); }
        }

        /// <summary>
        /// Convenience constructor that passes true for isStartMarkingDirty.
        /// </summary>
        public UpdateDefectCOCDetailsResponseViewModel(UpdateDefectCOCDetailsResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }
    }
}
