/*
 * Exposes a DocManVesselDetails record as bindable properties plus a selection state. Each
 * property reads through to the wrapped entity, returning null (false for IsMappedRecord) when
 * there is none. Each setter writes through, marks the record dirty only when the value changes,
 * and then raises change notification. Selection is kept apart from the entity in _isSelected. It
 * is seeded from IsMappedRecord at construction, and SetIsSelectedInternally can reset it later
 * without calling IsSelectedChanged handlers. Cleanup detaches every handler from that event
 * before the base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DocManVesselDetailsViewModel : BaseEntityWrapper<DocManVesselDetails>
    {       
        /// <summary>
        /// Selection is kept in the view model rather than in the entity. The shown assignments to
        /// it never write to DocManVesselDetails and never call AddConditionalIsDirty.
        /// </summary>
        private bool? _isSelected;

        #region Public Properties
        /// <summary>
        /// Setter pattern shared by all properties here: Object.Equals compares old and new, so
        /// assigning the same string (or null over null) skips AddConditionalIsDirty while
        /// RaisePropertyChanged still fires. When Entity is null the assignment is dropped and no
        /// notification is raised.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// An empty string and null are different values to Object.Equals, so switching between
        /// them counts as a change and marks the record dirty.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Kept as a string, so leading zeros or spaces stay as typed and take part in the equality
        /// check.
        /// </summary>
        public string ImoNumber
        {
            get { return Entity != null ? Entity.ImoNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ImoNumber, value))
                    {
                        Entity.ImoNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImoNumber);
                }
            }
        }

        /// <summary>
        /// Object.Equals boxes both nullable dates, so two equal dates, or two nulls, count as
        /// unchanged and do not mark the record dirty.
        /// </summary>
        public DateTime? BuiltDate
        {
            get { return Entity != null ? Entity.BuiltDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BuiltDate, value))
                    {
                        Entity.BuiltDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BuiltDate);
                }
            }
        }

        /// <summary>
        /// Held as free text rather than a number, so no range check applies here.
        /// </summary>
        public string Size
        {
            get { return Entity != null ? Entity.Size : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Size, value))
                    {
                        Entity.Size = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Size);
                }
            }
        }

        /// <summary>
        /// Text form of the type only; writing it leaves VtyId, VesGenTypeId and
        /// VesGeTypeDescription as they were.
        /// </summary>
        public string VesselType
        {
            get { return Entity != null ? Entity.VesselType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        /// <summary>
        /// Returns null both when the entity has no count and when there is no entity, so callers
        /// cannot tell those two cases apart.
        /// </summary>
        public int? TotalRecords
        {
            get { return Entity != null ? Entity.TotalRecords : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalRecords, value))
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
            get { return Entity != null ? Entity.OfficeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }

        /// <summary>
        /// GroupName and GroupId are written independently; nothing here keeps a name in step with
        /// its id.
        /// </summary>
        public string GroupName
        {
            get { return Entity != null ? Entity.GroupName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GroupName, value))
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
            get { return Entity != null ? Entity.ClientName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClientName, value))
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
            get { return Entity != null ? Entity.Flag : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Flag, value))
                    {
                        Entity.Flag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Flag);
                }
            }
        }

        /// <summary>
        /// Same null handling as TotalRecords; zero is a real value distinct from null, so going
        /// from null to 0 marks the record dirty.
        /// </summary>
        public int? OnBoardCount
        {
            get { return Entity != null ? Entity.OnBoardCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnBoardCount, value))
                    {
                        Entity.OnBoardCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnBoardCount);
                }
            }
        }

        /// <summary>
        /// Identifier values are stored exactly as given, with no trimming or format check before
        /// the write.
        /// </summary>
        public string VtyId
        {
            get { return Entity != null ? Entity.VtyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VtyId, value))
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
            get { return Entity != null ? Entity.VesGenTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesGenTypeId, value))
                    {
                        Entity.VesGenTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesGenTypeId);
                }
            }
        }

        /// <summary>
        /// VesGenTypeId and VesGeTypeDescription are independent properties; setting one does not
        /// update the other.
        /// </summary>
        public string VesGeTypeDescription
        {
            get { return Entity != null ? Entity.VesGeTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesGeTypeDescription, value))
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
            get { return Entity != null ? Entity.Country : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Country, value))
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
            get { return Entity != null ? Entity.GroupId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GroupId, value))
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
            get { return Entity != null ? Entity.DimensionId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DimensionId, value))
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
            get { return Entity != null ? Entity.OfficeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OfficeId, value))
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
            get { return Entity != null ? Entity.FleetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetId);
                }
            }
        }

        /// <summary>
        /// The notification is raised even when the same name is assigned again, so bindings to
        /// FleetName refresh regardless.
        /// </summary>
        public string FleetName
        {
            get { return Entity != null ? Entity.FleetName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FleetName, value))
                    {
                        Entity.FleetName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetName);
                }
            }
        }

        /// <summary>
        /// ClientId, ClientName, ClientFleetId and ClientFleetName are each written on their own;
        /// changing an id leaves the matching name unchanged.
        /// </summary>
        public string ClientId
        {
            get { return Entity != null ? Entity.ClientId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClientId, value))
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
            get { return Entity != null ? Entity.ClientFleetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClientFleetId, value))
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
            get { return Entity != null ? Entity.ClientFleetName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClientFleetName, value))
                    {
                        Entity.ClientFleetName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientFleetName);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so with no entity it reads false, the same as an unmapped record. The
        /// setter does not touch _isSelected, which takes this value only once, at construction.
        /// </summary>
        public bool IsMappedRecord
        {
            get { return Entity != null ? Entity.IsMappedRecord : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsMappedRecord, value))
                    {
                        Entity.IsMappedRecord = value;
                        AddConditionalIsDirty();
                    }
                    // Only IsMappedRecord is notified here; IsSelected is not re-raised when the
                    // mapped flag changes.
                    RaisePropertyChanged(() => IsMappedRecord);
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Always wraps a new DocManVesselDetails created here and passes isStartMarkingDirty to
        /// the base unchanged. OnInitialised runs after the base constructor, so Entity is already
        /// set when it reads IsMappedRecord.
        /// </summary>
        public DocManVesselDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DocManVesselDetails(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        #endregion

        #region Private Methods
        private void OnInitialised()
        {
            // Copies the mapped flag so a record already mapped starts out selected. The field is
            // written directly, so IsSelected has to be notified by hand.
            _isSelected = IsMappedRecord;
            RaisePropertyChanged(() => IsSelected);
        }
        #endregion
        #region Public Events

        /// <summary>
        /// OnInitialised and SetIsSelectedInternally change the selection without raising this
        /// event.
        /// </summary>
        public event EventHandler IsSelectedChanged;
        #endregion

        #region Public Methods
        /// <summary>
        /// Writes the selection field directly and raises only the property change notification.
        /// Bound controls refresh, but IsSelectedChanged handlers are not called, and the entity
        /// and its dirty state stay untouched.
        /// </summary>
        public void SetIsSelectedInternally(bool isSelected)
        {
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }
        #endregion

        #region Private Methods
        private void RaiseIsSelectedChanged()
        {
            // The null check matters: invoking an event that has no subscribers would throw
            // NullReferenceException.
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Detaches every handler before the base cleanup, so subscribers are no longer reached
        /// through this view model once it is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            if (IsSelectedChanged != null)
            {
                // to remove all the delegates added on the event
                foreach (EventHandler item in IsSelectedChanged.GetInvocationList())
                {
                    // Removing handlers inside the loop is fine because GetInvocationList returns
                    // an array snapshot, not the live delegate.
                    IsSelectedChanged -= item;
                }
                // Once the last delegate is removed the field is already null; this assignment
                // only makes that explicit.
                IsSelectedChanged = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
