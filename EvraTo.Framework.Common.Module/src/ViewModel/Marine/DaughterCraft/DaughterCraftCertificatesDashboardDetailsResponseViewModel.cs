/*
 * Wraps a DaughterCraftCertificatesDashboardDetailsResponse entity so that a view can bind to each
 * of its fields and edit them. Each entity-backed property reads straight through to the entity.
 * Each setter follows a fixed sequence: a by-ref Changing hook, an equality check, storing the
 * value, conditional dirty marking, a Changed hook, and then a PropertyChanged notification. The
 * constructor hands the base a new empty entity and then runs OnCreated and OnInitialised.
 * Alongside the entity fields, the class holds a port call callout built from VesselId and PosId,
 * plus a PortFullName label computed on each read from PortName and CountryCode. The partial hook
 * declarations at the end let another part of the class attach logic to any single property
 * without touching the setters.
 */
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
    public partial class DaughterCraftCertificatesDashboardDetailsResponseViewModel : BaseEntityWrapper<DaughterCraftCertificatesDashboardDetailsResponse>
    {
        /// <summary>
        /// Backs PortCallout. It starts as null and is filled only by the PortCallout setter or by
        /// InitialisePortCallout, so any code reading PortCallout has to allow for null.
        /// </summary>
        private CommonPortCallHeaderCallout _portCallout;

            /// <summary>
            /// Every wrapped property below follows the same pattern. The getter returns the type's
            /// default (null, or 0 or false for non-nullable types) when there is no entity. The
            /// setter does nothing at all without an entity, so values assigned then are lost.
            /// </summary>
            public string VesselName
            {
                // Reads have no side effects. No hook runs and no notification fires on get, so a
                // binding that reads this property repeatedly can never mark the wrapper dirty.
                get
                {
                return Entity != null ? Entity.VesselName : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    // The Changing hook receives the value by ref. A partial implementation can
                    // rewrite or normalise it before it is compared and stored.
                    OnVesselNameChanging(ref value);
                        // The comparison uses the value after the Changing hook ran. A set that
                        // resolves to the current value leaves the entity untouched and does not
                        // mark the wrapper dirty.
                        if (!object.Equals(Entity.VesselName, value))
                        {
                            Entity.VesselName = value;
                            // Dirty marking happens only on a real change, and it happens before
                            // the Changed hook. Code in the hook therefore already sees the
                            // wrapper as dirty, subject to the base's conditional rules.
                            AddConditionalIsDirty();
                            OnVesselNameChanged();
                        }
                        // PropertyChanged is raised even when the value was equal and nothing was
                        // stored. This lets bindings re-read a value that the Changing hook may
                        // have coerced.
                        RaisePropertyChanged(() => VesselName);
                    }
                }
            }
            public string VesselId
            {
                get
                {
                return Entity != null ? Entity.VesselId : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnVesselIdChanging(ref value);
                        // String comparison here is ordinal and case-sensitive. Changing "abc" to
                        // "ABC" counts as a change and marks the wrapper dirty, while assigning an
                        // equal string held in a separate instance does not.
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
            public string AssignedToId
            {
                get
                {
                return Entity != null ? Entity.AssignedToId : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnAssignedToIdChanging(ref value);
                        // Whitespace is significant in this comparison. An id with a trailing
                        // space is a different string from the same id without it, so it is stored
                        // and runs OnAssignedToIdChanged.
                        if (!object.Equals(Entity.AssignedToId, value))
                        {
                            Entity.AssignedToId = value;
                            AddConditionalIsDirty();
                            OnAssignedToIdChanged();
                        }
                        RaisePropertyChanged(() => AssignedToId);
                    }
                }
            }
            public string CertificateId
            {
                get
                {
                return Entity != null ? Entity.CertificateId : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnCertificateIdChanging(ref value);
                        if (!object.Equals(Entity.CertificateId, value))
                        {
                            Entity.CertificateId = value;
                            AddConditionalIsDirty();
                            // If an implementation of this hook sets another property, that
                            // property's whole setter runs here, including its own
                            // PropertyChanged. Listeners therefore receive the other notification
                            // before the CertificateId notification below.
                            OnCertificateIdChanged();
                        }
                        RaisePropertyChanged(() => CertificateId);
                    }
                }
            }
            public string VesselCertificateId
            {
                get
                {
                return Entity != null ? Entity.VesselCertificateId : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnVesselCertificateIdChanging(ref value);
                        if (!object.Equals(Entity.VesselCertificateId, value))
                        {
                            // Once this line runs, the previous value is gone from the entity and
                            // the Changed hook gets no argument. Logic that needs the old value
                            // has to capture it in OnVesselCertificateIdChanging.
                            Entity.VesselCertificateId = value;
                            AddConditionalIsDirty();
                            OnVesselCertificateIdChanged();
                        }
                        RaisePropertyChanged(() => VesselCertificateId);
                    }
                }
            }
            public string Name
            {
                get
                {
                return Entity != null ? Entity.Name : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    // If OnNameChanging throws, the exception leaves the setter before anything is
                    // stored. The entity, the dirty state and all listeners stay untouched.
                    OnNameChanging(ref value);
                        if (!object.Equals(Entity.Name, value))
                        {
                            Entity.Name = value;
                            AddConditionalIsDirty();
                            // If OnNameChanged throws, the new value is already stored and dirty
                            // marking has run, but the notification below is skipped. Bound views
                            // then keep showing the old text until something else raises Name.
                            OnNameChanged();
                        }
                        RaisePropertyChanged(() => Name);
                    }
                }
            }
            public string Annotation
            {
                get
                {
                return Entity != null ? Entity.Annotation : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    // The caller's value may be null. Nothing in this setter rejects null, so null
                    // is compared and stored like any other value unless the hook replaces it.
                    OnAnnotationChanging(ref value);
                        if (!object.Equals(Entity.Annotation, value))
                        {
                            Entity.Annotation = value;
                            AddConditionalIsDirty();
                            OnAnnotationChanged();
                        }
                        RaisePropertyChanged(() => Annotation);
                    }
                }
            }
            public string IssuedBy
            {
                get
                {
                return Entity != null ? Entity.IssuedBy : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnIssuedByChanging(ref value);
                        if (!object.Equals(Entity.IssuedBy, value))
                        {
                            Entity.IssuedBy = value;
                            // Dirty marking runs once per real change, and returning to an earlier
                            // value is just another change. Setting IssuedBy from X to A, then to
                            // B, then back to X calls this three times, and nothing here restores
                            // a clean state.
                            AddConditionalIsDirty();
                            OnIssuedByChanged();
                        }
                        RaisePropertyChanged(() => IssuedBy);
                    }
                }
            }
            /// <summary>
            /// Nullable, so null means no validity is recorded. It is passed through unchanged and
            /// not derived from DateFrom or DateTo.
            /// </summary>
            public int? Validity
            {
                get
                {
                return Entity != null ? Entity.Validity : default(int?);
                }
                set 
                {
                    if (Entity != null) {
                    OnValidityChanging(ref value);
                        // For int? the boxed values compare by number, and null differs from 0.
                        // Setting 0 on a field holding null is a change, while setting 30 over 30
                        // is not.
                        if (!object.Equals(Entity.Validity, value))
                        {
                            Entity.Validity = value;
                            AddConditionalIsDirty();
                            OnValidityChanged();
                        }
                        RaisePropertyChanged(() => Validity);
                    }
                }
            }
            public DateTime? DateFrom
            {
                get
                {
                return Entity != null ? Entity.DateFrom : default(DateTime?);
                }
                set 
                {
                    if (Entity != null) {
                    OnDateFromChanging(ref value);
                        // DateTime equality compares ticks only and ignores Kind. Assigning the
                        // same clock time with a different Kind counts as equal, so the entity
                        // keeps its old Kind and only the notification below fires.
                        if (!object.Equals(Entity.DateFrom, value))
                        {
                            Entity.DateFrom = value;
                            AddConditionalIsDirty();
                            OnDateFromChanged();
                        }
                        RaisePropertyChanged(() => DateFrom);
                    }
                }
            }
            public DateTime? DateTo
            {
                get
                {
                return Entity != null ? Entity.DateTo : default(DateTime?);
                }
                set 
                {
                    if (Entity != null) {
                    OnDateToChanging(ref value);
                        if (!object.Equals(Entity.DateTo, value))
                        {
                            // No check ties DateTo to DateFrom here. A DateTo earlier than
                            // DateFrom is stored exactly as given.
                            Entity.DateTo = value;
                            AddConditionalIsDirty();
                            OnDateToChanged();
                        }
                        RaisePropertyChanged(() => DateTo);
                    }
                }
            }
            /// <summary>
            /// This enum property and the string CertificateRangeType further down map to separate
            /// entity fields. Setting one does not update the other.
            /// </summary>
            public CertificateRangeType? RangeType
            {
                get
                {
                return Entity != null ? Entity.RangeType : default(CertificateRangeType?);
                }
                set 
                {
                    if (Entity != null) {
                    OnRangeTypeChanging(ref value);
                        // Nullable enum values compare by member. Switching between two members,
                        // or between a member and null, is a change, while reassigning the same
                        // member is not.
                        if (!object.Equals(Entity.RangeType, value))
                        {
                            Entity.RangeType = value;
                            AddConditionalIsDirty();
                            OnRangeTypeChanged();
                        }
                        RaisePropertyChanged(() => RangeType);
                    }
                }
            }
            /// <summary>
            /// Stored independently of RangeType. Changing RangeType does not refresh this text.
            /// </summary>
            public string RangeTypeDescription
            {
                get
                {
                return Entity != null ? Entity.RangeTypeDescription : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnRangeTypeDescriptionChanging(ref value);
                        if (!object.Equals(Entity.RangeTypeDescription, value))
                        {
                            Entity.RangeTypeDescription = value;
                            AddConditionalIsDirty();
                            OnRangeTypeDescriptionChanged();
                        }
                        RaisePropertyChanged(() => RangeTypeDescription);
                    }
                }
            }
            public string CertificateNumber
            {
                get
                {
                return Entity != null ? Entity.CertificateNumber : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnCertificateNumberChanging(ref value);
                        // Leading zeros and spacing matter in this comparison. "007" and "7" are
                        // different strings, so reformatting a number always counts as a change.
                        if (!object.Equals(Entity.CertificateNumber, value))
                        {
                            Entity.CertificateNumber = value;
                            AddConditionalIsDirty();
                            OnCertificateNumberChanged();
                        }
                        RaisePropertyChanged(() => CertificateNumber);
                    }
                }
            }
            public DateTime? UpdatedDate
            {
                get
                {
                return Entity != null ? Entity.UpdatedDate : default(DateTime?);
                }
                set 
                {
                    if (Entity != null) {
                    OnUpdatedDateChanging(ref value);
                        if (!object.Equals(Entity.UpdatedDate, value))
                        {
                            // UpdatedDate is marked dirty like any data field. Nothing here sets
                            // UpdatedDate or UpdatedDateUTC automatically when other properties
                            // change.
                            Entity.UpdatedDate = value;
                            AddConditionalIsDirty();
                            OnUpdatedDateChanged();
                        }
                        RaisePropertyChanged(() => UpdatedDate);
                    }
                }
            }
            /// <summary>
            /// Kept as its own field beside UpdatedDate, with no conversion between the two.
            /// </summary>
            public DateTime? UpdatedDateUTC
            {
                get
                {
                return Entity != null ? Entity.UpdatedDateUTC : default(DateTime?);
                }
                set 
                {
                    if (Entity != null) {
                    OnUpdatedDateUTCChanging(ref value);
                        if (!object.Equals(Entity.UpdatedDateUTC, value))
                        {
                            // The value's Kind is stored as passed. Nothing here converts the
                            // value to UTC or checks that it already is UTC.
                            Entity.UpdatedDateUTC = value;
                            AddConditionalIsDirty();
                            OnUpdatedDateUTCChanged();
                        }
                        RaisePropertyChanged(() => UpdatedDateUTC);
                    }
                }
            }
            public string ParentVesselCertificateId
            {
                get
                {
                return Entity != null ? Entity.ParentVesselCertificateId : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnParentVesselCertificateIdChanging(ref value);
                        if (!object.Equals(Entity.ParentVesselCertificateId, value))
                        {
                            // Nothing compares this value with VesselCertificateId. A value equal
                            // to the record's own id is stored like any other.
                            Entity.ParentVesselCertificateId = value;
                            AddConditionalIsDirty();
                            OnParentVesselCertificateIdChanged();
                        }
                        RaisePropertyChanged(() => ParentVesselCertificateId);
                    }
                }
            }
            public int? CertificateSection1
            {
                get
                {
                return Entity != null ? Entity.CertificateSection1 : default(int?);
                }
                set 
                {
                    if (Entity != null) {
                    OnCertificateSection1Changing(ref value);
                        if (!object.Equals(Entity.CertificateSection1, value))
                        {
                            // The three section numbers are independent. Setting one leaves the
                            // other two and their notifications untouched, and zero or negative
                            // numbers are stored without a range check.
                            Entity.CertificateSection1 = value;
                            AddConditionalIsDirty();
                            OnCertificateSection1Changed();
                        }
                        RaisePropertyChanged(() => CertificateSection1);
                    }
                }
            }
            public int? CertificateSection2
            {
                get
                {
                return Entity != null ? Entity.CertificateSection2 : default(int?);
                }
                set 
                {
                    if (Entity != null) {
                    OnCertificateSection2Changing(ref value);
                        if (!object.Equals(Entity.CertificateSection2, value))
                        {
                            Entity.CertificateSection2 = value;
                            AddConditionalIsDirty();
                            OnCertificateSection2Changed();
                        }
                        RaisePropertyChanged(() => CertificateSection2);
                    }
                }
            }
            public int? CertificateSection3
            {
                get
                {
                return Entity != null ? Entity.CertificateSection3 : default(int?);
                }
                set 
                {
                    if (Entity != null) {
                    OnCertificateSection3Changing(ref value);
                        // The comparison is by value. A 3 read from another record equals the
                        // stored 3, so copying an identical number over does not mark the wrapper
                        // dirty.
                        if (!object.Equals(Entity.CertificateSection3, value))
                        {
                            Entity.CertificateSection3 = value;
                            AddConditionalIsDirty();
                            OnCertificateSection3Changed();
                        }
                        RaisePropertyChanged(() => CertificateSection3);
                    }
                }
            }
            public string IssuedIn
            {
                get
                {
                return Entity != null ? Entity.IssuedIn : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnIssuedInChanging(ref value);
                        if (!object.Equals(Entity.IssuedIn, value))
                        {
                            // IssuedIn and IssuedBy are both free text. Neither setter checks the
                            // value against any list.
                            Entity.IssuedIn = value;
                            AddConditionalIsDirty();
                            OnIssuedInChanged();
                        }
                        RaisePropertyChanged(() => IssuedIn);
                    }
                }
            }
            public int? WindowBeforeExpiry
            {
                get
                {
                return Entity != null ? Entity.WindowBeforeExpiry : default(int?);
                }
                set 
                {
                    if (Entity != null) {
                    OnWindowBeforeExpiryChanging(ref value);
                        if (!object.Equals(Entity.WindowBeforeExpiry, value))
                        {
                            // Stored as given. Nothing here keeps the value non-negative or
                            // relates it to WindowAfterExpiry.
                            Entity.WindowBeforeExpiry = value;
                            AddConditionalIsDirty();
                            OnWindowBeforeExpiryChanged();
                        }
                        RaisePropertyChanged(() => WindowBeforeExpiry);
                    }
                }
            }
            public int? WindowAfterExpiry
            {
                get
                {
                return Entity != null ? Entity.WindowAfterExpiry : default(int?);
                }
                set 
                {
                    if (Entity != null) {
                    OnWindowAfterExpiryChanging(ref value);
                        if (!object.Equals(Entity.WindowAfterExpiry, value))
                        {
                            Entity.WindowAfterExpiry = value;
                            AddConditionalIsDirty();
                            // Inside OnWindowAfterExpiryChanged the entity already holds the new
                            // value. A hook that reads both windows therefore sees the updated
                            // pair.
                            OnWindowAfterExpiryChanged();
                        }
                        RaisePropertyChanged(() => WindowAfterExpiry);
                    }
                }
            }
            public string CertificateType
            {
                get
                {
                return Entity != null ? Entity.CertificateType : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnCertificateTypeChanging(ref value);
                        if (!object.Equals(Entity.CertificateType, value))
                        {
                            Entity.CertificateType = value;
                            AddConditionalIsDirty();
                            OnCertificateTypeChanged();
                        }
                        RaisePropertyChanged(() => CertificateType);
                    }
                }
            }
            public string CertificateImpact
            {
                get
                {
                return Entity != null ? Entity.CertificateImpact : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnCertificateImpactChanging(ref value);
                        // Compared case-sensitively, so a change that only alters letter case
                        // stores the new text and counts as a change.
                        if (!object.Equals(Entity.CertificateImpact, value))
                        {
                            Entity.CertificateImpact = value;
                            AddConditionalIsDirty();
                            OnCertificateImpactChanged();
                        }
                        RaisePropertyChanged(() => CertificateImpact);
                    }
                }
            }
            public string VesselCertificateLogId
            {
                get
                {
                return Entity != null ? Entity.VesselCertificateLogId : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnVesselCertificateLogIdChanging(ref value);
                        if (!object.Equals(Entity.VesselCertificateLogId, value))
                        {
                            Entity.VesselCertificateLogId = value;
                            AddConditionalIsDirty();
                            OnVesselCertificateLogIdChanged();
                        }
                        RaisePropertyChanged(() => VesselCertificateLogId);
                    }
                }
            }
            public bool? IsDocumentAvailable
            {
                get
                {
                return Entity != null ? Entity.IsDocumentAvailable : default(bool?);
                }
                set 
                {
                    if (Entity != null) {
                    OnIsDocumentAvailableChanging(ref value);
                        // bool? has three states, and null, false and true all differ. Moving from
                        // null to false counts as a change and marks the wrapper dirty.
                        if (!object.Equals(Entity.IsDocumentAvailable, value))
                        {
                            Entity.IsDocumentAvailable = value;
                            AddConditionalIsDirty();
                            OnIsDocumentAvailableChanged();
                        }
                        RaisePropertyChanged(() => IsDocumentAvailable);
                    }
                }
            }
            public int? DocumentCount
            {
                get
                {
                return Entity != null ? Entity.DocumentCount : default(int?);
                }
                set 
                {
                    if (Entity != null) {
                    OnDocumentCountChanging(ref value);
                        if (!object.Equals(Entity.DocumentCount, value))
                        {
                            // No check ties DocumentCount to IsDocumentAvailable. A count of 5 is
                            // stored even while IsDocumentAvailable is false.
                            Entity.DocumentCount = value;
                            AddConditionalIsDirty();
                            OnDocumentCountChanged();
                        }
                        RaisePropertyChanged(() => DocumentCount);
                    }
                }
            }
            /// <summary>
            /// Stored as given. It is not recalculated here from DateTo or the expiry windows.
            /// </summary>
            public DateTime? EndOfWindowDate
            {
                get
                {
                return Entity != null ? Entity.EndOfWindowDate : default(DateTime?);
                }
                set 
                {
                    if (Entity != null) {
                    OnEndOfWindowDateChanging(ref value);
                        if (!object.Equals(Entity.EndOfWindowDate, value))
                        {
                            Entity.EndOfWindowDate = value;
                            AddConditionalIsDirty();
                            OnEndOfWindowDateChanged();
                        }
                        RaisePropertyChanged(() => EndOfWindowDate);
                    }
                }
            }
            public string Notes
            {
                get
                {
                return Entity != null ? Entity.Notes : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnNotesChanging(ref value);
                        if (!object.Equals(Entity.Notes, value))
                        {
                            // Notes is stored whole, with no trimming or length limit applied in
                            // this setter.
                            Entity.Notes = value;
                            AddConditionalIsDirty();
                            OnNotesChanged();
                        }
                        RaisePropertyChanged(() => Notes);
                    }
                }
            }
            public bool? IsActive
            {
                get
                {
                return Entity != null ? Entity.IsActive : default(bool?);
                }
                set 
                {
                    if (Entity != null) {
                    OnIsActiveChanging(ref value);
                        // IsActive and IsDeleted are independent here. This setter does not stop
                        // both being true and does not clear one when the other changes.
                        if (!object.Equals(Entity.IsActive, value))
                        {
                            Entity.IsActive = value;
                            AddConditionalIsDirty();
                            OnIsActiveChanged();
                        }
                        RaisePropertyChanged(() => IsActive);
                    }
                }
            }
            public bool? IsCertificateModified
            {
                get
                {
                return Entity != null ? Entity.IsCertificateModified : default(bool?);
                }
                set 
                {
                    if (Entity != null) {
                    OnIsCertificateModifiedChanging(ref value);
                        if (!object.Equals(Entity.IsCertificateModified, value))
                        {
                            Entity.IsCertificateModified = value;
                            AddConditionalIsDirty();
                            // Setting this flag is itself a tracked change that marks the wrapper
                            // dirty. Nothing in this class sets it when other certificate fields
                            // change.
                            OnIsCertificateModifiedChanged();
                        }
                        RaisePropertyChanged(() => IsCertificateModified);
                    }
                }
            }
            public bool? IsDeleted
            {
                get
                {
                return Entity != null ? Entity.IsDeleted : default(bool?);
                }
                set 
                {
                    if (Entity != null) {
                    OnIsDeletedChanging(ref value);
                        if (!object.Equals(Entity.IsDeleted, value))
                        {
                            // Setting IsDeleted only changes this field. The wrapper stays
                            // readable and writable, and no other property reacts here.
                            Entity.IsDeleted = value;
                            AddConditionalIsDirty();
                            OnIsDeletedChanged();
                        }
                        RaisePropertyChanged(() => IsDeleted);
                    }
                }
            }
            public int? CertExtendedNo
            {
                get
                {
                return Entity != null ? Entity.CertExtendedNo : default(int?);
                }
                set 
                {
                    if (Entity != null) {
                    OnCertExtendedNoChanging(ref value);
                        if (!object.Equals(Entity.CertExtendedNo, value))
                        {
                            // Stored as given. It is not incremented here or checked against
                            // DateTo.
                            Entity.CertExtendedNo = value;
                            AddConditionalIsDirty();
                            OnCertExtendedNoChanged();
                        }
                        RaisePropertyChanged(() => CertExtendedNo);
                    }
                }
            }
            /// <summary>
            /// Non-nullable. With no entity this reads 0, which cannot be told apart from a real
            /// count of zero.
            /// </summary>
            public int MappedOrderCount
            {
                get
                {
                return Entity != null ? Entity.MappedOrderCount : default(int);
                }
                set 
                {
                    if (Entity != null) {
                    // The hook works on a plain int, so it cannot turn the value into "unknown".
                    // Both sides box to int for the comparison below.
                    OnMappedOrderCountChanging(ref value);
                        if (!object.Equals(Entity.MappedOrderCount, value))
                        {
                            Entity.MappedOrderCount = value;
                            AddConditionalIsDirty();
                            OnMappedOrderCountChanged();
                        }
                        RaisePropertyChanged(() => MappedOrderCount);
                    }
                }
            }
            /// <summary>
            /// Non-nullable. Without an entity this reads false rather than unknown.
            /// </summary>
            public bool IsMandatoryCertificate
            {
                get
                {
                return Entity != null ? Entity.IsMandatoryCertificate : default(bool);
                }
                set 
                {
                    if (Entity != null) {
                    OnIsMandatoryCertificateChanging(ref value);
                        // Because this is a plain bool, only true and false exist and a caller
                        // cannot clear it. Setting the value the entity already holds only raises
                        // the notification below.
                        if (!object.Equals(Entity.IsMandatoryCertificate, value))
                        {
                            Entity.IsMandatoryCertificate = value;
                            AddConditionalIsDirty();
                            OnIsMandatoryCertificateChanged();
                        }
                        RaisePropertyChanged(() => IsMandatoryCertificate);
                    }
                }
            }
            public bool IsDefault
            {
                get
                {
                return Entity != null ? Entity.IsDefault : default(bool);
                }
                set 
                {
                    if (Entity != null) {
                    OnIsDefaultChanging(ref value);
                        if (!object.Equals(Entity.IsDefault, value))
                        {
                            // Setting IsDefault changes only this record. No other wrapper or
                            // record is cleared here when this one becomes true.
                            Entity.IsDefault = value;
                            AddConditionalIsDirty();
                            OnIsDefaultChanged();
                        }
                        RaisePropertyChanged(() => IsDefault);
                    }
                }
            }
            public bool? RequireShipVisit
            {
                get
                {
                return Entity != null ? Entity.RequireShipVisit : default(bool?);
                }
                set 
                {
                    if (Entity != null) {
                    OnRequireShipVisitChanging(ref value);
                        // Clearing this to null from false is a change and marks the wrapper
                        // dirty, because object.Equals treats null and false as different.
                        if (!object.Equals(Entity.RequireShipVisit, value))
                        {
                            Entity.RequireShipVisit = value;
                            AddConditionalIsDirty();
                            OnRequireShipVisitChanged();
                        }
                        RaisePropertyChanged(() => RequireShipVisit);
                    }
                }
            }
            public string CrtPortActivityStatus
            {
                get
                {
                return Entity != null ? Entity.CrtPortActivityStatus : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnCrtPortActivityStatusChanging(ref value);
                        if (!object.Equals(Entity.CrtPortActivityStatus, value))
                        {
                            // CrtPortActivityStatus and CrtPortActivityStatusId are separate
                            // fields. Storing one leaves the other as it was and notifies only
                            // this property.
                            Entity.CrtPortActivityStatus = value;
                            AddConditionalIsDirty();
                            OnCrtPortActivityStatusChanged();
                        }
                        RaisePropertyChanged(() => CrtPortActivityStatus);
                    }
                }
            }
            public string PpaId
            {
                get
                {
                return Entity != null ? Entity.PpaId : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnPpaIdChanging(ref value);
                        if (!object.Equals(Entity.PpaId, value))
                        {
                            Entity.PpaId = value;
                            AddConditionalIsDirty();
                            OnPpaIdChanged();
                        }
                        RaisePropertyChanged(() => PpaId);
                    }
                }
            }
            public string VmaId
            {
                get
                {
                return Entity != null ? Entity.VmaId : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnVmaIdChanging(ref value);
                        if (!object.Equals(Entity.VmaId, value))
                        {
                            // PpaId and VmaId are stored independently, and neither affects the
                            // port callout, which is built only from VesselId and PosId.
                            Entity.VmaId = value;
                            AddConditionalIsDirty();
                            OnVmaIdChanged();
                        }
                        RaisePropertyChanged(() => VmaId);
                    }
                }
            }
            public string CrtPortActivityStatusId
            {
                get
                {
                return Entity != null ? Entity.CrtPortActivityStatusId : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnCrtPortActivityStatusIdChanging(ref value);
                        if (!object.Equals(Entity.CrtPortActivityStatusId, value))
                        {
                            Entity.CrtPortActivityStatusId = value;
                            AddConditionalIsDirty();
                            OnCrtPortActivityStatusIdChanged();
                        }
                        RaisePropertyChanged(() => CrtPortActivityStatusId);
                    }
                }
            }
            public string PosId
            {
                get
                {
                return Entity != null ? Entity.PosId : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnPosIdChanging(ref value);
                        if (!object.Equals(Entity.PosId, value))
                        {
                            // Changing PosId here does not touch _portCallout and does not raise
                            // PortCallout, so an existing callout keeps the PosId it was built
                            // with.
                            Entity.PosId = value;
                            AddConditionalIsDirty();
                            OnPosIdChanged();
                        }
                        RaisePropertyChanged(() => PosId);
                    }
                }
            }
            /// <summary>
            /// Like MappedOrderCount, this is 0 both with no entity and for a genuine zero.
            /// </summary>
            public int RequisitionCount
            {
                get
                {
                return Entity != null ? Entity.RequisitionCount : default(int);
                }
                set 
                {
                    if (Entity != null) {
                    OnRequisitionCountChanging(ref value);
                        if (!object.Equals(Entity.RequisitionCount, value))
                        {
                            // A plain int, so the value can be set negative here. Nothing clamps
                            // it.
                            Entity.RequisitionCount = value;
                            AddConditionalIsDirty();
                            OnRequisitionCountChanged();
                        }
                        RaisePropertyChanged(() => RequisitionCount);
                    }
                }
            }
            /// <summary>
            /// PortName feeds PortFullName. Only PortName itself raises a change notification here.
            /// </summary>
            public string PortName
            {
                get
                {
                return Entity != null ? Entity.PortName : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnPortNameChanging(ref value);
                        if (!object.Equals(Entity.PortName, value))
                        {
                            // A whitespace-only PortName is stored as is. Only GetPortFullName
                            // treats it as missing.
                            Entity.PortName = value;
                            AddConditionalIsDirty();
                            OnPortNameChanged();
                        }
                        RaisePropertyChanged(() => PortName);
                    }
                }
            }
            public string PortId
            {
                get
                {
                return Entity != null ? Entity.PortId : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnPortIdChanging(ref value);
                        if (!object.Equals(Entity.PortId, value))
                        {
                            // PortId and PortName are stored separately. Setting the id does not
                            // look up or change the name, so PortFullName is unaffected.
                            Entity.PortId = value;
                            AddConditionalIsDirty();
                            OnPortIdChanged();
                        }
                        RaisePropertyChanged(() => PortId);
                    }
                }
            }
            /// <summary>
            /// Non-nullable. It reads false when there is no entity.
            /// </summary>
            public bool HasPortAlert
            {
                get
                {
                return Entity != null ? Entity.HasPortAlert : default(bool);
                }
                set 
                {
                    if (Entity != null) {
                    OnHasPortAlertChanging(ref value);
                        if (!object.Equals(Entity.HasPortAlert, value))
                        {
                            // The alert flag is not computed from PortId or the callout. It
                            // changes only when a caller sets it.
                            Entity.HasPortAlert = value;
                            AddConditionalIsDirty();
                            OnHasPortAlertChanged();
                        }
                        RaisePropertyChanged(() => HasPortAlert);
                    }
                }
            }
            /// <summary>
            /// CountryCode is the second part of PortFullName. Setting it notifies only
            /// CountryCode.
            /// </summary>
            public string CountryCode
            {
                get
                {
                return Entity != null ? Entity.CountryCode : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnCountryCodeChanging(ref value);
                        if (!object.Equals(Entity.CountryCode, value))
                        {
                            // The code is stored as given, without trimming or case changes, and
                            // GetPortFullName appends it verbatim once it holds any non-whitespace
                            // character.
                            Entity.CountryCode = value;
                            AddConditionalIsDirty();
                            OnCountryCodeChanged();
                        }
                        RaisePropertyChanged(() => CountryCode);
                    }
                }
            }
            public DateTime? PosStartDate
            {
                get
                {
                return Entity != null ? Entity.PosStartDate : default(DateTime?);
                }
                set 
                {
                    if (Entity != null) {
                    OnPosStartDateChanging(ref value);
                        if (!object.Equals(Entity.PosStartDate, value))
                        {
                            // No order check against PosEndDate is made here. A start date later
                            // than the end date is still stored.
                            Entity.PosStartDate = value;
                            AddConditionalIsDirty();
                            OnPosStartDateChanged();
                        }
                        RaisePropertyChanged(() => PosStartDate);
                    }
                }
            }
            public DateTime? PosEndDate
            {
                get
                {
                return Entity != null ? Entity.PosEndDate : default(DateTime?);
                }
                set 
                {
                    if (Entity != null) {
                    OnPosEndDateChanging(ref value);
                        if (!object.Equals(Entity.PosEndDate, value))
                        {
                            Entity.PosEndDate = value;
                            AddConditionalIsDirty();
                            OnPosEndDateChanged();
                        }
                        RaisePropertyChanged(() => PosEndDate);
                    }
                }
            }
            /// <summary>
            /// A string field distinct from the RangeType enum above. The two can disagree, because
            /// neither setter touches the other.
            /// </summary>
            public string CertificateRangeType
            {
                get
                {
                return Entity != null ? Entity.CertificateRangeType : default(string);
                }
                set 
                {
                    if (Entity != null) {
                    OnCertificateRangeTypeChanging(ref value);
                        if (!object.Equals(Entity.CertificateRangeType, value))
                        {
                            Entity.CertificateRangeType = value;
                            AddConditionalIsDirty();
                            OnCertificateRangeTypeChanged();
                        }
                        RaisePropertyChanged(() => CertificateRangeType);
                    }
                }
            }
        /// <summary>
        /// Unlike the entity-backed properties, this one has no Entity check and no Changing or
        /// Changed hooks. Its value lives in _portCallout, not in the entity, so it is not part of
        /// the wrapped record.
        /// </summary>
        public CommonPortCallHeaderCallout PortCallout
        {
            // Returns null until a callout is assigned or InitialisePortCallout has run.
            get { return _portCallout; }
            // MVVM Light's Set raises PropertyChanged only when the reference actually changes.
            // Assigning the same callout again is a no-op.
            set { Set(() => PortCallout, ref _portCallout, value); }
        }

        /// <summary>
        /// Recomputed from PortName and CountryCode on every read. It holds no state of its own, so
        /// it always reflects the current entity values.
        /// </summary>
        public string PortFullName { get { return GetPortFullName(); } }
        /// <summary>
        /// The base always receives a fresh, empty entity, so Entity is non-null right after
        /// construction and every setter writes through. The literal true arguments and
        /// isStartMarkingDirty decide how the base tracks dirtiness from the start.
        /// </summary>
        public DaughterCraftCertificatesDashboardDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
        : base(new DaughterCraftCertificatesDashboardDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised. Partial implementations that depend on the
            // other's setup must respect this order.
            OnCreated();
            // Both hooks run only after the base constructor has finished with the new entity, so
            // they can already read and write the wrapped properties.
            OnInitialised();
        }

        /// <summary>
        /// Creates the callout once. Later calls keep the existing instance even if VesselId or
        /// PosId have changed since it was built.
        /// </summary>
        private void InitialisePortCallout()
        {
            // Only null is tested. Setting PortCallout to null through the property lets the next
            // call build a fresh callout from the current VesselId and PosId.
            if (_portCallout == null)
            {

                // Captures VesselId and PosId as they are at this moment. It goes through the
                // property setter so bound views are notified of the new callout.
                PortCallout = new CommonPortCallHeaderCallout(NavigationContext, VesselId, PosId);

            }
        }

        /// <summary>
        /// Builds the "Port, Country" label. Whitespace-only values count as missing, so the
        /// separator appears only when both parts are present. For example, "Rotterdam" and "NL"
        /// give "Rotterdam, NL", "NL" alone gives "NL", and neither gives an empty string (never
        /// null).
        /// </summary>
        private string GetPortFullName()
        {
            // Both fields are read through their property getters. With no entity each reads null,
            // so the result is the starting value and never null.
            string portFullName=string.Empty;
            // A whitespace-only port name such as "  " is skipped. With CountryCode "DE" this
            // yields just "DE".
            if (!string.IsNullOrWhiteSpace(PortName))
            {
                // The name is copied untrimmed, so " Hamburg " keeps its spaces in the label.
                portFullName = PortName;
                // The comma is added here, not when the country code is appended, so a port name
                // with no country code never ends in a dangling ", ".
                if (!string.IsNullOrWhiteSpace(CountryCode))
                {
                    // For "Hamburg" and "DE" the separator is appended here, and the code below
                    // then gives "Hamburg, DE".
                    portFullName += ", ";
                }
            }
            // A country code is shown even without a port name, so the label can be the bare code.
            if (!string.IsNullOrWhiteSpace(CountryCode))
            {
                // The code is also appended untrimmed, so CountryCode " DE" after "Hamburg" gives
                // "Hamburg,  DE" with two spaces.
                portFullName += CountryCode;
            }
            // Nothing is cached. Every read of PortFullName repeats these checks against the
            // current entity values.
            return portFullName;
        }


        /// <summary>
        /// Each entity-backed property has a Changing and Changed pair declared with that
        /// property's exact type. Under the language rules, if no part of the class implements a
        /// hook, its call in the setter is removed, so a setter then does only the comparison, the
        /// store, the dirty marking and the notification.
        /// </summary>
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnAssignedToIdChanging(ref string value);
        partial void OnAssignedToIdChanged();
        partial void OnCertificateIdChanging(ref string value);
        partial void OnCertificateIdChanged();
        partial void OnVesselCertificateIdChanging(ref string value);
        partial void OnVesselCertificateIdChanged();
        partial void OnNameChanging(ref string value);
        partial void OnNameChanged();
        partial void OnAnnotationChanging(ref string value);
        partial void OnAnnotationChanged();
        partial void OnIssuedByChanging(ref string value);
        partial void OnIssuedByChanged();
        /// <summary>
        /// The by-ref int? lets a Validity hook replace a number with null, or null with a number,
        /// before the equality check runs.
        /// </summary>
        partial void OnValidityChanging(ref int? value);
        partial void OnValidityChanged();
        partial void OnDateFromChanging(ref DateTime? value);
        partial void OnDateFromChanged();
        partial void OnDateToChanging(ref DateTime? value);
        partial void OnDateToChanged();
        /// <summary>
        /// The nullable enum lets the hook clear RangeType to null or swap it for another member
        /// before the comparison.
        /// </summary>
        partial void OnRangeTypeChanging(ref CertificateRangeType? value);
        partial void OnRangeTypeChanged();
        partial void OnRangeTypeDescriptionChanging(ref string value);
        partial void OnRangeTypeDescriptionChanged();
        partial void OnCertificateNumberChanging(ref string value);
        partial void OnCertificateNumberChanged();
        partial void OnUpdatedDateChanging(ref DateTime? value);
        partial void OnUpdatedDateChanged();
        partial void OnUpdatedDateUTCChanging(ref DateTime? value);
        partial void OnUpdatedDateUTCChanged();
        partial void OnParentVesselCertificateIdChanging(ref string value);
        partial void OnParentVesselCertificateIdChanged();
        partial void OnCertificateSection1Changing(ref int? value);
        partial void OnCertificateSection1Changed();
        partial void OnCertificateSection2Changing(ref int? value);
        partial void OnCertificateSection2Changed();
        partial void OnCertificateSection3Changing(ref int? value);
        partial void OnCertificateSection3Changed();
        partial void OnIssuedInChanging(ref string value);
        partial void OnIssuedInChanged();
        partial void OnWindowBeforeExpiryChanging(ref int? value);
        partial void OnWindowBeforeExpiryChanged();
        partial void OnWindowAfterExpiryChanging(ref int? value);
        partial void OnWindowAfterExpiryChanged();
        partial void OnCertificateTypeChanging(ref string value);
        partial void OnCertificateTypeChanged();
        partial void OnCertificateImpactChanging(ref string value);
        partial void OnCertificateImpactChanged();
        partial void OnVesselCertificateLogIdChanging(ref string value);
        partial void OnVesselCertificateLogIdChanged();
        /// <summary>
        /// A hook here can turn the three-state value into a plain true or false, or back to null.
        /// </summary>
        partial void OnIsDocumentAvailableChanging(ref bool? value);
        partial void OnIsDocumentAvailableChanged();
        partial void OnDocumentCountChanging(ref int? value);
        partial void OnDocumentCountChanged();
        partial void OnEndOfWindowDateChanging(ref DateTime? value);
        partial void OnEndOfWindowDateChanged();
        partial void OnNotesChanging(ref string value);
        partial void OnNotesChanged();
        partial void OnIsActiveChanging(ref bool? value);
        partial void OnIsActiveChanged();
        partial void OnIsCertificateModifiedChanging(ref bool? value);
        partial void OnIsCertificateModifiedChanged();
        partial void OnIsDeletedChanging(ref bool? value);
        partial void OnIsDeletedChanged();
        partial void OnCertExtendedNoChanging(ref int? value);
        partial void OnCertExtendedNoChanged();
        /// <summary>
        /// The plain int signature means a hook can change the count but never mark it as absent.
        /// </summary>
        partial void OnMappedOrderCountChanging(ref int value);
        partial void OnMappedOrderCountChanged();
        partial void OnIsMandatoryCertificateChanging(ref bool value);
        partial void OnIsMandatoryCertificateChanged();
        partial void OnIsDefaultChanging(ref bool value);
        partial void OnIsDefaultChanged();
        partial void OnRequireShipVisitChanging(ref bool? value);
        partial void OnRequireShipVisitChanged();
        partial void OnCrtPortActivityStatusChanging(ref string value);
        partial void OnCrtPortActivityStatusChanged();
        partial void OnPpaIdChanging(ref string value);
        partial void OnPpaIdChanged();
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnCrtPortActivityStatusIdChanging(ref string value);
        partial void OnCrtPortActivityStatusIdChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnRequisitionCountChanging(ref int value);
        partial void OnRequisitionCountChanged();
        partial void OnPortNameChanging(ref string value);
        partial void OnPortNameChanged();
        partial void OnPortIdChanging(ref string value);
        partial void OnPortIdChanged();
        /// <summary>
        /// Like the other non-nullable flags, this hook can only pass on true or false.
        /// </summary>
        partial void OnHasPortAlertChanging(ref bool value);
        partial void OnHasPortAlertChanged();
        partial void OnCountryCodeChanging(ref string value);
        partial void OnCountryCodeChanged();
        partial void OnPosStartDateChanging(ref DateTime? value);
        partial void OnPosStartDateChanged();
        partial void OnPosEndDateChanging(ref DateTime? value);
        partial void OnPosEndDateChanged();
        /// <summary>
        /// This hook sees only the string value. It and the RangeType hooks are the only points in
        /// this class where the string and the enum could be linked, because the setters never read
        /// each other.
        /// </summary>
        partial void OnCertificateRangeTypeChanging(ref string value);
        partial void OnCertificateRangeTypeChanged();
    }
}
