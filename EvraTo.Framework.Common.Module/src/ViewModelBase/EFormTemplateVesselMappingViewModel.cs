/*
 * Wraps an EFormTemplateVesselMapping entity as a bindable view model. Each entity-backed property
 * reads through to the wrapped Entity and writes back to it, and calls AddConditionalIsDirty only
 * when the value really changes. The class also holds state that lives only in the view model: a
 * selection flag and a vessel age with its display string. Both constructors run the base
 * constructor first and then OnInitialised, so the entity is in place before age and selection are
 * derived from it. Cleanup detaches IsSelectedChanged subscribers before the base cleanup runs.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common.EFormMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EFormTemplateVesselMappingViewModel : BaseEntityWrapper<EFormTemplateVesselMapping>
    {
        #region Properties
        /// <summary>
        /// Every entity-backed property below follows the same pattern. The getter reads the
        /// wrapped entity's field and gives null when there is no entity, and the setter writes
        /// through to the entity.
        /// </summary>
        public string EtvId
        {
            get { return Entity?.EtvId; }
            set
            {
                // Without an entity the assignment is dropped silently. Nothing is stored, nothing
                // is marked dirty and no change notification is raised.
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and compares strings by
                    // value, case-sensitively. So assigning "A" over "A" or null over null leaves
                    // the dirty state alone, while "A" over "a" counts as a change.
                    if (!Equals(Entity.EtvId, value))
                    {
                        // The new value lands on the entity first, and AddConditionalIsDirty is
                        // called afterwards, only on a real change.
                        Entity.EtvId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value did not change. Bound views
                    // therefore refresh on every assignment, while dirty tracking reacts only to
                    // real changes.
                    RaisePropertyChanged(() => EtvId);
                }
            }
        }

        public string EtpId
        {
            get { return Entity?.EtpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EtpId, value))
                    {
                        Entity.EtpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EtpId);
                }
            }
        }

        /// <summary>
        /// For the bool properties the getter gives false when there is no entity, so a missing
        /// entity reads as not deleted instead of failing.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    // Both bool operands are boxed and compared by value, so setting false over
                    // false is not treated as a change.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string Type
        {
            get { return Entity?.Type; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public string ImoNumber
        {
            get { return Entity?.ImoNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImoNumber, value))
                    {
                        Entity.ImoNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImoNumber);
                }
            }
        }

        public DateTime? BuiltDate
        {
            get { return Entity?.BuiltDate; }
            set
            {
                if (Entity != null)
                {
                    // Nullable dates box to either null or a DateTime. DateTime equality compares
                    // ticks only, so two dates with the same ticks but a different Kind count as
                    // unchanged.
                    if (!Equals(Entity.BuiltDate, value))
                    {
                        Entity.BuiltDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BuiltDate);
                }
            }
        }

        public string Size
        {
            get { return Entity?.Size; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Size, value))
                    {
                        Entity.Size = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Size);
                }
            }
        }

        public string VesselType
        {
            get { return Entity?.VesselType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        /// <summary>
        /// A missing entity reads as null here rather than zero. A count is forwarded and
        /// dirty-tracked the same way as the descriptive fields.
        /// </summary>
        public int? TotalRecords
        {
            get { return Entity?.TotalRecords; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        public string OfficeName
        {
            get { return Entity?.OfficeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }

        public string GroupName
        {
            get { return Entity?.GroupName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GroupName, value))
                    {
                        Entity.GroupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupName);
                }
            }
        }

        public string ClientName
        {
            get { return Entity?.ClientName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        public string Flag
        {
            get { return Entity?.Flag; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Flag, value))
                    {
                        Entity.Flag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Flag);
                }
            }
        }

        public string VtyId
        {
            get { return Entity?.VtyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VtyId, value))
                    {
                        Entity.VtyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VtyId);
                }
            }
        }

        public string VesGenTypeId
        {
            get { return Entity?.VesGenTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesGenTypeId, value))
                    {
                        Entity.VesGenTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesGenTypeId);
                }
            }
        }

        public string VesGeTypeDescription
        {
            get { return Entity?.VesGeTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesGeTypeDescription, value))
                    {
                        Entity.VesGeTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesGeTypeDescription);
                }
            }
        }
        public string Country
        {
            get { return Entity?.Country; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }

        public string GroupId
        {
            get { return Entity?.GroupId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GroupId, value))
                    {
                        Entity.GroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupId);
                }
            }
        }

        public string DimensionId
        {
            get { return Entity?.DimensionId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DimensionId, value))
                    {
                        Entity.DimensionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DimensionId);
                }
            }
        }

        public string OfficeId
        {
            get { return Entity?.OfficeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeId, value))
                    {
                        Entity.OfficeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }

        public string FleetId
        {
            get { return Entity?.FleetId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetId);
                }
            }
        }

        public string FleetName
        {
            get { return Entity?.FleetName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetName, value))
                    {
                        Entity.FleetName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetName);
                }
            }
        }

        public string ClientId
        {
            get { return Entity?.ClientId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientId);
                }
            }
        }
        public string ClientFleetId
        {
            get { return Entity?.ClientFleetId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientFleetId, value))
                    {
                        Entity.ClientFleetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientFleetId);
                }
            }
        }

        public string ClientFleetName
        {
            get { return Entity?.ClientFleetName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientFleetName, value))
                    {
                        Entity.ClientFleetName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientFleetName);
                }
            }
        }
        /// <summary>
        /// IsMappedRecord is copied into the selection field only during construction. Later writes
        /// here update the entity and the dirty state but leave _isSelected unchanged.
        /// </summary>
        public bool IsMappedRecord
        {
            get { return Entity != null ? Entity.IsMappedRecord : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMappedRecord, value))
                    {
                        Entity.IsMappedRecord = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMappedRecord);
                }
            }
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// RaiseIsSelectedChanged invokes this event with this view model as sender and empty
        /// arguments. Cleanup removes all subscribers.
        /// </summary>
        public event EventHandler IsSelectedChanged; // Custom event
        #endregion

        #region Fields
        /// <summary>
        /// _isSelected backs the selection state. It starts from IsMappedRecord in OnInitialised
        /// and is overwritten by SetIsSelectedInternally, without touching the entity.
        /// </summary>
        private bool? _isSelected;
        /// <summary>
        /// The age is kept in this field, outside the entity, so it is never written back and never
        /// marks the record dirty.
        /// </summary>
        private double? _vesselAge;
        private bool _isCheckable = true;
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing entity, passing false as the base constructor's third argument along
        /// with the caller's isStartMarkingDirty and true. OnInitialised then derives age and
        /// selection from that entity's current values.
        /// </summary>
        public EFormTemplateVesselMappingViewModel(EFormTemplateVesselMapping entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates and wraps a new EFormTemplateVesselMapping. It differs from the other
        /// constructor only in passing true as the base constructor's third argument. Age and
        /// selection are derived from whatever values the new entity starts with.
        /// </summary>
        public EFormTemplateVesselMappingViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EFormTemplateVesselMapping(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shared by both constructors. It must run after the base constructor has set Entity,
        /// because it reads BuiltDate and IsMappedRecord through the forwarding properties.
        /// </summary>
        private void OnInitialised()
        {
            // Age is whole years from the build date to now, using 365.25 days per year so leap
            // years are averaged out, floored to the years completed. For example, 3,835 days /
            // 365.25 = 10.4997 and 3,836 days = 10.5024 both give 10. A null build date leaves
            // the age null, and a future build date gives a negative age. The value is computed
            // only once, here, so later changes to BuiltDate do not update it.
            VesselAge = BuiltDate == null ? null : Convert.ToInt16(Math.Floor((DateTime.Now - Convert.ToDateTime(BuiltDate)).Days / 365.25));
            // Selection is written to the field directly rather than through a setter, so
            // IsSelectedChanged is not invoked during construction. Only the property change
            // notification for IsSelected goes out.
            _isSelected = IsMappedRecord;
            RaisePropertyChanged(() => IsSelected);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Formats the age with the N0 pattern, which uses the current culture's group separator,
        /// and appends "s" only for ages above one. For example, 10 gives "10 years", 1 gives "1
        /// year" and 0 gives "0 year". A null age gives an empty string.
        /// </summary>
        public string VesselAgeStringFormatted => VesselAge == null ? string.Empty : VesselAge.Value.ToString("N0") + " year" + (VesselAge > 1 ? "s" : string.Empty);

        /// <summary>
        /// Changes selection from code. It sets the field and raises the IsSelected property
        /// notification but does not invoke IsSelectedChanged, so subscribers to that event are not
        /// told about this change.
        /// </summary>
        public void SetIsSelectedInternally(bool isSelected)
        {
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }

        private void RaiseIsSelectedChanged()
        {
            // The null-conditional invoke reads the delegate once. If the last handler is removed
            // between the check and the call, no null dereference can follow.
            IsSelectedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Detaches every subscriber before the base cleanup. After this the view model no longer
        /// holds references to the objects that subscribed to IsSelectedChanged.
        /// </summary>
        public override void Cleanup()
        {
            if (IsSelectedChanged != null)
            {
                // GetInvocationList returns a separate array of the current handlers. Removing
                // handlers from the event inside this loop therefore does not disturb the
                // iteration.
                foreach (EventHandler handler in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= handler;
                }
                IsSelectedChanged = null;
            }

            // The base cleanup runs last, after this class has released its own event subscribers.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The public setter stores any value, including null, and always raises notification. It
        /// does no equality check, does not touch the entity and does not change the dirty state.
        /// </summary>
        public double? VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }
    }
}
