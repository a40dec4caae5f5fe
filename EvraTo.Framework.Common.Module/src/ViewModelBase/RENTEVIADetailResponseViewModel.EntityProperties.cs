/*
 * Presents one detail response record to the screen and tracks edits to it. Each record property
 * reads through Entity with the null-conditional operator; in its setter it compares with
 * object.Equals, writes and calls AddConditionalIsDirty only on a difference, then raises
 * PropertyChanged. SECAStatusColor, IsChangeOverVisible and SelectedVessel instead keep their
 * values in backing fields through Set and never touch Entity or the dirty flag. The two context
 * constructors either wrap a supplied record or build an empty one, and both then call
 * OnInitialised; the parameterless constructor does neither.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one RENTEVIADetailResponse. Each record property reads and writes straight through Entity,
    /// while the status colour, change-over visibility and selected vessel live only on this view
    /// model.
    /// </summary>
    public partial class RENTEVIADetailResponseViewModel : Framework.Common.ViewModel.BaseEntityWrapper<Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailResponse>
    {
        public string RENTEVIADetailId
        {
            get
            {
                // Entity?.RENTEVIADetailId short-circuits to null when no record is attached, so
                // these string getters never throw before an entity exists.
                return Entity?.RENTEVIADetailId;
            }
            set
            {
                // With no Entity, the value is dropped and no change notification is raised.
                if (Entity != null)
                {
                    // Only a real change writes to the record and marks it unsaved. Assigning the
                    // same value again leaves the dirty state alone.
                    if (!object.Equals(Entity.RENTEVIADetailId, value))
                    {
                        // The record is written before AddConditionalIsDirty runs, so the dirty
                        // logic is called with the entity already holding the new value.
                        Entity.RENTEVIADetailId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, as long as Entity exists.
                    RaisePropertyChanged(() => RENTEVIADetailId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                // VesselId and SelectedVessel are separate: setting this writes only the record,
                // and choosing a SelectedVessel leaves VesselId as it was.
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string PortName
        {
            get
            {
                return Entity?.PortName;
            }
            set
            {
                if (Entity != null)
                {
                    // For example, if PortName holds "North" and "North" is set again,
                    // object.Equals returns true, so neither the write nor AddConditionalIsDirty
                    // runs and only the notification fires; setting "north" differs by case, so it
                    // is written and the record is marked dirty.
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        /// <summary>
        /// CharterNumber, ShipVoyageNumber and CharterName are each stored as given, with no format
        /// check and no link between them.
        /// </summary>
        public string CharterNumber
        {
            get
            {
                return Entity?.CharterNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterNumber, value))
                    {
                        Entity.CharterNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterNumber);
                }
            }
        }

        public string ShipVoyageNumber
        {
            get
            {
                return Entity?.ShipVoyageNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShipVoyageNumber, value))
                    {
                        Entity.ShipVoyageNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipVoyageNumber);
                }
            }
        }

        public string CharterName
        {
            get
            {
                return Entity?.CharterName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterName, value))
                    {
                        Entity.CharterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterName);
                }
            }
        }

        public string Status
        {
            get
            {
                return Entity?.Status;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting Status does not refresh StatusDescription or SECAStatusColor; this
                    // setter touches only Entity.Status, so each of those must be set on its own.
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                return Entity?.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        // StatusDescription is free text; an empty string and null are different
                        // values, so replacing one with the other counts as an edit and marks
                        // dirty.
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// CurrentStageId is an opaque string here; no stage list is consulted, so any value,
        /// including null, is accepted and compared as text.
        /// </summary>
        public string CurrentStageId
        {
            get
            {
                return Entity?.CurrentStageId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentStageId, value))
                    {
                        Entity.CurrentStageId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStageId);
                }
            }
        }

        /// <summary>
        /// RenteviaRegionId and RenteviaRegionName are kept apart, so changing the ID leaves the
        /// previous name in place until the caller sets it too.
        /// </summary>
        public string RenteviaRegionId
        {
            get
            {
                return Entity?.RenteviaRegionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RenteviaRegionId, value))
                    {
                        Entity.RenteviaRegionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RenteviaRegionId);
                }
            }
        }

        public string RenteviaRegionName
        {
            get
            {
                return Entity?.RenteviaRegionName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RenteviaRegionName, value))
                    {
                        Entity.RenteviaRegionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RenteviaRegionName);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                // Reads as false when Entity is null.
                return Entity?.IsDeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        // Setting IsDeleted only flips the flag and marks dirty; the wrapper keeps
                        // its Entity and goes on accepting edits and raising notifications.
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        /// <summary>
        /// SECAStatusColor lives in a backing field, not on Entity, so assigning it never calls
        /// AddConditionalIsDirty and does not alter the record.
        /// </summary>
        public KPI SECAStatusColor { get => _SECAStatusColor; set => Set(() => SECAStatusColor, ref _SECAStatusColor, value); }
        /// <summary>
        /// Kept on this view model rather than on Entity, so toggling it leaves the record's dirty
        /// state alone.
        /// </summary>
        public bool IsChangeOverVisible { get => _isChangeOverVisible; set => Set(() => IsChangeOverVisible, ref _isChangeOverVisible, value); }

        /// <summary>
        /// Not written to the record. Changing the selection does not mark the entity unsaved.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel { get => _selectedVessel; set => Set(() => SelectedVessel, ref _selectedVessel, value); }

        /// <summary>
        /// Shorthand for the overload below with isStartMarkingDirty set to true.
        /// </summary>
        public RENTEVIADetailResponseViewModel(Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailResponse entity, Framework.Common.Services.INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised is called in the constructor body, so it runs only after the base
        /// constructor has finished with the entity and context.
        /// </summary>
        public RENTEVIADetailResponseViewModel(Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailResponse entity, Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Chains to the new-record overload below with isStartMarkingDirty true, so OnInitialised
        /// also runs on this path.
        /// </summary>
        public RENTEVIADetailResponseViewModel(Framework.Common.Services.INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created RENTEVIADetailResponse and passes true as the third base argument,
        /// where the overload that takes an entity passes false.
        /// </summary>
        public RENTEVIADetailResponseViewModel(Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // The new RENTEVIADetailResponse is created in the base call, before this body, so
            // OnInitialised runs after a freshly built record has been handed to the base.
            this.OnInitialised();
        }

        /// <summary>
        /// This constructor does not call OnInitialised, so SECAStatusColor keeps its field default
        /// instead of being worked out from a record.
        /// </summary>
        public RENTEVIADetailResponseViewModel()
        {
        }
    }
}
