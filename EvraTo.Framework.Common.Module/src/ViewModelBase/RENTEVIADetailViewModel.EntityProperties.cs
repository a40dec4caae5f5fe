/*
 * Binds one detail record's charter, voyage, port, tank, category, spec and region fields, plus
 * its status and charter type, to the screen. Every property has one shape: the getter returns
 * null, or the enum default, while Entity is null, and the setter then does nothing. With a
 * record, the setter compares old and new with object.Equals, writes and calls
 * AddConditionalIsDirty only on a difference, and raises PropertyChanged for every set. The
 * constructors either wrap a supplied record or create an empty one, and the shorter overloads
 * chain to the versions that take isStartMarkingDirty.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one RENTEVIADetail for binding. Each property passes straight through to the entity with no
    /// cross-field rules. Setting an ID never updates its matching name or description, and no
    /// value is range-checked here.
    /// </summary>
    public partial class RENTEVIADetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetail>
    {
        public string VesselID
        {
            get
            {
                // VesselID is read from the record on each call with nothing cached, so a value
                // changed on Entity directly reads correctly here, though no PropertyChanged is
                // raised for it.
                return Entity != null ? this.Entity.VesselID : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Static object.Equals handles null on either side: null against null is equal
                    // and skips the write, while null against any string, even an empty one, is a
                    // change.
                    if (!object.Equals(this.Entity.VesselID, value))
                    {
                        this.Entity.VesselID = value;
                        // Entity is updated before AddConditionalIsDirty, so that call runs with
                        // the record already holding the new ID.
                        this.AddConditionalIsDirty();
                    }
                    // Notification happens after the write, so a handler reading VesselID sees the
                    // new value.
                    this.RaisePropertyChanged(() => this.VesselID);
                }
            }
        }
        public string RENTEVIADetailID
        {
            get
            {
                // A null result means either no entity or a record with no ID, and the two cannot
                // be told apart from this getter.
                return Entity != null ? this.Entity.RENTEVIADetailID : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.RENTEVIADetailID, value))
                    {
                        // The record's own ID can be changed like any other field; no check here
                        // stops it being altered after the record was loaded.
                        this.Entity.RENTEVIADetailID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RENTEVIADetailID);
                }
            }
        }
        /// <summary>
        /// RENTEVIAStatus is stored as plain text with no set of allowed values checked here.
        /// </summary>
        public string RENTEVIAStatus
        {
            get
            {
                return Entity != null ? this.Entity.RENTEVIAStatus : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.RENTEVIAStatus, value))
                    {
                        this.Entity.RENTEVIAStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification fires after the equality check whatever its result, so a
                    // two-way bound control gets a refresh even when it wrote back the same
                    // status.
                    this.RaisePropertyChanged(() => this.RENTEVIAStatus);
                }
            }
        }
        /// <summary>
        /// CharterID and the charter name fields below are independent. Changing the ID leaves
        /// CharterCompany, CharterVessel and ChartererName as they were.
        /// </summary>
        public string CharterID
        {
            get
            {
                return Entity != null ? this.Entity.CharterID : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CharterID, value))
                    {
                        this.Entity.CharterID = value;
                        this.AddConditionalIsDirty();
                    }
                    // The lambda names the property in code rather than as a string literal, so
                    // renaming CharterID keeps this notification matched to it.
                    this.RaisePropertyChanged(() => this.CharterID);
                }
            }
        }
        public string CharterCompany
        {
            get
            {
                return Entity != null ? this.Entity.CharterCompany : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Comparison is ordinal and case-sensitive, so changing only letter case
                    // counts as an edit and marks the record dirty.
                    if (!object.Equals(this.Entity.CharterCompany, value))
                    {
                        // For example, replacing "Alpha" with "ALPHA" writes the new casing and
                        // calls AddConditionalIsDirty, while setting "Alpha" again over "Alpha"
                        // does neither.
                        this.Entity.CharterCompany = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterCompany);
                }
            }
        }
        public string CharterVessel
        {
            get
            {
                return Entity != null ? this.Entity.CharterVessel : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CharterVessel, value))
                    {
                        // CharterVessel is separate from VesselID; setting one leaves the other
                        // unchanged.
                        this.Entity.CharterVessel = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterVessel);
                }
            }
        }
        /// <summary>
        /// CharterNumber is independent of CharterID; setting one does not fill or clear the other.
        /// </summary>
        public string CharterNumber
        {
            get
            {
                return Entity != null ? this.Entity.CharterNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CharterNumber, value))
                    {
                        this.Entity.CharterNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterNumber);
                }
            }
        }
        /// <summary>
        /// CharterVoyage is a third voyage field beside VoyageNumber and ShipVoyageNo, and none of
        /// the three is copied from another.
        /// </summary>
        public string CharterVoyage
        {
            get
            {
                return Entity != null ? this.Entity.CharterVoyage : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CharterVoyage, value))
                    {
                        this.Entity.CharterVoyage = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterVoyage);
                }
            }
        }
        public string ChartererName
        {
            get
            {
                // ChartererName is distinct from CharterCompany; both are stored verbatim, so the
                // same text can sit in each.
                return Entity != null ? this.Entity.ChartererName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ChartererName, value))
                    {
                        this.Entity.ChartererName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChartererName);
                }
            }
        }
        /// <summary>
        /// VoyageNumber and ShipVoyageNo are separate fields, and editing one never changes the
        /// other.
        /// </summary>
        public string VoyageNumber
        {
            get
            {
                return Entity != null ? this.Entity.VoyageNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.VoyageNumber, value))
                    {
                        this.Entity.VoyageNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoyageNumber);
                }
            }
        }
        /// <summary>
        /// PortID and PortName are not kept in step, so a caller that changes the port must set
        /// both.
        /// </summary>
        public string PortID
        {
            get
            {
                return Entity != null ? this.Entity.PortID : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.PortID, value))
                    {
                        // For example, with PortID "P1" and PortName "North", setting PortID to
                        // "P2" writes and marks dirty, but PortName still reads "North".
                        this.Entity.PortID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortID);
                }
            }
        }
        public string ShipVoyageNo
        {
            get
            {
                return Entity != null ? this.Entity.ShipVoyageNo : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ShipVoyageNo, value))
                    {
                        // A ShipVoyageNo edit marks dirty on its own terms, even when VoyageNumber
                        // already holds the same text.
                        this.Entity.ShipVoyageNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ShipVoyageNo);
                }
            }
        }
        public string PortName
        {
            get
            {
                // Without an entity PortName reads null, the same as a record whose port name was
                // never set.
                return Entity != null ? this.Entity.PortName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }
        /// <summary>
        /// The tank ID and its description are set separately. Changing the ID leaves
        /// GrdFromTankDescription showing the previous text until it is set too.
        /// </summary>
        public string GrdIdFromTank
        {
            get
            {
                return Entity != null ? this.Entity.GrdIdFromTank : null;
            }
            set
            {
                // As with the other setters, a set while no entity is attached leaves the tank ID
                // and dirty state untouched and raises nothing, so values bound before a record
                // exists are not kept.
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.GrdIdFromTank, value))
                    {
                        // For example, changing GrdIdFromTank from "T1" to "T2" marks dirty once;
                        // setting GrdFromTankDescription afterwards is a second change with its
                        // own dirty call and notification.
                        this.Entity.GrdIdFromTank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GrdIdFromTank);
                }
            }
        }
        public string GrdFromTankDescription
        {
            get
            {
                // Setting the description alone does not change GrdIdFromTank, so the mismatch can
                // also arise in this direction.
                return Entity != null ? this.Entity.GrdFromTankDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.GrdFromTankDescription, value))
                    {
                        this.Entity.GrdFromTankDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GrdFromTankDescription);
                }
            }
        }
        /// <summary>
        /// The same holds for the receiving tank, whose ID and GrdToTankDescription must be updated
        /// together by the caller.
        /// </summary>
        public string GrdIdToTank
        {
            get
            {
                return Entity != null ? this.Entity.GrdIdToTank : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.GrdIdToTank, value))
                    {
                        // The receiving tank is not compared with GrdIdFromTank, so both sides may
                        // name the same tank.
                        this.Entity.GrdIdToTank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GrdIdToTank);
                }
            }
        }
        public string GrdToTankDescription
        {
            get
            {
                return Entity != null ? this.Entity.GrdToTankDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.GrdToTankDescription, value))
                    {
                        // A description edit counts as a change of its own and marks the record
                        // dirty even when the tank ID stays the same.
                        this.Entity.GrdToTankDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GrdToTankDescription);
                }
            }
        }
        /// <summary>
        /// Category IDs are plain strings with no lookup here. An empty string and null are
        /// different values and both mark dirty when they replace the other.
        /// </summary>
        public string GrdFromCategoryID
        {
            get
            {
                return Entity != null ? this.Entity.GrdFromCategoryID : null;
            }
            set
            {
                if (Entity != null)
                {
                    // If GrdFromCategoryID holds null and "" is set, object.Equals(null, "") is
                    // false, so the value is written and AddConditionalIsDirty runs; setting ""
                    // again then matches, and only the notification fires.
                    if (!object.Equals(this.Entity.GrdFromCategoryID, value))
                    {
                        this.Entity.GrdFromCategoryID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GrdFromCategoryID);
                }
            }
        }
        /// <summary>
        /// The from and to categories are checked against nothing here, so both may hold the same
        /// ID.
        /// </summary>
        public string GrdToCategoryID
        {
            get
            {
                return Entity != null ? this.Entity.GrdToCategoryID : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.GrdToCategoryID, value))
                    {
                        this.Entity.GrdToCategoryID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GrdToCategoryID);
                }
            }
        }
        /// <summary>
        /// This wrapper exposes only the region ID, with no region name beside it to keep in step.
        /// </summary>
        public string RenteviaRegionId
        {
            get
            {
                return Entity != null ? this.Entity.RenteviaRegionId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.RenteviaRegionId, value))
                    {
                        // A region change is recorded like any other text edit; no dependent field
                        // is cleared when it happens.
                        this.Entity.RenteviaRegionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RenteviaRegionId);
                }
            }
        }
        /// <summary>
        /// Spec IDs are stored separately from the tank IDs above, and neither is derived from the
        /// other.
        /// </summary>
        public string GrdIdFromSpec
        {
            get
            {
                return Entity != null ? this.Entity.GrdIdFromSpec : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.GrdIdFromSpec, value))
                    {
                        // Changing a spec ID neither updates nor checks GrdFromCategoryID or the
                        // tank IDs.
                        this.Entity.GrdIdFromSpec = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GrdIdFromSpec);
                }
            }
        }
        /// <summary>
        /// GrdIdToSpec may equal GrdIdFromSpec; no rule here keeps the two spec IDs apart.
        /// </summary>
        public string GrdIdToSpec
        {
            get
            {
                return Entity != null ? this.Entity.GrdIdToSpec : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.GrdIdToSpec, value))
                    {
                        this.Entity.GrdIdToSpec = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GrdIdToSpec);
                }
            }
        }
        /// <summary>
        /// Any value of the enum's underlying type is stored as given, including one with no named
        /// member, since the setter does no range check.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.VoyageReporting.VoyageCharterType CharterType
        {
            get
            {
                // Without an entity this reads the enum's default, which cannot be told apart from
                // a stored value of that member.
                return Entity != null ? this.Entity.CharterType : default(EvraTo.DataServices.Shared.Enumerations.VoyageReporting.VoyageCharterType);
            }
            set
            {
                if (Entity != null)
                {
                    // Enum values are boxed for object.Equals and compared by underlying value, so
                    // reassigning the same member is no change.
                    if (!object.Equals(this.Entity.CharterType, value))
                    {
                        // The new enum value is written before the dirty call and the
                        // notification, so handlers reading CharterType see the updated member.
                        this.Entity.CharterType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CharterType);
                }
            }
        }
        /// <summary>
        /// Shorthand for the overload below, passing isStartMarkingDirty as true.
        /// </summary>
        public RENTEVIADetailViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetail entity, INavigationContext context) : this(entity, context, true)
        {
        }
        /// <summary>
        /// Wraps an existing RENTEVIADetail. The third base argument is false here and true for the
        /// new-entity overloads.
        /// </summary>
        public RENTEVIADetailViewModel(EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Chains to the new-record overload with isStartMarkingDirty true, so a fresh, empty
        /// RENTEVIADetail is wrapped.
        /// </summary>
        public RENTEVIADetailViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// Creates and wraps a new RENTEVIADetail. The one-argument overload chains here with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public RENTEVIADetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIADetail(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Uses the parameterless base constructor. Properties fall back to null or default and
        /// ignore sets while no entity is attached.
        /// </summary>
        public RENTEVIADetailViewModel()
        {
        }
    }
}
