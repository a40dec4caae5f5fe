/*
 * Wraps one vessel record of a drill campaign mapping for binding. Entity-backed properties write
 * through to the record, mark the wrapper dirty only on a real change, and always raise
 * PropertyChanged. A second set of view-only fields (selection, shared due date, editability, age,
 * due-date snapshot) controls how the vessel is mapped. Changing the selection while editable can
 * fill or clear DueDate from SharedDueDate and then notifies IsSelectedChanged subscribers; any
 * real DueDate change calls the RaiseExternalChanges callback. Every constructor ends in
 * OnInitialised, which seeds selection, age and the snapshot without marking the wrapper dirty.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.VesselContract;
using System.Linq;
using DrillCampaignMaintainerVesselDetails = EvraTo.Contracts.Custom.DrillCampaign.DrillCampaignMaintainerVesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModel.DrillCampaignMaintainer
{
    public partial class DrillCampaignMaintainerVesselDetailsViewModel :
        BaseEntityWrapper<DrillCampaignMaintainerVesselDetails>
    {
        #region Constructors

        /// <summary>
        /// Wraps an existing record and passes false for the base's third flag. OnInitialised reads
        /// BuiltDate, IsMappedRecord and DueDate from that record.
        /// </summary>
        public DrillCampaignMaintainerVesselDetailsViewModel(DrillCampaignMaintainerVesselDetails entity,
            INavigationContext context, bool isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Convenience overload that always passes true for isStartMarkingDirty.
        /// </summary>
        public DrillCampaignMaintainerVesselDetailsViewModel(DrillCampaignMaintainerVesselDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Builds a fresh empty record and passes true for the base's third flag.
        /// </summary>
        public DrillCampaignMaintainerVesselDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new DrillCampaignMaintainerVesselDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any values it places on the new record are
            // already there when age, selection and the due-date snapshot are derived.
            OnCreated();
            OnInitialised();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// A single public delegate: assigning it replaces any earlier callback. Only
        /// OnDueDateChanged invokes it, and only when it is non-null.
        /// </summary>
        public Action RaiseExternalChanges;

        /// <summary>
        /// Nullable, so selection has three states. A null value is treated like false when
        /// clearing DueDate, and null is the one value that triggers the warning while locked.
        /// </summary>
        private bool? _isSelected;

        /// <summary>
        /// Starts true. While false, the IsSelected setter refuses every change.
        /// </summary>
        private bool _isDueDateEditable = true;

        public event EventHandler IsSelectedChanged;

        /// <summary>
        /// The due date given to a vessel when it becomes selected without its own DueDate or
        /// DvfId.
        /// </summary>
        private DateTime? _sharedDueDate;

        /// <summary>
        /// While this holds non-blank text, RaiseIsSelectedChanged neither fills nor clears
        /// DueDate.
        /// </summary>
        private string _dvfId;

        /// <summary>
        /// Whole years derived from BuiltDate in OnInitialised. Later changes to BuiltDate do not
        /// recompute it.
        /// </summary>
        private double? _vesselAge;

        /// <summary>
        /// Snapshot of DueDate taken in OnInitialised, so the initial due date can still be
        /// compared after edits.
        /// </summary>
        private DateTime? _oldDueDate;

        public bool? IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The editability flag is checked first, so while locked Set is never called and
                // the field keeps its value. While editable, the body runs only when Set reports a
                // change. The order inside is: SetDueDate, dirty marking, then the DueDate logic
                // and the event.
                if (_isDueDateEditable && Set(() => IsSelected, ref _isSelected, value))
                {                    
                    SetDueDate(SharedDueDate);
                    AddConditionalIsDirty();
                    RaiseIsSelectedChanged();
                }
                else if (!_isDueDateEditable && (value == null))
                {
                    // While locked, only a null assignment produces this warning. Assigning true
                    // or false is ignored without any message or notification.
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, $"The vessel {VesselName} cannot be removed from the mapping, as the related event has already been reported onboard.");
                }
            }
        }
        /// <summary>
        /// Setting this does not change DueDate by itself. The value is read only when the
        /// selection changes in RaiseIsSelectedChanged.
        /// </summary>
        public DateTime? SharedDueDate
        {
            get { return _sharedDueDate; }
            set { Set(() => SharedDueDate, ref _sharedDueDate, value); }
        }

        public string DvfId
        {
            get { return _dvfId; }
            set { Set(() => DvfId, ref _dvfId, value); }
        }

        /// <summary>
        /// VesselAgeStringFormatted is computed, so it is notified by hand whenever the age really
        /// changes.
        /// </summary>
        public double? VesselAge
        {
            get { return _vesselAge; }
            set
            {
                if (Set(() => VesselAge, ref _vesselAge, value))
                {
                    RaisePropertyChanged(() => VesselAgeStringFormatted);
                }
            }
        }

        public string VesselAgeStringFormatted
        {
            // Examples: 12 gives "12 years", 1 gives "1 year", and null gives an empty string. N0
            // formatting follows the current culture.
            get => VesselAge is null ? string.Empty : $"{VesselAge.Value.ToString("N0")} year{(VesselAge > 1 ? "s" : string.Empty)}";
        }

        /// <summary>
        /// Setting it to false freezes IsSelected until it is set back to true.
        /// </summary>
        public bool IsDueDateEditable
        {
            get { return _isDueDateEditable; }
            set { Set(() => IsDueDateEditable, ref _isDueDateEditable, value); }
        }

        /// <summary>
        /// Every entity-backed setter follows this pattern. The Changing hook may rewrite value by
        /// ref before the comparison, dirty marking and the Changed hook happen only on a real
        /// change, and PropertyChanged is raised even for an equal value. With no entity, the
        /// assignment is dropped.
        /// </summary>
        public string VesselId
        {
            get { return Entity is not null ? Entity.VesselId : null; }
            set
            {
                if (Entity is not null)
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

        public string VesselName
        {
            get { return Entity is not null ? Entity.VesselName : null; }
            set
            {
                if (Entity is not null)
                {
                    OnVesselNameChanging(ref value);
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string ImoNumber
        {
            get { return Entity is not null ? Entity.ImoNumber : null; }
            set
            {
                if (Entity is not null)
                {
                    OnImoNumberChanging(ref value);
                    if (!Equals(Entity.ImoNumber, value))
                    {
                        Entity.ImoNumber = value;
                        AddConditionalIsDirty();
                        OnImoNumberChanged();
                    }
                    RaisePropertyChanged(() => ImoNumber);
                }
            }
        }

        /// <summary>
        /// BuiltDate feeds VesselAge only in OnInitialised. Setting it here updates the record but
        /// not the displayed age.
        /// </summary>
        public DateTime? BuiltDate
        {
            get { return Entity is not null ? Entity.BuiltDate : default; }
            set
            {
                if (Entity is not null)
                {
                    OnBuiltDateChanging(ref value);
                    if (!Equals(Entity.BuiltDate, value))
                    {
                        Entity.BuiltDate = value;
                        AddConditionalIsDirty();
                        OnBuiltDateChanged();
                    }
                    RaisePropertyChanged(() => BuiltDate);
                }
            }
        }

        /// <summary>
        /// Unlike the other entity properties, the Changed step here is the public OnDueDateChanged
        /// below. A real change therefore reaches RaiseExternalChanges, and that includes the
        /// automatic fill or clear from RaiseIsSelectedChanged.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity is not null ? Entity.DueDate : default; }
            set
            {
                if (Entity is not null)
                {
                    OnDueDateChanging(ref value);
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public string Size
        {
            get { return Entity is not null ? Entity.Size : null; }
            set
            {
                if (Entity is not null)
                {
                    OnSizeChanging(ref value);
                    if (!Equals(Entity.Size, value))
                    {
                        Entity.Size = value;
                        AddConditionalIsDirty();
                        OnSizeChanged();
                    }
                    RaisePropertyChanged(() => Size);
                }
            }
        }

        public string VesselType
        {
            get { return Entity is not null ? Entity.VesselType : null; }
            set
            {
                if (Entity is not null)
                {
                    OnVesselTypeChanging(ref value);
                    if (!Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                        OnVesselTypeChanged();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        /// <summary>
        /// Nullable count; the getter returns null while no entity is wrapped.
        /// </summary>
        public int? TotalRecords
        {
            get { return Entity is not null ? Entity.TotalRecords : default; }
            set
            {
                if (Entity is not null)
                {
                    OnTotalRecordsChanging(ref value);
                    if (!Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                        OnTotalRecordsChanged();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        public string OfficeName
        {
            get { return Entity is not null ? Entity.OfficeName : null; }
            set
            {
                if (Entity is not null)
                {
                    OnOfficeNameChanging(ref value);
                    if (!Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                        OnOfficeNameChanged();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }

        public string GroupName
        {
            get { return Entity is not null ? Entity.GroupName : null; }
            set
            {
                if (Entity is not null)
                {
                    OnGroupNameChanging(ref value);
                    if (!Equals(Entity.GroupName, value))
                    {
                        Entity.GroupName = value;
                        AddConditionalIsDirty();
                        OnGroupNameChanged();
                    }
                    RaisePropertyChanged(() => GroupName);
                }
            }
        }

        public string ClientName
        {
            get { return Entity is not null ? Entity.ClientName : null; }
            set
            {
                if (Entity is not null)
                {
                    OnClientNameChanging(ref value);
                    if (!Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                        OnClientNameChanged();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        public string Flag
        {
            get { return Entity is not null ? Entity.Flag : null; }
            set
            {
                if (Entity is not null)
                {
                    OnFlagChanging(ref value);
                    if (!Equals(Entity.Flag, value))
                    {
                        Entity.Flag = value;
                        AddConditionalIsDirty();
                        OnFlagChanged();
                    }
                    RaisePropertyChanged(() => Flag);
                }
            }
        }

        /// <summary>
        /// Same nullable pattern as TotalRecords. Equals on boxed int? values treats two nulls as
        /// equal, so assigning null over null is not written.
        /// </summary>
        public int? OnBoardCount
        {
            get { return Entity is not null ? Entity.OnBoardCount : default; }
            set
            {
                if (Entity is not null)
                {
                    OnOnBoardCountChanging(ref value);
                    if (!Equals(Entity.OnBoardCount, value))
                    {
                        Entity.OnBoardCount = value;
                        AddConditionalIsDirty();
                        OnOnBoardCountChanged();
                    }
                    RaisePropertyChanged(() => OnBoardCount);
                }
            }
        }

        public string VtyId
        {
            get { return Entity is not null ? Entity.VtyId : null; }
            set
            {
                if (Entity is not null)
                {
                    OnVtyIdChanging(ref value);
                    if (!Equals(Entity.VtyId, value))
                    {
                        Entity.VtyId = value;
                        AddConditionalIsDirty();
                        OnVtyIdChanged();
                    }
                    RaisePropertyChanged(() => VtyId);
                }
            }
        }

        public string VesGenTypeId
        {
            get { return Entity is not null ? Entity.VesGenTypeId : null; }
            set
            {
                if (Entity is not null)
                {
                    OnVesGenTypeIdChanging(ref value);
                    if (!Equals(Entity.VesGenTypeId, value))
                    {
                        Entity.VesGenTypeId = value;
                        AddConditionalIsDirty();
                        OnVesGenTypeIdChanged();
                    }
                    RaisePropertyChanged(() => VesGenTypeId);
                }
            }
        }

        public string VesGeTypeDescription
        {
            get { return Entity is not null ? Entity.VesGeTypeDescription : null; }
            set
            {
                if (Entity is not null)
                {
                    OnVesGeTypeDescriptionChanging(ref value);
                    if (!Equals(Entity.VesGeTypeDescription, value))
                    {
                        Entity.VesGeTypeDescription = value;
                        AddConditionalIsDirty();
                        OnVesGeTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => VesGeTypeDescription);
                }
            }
        }

        public string Country
        {
            get { return Entity is not null ? Entity.Country : null; }
            set
            {
                if (Entity is not null)
                {
                    OnCountryChanging(ref value);
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                        OnCountryChanged();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }

        public string GroupId
        {
            get { return Entity is not null ? Entity.GroupId : null; }
            set
            {
                if (Entity is not null)
                {
                    OnGroupIdChanging(ref value);
                    if (!Equals(Entity.GroupId, value))
                    {
                        Entity.GroupId = value;
                        AddConditionalIsDirty();
                        OnGroupIdChanged();
                    }
                    RaisePropertyChanged(() => GroupId);
                }
            }
        }

        public string DimensionId
        {
            get { return Entity is not null ? Entity.DimensionId : null; }
            set
            {
                if (Entity is not null)
                {
                    OnDimensionIdChanging(ref value);
                    if (!Equals(Entity.DimensionId, value))
                    {
                        Entity.DimensionId = value;
                        AddConditionalIsDirty();
                        OnDimensionIdChanged();
                    }
                    RaisePropertyChanged(() => DimensionId);
                }
            }
        }

        public string OfficeId
        {
            get { return Entity is not null ? Entity.OfficeId : null; }
            set
            {
                if (Entity is not null)
                {
                    OnOfficeIdChanging(ref value);
                    if (!Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                        OnOfficeIdChanged();
                    }
                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }

        public string FleetId
        {
            get { return Entity is not null ? Entity.FleetId : null; }
            set
            {
                if (Entity is not null)
                {
                    OnFleetIdChanging(ref value);
                    if (!Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                        OnFleetIdChanged();
                    }
                    RaisePropertyChanged(() => FleetId);
                }
            }
        }

        public string FleetName
        {
            get { return Entity is not null ? Entity.FleetName : null; }
            set
            {
                if (Entity is not null)
                {
                    OnFleetNameChanging(ref value);
                    if (!Equals(Entity.FleetName, value))
                    {
                        Entity.FleetName = value;
                        AddConditionalIsDirty();
                        OnFleetNameChanged();
                    }
                    RaisePropertyChanged(() => FleetName);
                }
            }
        }


        public string ClientId
        {
            get { return Entity is not null ? Entity.ClientId : null; }
            set
            {
                if (Entity is not null)
                {
                    OnClientIdChanging(ref value);
                    if (!Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                        OnClientIdChanged();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        public string ClientFleetId
        {
            get { return Entity is not null ? Entity.ClientFleetId : null; }
            set
            {
                if (Entity is not null)
                {
                    OnClientFleetIdChanging(ref value);
                    if (!Equals(Entity.ClientFleetId, value))
                    {
                        Entity.ClientFleetId = value;
                        AddConditionalIsDirty();
                        OnClientFleetIdChanged();
                    }
                    RaisePropertyChanged(() => ClientFleetId);
                }
            }
        }

        public string ClientFleetName
        {
            get { return Entity is not null ? Entity.ClientFleetName : null; }
            set
            {
                if (Entity is not null)
                {
                    OnClientFleetNameChanging(ref value);
                    if (!Equals(Entity.ClientFleetName, value))
                    {
                        Entity.ClientFleetName = value;
                        AddConditionalIsDirty();
                        OnClientFleetNameChanged();
                    }
                    RaisePropertyChanged(() => ClientFleetName);
                }
            }
        }

        /// <summary>
        /// Returns false when no entity is wrapped. It seeds IsSelected only in OnInitialised;
        /// later changes do not update the selection.
        /// </summary>
        public bool IsMappedRecord
        {
            get { return Entity is not null ? Entity.IsMappedRecord : false; }
            set
            {
                if (Entity is not null)
                {
                    OnIsMappedRecordChanging(ref value);
                    if (!Equals(Entity.IsMappedRecord, value))
                    {
                        Entity.IsMappedRecord = value;
                        AddConditionalIsDirty();
                        OnIsMappedRecordChanged();
                    }
                    RaisePropertyChanged(() => IsMappedRecord);
                }
            }
        }

        /// <summary>
        /// A plain bool field of the record with the same write-through rules. Nothing in this
        /// class reads it.
        /// </summary>
        public bool InManagement
        {
            get { return Entity is not null ? Entity.InManagement : false; }
            set
            {
                if (Entity is not null)
                {
                    OnInManagementChanging(ref value);
                    if (!Equals(Entity.InManagement, value))
                    {
                        Entity.InManagement = value;
                        AddConditionalIsDirty();
                        OnInManagementChanged();
                    }
                    RaisePropertyChanged(() => InManagement);
                }
            }
        }

        /// <summary>
        /// Uses Set rather than AddConditionalIsDirty, so changing the snapshot does not mark the
        /// record dirty.
        /// </summary>
        public DateTime? OldDueDate
        {
            get { return _oldDueDate; }
            set { Set(() => OldDueDate, ref _oldDueDate, value); }
        }


        #endregion Properties

        #region Methods

        /// <summary>
        /// Called at the end of every constructor. It writes _isSelected and _oldDueDate directly,
        /// bypassing their setters, so no dirty marking, no due-date logic and no IsSelectedChanged
        /// event run during setup.
        /// </summary>
        public void OnInitialised()
        {
            // Elapsed days divided by 365.25, then rounded to the nearest whole number by
            // Convert.ToInt16, not truncated. Example: a vessel built 4000 days ago gives 10.95,
            // which becomes 11.
            VesselAge = BuiltDate is null ? default(double?) : Convert.ToInt16((DateTime.Now - Convert.ToDateTime(BuiltDate)).Days / 365.25);
            // Starts the selection from the record's mapped state. PropertyChanged is raised by
            // hand because the setter is skipped.
            _isSelected = IsMappedRecord;
            RaisePropertyChanged(() => IsSelected);
            // Records the initial due date before any user edit. DueDate is re-announced so
            // bindings pick up the loaded value.
            _oldDueDate = DueDate;
            RaisePropertyChanged(() => DueDate);
        }

        /// <summary>
        /// Reached through the DueDate setter only when the value really changed. The null check
        /// lets the wrapper work without an external listener.
        /// </summary>
        public void OnDueDateChanged()
        {
            if(RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }
        }

        /// <summary>
        /// IsSelected is set first, so the new selection goes through the setter under the current
        /// editability flag. If the flag were set to false first, the setter would reject the
        /// selection.
        /// </summary>
        public void SetIsSelectedInternally(bool isSelected, bool isDueDateEditable)
        {
            IsSelected = isSelected;
            IsDueDateEditable = isDueDateEditable;
        }

        /// <summary>
        /// Copies the date into SharedDueDate only while the row is locked. While editable, the
        /// call does nothing.
        /// </summary>
        public void SetDueDate(DateTime? dueDate)
        {
            if(!_isDueDateEditable)
                SharedDueDate = dueDate;
        }

        /// <summary>
        /// The whole body, including the automatic DueDate fill or clear, runs only while someone
        /// is subscribed to IsSelectedChanged.
        /// </summary>
        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged is not null)
            {
                // check to see if the mapping should be set automatically
                if (IsSelected == true && string.IsNullOrWhiteSpace(DvfId) && DueDate is null)
                {
                    // Example: with SharedDueDate set, a blank DvfId and no DueDate, selecting the
                    // vessel copies SharedDueDate into DueDate. That marks the record dirty and
                    // calls RaiseExternalChanges.
                    DueDate = SharedDueDate;
                }
                // else check if the mapping should be cleared automatically
                else if (string.IsNullOrWhiteSpace(DvfId) && (IsSelected == false || IsSelected == null))
                {
                    // Deselecting (false or null) with a blank DvfId clears DueDate, even one
                    // entered by hand. A non-blank DvfId leaves DueDate as it is.
                    DueDate = default;
                }
                // Raised after any DueDate adjustment, so handlers see the updated due date.
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Detaches every subscriber before the base cleanup, so outside handlers no longer receive
        /// selection events from this wrapper.
        /// </summary>
        public override void Cleanup()
        {
            if (IsSelectedChanged is not null)
            {
                foreach (var item in IsSelectedChanged.GetInvocationList())
                {
                    // Removes each delegate taken from the invocation list one by one.
                    IsSelectedChanged -= (EventHandler) item;
                }
                IsSelectedChanged = null;
            }
            base.Cleanup();
        }

        #endregion Methods
        /// <summary>
        /// Hooks called by the entity setters above. Any hook that no part of the class implements
        /// is removed together with its calls, so it costs nothing.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnImoNumberChanging(ref string value);
        partial void OnImoNumberChanged();
        partial void OnBuiltDateChanging(ref DateTime? value);
        partial void OnBuiltDateChanged();
        /// <summary>
        /// DueDate has only its Changing hook here. Its Changed step is the ordinary public
        /// OnDueDateChanged method above.
        /// </summary>
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnSizeChanging(ref string value);
        partial void OnSizeChanged();
        partial void OnVesselTypeChanging(ref string value);
        partial void OnVesselTypeChanged();
        partial void OnTotalRecordsChanging(ref int? value);
        partial void OnTotalRecordsChanged();
        partial void OnOfficeNameChanging(ref string value);
        partial void OnOfficeNameChanged();
        partial void OnGroupNameChanging(ref string value);
        partial void OnGroupNameChanged();
        partial void OnClientNameChanging(ref string value);
        partial void OnClientNameChanged();
        partial void OnFlagChanging(ref string value);
        partial void OnFlagChanged();
        partial void OnOnBoardCountChanging(ref int? value);
        partial void OnOnBoardCountChanged();
        partial void OnVtyIdChanging(ref string value);
        partial void OnVtyIdChanged();
        partial void OnVesGenTypeIdChanging(ref string value);
        partial void OnVesGenTypeIdChanged();
        partial void OnVesGeTypeDescriptionChanging(ref string value);
        partial void OnVesGeTypeDescriptionChanged();
        partial void OnCountryChanging(ref string value);
        partial void OnCountryChanged();
        partial void OnGroupIdChanging(ref string value);
        partial void OnGroupIdChanged();
        partial void OnDimensionIdChanging(ref string value);
        partial void OnDimensionIdChanged();
        partial void OnOfficeIdChanging(ref string value);
        partial void OnOfficeIdChanged();
        partial void OnFleetIdChanging(ref string value);
        partial void OnFleetIdChanged();
        partial void OnFleetNameChanging(ref string value);
        partial void OnFleetNameChanged();
        partial void OnClientIdChanging(ref string value);
        partial void OnClientIdChanged();
        partial void OnClientFleetIdChanging(ref string value);
        partial void OnClientFleetIdChanged();
        partial void OnClientFleetNameChanging(ref string value);
        partial void OnClientFleetNameChanged();
        /// <summary>
        /// The two bool hooks receive the value by ref like the others, so an implementation can
        /// replace true or false before the comparison.
        /// </summary>
        partial void OnIsMappedRecordChanging(ref bool value);
        partial void OnIsMappedRecordChanged();
        partial void OnInManagementChanging(ref bool value);
        partial void OnInManagementChanged();
    }
}
