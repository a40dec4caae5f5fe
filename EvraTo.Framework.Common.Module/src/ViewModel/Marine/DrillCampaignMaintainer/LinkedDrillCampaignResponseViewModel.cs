/*
 * Wraps one linked drill or campaign record as a bindable row. The entity-backed properties write
 * through to the wrapped LinkedDrillCampaignResponse and call AddConditionalIsDirty on a real
 * change. The other properties hold view-only state through MvvmLight's Set and never touch the
 * dirty tracking. Each constructor ends in OnInitialised, which derives IsOverDue, the status
 * colour, short code and description, and the office or category deactivation flags from the
 * values present at that moment. The unlink command asks for confirmation and then either calls
 * the vessel service to delete the association, reporting back through an alert, the
 * OnDrillCampaignUnmapped callback and a RefreshLinkedListing message, or only flags the row
 * deleted and raises OnDeletedChanged. Cleanup drops both commands and both callbacks.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer
{
    public partial class LinkedDrillCampaignResponseViewModel : BaseEntityWrapper<LinkedDrillCampaignResponse>
    {
        /// <summary>
        /// Backing fields for the five deactivation flags below. They start false and are read by
        /// OnInitialised to decide between IsDeactivatedByOffice and IsCategoryDeactivated.
        /// </summary>
        private bool _dcdDeleted;
        private bool _mappingDeleted;
        private bool _groupDeleted;
        private bool _categoryDeleted;
        private bool _typeDeleted;
        #region Action

        /// <summary>
        /// These are public delegate fields, not events, so a plain assignment replaces any earlier
        /// handler, and each is null-checked before use. OnDeletedChanged fires whenever IsDeleted
        /// changes value and again from the local path of Unlink. OnDrillCampaignUnmapped fires
        /// with true only after the server reports a successful unlink.
        /// </summary>
        public Action OnDeletedChanged;
        public Action<bool> OnDrillCampaignUnmapped;

        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property from here to IsDeleted reads straight from Entity. When no
        /// entity is wrapped it returns null (false for IsDeleted), so bindings get an empty value
        /// instead of an exception.
        /// </summary>
        public String VmaId
        {
            get
            {
                return Entity == null ? null : Entity.VmaId;
            }
            set
            {
                // Without an entity the assignment is ignored and no change notice is raised.
                if (Entity == null) return;
                // The partial hook may rewrite the incoming value before it is compared.
                OnVmaIdChanging(ref value);
                // Object.Equals counts two nulls as equal, so writing null over null is no change:
                // the row is not marked dirty and the Changed hook does not run.
                if (!Object.Equals(Entity.VmaId, value))
                {
                    Entity.VmaId = value;
                    // The dirty flag and change hook run only on a real change, but the property
                    // change notice is always raised.
                    AddConditionalIsDirty();
                    OnVmaIdChanged();
                }
                RaisePropertyChanged(() => VmaId);
            }
        }

        public String VmaSourcePkId
        {
            get
            {
                return Entity == null ? null : Entity.VmaSourcePkId;
            }
            set
            {
                if (Entity == null) return;
                OnVmaSourcePkIdChanging(ref value);
                if (!Object.Equals(Entity.VmaSourcePkId, value))
                {
                    Entity.VmaSourcePkId = value;
                    AddConditionalIsDirty();
                    OnVmaSourcePkIdChanged();
                }
                RaisePropertyChanged(() => VmaSourcePkId);
            }
        }

        public String VmaRelatedPkId
        {
            get
            {
                return Entity == null ? null : Entity.VmaRelatedPkId;
            }
            set
            {
                if (Entity == null) return;
                OnVmaRelatedPkIdChanging(ref value);
                if (!Object.Equals(Entity.VmaRelatedPkId, value))
                {
                    Entity.VmaRelatedPkId = value;
                    AddConditionalIsDirty();
                    OnVmaRelatedPkIdChanged();
                }
                RaisePropertyChanged(() => VmaRelatedPkId);
            }
        }

         public String VdcId
        {
            get
            {
                return Entity == null ? null : Entity.VdcId;
            }
            set
            {
                if (Entity == null) return;
                OnVdcIdChanging(ref value);
                if (!Object.Equals(Entity.VdcId, value))
                {
                    Entity.VdcId = value;
                    AddConditionalIsDirty();
                    OnVdcIdChanged();
                }
                RaisePropertyChanged(() => VdcId);
            }
        }

        public String Title
        {
            get
            {
                return Entity == null ? null : Entity.Title;
            }
            set
            {
                if (Entity == null) return;
                OnTitleChanging(ref value);
                if (!Object.Equals(Entity.Title, value))
                {
                    Entity.Title = value;
                    AddConditionalIsDirty();
                    OnTitleChanged();
                }
                RaisePropertyChanged(() => Title);
            }
        }

         public String CategoryName
        {
            get
            {
                return Entity == null ? null : Entity.CategoryName;
            }
            set
            {
                if (Entity == null) return;
                OnCategoryNameChanging(ref value);
                if (!Object.Equals(Entity.CategoryName, value))
                {
                    Entity.CategoryName = value;
                    AddConditionalIsDirty();
                    OnCategoryNameChanged();
                }
                RaisePropertyChanged(() => CategoryName);
            }
        }

        /// <summary>
        /// Object.Equals compares the boxed nullable values, so null against null, or 3 against 3,
        /// both count as unchanged and leave the dirty state alone.
        /// </summary>
        public Nullable<Int32> IntervalValue
        {
            get
            {
                return Entity == null ? null : Entity.IntervalValue;
            }
            set
            {
                if (Entity == null) return;
                OnIntervalValueChanging(ref value);
                if (!Object.Equals(Entity.IntervalValue, value))
                {
                    Entity.IntervalValue = value;
                    AddConditionalIsDirty();
                    OnIntervalValueChanged();
                }
                RaisePropertyChanged(() => IntervalValue);
            }
        }

        /// <summary>
        /// Neither interval text below reads this property. IntervalToolTip uses
        /// IntervalTypeCodeDesc and NoIntervalText uses IntervalTypeShortCode, so those two decide
        /// what the user sees.
        /// </summary>
        public String IntervalType
        {
            get
            {
                return Entity == null ? null : Entity.IntervalType;
            }
            set
            {
                if (Entity == null) return;
                OnIntervalTypeChanging(ref value);
                if (!Object.Equals(Entity.IntervalType, value))
                {
                    Entity.IntervalType = value;
                    AddConditionalIsDirty();
                    OnIntervalTypeChanged();
                }
                RaisePropertyChanged(() => IntervalType);
            }
        }

         public String IntervalTypeShortCode
        {
            get
            {
                return Entity == null ? null : Entity.IntervalTypeShortCode;
            }
            set
            {
                if (Entity == null) return;
                OnIntervalTypeShortCodeChanging(ref value);
                if (!Object.Equals(Entity.IntervalTypeShortCode, value))
                {
                    Entity.IntervalTypeShortCode = value;
                    AddConditionalIsDirty();
                    OnIntervalTypeShortCodeChanged();
                }
                RaisePropertyChanged(() => IntervalTypeShortCode);
            }
        }

         public String IntervalTypeCodeDesc
        {
            get
            {
                return Entity == null ? null : Entity.IntervalTypeCodeDesc;
            }
            set
            {
                if (Entity == null) return;
                OnIntervalTypeCodeDescChanging(ref value);
                if (!Object.Equals(Entity.IntervalTypeCodeDesc, value))
                {
                    Entity.IntervalTypeCodeDesc = value;
                    AddConditionalIsDirty();
                    OnIntervalTypeCodeDescChanged();
                }
                RaisePropertyChanged(() => IntervalTypeCodeDesc);
            }
        }

        public String Responsibility
        {
            get
            {
                return Entity == null ? null : Entity.Responsibility;
            }
            set
            {
                if (Entity == null) return;
                OnResponsibilityChanging(ref value);
                if (!Object.Equals(Entity.Responsibility, value))
                {
                    Entity.Responsibility = value;
                    AddConditionalIsDirty();
                    OnResponsibilityChanged();
                }
                RaisePropertyChanged(() => Responsibility);
            }
        }

        /// <summary>
        /// Holds the status key string that OnInitialised compares with the Completed key and maps
        /// to StatusEnum. The setter itself does not refresh StatusEnum, the status display fields
        /// or IsOverDue.
        /// </summary>
        public String Status
        {
            get
            {
                return Entity == null ? null : Entity.Status;
            }
            set
            {
                if (Entity == null) return;
                OnStatusChanging(ref value);
                if (!Object.Equals(Entity.Status, value))
                {
                    Entity.Status = value;
                    AddConditionalIsDirty();
                    OnStatusChanged();
                }
                RaisePropertyChanged(() => Status);
            }
        }

        /// <summary>
        /// The Changed hook for this property is implemented below as OnIsDeletedChanged, which
        /// forwards to OnDeletedChanged. The setter does not itself recompute the status colour,
        /// short code or description, which were fixed when StatusEnum was set.
        /// </summary>
        public Boolean IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity == null) return;
                OnIsDeletedChanging(ref value);
                if (!Object.Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                    OnIsDeletedChanged();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        #endregion
        /// <summary>
        /// Each Changed hook runs after Entity holds the new value and before the notice is raised.
        /// A partial method with no implementing declaration is removed together with every call to
        /// it, so an unimplemented hook costs nothing.
        /// </summary>
        partial void OnVmaIdChanging(ref String value);
        partial void OnVmaIdChanged();
        partial void OnVmaSourcePkIdChanging(ref String value);
        partial void OnVmaSourcePkIdChanged();
        partial void OnVmaRelatedPkIdChanging(ref String value);
        partial void OnVmaRelatedPkIdChanged();
        partial void OnVdcIdChanging(ref String value);
        partial void OnVdcIdChanged();
        partial void OnTitleChanging(ref String value);
        partial void OnTitleChanged();
        partial void OnCategoryNameChanging(ref String value);
        partial void OnCategoryNameChanged();
        partial void OnIntervalValueChanging(ref Nullable<Int32> value);
        partial void OnIntervalValueChanged();
        partial void OnIntervalTypeChanging(ref String value);
        partial void OnIntervalTypeChanged();
        partial void OnIntervalTypeShortCodeChanging(ref String value);
        partial void OnIntervalTypeShortCodeChanged();
        partial void OnIntervalTypeCodeDescChanging(ref String value);
        partial void OnIntervalTypeCodeDescChanged();
        partial void OnResponsibilityChanging(ref String value);
        partial void OnResponsibilityChanged();
        partial void OnStatusChanging(ref String value);
        partial void OnStatusChanged();
        partial void OnIsDeletedChanging(ref Boolean value);

        /// <summary>
        /// Unlike the entity properties above, this one has no Changing or Changed hook. It still
        /// marks the row dirty only on a real change and raises its notice only while an entity is
        /// wrapped. OnInitialised reads it when working out IsOverDue.
        /// </summary>
        public DateTime? CurrentdueDate
        {
            get { return Entity != null ? Entity.CurrentdueDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentdueDate, value))
                    {
                        Entity.CurrentdueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurrentdueDate);
                }
            }
        }

        /// <summary>
        /// These five flags raise a change notice on every assignment, even with the same value,
        /// and never mark the row dirty. OnInitialised reads them while the row is built; assigning
        /// them afterwards does not by itself recompute IsDeactivatedByOffice or
        /// IsCategoryDeactivated.
        /// </summary>
        public bool DcdDeleted
        {
            get { return _dcdDeleted; }
            set
            {
                _dcdDeleted = value;
                RaisePropertyChanged(() => DcdDeleted);
            }
        }

        public bool MappingDeleted
        {
            get { return _mappingDeleted; }
            set
            {
                _mappingDeleted = value;
                RaisePropertyChanged(() => MappingDeleted);
            }
        }

        public bool GroupDeleted
        {
            get { return _groupDeleted; }
            set
            {
                _groupDeleted = value;
                RaisePropertyChanged(() => GroupDeleted);
            }
        }

        public bool CategoryDeleted
        {
            get { return _categoryDeleted; }
            set
            {
                _categoryDeleted = value;
                RaisePropertyChanged(() => CategoryDeleted);
            }
        }

        public bool TypeDeleted
        {
            get { return _typeDeleted; }
            set
            {
                _typeDeleted = value;
                RaisePropertyChanged(() => TypeDeleted);
            }
        }
        /// <summary>
        /// Row display state kept only on the view model. Set raises a notice only when the value
        /// differs, and none of these fields marks the row dirty or changes Entity.
        /// </summary>
        private bool _showUnlinkButton;
        private bool _showLinkTypeTag;
        private string _tagText;
        private string _actionTitle;
        private bool _showActionTitle;

        public bool ShowUnlinkButton
        {
            get { return _showUnlinkButton; }
            set { Set(() => ShowUnlinkButton, ref _showUnlinkButton, value); }
        }

        public bool ShowLinkTypeTag
        {
            get { return _showLinkTypeTag; }
            set { Set(() => ShowLinkTypeTag, ref _showLinkTypeTag, value); }
        }

        public string TagText
        {
            get { return _tagText; }
            set { Set(() => TagText, ref _tagText, value); }
        }

        public string ActionTitle
        {
            get { return _actionTitle; }
            set { Set(() => ActionTitle, ref _actionTitle, value); }
        }

        public bool ShowActionTitle
        {
            get { return _showActionTitle; }
            set { Set(() => ShowActionTitle, ref _showActionTitle, value); }
        }

        // Details of a drill or campaign picked in the link dialog, shown on rows not saved yet.
        private DrillCampaignCategory? _category;
        private String _groupName;
        private String _groupId;
        private String _refNo;
        private DateTime? _rescheduledDate;
        private DateTime? _reqRescheduledDate;
        private String _responsibilityShortCode;
        private Boolean _isStanding;
        private String _vdcDescription;
        private Boolean _isCritical;
        private DateTime? _dueDateBeforeResc;
        private DateTime? _lastDoneDate;
        private String _dcdId;
        private String _remark;
        private String _typeName;
        private String _reason;
        private String _reasonToDelete;

        /// <summary>
        /// This field, like every other one in the block, lives only on the view model and goes
        /// through Set. Changing it therefore neither marks the row dirty nor alters the wrapped
        /// entity.
        /// </summary>
        public DrillCampaignCategory? Category
        {
            get { return _category; }
            set { Set(() => Category, ref _category, value); }
        }

        public String GroupName
        {
            get { return _groupName; }
            set { Set(() => GroupName, ref _groupName, value); }
        }

        public String GroupId
        {
            get { return _groupId; }
            set { Set(() => GroupId, ref _groupId, value); }
        }

        public String RefNo
        {
            get { return _refNo; }
            set { Set(() => RefNo, ref _refNo, value); }
        }

        public DateTime? RescheduledDate
        {
            get { return _rescheduledDate; }
            set { Set(() => RescheduledDate, ref _rescheduledDate, value); }
        }

        public DateTime? ReqRescheduledDate
        {
            get { return _reqRescheduledDate; }
            set { Set(() => ReqRescheduledDate, ref _reqRescheduledDate, value); }
        }

        public String ResponsibilityShortCode
        {
            get { return _responsibilityShortCode; }
            set { Set(() => ResponsibilityShortCode, ref _responsibilityShortCode, value); }
        }

        public Boolean IsStanding
        {
            get { return _isStanding; }
            set { Set(() => IsStanding, ref _isStanding, value); }
        }

        public String VdcDescription
        {
            get { return _vdcDescription; }
            set { Set(() => VdcDescription, ref _vdcDescription, value); }
        }

        public Boolean IsCritical
        {
            get { return _isCritical; }
            set { Set(() => IsCritical, ref _isCritical, value); }
        }

        public DateTime? DueDateBeforeResc
        {
            get { return _dueDateBeforeResc; }
            set { Set(() => DueDateBeforeResc, ref _dueDateBeforeResc, value); }
        }

        public DateTime? LastDoneDate
        {
            get { return _lastDoneDate; }
            set { Set(() => LastDoneDate, ref _lastDoneDate, value); }
        }

        public String DcdId
        {
            get { return _dcdId; }
            set { Set(() => DcdId, ref _dcdId, value); }
        }

        public String Remark
        {
            get { return _remark; }
            set { Set(() => Remark, ref _remark, value); }
        }

        public String TypeName
        {
            get { return _typeName; }
            set { Set(() => TypeName, ref _typeName, value); }
        }

        public String Reason
        {
            get { return _reason; }
            set { Set(() => Reason, ref _reason, value); }
        }

        public String ReasonToDelete
        {
            get { return _reasonToDelete; }
            set { Set(() => ReasonToDelete, ref _reasonToDelete, value); }
        }
    }

    public partial class LinkedDrillCampaignResponseViewModel
    {
        #region Properties

        /// <summary>
        /// Vessel context for the row, held outside the entity and null until assigned. VesselId is
        /// sent as VesId in the unlink request, and both this and VesselName are passed on when the
        /// drill view is opened.
        /// </summary>
        private String _vesselId;
        public String VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        private String _vesselName;
        public String VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        #region Calculated Information Properties

        /// <summary>
        /// Computed on each read; no setter in this class raises a notice for it. Negative values
        /// are not greater than 1, so -2 with description "Month" reads "-2 Month". A null
        /// description with 3 gives "3 s".
        /// </summary>
        public String IntervalToolTip
        {
            get
            {
                // A null or zero interval counts as no interval. Example: 3 with description
                // "Month" gives "3 Months", and 1 gives "1 Month".
                if (IntervalValue.GetValueOrDefault() == 0)
                {
                    return "No Interval";
                }
                else if (IntervalValue.GetValueOrDefault() != 0)
                {
                    return IntervalValue + " " + (IntervalValue > 1 ? IntervalTypeCodeDesc + "s" : IntervalTypeCodeDesc);
                }
                return null;
            }
        }

        /// <summary>
        /// Also computed on each read. A null short code leaves only the number and a space, e.g.
        /// "3 " for an interval of 3.
        /// </summary>
        public String NoIntervalText
        {
            get
            {
                if (IntervalValue.GetValueOrDefault() == 0)
                {
                    return "No Interval";
                }
                else if(IntervalValue.GetValueOrDefault() != 0)
                {
                    // Short form of the tooltip, e.g. 3 with short code "M" gives "3 M".
                    return IntervalValue + " " + IntervalTypeShortCode;
                }
                return null;
            }
        }

        /// <summary>
        /// Filled by OnInitialised from Status and CurrentdueDate. It stays false for a row built
        /// with no status, with the Completed key, or with no due date.
        /// </summary>
        private Boolean _isOverDue;
        public Boolean IsOverDue
        {
            get
            {
                return _isOverDue;
            }
            set
            {
                Set(() => IsOverDue, ref _isOverDue, value);
            }
        }

        /// <summary>
        /// The field starts null, so the first non-null assignment always runs the three updates.
        /// Assigning null after a value also counts as a change: the colour is reset to KPI.None,
        /// and the short code and description to null.
        /// </summary>
        private DrillCampaignStatus? _statusEnum;
        public DrillCampaignStatus? StatusEnum
        {
            get
            {
                return _statusEnum;
            }
            set
            {
                // Set returns true only when the value really changes, so the derived status
                // fields are rebuilt only then.
                if (Set(() => StatusEnum, ref _statusEnum, value))
                {
                    UpdateStatusColor(value);
                    UpdateStatusShortCode(value);
                    UpdateStatusDescription(value);
                }
            }
        }

        /// <summary>
        /// Worked out from StatusEnum together with IsDeleted at the moment StatusEnum changes. It
        /// can also be assigned directly, which bypasses that logic.
        /// </summary>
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

        private String _statusShortCode;
        public String StatusShortCode
        {
            get
            {
                return _statusShortCode;
            }
            set
            {
                Set(() => StatusShortCode, ref _statusShortCode, value);
            }
        }

        private String _statusDescription;
        public String StatusDescription
        {
            get
            {
                return _statusDescription;
            }
            set
            {
                Set(() => StatusDescription, ref _statusDescription, value);
            }
        }

        /// <summary>
        /// Set to true by OnInitialised when DcdDeleted or MappingDeleted is true. No code in this
        /// class sets it back to false.
        /// </summary>
        private Boolean _isDeactivatedByOffice;
        public Boolean IsDeactivatedByOffice
        {
            get
            {
                return _isDeactivatedByOffice;
            }
            set
            {
                Set(() => IsDeactivatedByOffice, ref _isDeactivatedByOffice, value);
            }
        }

        /// <summary>
        /// Set to true by OnInitialised only when one of GroupDeleted, CategoryDeleted or
        /// TypeDeleted is true and neither office-side flag is.
        /// </summary>
        private Boolean _isCategoryDeactivated;
        public Boolean IsCategoryDeactivated
        {
            get
            {
                return _isCategoryDeactivated;
            }
            set
            {
                Set(() => IsCategoryDeactivated, ref _isCategoryDeactivated, value);
            }
        }

        private String _additionalDetail;
        public String AdditionalDetail
        {
            get
            {
                return _additionalDetail;
            }
            set
            {
                Set(() => AdditionalDetail, ref _additionalDetail, value);
            }
        }

        private Guid _additionalDetailRowIdentifier;
        public Guid AdditionalDetailRowIdentifier
        {
            get
            {
                return _additionalDetailRowIdentifier;
            }
            set
            {
                Set(() => AdditionalDetailRowIdentifier, ref _additionalDetailRowIdentifier, value);
            }
        }

        /// <summary>
        /// Sent as VlkId in the delete request built by DeleteDrillCampaignModuleAssociationAsync.
        /// </summary>
        private String _associationTypeId;
        public String AssociationTypeId
        {
            get
            {
                return _associationTypeId;
            }
            set
            {
                Set(() => AssociationTypeId, ref _associationTypeId, value);
            }
        }

        /// <summary>
        /// Chooses the path Unlink takes. When true and VmaId is non-blank, the link is deleted on
        /// the server; otherwise the row is only flagged deleted.
        /// </summary>
        private Boolean _isFinalDelete;
        public Boolean IsFinalDelete
        {
            get
            {
                return _isFinalDelete;
            }
            set
            {
                Set(() => IsFinalDelete, ref _isFinalDelete, value);
            }
        }

        #endregion

        #endregion

        #region Commands

        private RelayCommand _navigateToDrillAndCampaignViewCommand;
        /// <summary>
        /// Created on first access and then cached. RelayCommand is built without a CanExecute
        /// delegate, so the command is always enabled.
        /// </summary>
        public RelayCommand NavigateToDrillAndCampaignViewCommand => _navigateToDrillAndCampaignViewCommand ?? (_navigateToDrillAndCampaignViewCommand = new RelayCommand(NavigateToDrillAndCampaignView));

        private RelayCommand _unlinkCommand;
        /// <summary>
        /// Cached the same way. Cleanup nulls the field, so reading the property after cleanup
        /// builds a fresh command.
        /// </summary>
        public RelayCommand UnlinkCommand => _unlinkCommand ?? (_unlinkCommand = new RelayCommand(Unlink));

        #endregion

        /// <summary>
        /// The wrapped entity starts empty; OnCreated runs before OnInitialised so any entity data
        /// it loads is seen by the status and deactivation checks.
        /// </summary>
        public LinkedDrillCampaignResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new LinkedDrillCampaignResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();

            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty, behaving exactly like
        /// the three-argument form called with true.
        /// </summary>
        public LinkedDrillCampaignResponseViewModel(LinkedDrillCampaignResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Only OnInitialised runs on this path, not OnCreated, so the status and flags are derived
        /// straight from the supplied entity.
        /// </summary>
        public LinkedDrillCampaignResponseViewModel(LinkedDrillCampaignResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region Private Methods

        /// <summary>
        /// Runs at the end of construction and sets derived state once; the property setters do not
        /// recompute it themselves. Example: a Status holding the InProgress key with a due date of
        /// yesterday gives IsOverDue true. The same row with the Completed key, or with today as
        /// the due date, gives false.
        /// </summary>
        private void OnInitialised()
        {
            // Overdue only when a status exists, it is not Completed, and a due date exists that
            // is strictly before today's date; the time of day is ignored, so an item due today is
            // not overdue. With no due date it is never overdue.
            IsOverDue = !String.IsNullOrWhiteSpace(Status) && Status != EnumsHelper.GetKeyValue(DrillCampaignStatus.Completed) && (CurrentdueDate.HasValue ? CurrentdueDate.Value < DateTime.Now.Date : false);
            if (!IsNew)
            {
                if (!String.IsNullOrWhiteSpace(Status))
                {
                    // StatusEnum is set only for existing records with a non-blank status; setting
                    // it also fills StatusColor, StatusShortCode and StatusDescription, so a new
                    // record keeps all three unset.
                    StatusEnum = GetEnum<DrillCampaignStatus>(this.Status);
                }
            }
            //Validating Deactivaation status from Admin side 
            if (DcdDeleted || MappingDeleted)
            {
                // Office-side deactivation is checked first and wins, so at most one of
                // IsDeactivatedByOffice and IsCategoryDeactivated becomes true here.
                IsDeactivatedByOffice = true;
            }
            //Validating Deactivaation status from Category side 
            else if (GroupDeleted || CategoryDeleted || TypeDeleted)
            {
                IsCategoryDeactivated = true;
            }
        }

        /// <summary>
        /// Implements the IsDeleted Changed hook, so it runs only when IsDeleted really changes
        /// value, in either direction. It does nothing when no handler is assigned.
        /// </summary>
        private void OnIsDeletedChanged()
        {
            if (OnDeletedChanged != null)
            {
                OnDeletedChanged();
            }
        }

        /// <summary>
        /// The key value is mapped to an enum item name and then parsed; a key with no match makes
        /// Enum.Parse throw.
        /// </summary>
        private T GetEnum<T>(String id) where T : struct, IConvertible
        {
            // The constraint admits any struct, but Enum.Parse throws when T is not an enum type.
            // Example: a key that EnumsHelper maps to the item name InProgress comes back as
            // DrillCampaignStatus.InProgress.
            var enumValue = EnumsHelper.GetEnumItemFromKeyValue(typeof(T), id);
            return (T)Enum.Parse(typeof(T), enumValue);
        }

        /// <summary>
        /// Reads IsDeleted at call time. A row flagged deleted after StatusEnum was set keeps the
        /// colour worked out earlier until StatusEnum changes again.
        /// </summary>
        private void UpdateStatusColor(DrillCampaignStatus? staus)
        {
            if (staus == null)
            {
                StatusColor = KPI.None;
                return;
            }

            switch (staus)
            {
                case DrillCampaignStatus.NotStarted:
                    // Red is shown for every active status except ToBeReviewed, which is always
                    // Blue; a deleted item shows no colour.
                    StatusColor = IsDeleted ? KPI.None : KPI.Red;
                    break;
                case DrillCampaignStatus.ToBeReviewed:
                    StatusColor = KPI.Blue;
                    break;
                case DrillCampaignStatus.Completed:
                    StatusColor = IsDeleted ? KPI.None : KPI.Red;
                    break;
                case DrillCampaignStatus.InProgress:
                    StatusColor = IsDeleted ? KPI.None : KPI.Red;
                    break;

                // Any status outside the four handled cases also gets no colour, the same as a
                // null status.
                default:
                    StatusColor = KPI.None;
                    break;
            }
        }

        /// <summary>
        /// Example: InProgress gives "IP", or "D" when IsDeleted is true; Completed gives "CP", or
        /// "D" when deleted. Like the colour, the code is fixed at the moment StatusEnum changes.
        /// </summary>
        private void UpdateStatusShortCode(DrillCampaignStatus? staus)
        {
            if (staus == null)
            {
                StatusShortCode = null;
                return;
            }

            switch (staus)
            {
                case DrillCampaignStatus.NotStarted:
                    // A deleted item shows "D" whatever its status, except ToBeReviewed, which
                    // keeps "RS".
                    StatusShortCode = IsDeleted ? "D" : "A";
                    break;
                case DrillCampaignStatus.ToBeReviewed:
                    StatusShortCode = "RS";
                    break;
                case DrillCampaignStatus.Completed:
                    StatusShortCode = IsDeleted ? "D" : "CP";
                    break;
                case DrillCampaignStatus.InProgress:
                    StatusShortCode = IsDeleted? "D" : "IP";
                    break;
                // An unhandled status gets no short code, matching the null case above.
                default:
                    StatusShortCode = null;
                    break;
            }
        }

        /// <summary>
        /// Wording comes from EnumsHelper.GetDescription for the matching item. ToBeReviewed never
        /// reads "Deleted", mirroring its fixed colour and short code.
        /// </summary>
        private void UpdateStatusDescription(DrillCampaignStatus? staus)
        {
            if (staus == null)
            {
                StatusDescription = null;
                return;
            }

            switch (staus)
            {
                case DrillCampaignStatus.NotStarted:
                    // Deleted items read "Deleted"; otherwise the enum's description text is used.
                    StatusDescription = IsDeleted ? "Deleted" : EnumsHelper.GetDescription(DrillCampaignStatus.NotStarted);
                    break;
                case DrillCampaignStatus.ToBeReviewed:
                    StatusDescription = EnumsHelper.GetDescription(DrillCampaignStatus.ToBeReviewed);
                    break;
                case DrillCampaignStatus.Completed:
                    StatusDescription = IsDeleted ? "Deleted" : EnumsHelper.GetDescription(DrillCampaignStatus.Completed);
                    break;
                case DrillCampaignStatus.InProgress:
                    StatusDescription = IsDeleted ? "Deleted" : EnumsHelper.GetDescription(DrillCampaignStatus.InProgress);
                    break;
                default:
                    StatusDescription = null;
                    break;
            }
        }

        #endregion

        #region Command Handler

        /// <summary>
        /// Only VdcId, VesselId and VesselName identify the drill to open. Null values are passed
        /// on as they are, with no check here.
        /// </summary>
        private void NavigateToDrillAndCampaignView()
        {
            var paramater = new DrillsAndCampaignsParameter()
            {
                VdcId = this.VdcId,
                VesselId = this.VesselId,
                CanEditView = false,
                VesselName = this.VesselName,
            };
            // CanEditView is false so the drill opens read-only.
            VMService.ModuleNavigationService.DrillsAndCampaigns.NavigateToAddEditDrills(NavigationContext, paramater);
        }

        /// <summary>
        /// Nothing on the row changes unless the user confirms in the dialog.
        /// </summary>
        private void Unlink()
        {
            VMService.DialogService.Confirm("Do you want to unlink selected link?", confirmed => {
                // confirmed is a nullable answer; a closed dialog (null) counts the same as No.
                if (confirmed != null && confirmed.Value)
                {
                    // The server is called only when this is a final delete and the link already
                    // has a VmaId; otherwise the item is just marked deleted locally and saved
                    // later with the parent.
                    if(IsFinalDelete && !String.IsNullOrWhiteSpace(VmaId))
                    {
                        // The task is not awaited, so the dialog callback returns at once; success
                        // and failure are reported inside the async method.
                        var task = DeleteDrillCampaignModuleAssociationAsync();
                    }
                    else
                    {
                        // If IsDeleted changes, the setter already calls OnIsDeletedChanged, so
                        // OnDeletedChanged may fire twice here; listeners should tolerate a repeat
                        // call.
                        IsDeleted = true;
                        if (OnDeletedChanged != null)
                        {
                            OnDeletedChanged();
                        }
                    }
                }
            });
        }

        private async System.Threading.Tasks.Task DeleteDrillCampaignModuleAssociationAsync()
        {
            // Starts null, so when the call is cancelled the code after the try block still sees
            // null and takes the failure branch.
            var response = null as EvraTo.DataServices.Shared.Contracts.UpdateResponse<Boolean>;
            // Any earlier request from this item is cancelled before a new token is taken, so only
            // the latest unlink can finish.
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            // VesId, VmaId and VlkId come from VesselId, VmaId and AssociationTypeId. Unlink only
            // reaches this method when VmaId is not blank.
            var request = new DeleteVesModuleAssociationLinkRequest()
            {
                VesId = VesselId,
                VmaId = VmaId,
                VlkId = AssociationTypeId
            };
            // Taken before the try so that finally always pairs it with exactly one RemoveIsBusy.
            this.AddIsBusy();
            try
            {
                // Only OperationCanceledException is caught below. Any other exception passes
                // through finally and leaves the method before either alert is shown.
                response = await this.VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(request, token);
            }
            catch (OperationCanceledException)
            {
                //Indicates Cancelled request.
            }
            finally
            {
                // Busy is released in finally so a cancelled or failed call never leaves the
                // screen locked.
                this.RemoveIsBusy();
            }
            // A null response covers both cancellation and a missing reply; both are reported as
            // failure, as is a response whose Boolean says the link was not deleted.
            if (response != null && response.Result)
            {
                // This server path neither sets IsDeleted nor raises OnDeletedChanged. The owner
                // learns of the unlink only through OnDrillCampaignUnmapped and the message sent
                // below.
                VMService.DialogService.AlertOnUI(MessageType.Success, "Selected Drill & Campaign unmapped successfully.");
                if(OnDrillCampaignUnmapped != null)
                {
                    OnDrillCampaignUnmapped(true);
                }
                // Listeners registered under the "RefreshLinkedListing" token reload the list
                // after a server-side unlink.
                Messenger.Default.Send(true, "RefreshLinkedListing");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Selected Drill & Campaign could not be unmapped.");
            }
        }

        #endregion

        /// <summary>
        /// Handlers and commands are cleared so the parent list's delegates do not keep this item
        /// alive after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // After cleanup, reading either command property builds a new command. The two
            // callbacks stay null until they are assigned again.
            _unlinkCommand = null;
            _navigateToDrillAndCampaignViewCommand = null;
            OnDeletedChanged = null;
            OnDrillCampaignUnmapped = null;
            base.Cleanup();
        }
    }
}
