/*
 * Wraps one approver or stakeholder record of a management of change request for the UI, exposing
 * its data as bindable properties. Each entity-backed property reads and writes straight through
 * to Entity, running a Changing hook, an equality check, the write, a dirty mark, a Changed hook,
 * and then a property-changed notification. A second group of properties keeps review state in
 * fields rather than on Entity. While IsPending is true, the approve and reject flags write a
 * stakeholder status key back into the entity's MoaIdStatus. Every real change to those flags or
 * to the stakeholder comment calls RaiseCommandAction so dependent commands refresh. The
 * constructors either wrap a given entity or build a blank one and then call OnInitialised, except
 * the parameterless one, which does neither.
 */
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
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
    /// <summary>
    /// Wraps an approver or stakeholder entry of a management of change request.
    /// </summary>
    public partial class MOCApproverStakeholderDetailViewModel : BaseEntityWrapper<MOCApproverStakeholderDetail>
    {

        #region Event & Events Handler
        #endregion
        #region Fields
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
            // The null-conditional read gives bindings null instead of throwing while no entity is
            // wrapped.
            get => Entity?.MsaId;
            set
            {
                if (Entity != null)
                {
                    // The hook receives value by reference and runs before the comparison, so
                    // whatever it leaves is what gets compared and stored.
                    OnMsaIdChanging(ref value);
                    // Static object.Equals treats two nulls as equal and compares strings by
                    // value. For example, with Entity.MsaId holding "A", assigning "A" skips the
                    // write and the dirty mark, while assigning "B" writes, marks dirty and calls
                    // the Changed hook.
                    if (!Equals(Entity.MsaId, value))
                    {
                        // The write happens before AddConditionalIsDirty and the Changed hook, so
                        // both already see the new value on Entity.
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
                // A write made while Entity is null is dropped without error, so the getter still
                // returns null afterwards.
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

        /// <summary>
        /// TextValue follows the same sequence as MsaId: hook, value comparison, write, dirty mark,
        /// Changed hook, notification.
        /// </summary>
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
            // Assigning true while Entity is null is ignored, so the getter keeps reporting false.
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Both values are boxed bools, and object.Equals compares the boxed values, so
                    // false to false counts as no change.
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

        /// <summary>
        /// Comments runs its Changing hook like the other entity properties, so any rewrite there
        /// decides what is compared and stored.
        /// </summary>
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



        /// <summary>
        /// Besides direct binding, this setter is also driven by StakeholderApproveStatus and
        /// StakeholderRejectStatus. Their status keys therefore pass through the same hook,
        /// comparison, dirty mark and notification as a value typed by the user.
        /// </summary>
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

        /// <summary>
        /// CrewName, CrewPosition and CrewCompany are separate entity fields; setting one never
        /// touches the others.
        /// </summary>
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
            // A count assigned while Entity is null is dropped, so the getter keeps returning 0.
            set
            {
                if (Entity != null)
                {
                    OnAttachmentCountChanging(ref value);
                    // The int is boxed for object.Equals, so assigning the current count again
                    // changes nothing and marks nothing dirty.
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
        /// <summary>
        /// Backed by a field, not by Entity. Set raises PropertyChanged only when the value
        /// differs, and nothing in this setter writes to the entity.
        /// </summary>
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
        /// <summary>
        /// Gates the approve and reject setters. While it is false, those setters change only their
        /// own flag and leave MoaIdStatus untouched.
        /// </summary>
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
        /// <summary>
        /// None of the setters here derive this from Status or MoaIdStatus, so changing either of
        /// those leaves the colour as it was.
        /// </summary>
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
        /// <summary>
        /// Kept separately from UserType. Setting either one does not update the other.
        /// </summary>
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
        /// <summary>
        /// A plain flag held in a field. Nothing in this class reads it to change other state.
        /// </summary>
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
        /// <summary>
        /// Nothing here clears StakeholderRejectStatus when this flag becomes true, so both flags
        /// can be true at the same time.
        /// </summary>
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
                        // This assignment goes through the MoaIdStatus setter, so it does nothing
                        // while Entity is null. Worked example: with IsPending true, checking
                        // approve writes the Approved key, and checking reject afterwards
                        // overwrites it with the Rejected key, so the last flag checked wins.
                        MoaIdStatus = EnumsHelper.GetKeyValue(StakeholderStatus.Approved);
                        // This call runs even when MoaIdStatus already held the Approved key. In
                        // that case the MoaIdStatus setter skipped its own dirty mark, so this is
                        // the only dirty mark for the change.
                        AddConditionalIsDirty();
                    }
                    // Runs on every real change, including unchecking, so the owner can
                    // re-evaluate its commands.
                    RaiseCommandAction();
                }
            }
        }
        /// <summary>
        /// Mirrors StakeholderApproveStatus with the Rejected key. It neither reads nor clears the
        /// approve flag.
        /// </summary>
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
                        // Passes through the MoaIdStatus setter, so the OnMoaIdStatusChanging hook
                        // sees this key as well.
                        MoaIdStatus = EnumsHelper.GetKeyValue(StakeholderStatus.Rejected);
                        AddConditionalIsDirty();
                    }
                    // Unchecking reject also refreshes the commands, even though MoaIdStatus keeps
                    // the Rejected key.
                    RaiseCommandAction();
                }
            }
        }
        public string StakeholderComment
        {
            get
            {
                return _stakeholderComment;
            }
            set
            {
                // Set uses the default string comparison, which is ordinal and case-sensitive.
                // Changing only the letter case of the comment therefore counts as a change, marks
                // dirty and refreshes the commands.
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
        /// <summary>
        /// Replacing the collection does not update AttachmentCount. The two values are kept
        /// separately, so a caller that changes one must keep the other in line.
        /// </summary>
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
            // The field must be assigned before the next line, because reversing the two lines
            // would let initialisation read the default value instead.
            _isReviewView = isReviewView;
            OnInitialised();
        }

        /// <summary>
        /// Passes true for isStartMarkingDirty, so edits made through this wrapper are tracked from
        /// the start.
        /// </summary>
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
            // OnCreated is empty, so the fresh entity reaches OnInitialised with whatever values
            // new MOCApproverStakeholderDetail() gives it.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs no initialisation, so Status, UserType and StatusColor keep their defaults.
        /// </summary>
        public MOCApproverStakeholderDetailViewModel() : base()
        {
        }

        /// <summary>
        /// Called only by the constructor that builds a new entity, and always before
        /// OnInitialised. Its body is empty.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Changing hooks take the value by reference so they can rewrite it before the setter
        /// compares. Every Changing hook here is empty, so values pass through exactly as assigned.
        /// </summary>
        private void OnMsaIdChanging(ref string value)
        {

        }

        /// <summary>
        /// Changed hooks run only after a real change, after the write and the dirty mark. Every
        /// Changed hook here is empty.
        /// </summary>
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

        /// <summary>
        /// Besides user edits, this hook also receives the status keys written by the approve and
        /// reject setters, so any rewrite here affects those keys too.
        /// </summary>
        private void OnMoaIdStatusChanging(ref string value)
        {

        }

        /// <summary>
        /// Runs after the new status key is stored on Entity and the dirty mark is added.
        /// </summary>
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

        /// <summary>
        /// An empty hook, so IdentityNo is compared and stored exactly as assigned, without
        /// trimming or reformatting.
        /// </summary>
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
        /// <summary>
        /// The count arrives by reference, so any rewrite here would be what the setter compares
        /// against Entity.AttachmentCount and stores.
        /// </summary>
        private void OnAttachmentCountChanging(ref int value)
        {

        }

        /// <summary>
        /// Runs only when the stored count actually differs from the previous one, after the dirty
        /// mark is added.
        /// </summary>
        private void OnAttachmentCountChanged()
        {

        }

        #region ======================= Attachment Commands =======================
        #endregion
        #endregion
        #region Methods

        #endregion
    }
}
