/*
 * Wraps seven environmental logbook contract objects in view models, each derived from
 * BaseEntityWrapper over its contract type. Every property reads from and writes to the wrapped
 * Entity, so the contract object holds the only copy of the data and the view models keep no
 * fields of their own. Each setter runs the same steps in order: it drops the write when no Entity
 * is attached, compares old and new values with object.Equals, stores the value and calls
 * AddConditionalIsDirty only on a real change, then raises a change notification. Only the last
 * class declares a constructor, which passes its entity and navigation context to the base.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wrapper for the Part A report request. It declares no constructor, so the compiler supplies
    /// a public parameterless one that chains to the base class's parameterless constructor. Until
    /// Entity is non-null, every getter here returns null or false and every setter does nothing.
    /// </summary>
    public class EnvironmentORBPartALogbookReportRequestViewModel : BaseEntityWrapper<EnvironmentORBPartALogbookReportRequest>
    {
        /// <summary>
        /// Each property forwards to the field of the same name on Entity. Every setter in this
        /// file repeats the same steps, so a change to the dirty or notification rules has to be
        /// made in each setter separately.
        /// </summary>
        public string VesselId 
        { 
            // When there is no Entity, the null-conditional operator yields null instead of
            // throwing, so a read before a contract object is attached returns null.
            get => Entity?.VesselId; 
            set
            {
                // When Entity is null the assignment is discarded and no notification is raised.
                // The value is lost, and a later read still returns null.
                if (Entity != null)
                {
                    // object.Equals compares strings by value with an ordinal, case-sensitive
                    // check. Writing "V1" over "V1" counts as unchanged, writing "v1" over "V1"
                    // counts as a change, and null and an empty string count as different.
                    if (!object.Equals(Entity.VesselId, value))
                    { 
                        Entity.VesselId = value;
                        // Reached only after the stored value has actually changed, so entering
                        // the same value again never reaches the dirty tracking.
                        AddConditionalIsDirty();
                    }
                    // Raised whether or not the value changed, as long as an Entity exists.
                    // Writing "V1" over "V1" skips the dirty call but still notifies listeners, so
                    // handlers of this notification must cope with repeats that carry no change.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        
        /// <summary>
        /// Takes a plain string; nothing in the wrapper checks it against any set of allowed
        /// logbook types.
        /// </summary>
        public string LogbookTypeId 
        { 
            get => Entity?.LogbookTypeId; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookTypeId, value))
                    { 
                        Entity.LogbookTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeId);
                }
            }
        }
        
        /// <summary>
        /// Start of the report range. The wrapper does not compare it with ToDate, so a FromDate
        /// later than ToDate is stored as given.
        /// </summary>
        public DateTime? FromDate 
        { 
            get => Entity?.FromDate; 
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed DateTime? values. Two nulls compare equal, so clearing
                    // an already empty date leaves the entity untouched, while null written over a
                    // date counts as a change. DateTime equality compares ticks only, so a value
                    // that differs solely in Kind counts as unchanged, and the entity keeps the
                    // old Kind.
                    if (!object.Equals(Entity.FromDate, value))
                    { 
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        
        /// <summary>
        /// Mirrors FromDate, including the tick-only comparison. No ordering rule links the two
        /// dates here.
        /// </summary>
        public DateTime? ToDate 
        { 
            get => Entity?.ToDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    { 
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        
        /// <summary>
        /// Status is free text passed straight to the contract; any string, null included, is
        /// accepted.
        /// </summary>
        public string Status 
        { 
            get => Entity?.Status; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    { 
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        
        /// <summary>
        /// The boolean flags expose a non-nullable bool even though the getter reads through an
        /// Entity that may be null.
        /// </summary>
        public bool GetDeletedRecords 
        { 
            // The ?? false turns the null from a missing Entity into false. A read returns false
            // both for a stored false and for no Entity at all.
            get => Entity?.GetDeletedRecords ?? false; 
            set
            {
                // Setting true while Entity is null is ignored, so the getter still returns false
                // right after the assignment.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GetDeletedRecords, value))
                    { 
                        Entity.GetDeletedRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GetDeletedRecords);
                }
            }
        }
        
        /// <summary>
        /// RecordId is carried as a string with no format check in the wrapper.
        /// </summary>
        public string RecordId 
        { 
            get => Entity?.RecordId; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordId, value))
                    { 
                        Entity.RecordId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecordId);
                }
            }
        }
        
        /// <summary>
        /// Nullable integer code. object.Equals boxes both sides, so writing 5 over 5 is unchanged,
        /// while null over 5, or 5 over null, is a change that marks the wrapper dirty.
        /// </summary>
        public int? DischargeTypeCode 
        { 
            get => Entity?.DischargeTypeCode; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeTypeCode, value))
                    { 
                        Entity.DischargeTypeCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeTypeCode);
                }
            }
        }
        
        /// <summary>
        /// Follows the same flag pattern as GetDeletedRecords: it reads false without an Entity,
        /// and writes are dropped until one is attached.
        /// </summary>
        public bool ForPrint 
        { 
            get => Entity?.ForPrint ?? false; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ForPrint, value))
                    { 
                        Entity.ForPrint = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForPrint);
                }
            }
        }

        /// <summary>
        /// Same bool default and write guard as the other flags. Setting the same value again
        /// raises the notification but does not touch the dirty tracking.
        /// </summary>
        public bool IsValidateElectronicLogbookDate 
        { 
            get => Entity?.IsValidateElectronicLogbookDate ?? false; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsValidateElectronicLogbookDate, value))
                    { 
                        Entity.IsValidateElectronicLogbookDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsValidateElectronicLogbookDate);
                }
            }
        }
    }

    /// <summary>
    /// Wrapper for the Part B detail request. Like the report wrappers, it has no constructor of
    /// its own and relies on the base parameterless constructor.
    /// </summary>
    public class EnvironmentORBPartBLogbookDetailRequestViewModel : BaseEntityWrapper<EnvironmentORBPartBLogbookDetailRequest>
    {
        /// <summary>
        /// Nullable enum from the vessel enumerations. The getter returns null both when the
        /// contract holds null and when there is no Entity, so the two cases cannot be told apart
        /// through this property.
        /// </summary>
        public EnvironmentalManagerLogbookType? LogbookType 
        { 
            get => Entity?.LogbookType; 
            set
            {
                if (Entity != null)
                {
                    // Boxed enum values compare equal when both hold the same member. Selecting
                    // the current type again marks nothing dirty but still raises the notification
                    // below.
                    if (!object.Equals(Entity.LogbookType, value))
                    { 
                        Entity.LogbookType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookType);
                }
            }
        }
        
        /// <summary>
        /// Same VesselId forwarding and ordinal string comparison as in the Part A wrapper.
        /// </summary>
        public string VesselId 
        { 
            get => Entity?.VesselId; 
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
        
        /// <summary>
        /// Reads null both when the contract has no sign-off date and when no Entity is attached.
        /// </summary>
        public DateTime? LogbookSignOffDate 
        { 
            get => Entity?.LogbookSignOffDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookSignOffDate, value))
                    { 
                        Entity.LogbookSignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookSignOffDate);
                }
            }
        }
        
        /// <summary>
        /// Stored independently of LogbookSignOffDate; the wrapper enforces no order between the
        /// cut-off and sign-off dates.
        /// </summary>
        public DateTime? LastApprovedCutOffDate 
        { 
            get => Entity?.LastApprovedCutOffDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastApprovedCutOffDate, value))
                    { 
                        Entity.LastApprovedCutOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastApprovedCutOffDate);
                }
            }
        }
        
        /// <summary>
        /// Without an Entity the getter reports false, which looks the same as a logbook that is
        /// not activated.
        /// </summary>
        public bool IsLogbookActivated 
        { 
            get => Entity?.IsLogbookActivated ?? false; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLogbookActivated, value))
                    { 
                        Entity.IsLogbookActivated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLogbookActivated);
                }
            }
        }
        
        /// <summary>
        /// Not cleared or set when IsLogbookActivated changes; each property here changes only
        /// through its own setter.
        /// </summary>
        public DateTime? InactiveLogbookStartDate 
        { 
            get => Entity?.InactiveLogbookStartDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InactiveLogbookStartDate, value))
                    { 
                        Entity.InactiveLogbookStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InactiveLogbookStartDate);
                }
            }
        }
    }

    /// <summary>
    /// Wrapper for the Part B report request. Its properties match the Part A report request, minus
    /// LogbookTypeId and DischargeTypeCode, and it has no explicit constructor.
    /// </summary>
    public class EnvironmentORBPartBLogbookReportRequestViewModel : BaseEntityWrapper<EnvironmentORBPartBLogbookReportRequest>
    {
        public string VesselId 
        { 
            get => Entity?.VesselId; 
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
        
        /// <summary>
        /// Range dates use the same tick-based equality as in the Part A wrapper, so changing only
        /// the Kind leaves the stored value as it was.
        /// </summary>
        public DateTime? FromDate 
        { 
            get => Entity?.FromDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
                    { 
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        
        public DateTime? ToDate 
        { 
            get => Entity?.ToDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    { 
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        
        /// <summary>
        /// Status text reaches the contract unchanged, with ordinal comparison deciding whether the
        /// dirty tracking runs.
        /// </summary>
        public string Status 
        { 
            get => Entity?.Status; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    { 
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        
        /// <summary>
        /// Flag: with no Entity a read gives false and a write is dropped without notification.
        /// </summary>
        public bool GetDeletedRecords 
        { 
            get => Entity?.GetDeletedRecords ?? false; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GetDeletedRecords, value))
                    { 
                        Entity.GetDeletedRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GetDeletedRecords);
                }
            }
        }
        
        public string RecordId 
        { 
            get => Entity?.RecordId; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordId, value))
                    { 
                        Entity.RecordId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecordId);
                }
            }
        }
        
        /// <summary>
        /// Same bool pattern; writing the current value raises a notification without touching the
        /// dirty tracking.
        /// </summary>
        public bool ForPrint 
        { 
            get => Entity?.ForPrint ?? false; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ForPrint, value))
                    { 
                        Entity.ForPrint = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForPrint);
                }
            }
        }

        /// <summary>
        /// Last property of the Part B report wrapper, with the same guard and default as the other
        /// flags.
        /// </summary>
        public bool IsValidateElectronicLogbookDate 
        { 
            get => Entity?.IsValidateElectronicLogbookDate ?? false; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsValidateElectronicLogbookDate, value))
                    { 
                        Entity.IsValidateElectronicLogbookDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsValidateElectronicLogbookDate);
                }
            }
        }
    }

    /// <summary>
    /// Wrapper for the Sewage detail request. Its six properties match those of the Part B detail
    /// request one for one, with the same forwarding and notification rules.
    /// </summary>
    public class EnvironmentSewageLogbookDetailRequestViewModel : BaseEntityWrapper<EnvironmentSewageLogbookDetailRequest>
    {
        /// <summary>
        /// A null LogbookType is stored as given. As with Part B, an empty selection and a missing
        /// Entity both read as null.
        /// </summary>
        public EnvironmentalManagerLogbookType? LogbookType 
        { 
            get => Entity?.LogbookType; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookType, value))
                    { 
                        Entity.LogbookType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookType);
                }
            }
        }
        
        /// <summary>
        /// Forwards to Entity.VesselId with an ordinal comparison; a case-only difference marks the
        /// wrapper dirty.
        /// </summary>
        public string VesselId 
        { 
            get => Entity?.VesselId; 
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
        
        /// <summary>
        /// Null written over a stored date counts as a change and is passed to the contract, so
        /// clearing the date marks the wrapper dirty.
        /// </summary>
        public DateTime? LogbookSignOffDate 
        { 
            get => Entity?.LogbookSignOffDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookSignOffDate, value))
                    { 
                        Entity.LogbookSignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookSignOffDate);
                }
            }
        }
        
        public DateTime? LastApprovedCutOffDate 
        { 
            get => Entity?.LastApprovedCutOffDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastApprovedCutOffDate, value))
                    { 
                        Entity.LastApprovedCutOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastApprovedCutOffDate);
                }
            }
        }
        
        /// <summary>
        /// The getter returns false without an Entity, and setting true at that point is discarded.
        /// </summary>
        public bool IsLogbookActivated 
        { 
            get => Entity?.IsLogbookActivated ?? false; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLogbookActivated, value))
                    { 
                        Entity.IsLogbookActivated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLogbookActivated);
                }
            }
        }
        
        /// <summary>
        /// Independent of IsLogbookActivated; neither setter adjusts the other property.
        /// </summary>
        public DateTime? InactiveLogbookStartDate 
        { 
            get => Entity?.InactiveLogbookStartDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InactiveLogbookStartDate, value))
                    { 
                        Entity.InactiveLogbookStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InactiveLogbookStartDate);
                }
            }
        }
    }

    /// <summary>
    /// Wrapper for the Sewage request. It carries the Part A report request's fields except
    /// DischargeTypeCode, adds VgtId, and has no explicit constructor.
    /// </summary>
    public class EnvironmentSewageLogbookRequestViewModel : BaseEntityWrapper<EnvironmentSewageLogbookRequest>
    {
        public string VesselId 
        { 
            get => Entity?.VesselId; 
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
        
        /// <summary>
        /// Forwarded as a string with the same ordinal, case-sensitive comparison as VesselId.
        /// </summary>
        public string VgtId 
        { 
            get => Entity?.VgtId; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VgtId, value))
                    { 
                        Entity.VgtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VgtId);
                }
            }
        }
        
        /// <summary>
        /// Plain string with no check against known logbook types, as in the Part A wrapper.
        /// </summary>
        public string LogbookTypeId 
        { 
            get => Entity?.LogbookTypeId; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookTypeId, value))
                    { 
                        Entity.LogbookTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeId);
                }
            }
        }
        
        /// <summary>
        /// Range start, with no ordering check against ToDate. Writing an equal DateTime leaves the
        /// entity as it was and only raises the notification.
        /// </summary>
        public DateTime? FromDate 
        { 
            get => Entity?.FromDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
                    { 
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        
        public DateTime? ToDate 
        { 
            get => Entity?.ToDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    { 
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        
        /// <summary>
        /// Free-text Status. Null and an empty string count as different values, so switching
        /// between them marks the wrapper dirty.
        /// </summary>
        public string Status 
        { 
            get => Entity?.Status; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    { 
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        
        public bool GetDeletedRecords 
        { 
            get => Entity?.GetDeletedRecords ?? false; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GetDeletedRecords, value))
                    { 
                        Entity.GetDeletedRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GetDeletedRecords);
                }
            }
        }
        
        /// <summary>
        /// String identifier passed through without format checks.
        /// </summary>
        public string RecordId 
        { 
            get => Entity?.RecordId; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecordId, value))
                    { 
                        Entity.RecordId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecordId);
                }
            }
        }
        
        public bool ForPrint 
        { 
            get => Entity?.ForPrint ?? false; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ForPrint, value))
                    { 
                        Entity.ForPrint = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForPrint);
                }
            }
        }

        /// <summary>
        /// Final flag of the Sewage request; it keeps the same false default and the same dropped
        /// write while Entity is null.
        /// </summary>
        public bool IsValidateElectronicLogbookDate 
        { 
            get => Entity?.IsValidateElectronicLogbookDate ?? false; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsValidateElectronicLogbookDate, value))
                    { 
                        Entity.IsValidateElectronicLogbookDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsValidateElectronicLogbookDate);
                }
            }
        }
    }

    /// <summary>
    /// Request wrapper with only two properties. It has no explicit constructor, so it depends on
    /// the base parameterless constructor like the other request wrappers.
    /// </summary>
    public class EnvironmentVesselApplicableLogbookDetailRequestViewModel : BaseEntityWrapper<EnvironmentVesselApplicableLogbookDetailRequest>
    {
        public string VesselId 
        { 
            get => Entity?.VesselId; 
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
        
        /// <summary>
        /// Reads false both for a stored false and for a missing Entity; writes take effect only
        /// once an Entity is attached.
        /// </summary>
        public bool IsVesselLogbookView 
        { 
            get => Entity?.IsVesselLogbookView ?? false; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselLogbookView, value))
                    { 
                        Entity.IsVesselLogbookView = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselLogbookView);
                }
            }
        }
    }

    /// <summary>
    /// Detail wrapper and the only class here with an explicit constructor. Because of that
    /// constructor it has no parameterless one and must be built with an entity and a navigation
    /// context.
    /// </summary>
    public class EnvironmentVesselApplicableLogbookDetailViewModel : BaseEntityWrapper<EnvironmentVesselApplicableLogbookDetail>
    {
        /// <summary>
        /// LogbookName is forwarded as a string; the wrapper applies no length or content rule.
        /// </summary>
        public string LogbookName 
        { 
            get => Entity?.LogbookName; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookName, value))
                    { 
                        Entity.LogbookName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookName);
                }
            }
        }
        
        /// <summary>
        /// Nullable date compared by ticks only, so a value that differs only in Kind is treated as
        /// unchanged and is not written.
        /// </summary>
        public DateTime? LogbookApplicableDate 
        { 
            get => Entity?.LogbookApplicableDate; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookApplicableDate, value))
                    { 
                        Entity.LogbookApplicableDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookApplicableDate);
                }
            }
        }
        
        /// <summary>
        /// UserName text goes to the contract as given, with an ordinal comparison deciding whether
        /// the dirty tracking runs.
        /// </summary>
        public string UserName 
        { 
            get => Entity?.UserName; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
                    { 
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserName);
                }
            }
        }
        
        /// <summary>
        /// Role is a free string; nothing here limits it to a fixed set of values.
        /// </summary>
        public string Role 
        { 
            get => Entity?.Role; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Role, value))
                    { 
                        Entity.Role = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Role);
                }
            }
        }
        
        /// <summary>
        /// Forwarded as a string under the same null guard and ordinal comparison as the other text
        /// properties.
        /// </summary>
        public string ElsId 
        { 
            get => Entity?.ElsId; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ElsId, value))
                    { 
                        Entity.ElsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ElsId);
                }
            }
        }
        
        /// <summary>
        /// LogbookStatus is plain text and is kept apart from the request wrappers' Status; each
        /// lives on its own contract type.
        /// </summary>
        public string LogbookStatus 
        { 
            get => Entity?.LogbookStatus; 
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookStatus, value))
                    { 
                        Entity.LogbookStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookStatus);
                }
            }
        }

        /// <summary>
        /// Passes both arguments to BaseEntityWrapper unchanged and adds no setup of its own. What
        /// happens with a null entity is decided by the base constructor; if Entity stays null,
        /// every property here reads null and ignores writes.
        /// </summary>
        public EnvironmentVesselApplicableLogbookDetailViewModel(EnvironmentVesselApplicableLogbookDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
