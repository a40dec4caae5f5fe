/*
 * Holds view models that a UI binds to while it fills in request objects for vessel lists, owner
 * management and environmental logbook queries. Apart from the first class, each type wraps one
 * request entity through BaseEntityWrapper and exposes that entity's fields as properties that
 * read from and write to the wrapped Entity. Every such setter follows the same sequence. It does
 * nothing unless an Entity is present, writes the value and calls AddConditionalIsDirty only when
 * object.Equals finds the value changed, then raises a change notification for that property.
 * Getters fall back to null, false or an empty nullable when no Entity is wrapped, so the Entity
 * has to be in place before bound values are kept.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Unlike the wrappers below, this class keeps its values in its own auto-properties rather
    /// than in a wrapped entity. Setting them therefore raises no change notification and calls no
    /// dirty tracking from the code shown here.
    /// </summary>
    public class AccessMenuItemViewModel : BaseViewModel
    {
        /// <summary>
        /// These string properties start as null, and nothing in this class checks or normalises
        /// them.
        /// </summary>
        public string MenuItemCode { get; set; }

        public string SecurityRoleID { get; set; }

        public string AccessRole { get; set; }

        public string FleetID { get; set; }
        /// <summary>
        /// Starts as false when never assigned, since it is a plain bool auto-property.
        /// </summary>
        public bool ISActiveOnly { get; set; }
    }

    /// <summary>
    /// Exposes the three filter values of a VesselListRequest. Each value lives on the wrapped
    /// Entity, so swapping Entity changes what all three properties report at once.
    /// </summary>
    public class VesselListRequestViewModel : BaseEntityWrapper<VesselListRequest>
    {
        public string FleetID
        {
            // This is a null-guarded read. With no Entity the property reports null instead of
            // throwing.
            get { return Entity != null ? Entity.FleetID : null; }
            set
            {
                // When no Entity exists, the assignment is dropped silently and no notification is
                // raised. A value set before the Entity is attached is lost and reads back as
                // null.
                if (Entity != null)
                {
                    // object.Equals compares strings ordinally and case-sensitively, and it treats
                    // null and empty as different. Changing F1 to f1, or null to an empty string,
                    // therefore counts as a change and reaches the dirty call.
                    if (!object.Equals(Entity.FleetID, value))
                    {
                        Entity.FleetID = value;
                        // This runs only on a real change, so assigning the value the entity
                        // already holds never triggers dirty handling.
                        AddConditionalIsDirty();
                    }

                    // This is raised on every assignment while an Entity exists, even when the
                    // value was equal. Listeners can receive notifications for sets that changed
                    // nothing.
                    RaisePropertyChanged(() => this.FleetID);
                }
            }
        }

        /// <summary>
        /// Follows the same guarded pass-through as FleetID, reading and writing Entity.VesselID.
        /// The two are set independently, and neither is checked against the other.
        /// </summary>
        public string VesselID
        {
            get { return Entity != null ? Entity.VesselID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselID, value))
                    {
                        Entity.VesselID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselID);
                }
            }
        }

        /// <summary>
        /// Holds free text on the entity exactly as given. Nothing trims it, so a value with a
        /// leading space and the same value without one compare unequal, and each assignment
        /// between them marks dirty.
        /// </summary>
        public string Filter
        {
            get { return Entity != null ? Entity.Filter : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Filter, value))
                    {
                        Entity.Filter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Filter);
                }
            }
        }
    }

    /// <summary>
    /// Wraps a commercial management request with an owner and a fleet. Setting one property
    /// neither clears nor checks the other.
    /// </summary>
    public class TCOwnerCommercialManagementRequestViewModel : BaseEntityWrapper<TCOwnerCommercialManagementRequest>
    {
        public string OwnerID
        {
            get { return Entity != null ? Entity.OwnerID : null; }
            set
            {
                if (Entity != null)
                {
                    // With a null current OwnerID, any non-null value, including an empty string,
                    // is a change. Assigning null back again is not.
                    if (!object.Equals(Entity.OwnerID, value))
                    {
                        Entity.OwnerID = value;
                        AddConditionalIsDirty();
                    }

                    // The expression passed here refers to the property at compile time, so
                    // renaming the property also changes which property the notification is raised
                    // for.
                    RaisePropertyChanged(() => this.OwnerID);
                }
            }
        }

        /// <summary>
        /// This is a separate copy of the FleetID pattern from VesselListRequestViewModel. It reads
        /// and writes this class's own entity, not the vessel list request.
        /// </summary>
        public string FleetID
        {
            get { return Entity != null ? Entity.FleetID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetID, value))
                    {
                        Entity.FleetID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FleetID);
                }
            }
        }
    }

    /// <summary>
    /// Declares no properties of its own. Bindings reach this request only through whatever the
    /// base wrapper exposes.
    /// </summary>
    public class TCOwnerVesselManagementRequestViewModel : BaseEntityWrapper<TCOwnerVesselManagementRequest>
    {

        /// <summary>
        /// Adds no setup beyond what the base constructor does.
        /// </summary>
        public TCOwnerVesselManagementRequestViewModel()
        {
        }
    }

    /// <summary>
    /// Collects query values for a garbage logbook request: vessel, logbook type, a date range,
    /// status, a record id and two flags. The range bounds are stored separately and never
    /// compared, so a FromDate later than ToDate is accepted as given.
    /// </summary>
    public class EnvironmentGarbageLogbookRequestViewModel : BaseEntityWrapper<EnvironmentGarbageLogbookRequest>
    {
        /// <summary>
        /// Reads and writes Entity.VesselId with the same null guard. Note the casing VesselId
        /// here, against VesselID on the vessel list request, so bindings must use the exact name
        /// of the class they target.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Kept as a string, while the detail request types below use the nullable enum
        /// LogbookType. No conversion between the two forms happens in this code.
        /// </summary>
        public string LogbookTypeId
        {
            get { return Entity != null ? Entity.LogbookTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookTypeId, value))
                    {
                        Entity.LogbookTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogbookTypeId);
                }
            }
        }


        /// <summary>
        /// Nullable so that an open start bound can be represented. With no Entity the getter
        /// returns null through default(DateTime?).
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on two nullable DateTime values boxes them. Two nulls are
                    // equal, and null against a value is unequal. Two values compare by ticks
                    // only, so the same tick count with a different DateTimeKind is not treated as
                    // a change.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }
        /// <summary>
        /// Set independently of FromDate. Filling in both bounds runs two separate equality checks
        /// and raises two separate notifications.
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }
        /// <summary>
        /// Status is a free string on the entity. Null and empty are distinct values here, so
        /// clearing a status to an empty string still counts as a change.
        /// </summary>
        public string Status
        {
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>
        /// Reads as false when no Entity exists, so a caller reading it then cannot tell an unset
        /// entity from a false flag.
        /// </summary>
        public bool GetDeletedRecords
        {
            get { return Entity != null ? Entity.GetDeletedRecords : false; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals. Setting true over true leaves dirty
                    // state untouched, while false over true passes the check and writes.
                    if (!object.Equals(Entity.GetDeletedRecords, value))
                    {
                        Entity.GetDeletedRecords = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.GetDeletedRecords);
                }
            }
        }

        /// <summary>
        /// An identifier held as an opaque string and passed straight through to the entity without
        /// parsing.
        /// </summary>
        public string RecordId
        {
            get { return Entity != null ? Entity.RecordId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordId, value))
                    {
                        Entity.RecordId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RecordId);
                }
            }
        }

        /// <summary>
        /// Another flag that reads false without an Entity. Its setter follows the same compare,
        /// write, dirty and notify order as GetDeletedRecords.
        /// </summary>
        public bool IsValidateElectronicLogbookDate
        {
            get { return Entity != null ? Entity.IsValidateElectronicLogbookDate : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsValidateElectronicLogbookDate, value))
                    {
                        Entity.IsValidateElectronicLogbookDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidateElectronicLogbookDate);
                }
            }
        }
    }

    /// <summary>
    /// Carries the logbook state of a garbage detail request: type, vessel, sign-off and cut-off
    /// dates, activation flag and inactive start date. Nothing here relates these dates to each
    /// other or to IsLogbookActivated, because each property is an independent pass-through.
    /// </summary>
    public class EnvironmentGarbageLogbookDetailRequestViewModel : BaseEntityWrapper<EnvironmentGarbageLogbookDetailRequest>
    {
        /// <summary>
        /// Null means no type has been chosen. object.Equals on boxed enum values compares the
        /// underlying members, so assigning the member already held is not a change.
        /// </summary>
        public EnvironmentalManagerLogbookType? LogbookType
        {
            get { return Entity == null ? default(EnvironmentalManagerLogbookType?) : Entity.LogbookType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookType, value))
                    {
                        Entity.LogbookType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogbookType);
                }
            }
        }


        /// <summary>
        /// Same null-guarded vessel pass-through as on the garbage logbook request, but it writes
        /// this detail request's entity.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }


        /// <summary>
        /// A nullable date with no range check. A sign-off date earlier than LastApprovedCutOffDate
        /// is stored without complaint.
        /// </summary>
        public DateTime? LogbookSignOffDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LogbookSignOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookSignOffDate, value))
                    {
                        Entity.LogbookSignOffDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogbookSignOffDate);
                }
            }
        }

        /// <summary>
        /// Compared the same way as the other nullable dates, by ticks and not by kind. Setting the
        /// same instant again raises only the notification.
        /// </summary>
        public DateTime? LastApprovedCutOffDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LastApprovedCutOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastApprovedCutOffDate, value))
                    {
                        Entity.LastApprovedCutOffDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LastApprovedCutOffDate);
                }
            }
        }

        /// <summary>
        /// The flag and the dates below are independent. Switching it off does not clear or set
        /// InactiveLogbookStartDate.
        /// </summary>
        public bool IsLogbookActivated
        {
            get { return Entity != null ? Entity.IsLogbookActivated : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLogbookActivated, value))
                    {
                        Entity.IsLogbookActivated = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsLogbookActivated);
                }
            }
        }


        /// <summary>
        /// Can hold a value even while IsLogbookActivated is true, because the setter checks only
        /// for equality with the stored value.
        /// </summary>
        public DateTime? InactiveLogbookStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InactiveLogbookStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InactiveLogbookStartDate, value))
                    {
                        Entity.InactiveLogbookStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InactiveLogbookStartDate);
                }
            }
        }
    }

    /// <summary>
    /// Has the same query shape as the garbage logbook request, plus EalIdAnnexure. The two classes
    /// share nothing beyond the base wrapper, so an edit to one setter is not picked up by the
    /// other.
    /// </summary>
    public class EnvironmentODSLogbookRequestViewModel : BaseEntityWrapper<EnvironmentODSLogbookRequest>
    {
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// A string logbook type, like the one on the garbage request. An empty string is stored as
        /// is rather than treated as null.
        /// </summary>
        public string LogbookTypeId
        {
            get { return Entity != null ? Entity.LogbookTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookTypeId, value))
                    {
                        Entity.LogbookTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogbookTypeId);
                }
            }
        }

        /// <summary>
        /// Passed through as an opaque string. This view model neither parses nor validates it, and
        /// case differences count as changes.
        /// </summary>
        public string EalIdAnnexure
        {
            get { return Entity != null ? Entity.EalIdAnnexure : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EalIdAnnexure, value))
                    {
                        Entity.EalIdAnnexure = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EalIdAnnexure);
                }
            }
        }

        /// <summary>
        /// Start of the date range. With no Entity the assignment is ignored and the getter keeps
        /// returning null.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }
        /// <summary>
        /// End of the date range, compared and stored independently of FromDate with no ordering
        /// check.
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }
        /// <summary>
        /// Free-text status on the entity, following the same ordinal, case-sensitive change test
        /// as the other strings.
        /// </summary>
        public string Status
        {
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>
        /// Reports false without an Entity. Assigning false to a fresh entity whose flag is already
        /// false changes nothing, but a notification is still raised.
        /// </summary>
        public bool GetDeletedRecords
        {
            get { return Entity != null ? Entity.GetDeletedRecords : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GetDeletedRecords, value))
                    {
                        Entity.GetDeletedRecords = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.GetDeletedRecords);
                }
            }
        }

        /// <summary>
        /// Record identifier held as a string. Null and empty are both accepted and are distinct
        /// from each other.
        /// </summary>
        public string RecordId
        {
            get { return Entity != null ? Entity.RecordId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordId, value))
                    {
                        Entity.RecordId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RecordId);
                }
            }
        }

        /// <summary>
        /// Passes this flag through to the ODS request entity. Only the shown compare-and-write
        /// happens here.
        /// </summary>
        public bool IsValidateElectronicLogbookDate
        {
            get { return Entity != null ? Entity.IsValidateElectronicLogbookDate : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsValidateElectronicLogbookDate, value))
                    {
                        Entity.IsValidateElectronicLogbookDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsValidateElectronicLogbookDate);
                }
            }
        }
    }

    /// <summary>
    /// Mirrors the garbage detail request and adds EalIdAnnexure. The logbook type is again the
    /// nullable enum and not the string id used by the list requests.
    /// </summary>
    public class EnvironmentODSLogbookDetailRequestViewModel : BaseEntityWrapper<EnvironmentODSLogbookDetailRequest>
    {
        public EnvironmentalManagerLogbookType? LogbookType
        {
            get { return Entity == null ? default(EnvironmentalManagerLogbookType?) : Entity.LogbookType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookType, value))
                    {
                        Entity.LogbookType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogbookType);
                }
            }
        }


        /// <summary>
        /// Vessel pass-through for the ODS detail entity. A null Entity makes both the getter and
        /// the setter inert.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Same opaque annexure string as on the ODS list request, but stored on this detail
        /// request's entity. The two are not synchronised.
        /// </summary>
        public string EalIdAnnexure
        {
            get { return Entity != null ? Entity.EalIdAnnexure : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EalIdAnnexure, value))
                    {
                        Entity.EalIdAnnexure = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EalIdAnnexure);
                }
            }
        }

        /// <summary>
        /// Sign-off date. A null assignment over a stored value is a change, so it is written and
        /// marked dirty.
        /// </summary>
        public DateTime? LogbookSignOffDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LogbookSignOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookSignOffDate, value))
                    {
                        Entity.LogbookSignOffDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogbookSignOffDate);
                }
            }
        }

        /// <summary>
        /// Cut-off date, with no relation enforced to LogbookSignOffDate or
        /// InactiveLogbookStartDate.
        /// </summary>
        public DateTime? LastApprovedCutOffDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LastApprovedCutOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastApprovedCutOffDate, value))
                    {
                        Entity.LastApprovedCutOffDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LastApprovedCutOffDate);
                }
            }
        }

        /// <summary>
        /// Activation flag, read as false when no Entity is wrapped.
        /// </summary>
        public bool IsLogbookActivated
        {
            get { return Entity != null ? Entity.IsLogbookActivated : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLogbookActivated, value))
                    {
                        Entity.IsLogbookActivated = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsLogbookActivated);
                }
            }
        }


        /// <summary>
        /// Inactive start date, stored regardless of the activation flag's current value.
        /// </summary>
        public DateTime? InactiveLogbookStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InactiveLogbookStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InactiveLogbookStartDate, value))
                    {
                        Entity.InactiveLogbookStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InactiveLogbookStartDate);
                }
            }
        }
    }

    /// <summary>
    /// Exposes only the logbook type id. Any other fields the request may have stay reachable only
    /// through Entity.
    /// </summary>
    public class EnvironmentLogbookDischargeEventRequestViewModel : BaseEntityWrapper<EnvironmentLogbookDischargeEventRequest>
    {
        /// <summary>
        /// A single string pass-through. An assignment while Entity is null is discarded without
        /// notification.
        /// </summary>
        public string LogbookTypeId
        {
            get { return Entity != null ? Entity.LogbookTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookTypeId, value))
                    {
                        Entity.LogbookTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogbookTypeId);
                }
            }
        }
    }

    /// <summary>
    /// Uses StartDate and EndDate rather than FromDate and ToDate, following its own request's
    /// field names. Bindings written against the logbook list requests above do not carry over
    /// unchanged.
    /// </summary>
    public class EnvironmentLogbookStatisticRequestViewModel : BaseEntityWrapper<EnvironmentLogbookStatisticRequest>
    {

        /// <summary>
        /// Vessel pass-through for the statistic request. Like the others, it is set independently
        /// of the date range.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Logbook type as a string, with the same ordinal, case-sensitive change test as the other
        /// string properties.
        /// </summary>
        public string LogbookTypeId
        {
            get { return Entity != null ? Entity.LogbookTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookTypeId, value))
                    {
                        Entity.LogbookTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogbookTypeId);
                }
            }
        }


        /// <summary>
        /// Nullable start of the statistic period. No check ties it to EndDate, so an inverted
        /// range is stored as given.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StartDate);
                }
            }
        }

        /// <summary>
        /// End of the statistic period, compared by ticks through object.Equals like the other
        /// dates.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EndDate);
                }
            }
        }
    }

    /// <summary>
    /// Exposes only VesselId from its setup detail request.
    /// </summary>
    public class EnvironmentLogbookSetupDetailRequestViewModel : BaseEntityWrapper<EnvironmentLogbookSetupDetailRequest>
    {

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
    }

    /// <summary>
    /// Has the same six properties as the garbage and ODS detail requests, without EalIdAnnexure,
    /// each a separate copy of the guarded setter pattern.
    /// </summary>
    public class EnvironmentORBPartALogbookDetailRequestViewModel : BaseEntityWrapper<EnvironmentORBPartALogbookDetailRequest>
    {
        /// <summary>
        /// Nullable enum. A null assignment over a set type is a change and marks dirty, while null
        /// over null is not.
        /// </summary>
        public EnvironmentalManagerLogbookType? LogbookType
        {
            get { return Entity == null ? default(EnvironmentalManagerLogbookType?) : Entity.LogbookType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookType, value))
                    {
                        Entity.LogbookType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogbookType);
                }
            }
        }


        /// <summary>
        /// Vessel pass-through for the part A detail entity.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Sign-off date stored as given, with no comparison against the cut-off date.
        /// </summary>
        public DateTime? LogbookSignOffDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LogbookSignOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookSignOffDate, value))
                    {
                        Entity.LogbookSignOffDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LogbookSignOffDate);
                }
            }
        }

        /// <summary>
        /// Cut-off date, following the same ticks-only equality test as the other nullable dates.
        /// </summary>
        public DateTime? LastApprovedCutOffDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LastApprovedCutOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastApprovedCutOffDate, value))
                    {
                        Entity.LastApprovedCutOffDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.LastApprovedCutOffDate);
                }
            }
        }

        /// <summary>
        /// Activation flag. It defaults to false on read when there is no Entity.
        /// </summary>
        public bool IsLogbookActivated
        {
            get { return Entity != null ? Entity.IsLogbookActivated : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLogbookActivated, value))
                    {
                        Entity.IsLogbookActivated = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsLogbookActivated);
                }
            }
        }


        /// <summary>
        /// Inactive start date, stored even while IsLogbookActivated is true.
        /// </summary>
        public DateTime? InactiveLogbookStartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.InactiveLogbookStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InactiveLogbookStartDate, value))
                    {
                        Entity.InactiveLogbookStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.InactiveLogbookStartDate);
                }
            }
        }
    }

    /// <summary>
    /// Carries the vessel, menu type and identifier for an office logbook setup request. All three
    /// are free strings with no checks between them.
    /// </summary>
    public class EnvironmentOfficeLogbookSetupRequestViewModel : BaseEntityWrapper<EnvironmentOfficeLogbookSetupRequest>
    {
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Stored as a raw string, not an enum, so any text is accepted. A value that differs only
        /// in case from the stored one still marks dirty.
        /// </summary>
        public string MenuType
        {
            get { return Entity != null ? Entity.MenuType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MenuType, value))
                    {
                        Entity.MenuType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MenuType);
                }
            }
        }

        /// <summary>
        /// Identifier held as an opaque string. Null and empty are distinct, and switching between
        /// them counts as a change.
        /// </summary>
        public string Identifier
        {
            get { return Entity != null ? Entity.Identifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }

                    // As in every wrapper here, the notification fires whenever an Entity exists,
                    // whether or not the value changed.
                    RaisePropertyChanged(() => this.Identifier);
                }
            }
        }
    }
}
