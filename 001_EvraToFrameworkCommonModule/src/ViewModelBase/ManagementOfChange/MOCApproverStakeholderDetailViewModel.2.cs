using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.CustomControls;
using EvraTo.Framework.Common.Helper;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
    /// <summary>
    /// Wraps an approver or stakeholder entry of a management of change request.
    /// </summary>
    public class MOCApproverStakeholderDetailViewModel : BaseEntityWrapper<MOCApproverStakeholderDetail>
    {
        #region Event & Events Handler
        /// <summary>
        /// Invoked when the approve or reject flag, the remarks, the review-view Comments or the
        /// attachment collection changes, so the owner can refresh its review commands. Cleanup
        /// sets it to null.
        /// </summary>
        public Action RaiseReviewCommandChanges;
        #endregion
        #region Fields
        /// <summary>
        /// Set only by the entity constructor. Every other constructor leaves it false, and then no
        /// review validation or attachments are created.
        /// </summary>
        private bool _isReviewView;
        #endregion

        #region Properties

        #region Entity's Auto-Properties


        /// <summary>
        /// Every entity property follows one pattern. It does nothing while Entity is null, lets
        /// the Changing hook rewrite the value, and marks dirty and calls the Changed hook only on
        /// a real change.
        /// </summary>
        public string MsaId
        {
            get => Entity?.MsaId;
            set
            {
                if (Entity != null)
                {
                    OnMsaIdChanging(ref value);
                    if (!Equals(Entity.MsaId, value))
                    {
                        Entity.MsaId = value;
                        AddConditionalIsDirty();
                        OnMsaIdChanged();
                    }

                    // Raised even when the value is unchanged, so bindings re-read the value after
                    // the Changing hook rewrites it.
                    RaisePropertyChanged(() => MsaId);
                }
            }
        }

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string MoaId
        {
            get => Entity?.MoaId;
            set
            {
                if (Entity != null)
                {
                    OnMoaIdChanging(ref value);
                    if (!Equals(Entity.MoaId, value))
                    {
                        Entity.MoaId = value;
                        AddConditionalIsDirty();
                        OnMoaIdChanged();
                    }

                    RaisePropertyChanged(() => MoaId);
                }
            }
        }

        public string SsmId
        {
            get => Entity?.SsmId;
            set
            {
                if (Entity != null)
                {
                    OnSsmIdChanging(ref value);
                    if (!Equals(Entity.SsmId, value))
                    {
                        Entity.SsmId = value;
                        AddConditionalIsDirty();
                        OnSsmIdChanged();
                    }

                    RaisePropertyChanged(() => SsmId);
                }
            }
        }

        public string ReferenceId
        {
            get => Entity?.ReferenceId;
            set
            {
                if (Entity != null)
                {
                    OnReferenceIdChanging(ref value);
                    if (!Equals(Entity.ReferenceId, value))
                    {
                        Entity.ReferenceId = value;
                        AddConditionalIsDirty();
                        OnReferenceIdChanged();
                    }

                    RaisePropertyChanged(() => ReferenceId);
                }
            }
        }

        public string TextValue
        {
            get => Entity?.TextValue;
            set
            {
                if (Entity != null)
                {
                    OnTextValueChanging(ref value);
                    if (!Equals(Entity.TextValue, value))
                    {
                        Entity.TextValue = value;
                        AddConditionalIsDirty();
                        OnTextValueChanged();
                    }

                    RaisePropertyChanged(() => TextValue);
                }
            }
        }

        public bool IsDeleted
        {
            // Reads false while Entity is null.
            get => Entity != null && Entity.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string Comments
        {
            get => Entity?.Comments;
            set
            {
                if (Entity != null)
                {
                    OnCommentsChanging(ref value);
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                        OnCommentsChanged();
                    }

                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public string Role
        {
            get => Entity?.Role;
            set
            {
                if (Entity != null)
                {
                    OnRoleChanging(ref value);
                    if (!Equals(Entity.Role, value))
                    {
                        Entity.Role = value;
                        AddConditionalIsDirty();
                        OnRoleChanged();
                    }

                    RaisePropertyChanged(() => Role);
                }
            }
        }

        public string Office
        {
            get => Entity?.Office;
            set
            {
                if (Entity != null)
                {
                    OnOfficeChanging(ref value);
                    if (!Equals(Entity.Office, value))
                    {
                        Entity.Office = value;
                        AddConditionalIsDirty();
                        OnOfficeChanged();
                    }

                    RaisePropertyChanged(() => Office);
                }
            }
        }


        public string Name
        {
            get => Entity?.Name;
            set
            {
                if (Entity != null)
                {
                    OnNameChanging(ref value);
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                        OnNameChanged();
                    }

                    RaisePropertyChanged(() => Name);
                }
            }
        }



        public string MoaIdStatus
        {
            get => Entity?.MoaIdStatus;
            set
            {
                if (Entity != null)
                {
                    OnMoaIdStatusChanging(ref value);
                    if (!Equals(Entity.MoaIdStatus, value))
                    {
                        Entity.MoaIdStatus = value;
                        AddConditionalIsDirty();
                        OnMoaIdStatusChanged();
                    }

                    RaisePropertyChanged(() => MoaIdStatus);
                }
            }
        }

        public string StatusName
        {
            get => Entity?.StatusName;
            set
            {
                if (Entity != null)
                {
                    OnStatusNameChanging(ref value);
                    if (!Equals(Entity.StatusName, value))
                    {
                        Entity.StatusName = value;
                        AddConditionalIsDirty();
                        OnStatusNameChanged();
                    }

                    RaisePropertyChanged(() => StatusName);
                }
            }
        }

        public DateTime? AddedOn
        {
            get => Entity?.AddedOn;
            set
            {
                if (Entity != null)
                {
                    OnAddedOnChanging(ref value);
                    if (!Equals(Entity.AddedOn, value))
                    {
                        Entity.AddedOn = value;
                        AddConditionalIsDirty();
                        OnAddedOnChanged();
                    }

                    RaisePropertyChanged(() => AddedOn);
                }
            }
        }

        public DateTime? ReviewedOn
        {
            get => Entity?.ReviewedOn;
            set
            {
                if (Entity != null)
                {
                    OnReviewedOnChanging(ref value);
                    if (!Equals(Entity.ReviewedOn, value))
                    {
                        Entity.ReviewedOn = value;
                        AddConditionalIsDirty();
                        OnReviewedOnChanged();
                    }

                    RaisePropertyChanged(() => ReviewedOn);
                }
            }
        }

        public string CrewName
        {
            get => Entity?.CrewName;
            set
            {
                if (Entity != null)
                {
                    OnCrewNameChanging(ref value);
                    if (!Equals(Entity.CrewName, value))
                    {
                        Entity.CrewName = value;
                        AddConditionalIsDirty();
                        OnCrewNameChanged();
                    }

                    RaisePropertyChanged(() => CrewName);
                }
            }
        }

        public string CrewPosition
        {
            get => Entity?.CrewPosition;
            set
            {
                if (Entity != null)
                {
                    OnCrewPositionChanging(ref value);
                    if (!Equals(Entity.CrewPosition, value))
                    {
                        Entity.CrewPosition = value;
                        AddConditionalIsDirty();
                        OnCrewPositionChanged();
                    }

                    RaisePropertyChanged(() => CrewPosition);
                }
            }
        }

        public string CrewCompany
        {
            get => Entity?.CrewCompany;
            set
            {
                if (Entity != null)
                {
                    OnCrewCompanyChanging(ref value);
                    if (!Equals(Entity.CrewCompany, value))
                    {
                        Entity.CrewCompany = value;
                        AddConditionalIsDirty();
                        OnCrewCompanyChanged();
                    }

                    RaisePropertyChanged(() => CrewCompany);
                }
            }
        }

        public string IdentityNo
        {
            get => Entity?.IdentityNo;
            set
            {
                if (Entity != null)
                {
                    OnIdentityNoChanging(ref value);
                    if (!Equals(Entity.IdentityNo, value))
                    {
                        Entity.IdentityNo = value;
                        AddConditionalIsDirty();
                        OnIdentityNoChanged();
                    }

                    RaisePropertyChanged(() => IdentityNo);
                }
            }
        }

        public int AttachmentCount
        {
            // Reads 0 while Entity is null.
            get => Entity?.AttachmentCount ?? default;
            set
            {
                if (Entity != null)
                {
                    OnAttachmentCountChanging(ref value);
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                        OnAttachmentCountChanged();
                    }

                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        #endregion

        #region Custom Properties

        #region StatusName Properties

        private string _status;
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                Set(() => Status, ref _status, value);
            }
        }

        private bool _isPending;
        public bool IsPending
        {
            get
            {
                return _isPending;
            }
            set
            {
                Set(() => IsPending, ref _isPending, value);
            }
        }

        private KPI _statusColor;
        public KPI StatusColor
        {
            get
            {
                return _statusColor;
            }
            set
            {
                Set(() => StatusColor, ref _statusColor, value);
            }
        }
        private string _userType;
        public string UserType
        {
            get
            {
                return _userType;
            }
            set
            {
                Set(() => UserType, ref _userType, value);
            }
        }
        private bool _isUserTypeInternal;
        public bool IsUserTypeInternal
        {
            get
            {
                return _isUserTypeInternal;
            }
            set
            {
                Set(() => IsUserTypeInternal, ref _isUserTypeInternal, value);
            }
        }

        private bool _isNewStakeholder;
        public bool IsNewStakeholder
        {
            get
            {
                return _isNewStakeholder;
            }
            set
            {
                Set(() => IsNewStakeholder, ref _isNewStakeholder, value);
            }
        }

        private bool _stakeholderApproveStatus;
        public bool StakeholderApproveStatus
        {
            get
            {
                return _stakeholderApproveStatus;
            }
            set
            {
                // Set returns true only when the value actually changed, so reassigning the same
                // value does nothing.
                if (Set(() => StakeholderApproveStatus, ref _stakeholderApproveStatus, value))
                {
                    // MoaIdStatus is written only while the entry is still pending. Clearing the
                    // flag never restores the Pending key, so a status chosen once stays until the
                    // other flag is set.
                    if (value && IsPending)
                    {
                        MoaIdStatus = EnumsHelper.GetKeyValue(StakeholderStatus.Approved);
                        AddConditionalIsDirty();
                    }
                    // Runs on every real change, including unchecking, so the owner can
                    // re-evaluate its commands.
                    RaiseCommandAction();
                }
            }
        }

        private bool _stakeholderRejectStatus;
        public bool StakeholderRejectStatus
        {
            get
            {
                return _stakeholderRejectStatus;
            }
            set
            {
                if (Set(() => StakeholderRejectStatus, ref _stakeholderRejectStatus, value))
                {
                    if (value && IsPending)
                    {
                        MoaIdStatus = EnumsHelper.GetKeyValue(StakeholderStatus.Rejected);
                        AddConditionalIsDirty();
                    }
                    RaiseCommandAction();
                }
            }
        }
        private string _stakeholderComment;
        public string StakeholderComment
        {
            get
            {
                return _stakeholderComment;
            }
            set
            {
                if (Set(() => StakeholderComment, ref _stakeholderComment, value))
                {
                    // This uses AddIsDirty, unlike the entity properties, which use
                    // AddConditionalIsDirty.
                    AddIsDirty();
                    // When ApproveStatus is changed, Comment is still validated first before updating/reflecting Enable status of OK button
                    // Updated/reflected Enable status of OK button at last of Comment.
                    RaiseCommandAction();
                }
            }
        }
        #endregion

        #region ======================= Attachment Properties =======================

        private DocumentDetailCollectionViewModel _attachments;
        public DocumentDetailCollectionViewModel Attachments
        {
            get
            {
                return _attachments;
            }
            set
            {
                Set(() => Attachments, ref _attachments, value);
            }
        }
        #endregion
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Review view is off, so this instance gets no validation or attachments.
        /// </summary>
        public MOCApproverStakeholderDetailViewModel(MOCApproverStakeholderDetail entity,
            INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// isReviewView must be given here. It is read by OnInitialised, which runs at the end of
        /// this constructor.
        /// </summary>
        public MOCApproverStakeholderDetailViewModel(MOCApproverStakeholderDetail entity,
            INavigationContext context,
            bool isStartMarkingDirty,
            bool isReviewView = false)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            _isReviewView = isReviewView;
            OnInitialised();
        }

        public MOCApproverStakeholderDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Builds a new empty entity. OnInitialised then sees blank MoaIdStatus and Comments, so
        /// the entry starts as "Pending".
        /// </summary>
        public MOCApproverStakeholderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MOCApproverStakeholderDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs no initialisation, so Status, UserType and StatusColor keep their defaults.
        /// </summary>
        public MOCApproverStakeholderDetailViewModel() : base()
        {
        }

        private void OnCreated()
        {
        }

        /// <summary>
        /// Derives the display status. When MoaIdStatus is set, Status copies StatusName and
        /// IsPending is true only if MoaIdStatus equals the Pending key. When MoaIdStatus is blank,
        /// remarks decide: Comments "done" gives Status "Reviewed" with IsPending false, and blank
        /// Comments give "Pending" with IsPending true.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(MoaIdStatus))
            {
                IsPending = EnumsHelper.GetKeyValue(StakeholderStatus.Pending).Equals(MoaIdStatus);
                Status = StatusName;
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(Comments))
                {
                    Status = "Reviewed";
                }
                else
                {
                    Status = "Pending";
                    IsPending = true;
                }
            }
            // Colour is keyed on StatusName, not on Status. An entry that took the
            // blank-MoaIdStatus path still gets its colour from StatusName.
            SetReviewStatusColor();
            SetUserType();
            // Review-only setup. Validation and attachments exist only on instances built with
            // isReviewView true.
            if (_isReviewView)
            {
                // Only a decided entry gets its stored choice mirrored into the approve and reject
                // flags. A pending entry keeps both false, so the reviewer must pick one.
                if (!IsPending)
                {
                    // IsPending is false here, so these setters only set the flags and raise the
                    // command action. They never write MoaIdStatus back.
                    StakeholderApproveStatus = MoaIdStatus == EnumsHelper.GetKeyValue(StakeholderStatus.Approved);
                    StakeholderRejectStatus = MoaIdStatus == EnumsHelper.GetKeyValue(StakeholderStatus.Rejected);
                }
                // Validation is added after the flags are mirrored, so it checks the stored
                // decision from the start.
                CreateValidationForReviewStakeholder();
                InitializeAttachments();
            }

        }

        private void OnMsaIdChanging(ref string value)
        {

        }

        private void OnMsaIdChanged()
        {

        }

        private void OnVesselIdChanging(ref string value)
        {

        }

        private void OnVesselIdChanged()
        {

        }

        private void OnMoaIdChanging(ref string value)
        {

        }

        private void OnMoaIdChanged()
        {

        }

        private void OnSsmIdChanging(ref string value)
        {

        }

        private void OnSsmIdChanged()
        {

        }

        private void OnReferenceIdChanging(ref string value)
        {

        }

        private void OnReferenceIdChanged()
        {

        }

        private void OnTextValueChanging(ref string value)
        {

        }

        private void OnTextValueChanged()
        {

        }

        private void OnIsDeletedChanging(ref bool value)
        {

        }

        private void OnIsDeletedChanged()
        {

        }

        private void OnCommentsChanging(ref string value)
        {

        }

        /// <summary>
        /// In review view Comments carries the validated remarks, so every change must reach the
        /// owner to re-evaluate its commands.
        /// </summary>
        private void OnCommentsChanged()
        {
            if (_isReviewView)
            {
                RaiseReviewCommandChanges?.Invoke();
            }
        }

        private void OnRoleChanging(ref string value)
        {

        }

        private void OnRoleChanged()
        {

        }

        private void OnOfficeChanging(ref string value)
        {

        }

        private void OnOfficeChanged()
        {

        }
        private void OnNameChanging(ref string value)
        {

        }

        private void OnNameChanged()
        {

        }

        private void OnStatusNameChanging(ref string value)
        {

        }

        private void OnStatusNameChanged()
        {

        }

        private void OnMoaIdStatusChanging(ref string value)
        {

        }

        private void OnMoaIdStatusChanged()
        {

        }

        private void OnAddedOnChanging(ref DateTime? value)
        {

        }

        private void OnAddedOnChanged()
        {

        }

        private void OnReviewedOnChanging(ref DateTime? value)
        {

        }

        private void OnReviewedOnChanged()
        {

        }

        private void OnCrewPositionChanging(ref string value)
        {

        }

        private void OnCrewPositionChanged()
        {

        }


        private void OnUserNameChanging(ref string value)
        {

        }

        private void OnUserNameChanged()
        {

        }

        private void OnCompanyChanging(ref string value)
        {

        }

        private void OnCompanyChanged()
        {

        }

        private void OnIdentityNoChanging(ref string value)
        {

        }

        private void OnIdentityNoChanged()
        {

        }
        private void OnCrewCompanyChanging(ref string value)
        {

        }

        private void OnCrewCompanyChanged()
        {

        }
        private void OnCrewNameChanging(ref string value)
        {

        }

        private void OnCrewNameChanged()
        {

        }
        private void OnAttachmentCountChanging(ref int value)
        {

        }

        private void OnAttachmentCountChanged()
        {

        }
        private void SetReviewStatusColor()
        {
            // The comparisons are exact and case-sensitive. Any other StatusName, including null,
            // leaves StatusColor at its previous value.
            if (StatusName == "Review Pending")
            {
                StatusColor = KPI.BlueVioletColor;
            }
            if (StatusName == "Approved")
            {
                StatusColor = KPI.GreenColor;
            }
            if (StatusName == "Rejected")
            {
                StatusColor = KPI.OrangeColor;
            }
        }
        private void SetUserType()
        {
            // MoaId is compared with the approver-type keys. If it matches neither, UserType stays
            // null and IsUserTypeInternal stays false.
            if (MoaId == EnumsHelper.GetKeyValue(MOCApproverType.Internal))
            {
                IsUserTypeInternal = true;
                UserType = "Office";
            }
            else if (MoaId == EnumsHelper.GetKeyValue(MOCApproverType.External))
            {
                IsUserTypeInternal = false;
                UserType = "Third Party";
            }
        }
        private void RaiseCommandAction()
        {
            RaiseReviewCommandChanges?.Invoke();
        }
        public void CreateValidationForReviewStakeholder()
        {
            // Blank or whitespace-only remarks fail validation.
            AddPropertyValidation(() => Comments, () => string.IsNullOrWhiteSpace(Comments) ? "Remarks cannot be blank" : string.Empty);
            // This error appears only while MoaIdStatus equals the Pending key. Together with the
            // remarks rule, the entry stays invalid until both a decision and remarks are present.
            AddPropertyValidation(() => MoaIdStatus, () => MoaIdStatus == EnumsHelper.GetKeyValue(StakeholderStatus.Pending) ? "Status cannot be blank." : string.Empty);
        }
        private void InitializeAttachments()
        {
            if (Attachments == null)
            {
                // SourceId and VesselId are read now. MsaId and VesselId must already be on the
                // entity when OnInitialised runs, because later changes do not reach these
                // parameters.
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new Common.ModuleNavigation.Common.AttachmentParameters
                {
                    SourceId = MsaId,
                    VesselId = VesselId,
                    DocumentSubModule = SubModule.MOCApproverStakeholderDetail,
                    Category = DocumentCategory.MOCApproverStakeholder,
                    EtxId = "GLAS00000240",
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.Others)
                });
            }
            // Subscribed on each call. This method runs once per instance from OnInitialised, so
            // the handler is attached once.
            Attachments.OnDocumentCollectionChanged += RaiseCommandAction;
            // Stored documents are loaded only for a decided entry whose collection is still
            // empty. A pending entry starts with an empty list.
            if (!Attachments.Any() && !IsPending)
            {
                Attachments.Refresh();
            }
        }
        /// <summary>
        /// The busy marker is always removed in finally. Cancellation is swallowed, and any other
        /// exception propagates after the busy marker is cleared. Nothing is uploaded when the
        /// collection is null or empty.
        /// </summary>
        public async Task UploadAttachments()
        {
            AddIsBusy();
            try
            {
                if (_attachments != null && _attachments.Any())
                {
                    // Files are stored under this entry's VesselId and MsaId, matching the source
                    // used when the collection was built.
                    await _attachments.UploadAttachments(VesselId, MsaId, DocumentCategory.MOCApproverStakeholder, null);
                }
            }
            catch (OperationCanceledException)
            {
                // Intentionally left empty.
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #region ======================= Attachment Commands =======================
        private RelayCommand _openAttachmentsCommand;
        public RelayCommand OpenAttachmentsCommand
        {
            get
            {
                return _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments));
            }
        }

        private void OpenAttachments()
        {
            // The live Attachments instance is passed, so additions made in the dialog land in
            // this collection and raise its change event.
            var parameters = new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"SourceId", MsaId},
                {"AttachmentParameters", GetAttachmentParameters()},
                {"Attachments", Attachments}
            };

            VMService.ModuleNavigationService.Common.NavigateViewAttachmentsDialog(NavigationContext, parameters);
        }
        private Common.ModuleNavigation.Common.AttachmentParameters GetAttachmentParameters()
        {
            return new Common.ModuleNavigation.Common.AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.MOCApproverStakeholderDetail,
                Category = DocumentCategory.MOCApproverStakeholder,
                DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.Others),
                EtxId = "GLAS00000240",
                SourceId = MsaId,
                IsLinkButtonVisible = false
            };
        }

        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// Attachments are cleaned before the reference is dropped. The command and the owner
        /// callback are cleared before base cleanup, so this instance no longer calls back into the
        /// owner.
        /// </summary>
        public override void Cleanup()
        {
            if (Attachments != null)
            {
                Attachments.Cleanup();
                Attachments = null;
            }
            _openAttachmentsCommand = null;
            RaiseReviewCommandChanges = null;
            base.Cleanup();
        }

        #endregion
    }
}
