/*
 * Wraps a PmsLibraryMappedVesselDetailsResponse entity so a UI can bind to it. Each entity field
 * has a property that reads from and writes to the wrapped entity, marks the wrapper dirty only on
 * a real change, and raises a change notification. Two view-only values are not stored on the
 * entity: a vessel age in years with its display text, and a selection flag that can run a
 * callback. Every setter follows the same order: a partial Changing hook, then an equality test,
 * then the write, dirty marking and a Changed hook, then the notification. Construction runs the
 * base wrapper setup on a new entity, then OnCreated, then the age calculation.
 */
using System;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSLibrary
{
    public partial class PmsLibraryMappedVesselDetailsResponseViewModel : BaseEntityWrapper<PmsLibraryMappedVesselDetailsResponse>
    {
        /// <summary>
        /// Single callback held in a public field, so assigning a new one replaces the old one. It
        /// gets no arguments, so it must read IsSelected itself to learn the new state. Only the
        /// IsSelected setter calls it, and only when the value really changes.
        /// </summary>
        public Action OnSelected;
        #region View Model Properties
        /// <summary>
        /// Holds null when BuiltDate was null at construction. OnInitialised only stores whole
        /// numbers here, but the public property accepts any double.
        /// </summary>
        private double? _vesselAge;
        public double? VesselAge
        {
            get { return _vesselAge; }
            set
            {
                // Set writes the field and reports whether the value changed. Only then is the
                // display text announced again, because VesselAgeStringFormatted has no field of
                // its own and is computed on each read. Without this call, bound text would keep
                // showing the old age.
                if (Set(() => VesselAge, ref _vesselAge, value))
                {
                    RaisePropertyChanged(() => VesselAgeStringFormatted);
                }
            }
        }
        public string VesselAgeStringFormatted
        {
            // "N0" gives a number with no decimals and with the current culture's group
            // separators. The "s" is added only when the age is above 1. For example, null gives
            // an empty string, 0 gives "0 year", 1 gives "1 year" and 12 gives "12 years". Zero
            // and negative ages also read as singular.
            get { return VesselAge != null ? VesselAge.Value.ToString("N0") + " year" + (VesselAge > 1 ? "s" : string.Empty) : string.Empty; }
        }

        /// <summary>
        /// Backing field for IsSelected. SetIsSelected writes it directly, bypassing the setter's
        /// change test and callback.
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The callback runs only when Set reports a change, so assigning true twice in a
                // row calls OnSelected once.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // A callback is optional. With none attached, selection changes only raise the
                    // property notification.
                    if (OnSelected != null)
                    {
                        OnSelected();
                    }
                }
            }
        }
        #endregion
        #region Delegating Properties
        /// <summary>
        /// First of the delegating properties. Each one stores nothing itself and reads and writes
        /// the matching member of Entity directly, so the entity always holds the current value.
        /// </summary>
        public System.String SourceId
        {
            // Returns null instead of throwing when no entity is wrapped. The same holds for every
            // string and nullable property below.
            get { return Entity == null ? null : Entity.SourceId; }
            set
            {
                // When no entity is wrapped, the setter does nothing at all: no hook runs, nothing
                // is marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // The Changing hook takes the value by reference, so an implementation can
                    // rewrite it. The comparison and the write below both use the rewritten value.
                    OnSourceIdChanging(ref value);
                    // object.Equals handles null on either side and compares strings by content.
                    // Two nulls count as equal, so setting null over null changes nothing.
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        // Reached only after an actual change. Whether this marks the wrapper
                        // dirty is up to the base class, which the constructor tells whether to
                        // start marking dirty.
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    // Raised even when the value did not change. This lets a binding re-read the
                    // stored value after a Changing hook replaced what the user typed.
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }
        public System.Boolean IsDeleted
        {
            // With no entity, this reads false, exactly like an entity that is not deleted.
            // Callers cannot tell those two cases apart through this property.
            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Both bools are boxed and compared by value, so writing the current value
                    // again does not mark anything dirty.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public System.String VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public System.String VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public System.String Type
        {
            get { return Entity == null ? null : Entity.Type; }
            set
            {
                if (Entity != null)
                {
                    OnTypeChanging(ref value);
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                        OnTypeChanged();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }
        public System.String ImoNumber
        {
            get { return Entity == null ? null : Entity.ImoNumber; }
            set
            {
                if (Entity != null)
                {
                    OnImoNumberChanging(ref value);
                    if (!object.Equals(Entity.ImoNumber, value))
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
        /// Nullable date with no effect on VesselAge here. The age is derived only at construction
        /// from whatever this returns then.
        /// </summary>
        public System.DateTime? BuiltDate
        {
            get { return Entity == null ? null : Entity.BuiltDate; }
            set
            {
                if (Entity != null)
                {
                    OnBuiltDateChanging(ref value);
                    // Boxed DateTime values are compared by ticks, ignoring DateTimeKind. A local
                    // time and a UTC time with the same ticks therefore count as unchanged and are
                    // not written.
                    if (!object.Equals(Entity.BuiltDate, value))
                    {
                        Entity.BuiltDate = value;
                        AddConditionalIsDirty();
                        OnBuiltDateChanged();
                    }
                    RaisePropertyChanged(() => BuiltDate);
                }
            }
        }
        public System.String Size
        {
            get { return Entity == null ? null : Entity.Size; }
            set
            {
                if (Entity != null)
                {
                    OnSizeChanging(ref value);
                    if (!object.Equals(Entity.Size, value))
                    {
                        Entity.Size = value;
                        AddConditionalIsDirty();
                        OnSizeChanged();
                    }
                    RaisePropertyChanged(() => Size);
                }
            }
        }
        public System.String VesselType
        {
            get { return Entity == null ? null : Entity.VesselType; }
            set
            {
                if (Entity != null)
                {
                    OnVesselTypeChanging(ref value);
                    if (!object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                        OnVesselTypeChanged();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }
        public System.Int32? TotalRecords
        {
            // Null is returned both when no entity is wrapped and when the entity holds no count.
            get { return Entity == null ? null : Entity.TotalRecords; }
            set
            {
                if (Entity != null)
                {
                    OnTotalRecordsChanging(ref value);
                    // Null and 0 are unequal here, so changing null to 0 counts as a change and
                    // marks the wrapper dirty. Equal counts such as 5 and 5 do not.
                    if (!object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                        OnTotalRecordsChanged();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }
        public System.String OfficeName
        {
            get { return Entity == null ? null : Entity.OfficeName; }
            set
            {
                if (Entity != null)
                {
                    OnOfficeNameChanging(ref value);
                    if (!object.Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                        OnOfficeNameChanged();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }
        public System.String GroupName
        {
            get { return Entity == null ? null : Entity.GroupName; }
            set
            {
                if (Entity != null)
                {
                    OnGroupNameChanging(ref value);
                    if (!object.Equals(Entity.GroupName, value))
                    {
                        Entity.GroupName = value;
                        AddConditionalIsDirty();
                        OnGroupNameChanged();
                    }
                    RaisePropertyChanged(() => GroupName);
                }
            }
        }
        public System.String ClientName
        {
            get { return Entity == null ? null : Entity.ClientName; }
            set
            {
                if (Entity != null)
                {
                    OnClientNameChanging(ref value);
                    if (!object.Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                        OnClientNameChanged();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }
        public System.String Flag
        {
            get { return Entity == null ? null : Entity.Flag; }
            set
            {
                if (Entity != null)
                {
                    OnFlagChanging(ref value);
                    if (!object.Equals(Entity.Flag, value))
                    {
                        Entity.Flag = value;
                        AddConditionalIsDirty();
                        OnFlagChanged();
                    }
                    RaisePropertyChanged(() => Flag);
                }
            }
        }
        public System.String VtyId
        {
            get { return Entity == null ? null : Entity.VtyId; }
            set
            {
                if (Entity != null)
                {
                    OnVtyIdChanging(ref value);
                    if (!object.Equals(Entity.VtyId, value))
                    {
                        Entity.VtyId = value;
                        AddConditionalIsDirty();
                        OnVtyIdChanged();
                    }
                    RaisePropertyChanged(() => VtyId);
                }
            }
        }
        public System.String VesGenTypeId
        {
            get { return Entity == null ? null : Entity.VesGenTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnVesGenTypeIdChanging(ref value);
                    if (!object.Equals(Entity.VesGenTypeId, value))
                    {
                        Entity.VesGenTypeId = value;
                        AddConditionalIsDirty();
                        OnVesGenTypeIdChanged();
                    }
                    RaisePropertyChanged(() => VesGenTypeId);
                }
            }
        }
        public System.String VesGeTypeDescription
        {
            get { return Entity == null ? null : Entity.VesGeTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    OnVesGeTypeDescriptionChanging(ref value);
                    if (!object.Equals(Entity.VesGeTypeDescription, value))
                    {
                        Entity.VesGeTypeDescription = value;
                        AddConditionalIsDirty();
                        OnVesGeTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => VesGeTypeDescription);
                }
            }
        }
        /// <summary>
        /// Same read, hook, compare, write and notify sequence as SourceId, applied to Country.
        /// </summary>
        public System.String Country
        {
            get { return Entity == null ? null : Entity.Country; }
            set
            {
                if (Entity != null)
                {
                    OnCountryChanging(ref value);
                    if (!object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                        OnCountryChanged();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }
        public System.String GroupId
        {
            get { return Entity == null ? null : Entity.GroupId; }
            set
            {
                if (Entity != null)
                {
                    OnGroupIdChanging(ref value);
                    if (!object.Equals(Entity.GroupId, value))
                    {
                        Entity.GroupId = value;
                        AddConditionalIsDirty();
                        OnGroupIdChanged();
                    }
                    RaisePropertyChanged(() => GroupId);
                }
            }
        }
        public System.String DimensionId
        {
            get { return Entity == null ? null : Entity.DimensionId; }
            set
            {
                if (Entity != null)
                {
                    OnDimensionIdChanging(ref value);
                    if (!object.Equals(Entity.DimensionId, value))
                    {
                        Entity.DimensionId = value;
                        AddConditionalIsDirty();
                        OnDimensionIdChanged();
                    }
                    RaisePropertyChanged(() => DimensionId);
                }
            }
        }
        public System.String OfficeId
        {
            get { return Entity == null ? null : Entity.OfficeId; }
            set
            {
                if (Entity != null)
                {
                    OnOfficeIdChanging(ref value);
                    if (!object.Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                        OnOfficeIdChanged();
                    }
                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }
        /// <summary>
        /// Same sequence for FleetId. Changing an id here does not update the matching FleetName;
        /// each property writes only its own entity member.
        /// </summary>
        public System.String FleetId
        {
            get { return Entity == null ? null : Entity.FleetId; }
            set
            {
                if (Entity != null)
                {
                    OnFleetIdChanging(ref value);
                    if (!object.Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                        OnFleetIdChanged();
                    }
                    RaisePropertyChanged(() => FleetId);
                }
            }
        }
        public System.String FleetName
        {
            get { return Entity == null ? null : Entity.FleetName; }
            set
            {
                if (Entity != null)
                {
                    OnFleetNameChanging(ref value);
                    if (!object.Equals(Entity.FleetName, value))
                    {
                        Entity.FleetName = value;
                        AddConditionalIsDirty();
                        OnFleetNameChanged();
                    }
                    RaisePropertyChanged(() => FleetName);
                }
            }
        }
        public System.String ClientId
        {
            get { return Entity == null ? null : Entity.ClientId; }
            set
            {
                if (Entity != null)
                {
                    OnClientIdChanging(ref value);
                    if (!object.Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                        OnClientIdChanged();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }
        /// <summary>
        /// Same sequence for ClientFleetId. ClientFleetName is set separately and is not kept in
        /// step with it by this code.
        /// </summary>
        public System.String ClientFleetId
        {
            get { return Entity == null ? null : Entity.ClientFleetId; }
            set
            {
                if (Entity != null)
                {
                    OnClientFleetIdChanging(ref value);
                    if (!object.Equals(Entity.ClientFleetId, value))
                    {
                        Entity.ClientFleetId = value;
                        AddConditionalIsDirty();
                        OnClientFleetIdChanged();
                    }
                    RaisePropertyChanged(() => ClientFleetId);
                }
            }
        }
        public System.String ClientFleetName
        {
            get { return Entity == null ? null : Entity.ClientFleetName; }
            set
            {
                if (Entity != null)
                {
                    OnClientFleetNameChanging(ref value);
                    if (!object.Equals(Entity.ClientFleetName, value))
                    {
                        Entity.ClientFleetName = value;
                        AddConditionalIsDirty();
                        OnClientFleetNameChanged();
                    }
                    RaisePropertyChanged(() => ClientFleetName);
                }
            }
        }
        public System.Boolean IsMappedRecord
        {
            // Reads false when no entity is wrapped, so an unwrapped view model looks like an
            // unmapped record.
            get { return Entity == null ? false : Entity.IsMappedRecord; }
            set
            {
                if (Entity != null)
                {
                    OnIsMappedRecordChanging(ref value);
                    if (!object.Equals(Entity.IsMappedRecord, value))
                    {
                        Entity.IsMappedRecord = value;
                        AddConditionalIsDirty();
                        OnIsMappedRecordChanged();
                    }
                    RaisePropertyChanged(() => IsMappedRecord);
                }
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// This constructor always wraps a new entity, flagged to the base as new, with validation
        /// on each property change. The caller chooses only the navigation context and whether
        /// dirty marking starts at once.
        /// </summary>
        public PmsLibraryMappedVesselDetailsResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new PmsLibraryMappedVesselDetailsResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // Runs first, so any entity values OnCreated sets, including BuiltDate, are already in
            // place when the age is derived.
            OnCreated();
            // Comes last because it reads BuiltDate through the delegating property, which needs
            // the entity set up by the base constructor.
            OnInitialised();
        }
        #endregion

        /// <summary>
        /// Writes through the VesselAge property rather than the field, so bindings to VesselAge
        /// and its text are notified. Convert.ToDateTime unwraps the boxed date. DateTime spans
        /// under 10000 years, so the floored year count always fits Convert.ToInt16, which is then
        /// widened to the double property.
        /// </summary>
        private void OnInitialised()
        {
            // Age is worked out once, at construction, from BuiltDate. Setting BuiltDate later
            // does not recompute it, so whoever changes the date must also set VesselAge. Whole
            // elapsed days are divided by 365.25 to allow for leap years, and the result is
            // floored to the whole years completed. For example, 3652 days gives 9.9986, which
            // becomes 9. A built date in the future gives a negative age. The current local time is
            // the reference, so the same record can show a different age on another day.
            VesselAge = BuiltDate == null ? null : Convert.ToInt16(Math.Floor((DateTime.Now - Convert.ToDateTime(BuiltDate)).Days / 365.25));
        }
        /// <summary>
        /// Lets code set the selection state without running OnSelected, for example to bring rows
        /// in line with a selection held elsewhere.
        /// </summary>
        public void SetIsSelected(bool value)
        {
            // Writes the field directly, skipping both Set's equality test and the OnSelected
            // callback.
            _isSelected = value;
            // Still notifies, even if the value was already the same, so bound check boxes or
            // highlights show the new state.
            RaisePropertyChanged(() => IsSelected);
        }
        /// <summary>
        /// Extension points called by the SourceId setter. If no part of this partial class
        /// implements a hook, the language drops the call along with its arguments, so an unused
        /// hook costs nothing.
        /// </summary>
        partial void OnSourceIdChanging(ref System.String value);
        partial void OnSourceIdChanged();
        /// <summary>
        /// The Changing hook for IsDeleted receives the bool by reference and may flip it before
        /// the equality test runs.
        /// </summary>
        partial void OnIsDeletedChanging(ref System.Boolean value);
        partial void OnIsDeletedChanged();
        partial void OnVesselIdChanging(ref System.String value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref System.String value);
        partial void OnVesselNameChanged();
        partial void OnTypeChanging(ref System.String value);
        partial void OnTypeChanged();
        partial void OnImoNumberChanging(ref System.String value);
        partial void OnImoNumberChanged();
        /// <summary>
        /// The date is passed as DateTime?, so a hook can clear it by assigning null.
        /// </summary>
        partial void OnBuiltDateChanging(ref System.DateTime? value);
        partial void OnBuiltDateChanged();
        partial void OnSizeChanging(ref System.String value);
        partial void OnSizeChanged();
        partial void OnVesselTypeChanging(ref System.String value);
        partial void OnVesselTypeChanged();
        /// <summary>
        /// An implementation can adjust the incoming count, for example replace null with a number,
        /// before the setter compares and stores it.
        /// </summary>
        partial void OnTotalRecordsChanging(ref System.Int32? value);
        partial void OnTotalRecordsChanged();
        partial void OnOfficeNameChanging(ref System.String value);
        partial void OnOfficeNameChanged();
        partial void OnGroupNameChanging(ref System.String value);
        partial void OnGroupNameChanged();
        partial void OnClientNameChanging(ref System.String value);
        partial void OnClientNameChanged();
        partial void OnFlagChanging(ref System.String value);
        partial void OnFlagChanged();
        partial void OnVtyIdChanging(ref System.String value);
        partial void OnVtyIdChanged();
        partial void OnVesGenTypeIdChanging(ref System.String value);
        partial void OnVesGenTypeIdChanged();
        partial void OnVesGeTypeDescriptionChanging(ref System.String value);
        partial void OnVesGeTypeDescriptionChanged();
        partial void OnCountryChanging(ref System.String value);
        partial void OnCountryChanged();
        partial void OnGroupIdChanging(ref System.String value);
        partial void OnGroupIdChanged();
        partial void OnDimensionIdChanging(ref System.String value);
        partial void OnDimensionIdChanged();
        partial void OnOfficeIdChanging(ref System.String value);
        partial void OnOfficeIdChanged();
        partial void OnFleetIdChanging(ref System.String value);
        partial void OnFleetIdChanged();
        partial void OnFleetNameChanging(ref System.String value);
        partial void OnFleetNameChanged();
        partial void OnClientIdChanging(ref System.String value);
        partial void OnClientIdChanged();
        partial void OnClientFleetIdChanging(ref System.String value);
        partial void OnClientFleetIdChanged();
        partial void OnClientFleetNameChanging(ref System.String value);
        partial void OnClientFleetNameChanged();
        /// <summary>
        /// Last Changing hook, called by the IsMappedRecord setter before it compares the bool.
        /// </summary>
        partial void OnIsMappedRecordChanging(ref System.Boolean value);
        /// <summary>
        /// Runs only after IsMappedRecord was actually written and dirty marking was requested, and
        /// before the notification is raised.
        /// </summary>
        partial void OnIsMappedRecordChanged();
    }
}
