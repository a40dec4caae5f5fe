/*
 * Wraps a vessel detail response entity so a view can bind to it and track edits. Most properties
 * pass reads and writes straight through to the wrapped entity. Each of these setters calls an
 * optional partial hook that can rewrite the value. Only on a real change does it store the value,
 * mark the wrapper dirty and call a second hook; then it raises change notification. Beside the
 * entity fields the wrapper keeps three pieces of row state of its own: a nullable selection flag,
 * a checkable flag and a vessel age in whole years. Every constructor ends in OnInitialised, which
 * derives the age once from BuiltDate, and the fresh-entity constructor runs OnCreated before it.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Shared
{
    public partial class MarineVesselDetailResponseViewModel : BaseEntityWrapper<MarineVesselDetailResponse>
    {
        /// <summary>
        /// Shortcut for the three-argument constructor with isStartMarkingDirty set to true, so
        /// this path also runs OnInitialised and derives the age from the entity passed in.
        /// </summary>
        public MarineVesselDetailResponseViewModel(MarineVesselDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Custom code

        #region Fields

        /// <summary>
        /// Rows start checkable. Only the IsCheckable setter changes this.
        /// </summary>
        private bool _isCheckable = true;
        /// <summary>
        /// Nullable so a row can be neither selected nor cleared. It stays null until something
        /// sets it.
        /// </summary>
        private bool? _isSelected;
        /// <summary>
        /// Whole years from BuiltDate. It is computed only once, in OnInitialised. Setting
        /// BuiltDate later leaves this value as it was.
        /// </summary>
        private double? _vesselAge;

        /// <summary>
        /// Raised only by the IsSelected setter when the value really changes.
        /// SetIsSelectedInternally never raises it.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        #endregion

        #region IsSelected property

        /// <summary>
        /// Any caller can set this to true, false or null. Code that must change selection without
        /// dirty marking or IsSelectedChanged uses SetIsSelectedInternally instead, which can only
        /// set true or false.
        /// </summary>
        public bool? IsSelected
        {
            get => _isSelected;
            // A null assignment is accepted and counts as a change when the field held true or
            // false, so clearing a selection to null also marks the wrapper dirty.
            set
            {
                // Set returns true only when the value differs. Assigning the same value again
                // marks nothing dirty and fires no event.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Selection counts as an edit here: it goes through the same conditional dirty
                    // marking as the entity fields.
                    AddConditionalIsDirty();
                    // Runs last, after the field is stored and dirty marking is done, so a handler
                    // that reads IsSelected sees the new value. Handlers get no old value and must
                    // read the property themselves.
                    RaiseIsSelectedChanged();
                }
            }
        }

        #endregion

        #region VesselAge property

        /// <summary>
        /// Held in a wrapper field, not in the entity, so a new wrapper around the same entity
        /// derives it again from BuiltDate.
        /// </summary>
        public double? VesselAge
        {
            get => _vesselAge;
            // Public, so other code can overwrite the derived age. BuiltDate keeps its value, and
            // the two can then disagree until a new wrapper is built.
            set
            {
                // The age is display state. It never touches the entity and never marks the
                // wrapper dirty.
                if (Set(() => VesselAge, ref _vesselAge, value))
                {
                    // The formatted text is read-only and has no field of its own, so bindings see
                    // it change only through this notification.
                    RaisePropertyChanged(() => VesselAgeStringFormatted);

                }

            }
        }

        #endregion

        #region VesselAgeStringFormatted property
        /// <summary>
        /// Empty when there is no age. N0 drops decimals, though the value is already whole. The
        /// plural "s" is added only above 1, so 0 and negative ages read "0 year" or "-2 year".
        /// </summary>
        public string VesselAgeStringFormatted
        {
            // Worked cases: null gives an empty string, 1 gives "1 year" and 12 gives "12 years".
            // A value such as 2.6 set through the public setter prints as "3 years", since N0
            // rounds for display and the current culture supplies any group separator.
            get => VesselAge == null ? string.Empty : $"{VesselAge:N0} year{(VesselAge > 1 ? "s" : string.Empty)}";
        }
        #endregion
        /// <summary>
        /// Plain row flag with no entity behind it. Unlike IsSelected it marks nothing dirty and
        /// raises no extra event, and nothing in this class stops IsSelected from changing while it
        /// is false.
        /// </summary>
        public bool IsCheckable
        {
            get => _isCheckable;
            // The result of Set is ignored. No follow-up step depends on whether the flag changed.
            set => Set(() => IsCheckable, ref _isCheckable, value);
        }
        #region Constructors

        /// <summary>
        /// Wraps an existing entity. OnCreated is not called here, only OnInitialised, so the age
        /// is derived from the entity's own BuiltDate.
        /// </summary>
        public MarineVesselDetailResponseViewModel(MarineVesselDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isStartMarkingDirty: isStartMarkingDirty)
        {
            // Runs after the base constructor has received the entity, since BuiltDate reads
            // through Entity. If that entity is null, BuiltDate reads null and the age stays null.
            OnInitialised();
        }

        /// <summary>
        /// Starts from a fresh empty entity. OnCreated runs before OnInitialised, so anything
        /// OnCreated sets on the entity is in place before the age is derived.
        /// </summary>
        public MarineVesselDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MarineVesselDetailResponse(), context, true, isStartMarkingDirty: isStartMarkingDirty)
        {
            // Must stay before OnInitialised, because a BuiltDate written here is what the age
            // calculation on the next line reads.
            OnCreated();
            // Comes last, so the age is derived after every other setup step in this constructor.
            OnInitialised();
        }

        /// <summary>
        /// Private and called only from the constructors, so nothing in this class recomputes the
        /// age later. TimeSpan.Days truncates to whole days first, so 3652 days and 23 hours counts
        /// as 3652. A TimeSpan of exactly -730 days gives -730 / 365.25 = -1.9986, rounded to -2.
        /// The result always fits in Int16, since DateTime spans fewer than 10,000 years.
        /// </summary>
        private void OnInitialised()
        {
            // Days are divided by 365.25 so leap years average out. Convert.ToInt16 rounds to the
            // nearest whole number, with halves going to even, instead of truncating. For example,
            // 3652 days / 365.25 = 9.998 becomes 10, and 3470 days = 9.5 becomes 10. A future
            // build date gives a negative age. The age is measured against the local clock at
            // construction time, so it is not refreshed while the object lives.
            VesselAge = BuiltDate == null ? null : Convert.ToInt16((DateTime.Now - Convert.ToDateTime(BuiltDate)).Days / 365.25);

        }
      
        #endregion

        /// <summary>
        /// Null-conditional invoke, so having no subscribers is fine.
        /// </summary>
        private void RaiseIsSelectedChanged()
        {
            // Sender is this wrapper and the arguments are empty, so a subscriber shared by many
            // rows tells them apart by sender and reads IsSelected for the new state.
            IsSelectedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Writes the field directly. This skips the equality check, dirty marking and
        /// IsSelectedChanged, so a programmatic bulk select or clear does not mark rows edited or
        /// re-trigger selection handlers.
        /// </summary>
        public void SetIsSelectedInternally(bool isSelected)
        {
            // The parameter is a plain bool, so this method can set true or false but never return
            // a row to the null state. Only the IsSelected setter can do that.
            _isSelected = isSelected;
            // Raised even when the value did not change, so bindings always resync with the field.
            RaisePropertyChanged(() => IsSelected);
        }

        #endregion

        #region PROPERTIES

        #region SourceId property



        /// <summary>
        /// Every entity-backed property below follows one rule. With no entity, the getter returns
        /// the type default and the setter does nothing. Otherwise the Changing hook may rewrite
        /// the value by ref before the comparison. The entity is written, marked dirty and passed
        /// to the Changed hook only if the final value differs.
        /// </summary>
        public string SourceId
        {
            // With no entity this reads null, so a bound field shows empty instead of throwing.
            get => Entity == null ? null : Entity.SourceId;
            set
            {
                // With no entity the write is dropped and no notification is raised at all, unlike
                // the no-change case below, which still notifies.
                if (Entity != null)
                {
                    // Runs before the comparison, so the hook sees the incoming value while the
                    // entity still holds the old one.
                    OnSourceIdChanging(ref value);
                    // object.Equals on strings compares text case-sensitively and treats null and
                    // empty as different. Null to empty is a change, and so is Abc to abc.
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        // Stored before the dirty marking and the Changed hook, so both see the
                        // new value on the entity.
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                        // Runs before the notification below, so anything the hook updates is in
                        // place when bindings refresh.
                        OnSourceIdChanged();
                    }
                    // Notification is raised even when nothing changed. If the Changing hook
                    // rewrote the value, the UI is pushed back to what the entity really holds.
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        #endregion

        #region IsDeleted property



        /// <summary>
        /// Setting this only stores the flag on the entity. Nothing in this class removes the row
        /// or clears its selection when it turns true.
        /// </summary>
        public bool IsDeleted
        {
            // With no entity this reads as not deleted.
            get => Entity == null ? false : Entity.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Both bools are boxed and compared by value, so writing true over true marks
                    // nothing dirty.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        // OnIsDeletedChanged sees the new flag already on the entity and the
                        // wrapper already marked.
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        #endregion

        #region VesselId property



        /// <summary>
        /// VesselId and SourceId are separate entity fields. Writing one never updates the other.
        /// </summary>
        public string VesselId
        {
            get => Entity == null ? null : Entity.VesselId;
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

        #endregion

        #region VesselName property



        /// <summary>
        /// No uniqueness or length check is made here, so two rows can carry the same name.
        /// </summary>
        public string VesselName
        {
            get => Entity == null ? null : Entity.VesselName;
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

        #endregion

        #region Type property



        /// <summary>
        /// Type and VesselType are separate entity fields. Writing one leaves the other unchanged.
        /// </summary>
        public string Type
        {
            get => Entity == null ? null : Entity.Type;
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

        #endregion

        #region ImoNumber property



        /// <summary>
        /// Stored as free text with no format check, so a value with a leading space and the same
        /// value without it count as different, and the write marks the wrapper dirty.
        /// </summary>
        public string ImoNumber
        {
            get => Entity == null ? null : Entity.ImoNumber;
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

        #endregion

        #region BuiltDate property



        /// <summary>
        /// Changing this does not update VesselAge. The age comes only from the value present when
        /// OnInitialised ran.
        /// </summary>
        public DateTime? BuiltDate
        {
            // With no entity this reads null. OnInitialised then sees null too and leaves
            // VesselAge null.
            get => Entity == null ? null : Entity.BuiltDate;
            set
            {
                if (Entity != null)
                {
                    // The hook receives the date by ref and may replace or null it. The final
                    // value is what gets compared and stored.
                    OnBuiltDateChanging(ref value);
                    // object.Equals on nullable DateTime compares the full date and time, so the
                    // same day with a different time still counts as a change.
                    if (!object.Equals(Entity.BuiltDate, value))
                    {
                        Entity.BuiltDate = value;
                        AddConditionalIsDirty();
                        OnBuiltDateChanged();
                    }
                    // Raised after the entity holds the final date. This setter sends no
                    // notification for VesselAgeStringFormatted.
                    RaisePropertyChanged(() => BuiltDate);
                }
            }
        }

        #endregion

        #region Size property



        /// <summary>
        /// Size is text, so 100 and 100.0 compare as different and a write between them marks the
        /// wrapper dirty.
        /// </summary>
        public string Size
        {
            get => Entity == null ? null : Entity.Size;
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

        #endregion

        #region VesselType property



        public string VesselType
        {
            get => Entity == null ? null : Entity.VesselType;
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

        #endregion

        #region TotalRecords property



        /// <summary>
        /// Stored per row like the other fields. It is marked dirty on change like any edited
        /// value.
        /// </summary>
        public int? TotalRecords
        {
            // Nullable int, so null and 0 are different values. Setting 0 on an entity that held
            // null marks the wrapper dirty and calls OnTotalRecordsChanged.
            get => Entity == null ? null : Entity.TotalRecords;
            set
            {
                if (Entity != null)
                {
                    OnTotalRecordsChanging(ref value);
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

        #endregion

        #region OfficeName property



        /// <summary>
        /// OfficeName and OfficeId are stored independently, and changing one does not look up or
        /// refresh the other. The same holds for the group, client, fleet and client fleet name and
        /// id pairs.
        /// </summary>
        public string OfficeName
        {
            get => Entity == null ? null : Entity.OfficeName;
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

        #endregion

        #region GroupName property



        public string GroupName
        {
            get => Entity == null ? null : Entity.GroupName;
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

        #endregion

        #region ClientName property



        public string ClientName
        {
            get => Entity == null ? null : Entity.ClientName;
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

        #endregion

        #region Flag property



        /// <summary>
        /// Flag and Country are separate fields and are not checked against each other.
        /// </summary>
        public string Flag
        {
            get => Entity == null ? null : Entity.Flag;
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

        #endregion

        #region VtyId property



        /// <summary>
        /// Follows the same flow as the other string fields. The value is stored exactly as it is
        /// after OnVtyIdChanging.
        /// </summary>
        public string VtyId
        {
            get => Entity == null ? null : Entity.VtyId;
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

        #endregion

        #region VesGenTypeId property



        public string VesGenTypeId
        {
            get => Entity == null ? null : Entity.VesGenTypeId;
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

        #endregion

        #region VesGeTypeDescription property



        /// <summary>
        /// Not kept in step with VesGenTypeId. Setting the id leaves this text as it was.
        /// </summary>
        public string VesGeTypeDescription
        {
            get => Entity == null ? null : Entity.VesGeTypeDescription;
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

        #endregion

        #region Country property



        public string Country
        {
            get => Entity == null ? null : Entity.Country;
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

        #endregion

        #region GroupId property



        public string GroupId
        {
            get => Entity == null ? null : Entity.GroupId;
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

        #endregion

        #region DimensionId property



        /// <summary>
        /// Stored as a string like the other ids, so an empty string and null are distinct here.
        /// </summary>
        public string DimensionId
        {
            get => Entity == null ? null : Entity.DimensionId;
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

        #endregion

        #region OfficeId property



        public string OfficeId
        {
            get => Entity == null ? null : Entity.OfficeId;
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

        #endregion

        #region FleetId property



        /// <summary>
        /// FleetId and ClientFleetId are separate fields, and the wrapper links neither to the
        /// other.
        /// </summary>
        public string FleetId
        {
            get => Entity == null ? null : Entity.FleetId;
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

        #endregion

        #region FleetName property



        public string FleetName
        {
            get => Entity == null ? null : Entity.FleetName;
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

        #endregion

        #region ClientId property



        /// <summary>
        /// ClientId is not cleared or checked when ClientFleetId changes. Each id is stored on its
        /// own.
        /// </summary>
        public string ClientId
        {
            get => Entity == null ? null : Entity.ClientId;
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

        #endregion

        #region ClientFleetId property



        public string ClientFleetId
        {
            get => Entity == null ? null : Entity.ClientFleetId;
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

        #endregion

        #region ClientFleetName property



        public string ClientFleetName
        {
            get => Entity == null ? null : Entity.ClientFleetName;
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

        #endregion

        #region IsMappedRecord property



        public bool IsMappedRecord
        {
            // With no entity this reads as false.
            get => Entity == null ? false : Entity.IsMappedRecord;
            // Toggling this only stores the bool on the entity. No mapping is created or removed
            // in this class.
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

        #endregion
        /// <summary>
        /// Each entity property has a Changing and a Changed hook. Under C# partial method rules, a
        /// hook with no implementation in another part of the class is dropped along with its
        /// calls. The value then passes through unchanged and nothing runs after the write.
        /// </summary>
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnTypeChanging(ref string value);
        partial void OnTypeChanged();
        partial void OnImoNumberChanging(ref string value);
        partial void OnImoNumberChanged();
        /// <summary>
        /// Takes DateTime? by ref, so an implementation can clear the built date before it is
        /// stored.
        /// </summary>
        partial void OnBuiltDateChanging(ref DateTime? value);
        partial void OnBuiltDateChanged();
        partial void OnSizeChanging(ref string value);
        partial void OnSizeChanged();
        partial void OnVesselTypeChanging(ref string value);
        partial void OnVesselTypeChanged();
        /// <summary>
        /// Takes int? by ref, so an implementation can turn null into 0 or the reverse, which
        /// decides whether the write counts as a change.
        /// </summary>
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
        /// Last hook pair. Like every Changed hook here, its Changed hook runs only after a real
        /// change, never for a repeated value.
        /// </summary>
        partial void OnIsMappedRecordChanging(ref bool value);
        partial void OnIsMappedRecordChanged();
    }
}
