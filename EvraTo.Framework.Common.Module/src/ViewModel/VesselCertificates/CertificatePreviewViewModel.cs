/*
 * Wraps a CertificatePreview entity as a bindable view model. Each property reads straight from
 * the entity, and each write goes through a Changing hook, an equality test, a call to
 * AddConditionalIsDirty and a Changed hook before PropertyChanged is raised. The only logic
 * linking properties is the start date: a change to it recomputes the expiry from the validity in
 * months and moves the earliest selectable date. SelectableStartDate is the one value held outside
 * the entity. NavigateCertificates passes this certificate's vessel and id to the certificates
 * module, so a port-planning screen can open that list.
 */
using System;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselCertificates
{
    public partial class CertificatePreviewViewModel : BaseEntityWrapper<CertificatePreview>
    {
        #region Custom Properties
        /// <summary>
        /// Every entity-backed property below uses the same setter pattern. The Changing hook runs
        /// first and may replace the value by ref, so the equality check compares the value after
        /// the hook has changed it. The entity write, the dirty mark and the Changed hook happen
        /// only when the value really differs. PropertyChanged is raised even when nothing changed,
        /// so a value the hook coerced or rejected is pushed back to the bound control. While
        /// Entity is null the setter drops the write and raises no notification.
        /// </summary>
        public string CertificateId
        {
            // The null-conditional read returns null while the wrapper has no entity instead of
            // throwing, so a binding made before an entity exists shows an empty field.
            get { return Entity?.CertificateId; }
            set
            {
                if (Entity != null)
                {
                    // Must come before the equality check so a value adjusted here is the one
                    // compared and stored.
                    OnCertificateIdChanging(ref value);
                    // Static object.Equals treats two nulls as equal, treats null against any
                    // value as different, and otherwise calls the first value's Equals. For
                    // strings that comparison is ordinal and case-sensitive, so changing "AB1" to
                    // "ab1" counts as a real change, and so does changing null to an empty string.
                    if (!Equals(Entity.CertificateId, value))
                    {
                        // The entity is written before the Changed hook runs, so the hook reads
                        // the new value when it reads back through the property getter.
                        Entity.CertificateId = value;
                        // Placed before the Changed hook so any cascading writes the hook makes
                        // see the view model already dirty.
                        AddConditionalIsDirty();
                        OnCertificateIdChanged();
                    }
                    // Outside the equality check on purpose: the binding is refreshed even when
                    // the hook leaves the stored value unchanged.
                    RaisePropertyChanged(() => CertificateId);
                }
            }
        }
        
        /// <summary>
        /// Besides being bound, this id is read by NavigateCertificates as the certificate to
        /// preselect in the list it opens.
        /// </summary>
        public string VesselCertificateId
        {
            get { return Entity?.VesselCertificateId; }
            set
            {
                if (Entity != null)
                {
                    OnVesselCertificateIdChanging(ref value);
                    if (!Equals(Entity.VesselCertificateId, value))
                    {
                        Entity.VesselCertificateId = value;
                        AddConditionalIsDirty();
                        OnVesselCertificateIdChanged();
                    }
                    RaisePropertyChanged(() => VesselCertificateId);
                }
            }
        }
        
        /// <summary>
        /// Stored exactly as OnNameChanging leaves it. This class applies no trimming, blank check
        /// or length rule of its own to the name.
        /// </summary>
        public string Name
        {
            get { return Entity?.Name; }
            set
            {
                if (Entity != null)
                {
                    OnNameChanging(ref value);
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                        OnNameChanged();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        
        /// <summary>
        /// A free-text field with no derived values. Only its own hooks and AddConditionalIsDirty
        /// react when it changes.
        /// </summary>
        public string Annotation
        {
            get { return Entity?.Annotation; }
            set
            {
                if (Entity != null)
                {
                    OnAnnotationChanging(ref value);
                    if (!Equals(Entity.Annotation, value))
                    {
                        Entity.Annotation = value;
                        AddConditionalIsDirty();
                        OnAnnotationChanged();
                    }
                    RaisePropertyChanged(() => Annotation);
                }
            }
        }
        
        /// <summary>
        /// A text field kept apart from VesselId. Neither setter touches the other, so writing one
        /// leaves the other as it was.
        /// </summary>
        public string Vessel
        {
            get { return Entity?.Vessel; }
            set
            {
                if (Entity != null)
                {
                    OnVesselChanging(ref value);
                    if (!Equals(Entity.Vessel, value))
                    {
                        Entity.Vessel = value;
                        AddConditionalIsDirty();
                        OnVesselChanged();
                    }
                    RaisePropertyChanged(() => Vessel);
                }
            }
        }
        
        /// <summary>
        /// NavigateCertificates reads this as the Identifier of the filter's menu item, with the
        /// item type fixed to Vessel, so a null here opens the list with no vessel identifier.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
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
        
        /// <summary>
        /// Independent of IssuedIn. Each is stored and compared on its own, and neither feeds any
        /// derived value here.
        /// </summary>
        public string IssuedBy
        {
            get { return Entity?.IssuedBy; }
            set
            {
                if (Entity != null)
                {
                    OnIssuedByChanging(ref value);
                    if (!Equals(Entity.IssuedBy, value))
                    {
                        Entity.IssuedBy = value;
                        AddConditionalIsDirty();
                        OnIssuedByChanged();
                    }
                    RaisePropertyChanged(() => IssuedBy);
                }
            }
        }
        
        /// <summary>
        /// The number of months DateFrom is advanced by when DateTo is derived. Changing Validity
        /// alone does not recompute DateTo in the shown code; only a DateFrom change does.
        /// </summary>
        public int? Validity
        {
            // Read as a month count by AddMonths in OnDateFromChanged. A value beyond 120000
            // months in either direction makes AddMonths throw ArgumentOutOfRangeException, and
            // that surfaces from the DateFrom setter, not from this one.
            get { return Entity?.Validity; }
            set
            {
                if (Entity != null)
                {
                    OnValidityChanging(ref value);
                    // Zero is a real value, distinct from null. With Validity 0, a later
                    // start-date change sets DateTo to the day before DateFrom, because
                    // AddMonths(0) returns the start unchanged and AddDays(-1) then steps back one
                    // day.
                    if (!Equals(Entity.Validity, value))
                    {
                        Entity.Validity = value;
                        AddConditionalIsDirty();
                        OnValidityChanged();
                    }
                    RaisePropertyChanged(() => Validity);
                }
            }
        }
        
        /// <summary>
        /// Its Changed hook derives DateTo and SelectableStartDate, so setting this property can
        /// change up to two other values and mark the view model dirty a second time through the
        /// DateTo setter.
        /// </summary>
        public DateTime? DateFrom
        {
            get { return Entity?.DateFrom; }
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison. If it coerces the incoming value to the
                    // one already stored, OnDateFromChanged is skipped and DateTo and
                    // SelectableStartDate keep their earlier values.
                    OnDateFromChanging(ref value);
                    // DateTime equality compares ticks only. A value that differs from the stored
                    // one in Kind alone (local against UTC) therefore counts as unchanged: it is
                    // not written, and nothing is derived from it.
                    if (!Equals(Entity.DateFrom, value))
                    {
                        Entity.DateFrom = value;
                        AddConditionalIsDirty();
                        // This after-change step is the private method defined in this class, not
                        // a partial hook, so a real start-date change always runs it.
                        OnDateFromChanged();
                    }
                    // Raised after OnDateFromChanged returns. Listeners therefore get the DateTo
                    // and SelectableStartDate notifications before the one for DateFrom itself.
                    RaisePropertyChanged(() => DateFrom);
                }
            }
        }
        
        /// <summary>
        /// Kept in the view model only, not on the entity, so changing it never marks the
        /// certificate dirty and is not part of what gets saved.
        /// </summary>
        private DateTime? _selectableStartDate;
        /// <summary>
        /// The earliest date offered for selection: one day after DateFrom, or null when DateFrom
        /// is empty.
        /// </summary>
        public DateTime? SelectableStartDate
        {
            get { return _selectableStartDate; }
            // Backed by the private field instead of the entity, so this setter has no Changing or
            // Changed hook and never calls AddConditionalIsDirty.
            set { Set(() => SelectableStartDate, ref _selectableStartDate, value); }
        }

        /// <summary>
        /// Besides direct edits, this is overwritten whenever DateFrom changes while Validity has a
        /// value. Any manual edit is lost when the start date is changed again.
        /// </summary>
        public DateTime? DateTo
        {
            // When Validity is null, a start-date change leaves this value as it was, so a
            // certificate can carry a start date with a null expiry.
            get { return Entity?.DateTo; }
            set
            {
                if (Entity != null)
                {
                    OnDateToChanging(ref value);
                    // Entering the same DateFrom again does not recompute the expiry, because
                    // OnDateFromChanged runs only on a real change. A manual DateTo edit therefore
                    // survives that case.
                    if (!Equals(Entity.DateTo, value))
                    {
                        Entity.DateTo = value;
                        AddConditionalIsDirty();
                        // This hook also runs when OnDateFromChanged derives the expiry, not only
                        // on a direct edit, and the two paths look the same from inside it.
                        OnDateToChanged();
                    }
                    RaisePropertyChanged(() => DateTo);
                }
            }
        }
        
        /// <summary>
        /// A nullable enum, so null and each enum member are distinct values. Clearing the type
        /// counts as a change and runs AddConditionalIsDirty.
        /// </summary>
        public CertificateRangeType? RangeType
        {
            get { return Entity?.RangeType; }
            set
            {
                if (Entity != null)
                {
                    OnRangeTypeChanging(ref value);
                    if (!Equals(Entity.RangeType, value))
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
        /// Stored as its own text. Choosing a new RangeType does not refresh it, and setting it
        /// does not change RangeType.
        /// </summary>
        public string RangeTypeDescription
        {
            get { return Entity?.RangeTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    OnRangeTypeDescriptionChanging(ref value);
                    if (!Equals(Entity.RangeTypeDescription, value))
                    {
                        Entity.RangeTypeDescription = value;
                        AddConditionalIsDirty();
                        OnRangeTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RangeTypeDescription);
                }
            }
        }
        
        /// <summary>
        /// Compared ordinally and case-sensitively like the other strings, so a number retyped in
        /// different case is stored as a change.
        /// </summary>
        public string CertificateNumber
        {
            get { return Entity?.CertificateNumber; }
            set
            {
                if (Entity != null)
                {
                    OnCertificateNumberChanging(ref value);
                    if (!Equals(Entity.CertificateNumber, value))
                    {
                        Entity.CertificateNumber = value;
                        AddConditionalIsDirty();
                        OnCertificateNumberChanged();
                    }
                    RaisePropertyChanged(() => CertificateNumber);
                }
            }
        }
        
        /// <summary>
        /// UpdatedDate and UpdatedDateUTC are independent fields. Nothing here keeps one in step
        /// with the other, and writing either one goes through AddConditionalIsDirty like any other
        /// edit.
        /// </summary>
        public DateTime? UpdatedDate
        {
            get { return Entity?.UpdatedDate; }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedDateChanging(ref value);
                    if (!Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                        OnUpdatedDateChanged();
                    }
                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }
        
        public DateTime? UpdatedDateUTC
        {
            get { return Entity?.UpdatedDateUTC; }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedDateUTCChanging(ref value);
                    // Because DateTime equality ignores Kind, writing the same ticks with a
                    // different Kind counts as no change, and the Kind already stored is kept.
                    if (!Equals(Entity.UpdatedDateUTC, value))
                    {
                        Entity.UpdatedDateUTC = value;
                        AddConditionalIsDirty();
                        OnUpdatedDateUTCChanged();
                    }
                    RaisePropertyChanged(() => UpdatedDateUTC);
                }
            }
        }
        
        /// <summary>
        /// A plain string id with no lookup or derived value. Null and an empty string compare as
        /// different values.
        /// </summary>
        public string ParentVesselCertificateId
        {
            get { return Entity?.ParentVesselCertificateId; }
            set
            {
                if (Entity != null)
                {
                    OnParentVesselCertificateIdChanging(ref value);
                    if (!Equals(Entity.ParentVesselCertificateId, value))
                    {
                        Entity.ParentVesselCertificateId = value;
                        AddConditionalIsDirty();
                        OnParentVesselCertificateIdChanged();
                    }
                    RaisePropertyChanged(() => ParentVesselCertificateId);
                }
            }
        }
        
        /// <summary>
        /// The three section numbers are separate nullable integers with no range check in their
        /// setters. Null and 0 compare unequal, so clearing a stored 0 counts as a change.
        /// </summary>
        public int? CertificateSection1
        {
            get { return Entity?.CertificateSection1; }
            set
            {
                if (Entity != null)
                {
                    OnCertificateSection1Changing(ref value);
                    if (!Equals(Entity.CertificateSection1, value))
                    {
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
            get { return Entity?.CertificateSection2; }
            set
            {
                if (Entity != null)
                {
                    OnCertificateSection2Changing(ref value);
                    if (!Equals(Entity.CertificateSection2, value))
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
            get { return Entity?.CertificateSection3; }
            set
            {
                if (Entity != null)
                {
                    OnCertificateSection3Changing(ref value);
                    if (!Equals(Entity.CertificateSection3, value))
                    {
                        Entity.CertificateSection3 = value;
                        AddConditionalIsDirty();
                        OnCertificateSection3Changed();
                    }
                    RaisePropertyChanged(() => CertificateSection3);
                }
            }
        }
        
        /// <summary>
        /// Independent text field. Neither IssuedBy nor this one is read by any other member of the
        /// class.
        /// </summary>
        public string IssuedIn
        {
            get { return Entity?.IssuedIn; }
            set
            {
                if (Entity != null)
                {
                    OnIssuedInChanging(ref value);
                    if (!Equals(Entity.IssuedIn, value))
                    {
                        Entity.IssuedIn = value;
                        AddConditionalIsDirty();
                        OnIssuedInChanged();
                    }
                    RaisePropertyChanged(() => IssuedIn);
                }
            }
        }
        
        /// <summary>
        /// WindowBeforeExpiry and WindowAfterExpiry do not feed EndOfWindowDate here. All three are
        /// set independently, so changing a window leaves the stored end date as it was.
        /// </summary>
        public int? WindowBeforeExpiry
        {
            get { return Entity?.WindowBeforeExpiry; }
            set
            {
                if (Entity != null)
                {
                    OnWindowBeforeExpiryChanging(ref value);
                    if (!Equals(Entity.WindowBeforeExpiry, value))
                    {
                        Entity.WindowBeforeExpiry = value;
                        AddConditionalIsDirty();
                        OnWindowBeforeExpiryChanged();
                    }
                    RaisePropertyChanged(() => WindowBeforeExpiry);
                }
            }
        }
        
        /// <summary>
        /// Nullable month or day counts are not interpreted in this class. Any integer, including a
        /// negative one, is stored as given.
        /// </summary>
        public int? WindowAfterExpiry
        {
            get { return Entity?.WindowAfterExpiry; }
            set
            {
                if (Entity != null)
                {
                    OnWindowAfterExpiryChanging(ref value);
                    if (!Equals(Entity.WindowAfterExpiry, value))
                    {
                        Entity.WindowAfterExpiry = value;
                        AddConditionalIsDirty();
                        OnWindowAfterExpiryChanged();
                    }
                    RaisePropertyChanged(() => WindowAfterExpiry);
                }
            }
        }
        
        public string CertificateType
        {
            get { return Entity?.CertificateType; }
            set
            {
                if (Entity != null)
                {
                    OnCertificateTypeChanging(ref value);
                    if (!Equals(Entity.CertificateType, value))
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
            get { return Entity?.CertificateImpact; }
            set
            {
                if (Entity != null)
                {
                    OnCertificateImpactChanging(ref value);
                    if (!Equals(Entity.CertificateImpact, value))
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
            get { return Entity?.VesselCertificateLogId; }
            set
            {
                if (Entity != null)
                {
                    OnVesselCertificateLogIdChanging(ref value);
                    if (!Equals(Entity.VesselCertificateLogId, value))
                    {
                        Entity.VesselCertificateLogId = value;
                        AddConditionalIsDirty();
                        OnVesselCertificateLogIdChanged();
                    }
                    RaisePropertyChanged(() => VesselCertificateLogId);
                }
            }
        }
        
        /// <summary>
        /// IsDocumentAvailable and DocumentCount are not linked. Setting the count to 0 leaves the
        /// flag unchanged, and the reverse holds too.
        /// </summary>
        public bool? IsDocumentAvailable
        {
            get { return Entity?.IsDocumentAvailable; }
            set
            {
                if (Entity != null)
                {
                    OnIsDocumentAvailableChanging(ref value);
                    if (!Equals(Entity.IsDocumentAvailable, value))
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
            get { return Entity?.DocumentCount; }
            set
            {
                if (Entity != null)
                {
                    OnDocumentCountChanging(ref value);
                    if (!Equals(Entity.DocumentCount, value))
                    {
                        Entity.DocumentCount = value;
                        AddConditionalIsDirty();
                        OnDocumentCountChanged();
                    }
                    RaisePropertyChanged(() => DocumentCount);
                }
            }
        }
        
        /// <summary>
        /// Stored only. It is not derived from DateTo or the window values, so it can disagree with
        /// them until a caller rewrites it.
        /// </summary>
        public DateTime? EndOfWindowDate
        {
            get { return Entity?.EndOfWindowDate; }
            set
            {
                if (Entity != null)
                {
                    OnEndOfWindowDateChanging(ref value);
                    if (!Equals(Entity.EndOfWindowDate, value))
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
            get { return Entity?.Notes; }
            set
            {
                if (Entity != null)
                {
                    OnNotesChanging(ref value);
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                        OnNotesChanged();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        
        /// <summary>
        /// A three-state flag: null, false and true are all distinct. Moving from null to false
        /// therefore counts as a change and calls the Changed hook.
        /// </summary>
        public bool? IsActive
        {
            get { return Entity?.IsActive; }
            set
            {
                if (Entity != null)
                {
                    OnIsActiveChanging(ref value);
                    if (!Equals(Entity.IsActive, value))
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
            get { return Entity?.IsCertificateModified; }
            set
            {
                if (Entity != null)
                {
                    OnIsCertificateModifiedChanging(ref value);
                    if (!Equals(Entity.IsCertificateModified, value))
                    {
                        Entity.IsCertificateModified = value;
                        AddConditionalIsDirty();
                        OnIsCertificateModifiedChanged();
                    }
                    RaisePropertyChanged(() => IsCertificateModified);
                }
            }
        }
        
        /// <summary>
        /// Setting this flag only updates the entity field. The view model is not removed from any
        /// list and takes no other action here.
        /// </summary>
        public bool? IsDeleted
        {
            get { return Entity?.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        
        /// <summary>
        /// A nullable integer with no rule tying it to the dates or Validity. It is written only
        /// through its own setter.
        /// </summary>
        public int? CertExtendedNo
        {
            get { return Entity?.CertExtendedNo; }
            set
            {
                if (Entity != null)
                {
                    OnCertExtendedNoChanging(ref value);
                    if (!Equals(Entity.CertExtendedNo, value))
                    {
                        Entity.CertExtendedNo = value;
                        AddConditionalIsDirty();
                        OnCertExtendedNoChanged();
                    }
                    RaisePropertyChanged(() => CertExtendedNo);
                }
            }
        }
        
        /// <summary>
        /// Non-nullable wrapper. It reads 0 while Entity is null, so the UI cannot tell a missing
        /// entity apart from a zero count.
        /// </summary>
        public int MappedOrderCount
        {
            get { return Entity?.MappedOrderCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    OnMappedOrderCountChanging(ref value);
                    // The comparison is on plain int values, so writing the count already stored
                    // raises only the notification and skips AddConditionalIsDirty and the Changed
                    // hook.
                    if (!Equals(Entity.MappedOrderCount, value))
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
        /// Reads false while Entity is null, the same as a certificate that is truly not mandatory.
        /// </summary>
        public bool IsMandatoryCertificate
        {
            get { return Entity?.IsMandatoryCertificate ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsMandatoryCertificateChanging(ref value);
                    if (!Equals(Entity.IsMandatoryCertificate, value))
                    {
                        Entity.IsMandatoryCertificate = value;
                        AddConditionalIsDirty();
                        OnIsMandatoryCertificateChanged();
                    }
                    RaisePropertyChanged(() => IsMandatoryCertificate);
                }
            }
        }
        
        /// <summary>
        /// Reads false while Entity is null.
        /// </summary>
        public bool IsDefault
        {
            get { return Entity?.IsDefault ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsDefaultChanging(ref value);
                    if (!Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                        OnIsDefaultChanged();
                    }
                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }
        
        /// <summary>
        /// Unlike IsMandatoryCertificate and IsDefault, this flag stays nullable, so its getter can
        /// return null while there is no entity or no stored value.
        /// </summary>
        public bool? RequireShipVisit
        {
            get { return Entity?.RequireShipVisit; }
            set
            {
                if (Entity != null)
                {
                    OnRequireShipVisitChanging(ref value);
                    if (!Equals(Entity.RequireShipVisit, value))
                    {
                        Entity.RequireShipVisit = value;
                        AddConditionalIsDirty();
                        OnRequireShipVisitChanged();
                    }
                    RaisePropertyChanged(() => RequireShipVisit);
                }
            }
        }
        
        /// <summary>
        /// The status text and CrtPortActivityStatusId are separate fields. Setting one does not
        /// look up or overwrite the other.
        /// </summary>
        public string CrtPortActivityStatus
        {
            get { return Entity?.CrtPortActivityStatus; }
            set
            {
                if (Entity != null)
                {
                    OnCrtPortActivityStatusChanging(ref value);
                    if (!Equals(Entity.CrtPortActivityStatus, value))
                    {
                        Entity.CrtPortActivityStatus = value;
                        AddConditionalIsDirty();
                        OnCrtPortActivityStatusChanged();
                    }
                    RaisePropertyChanged(() => CrtPortActivityStatus);
                }
            }
        }
        
        /// <summary>
        /// A string id stored as given and compared ordinally. No other member of this class reads
        /// it.
        /// </summary>
        public string PpaId
        {
            get { return Entity?.PpaId; }
            set
            {
                if (Entity != null)
                {
                    OnPpaIdChanging(ref value);
                    if (!Equals(Entity.PpaId, value))
                    {
                        Entity.PpaId = value;
                        AddConditionalIsDirty();
                        OnPpaIdChanged();
                    }
                    RaisePropertyChanged(() => PpaId);
                }
            }
        }
        
        /// <summary>
        /// Same handling as PpaId: no lookup or derived value, only the shared setter steps.
        /// </summary>
        public string VmaId
        {
            get { return Entity?.VmaId; }
            set
            {
                if (Entity != null)
                {
                    OnVmaIdChanging(ref value);
                    if (!Equals(Entity.VmaId, value))
                    {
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
            get { return Entity?.CrtPortActivityStatusId; }
            set
            {
                if (Entity != null)
                {
                    OnCrtPortActivityStatusIdChanging(ref value);
                    if (!Equals(Entity.CrtPortActivityStatusId, value))
                    {
                        Entity.CrtPortActivityStatusId = value;
                        AddConditionalIsDirty();
                        OnCrtPortActivityStatusIdChanged();
                    }
                    RaisePropertyChanged(() => CrtPortActivityStatusId);
                }
            }
        }
        
        /// <summary>
        /// Stored independently of PosStartDate and PosEndDate. Changing the id leaves those dates
        /// as they were.
        /// </summary>
        public string PosId
        {
            get { return Entity?.PosId; }
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);
                    if (!Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }
        
        /// <summary>
        /// Reads 0 while Entity is null.
        /// </summary>
        public int RequisitionCount
        {
            get { return Entity?.RequisitionCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    OnRequisitionCountChanging(ref value);
                    // Comparing a non-nullable int, so setting 0 on a stored 0 does not run the
                    // dirty step. While Entity is null the whole write is skipped, even though the
                    // getter reads 0.
                    if (!Equals(Entity.RequisitionCount, value))
                    {
                        Entity.RequisitionCount = value;
                        AddConditionalIsDirty();
                        OnRequisitionCountChanged();
                    }
                    RaisePropertyChanged(() => RequisitionCount);
                }
            }
        }
        
        /// <summary>
        /// PortName and PortId are kept as separate fields. Neither setter fills in the other from
        /// a lookup.
        /// </summary>
        public string PortName
        {
            get { return Entity?.PortName; }
            set
            {
                if (Entity != null)
                {
                    OnPortNameChanging(ref value);
                    if (!Equals(Entity.PortName, value))
                    {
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
            get { return Entity?.PortId; }
            set
            {
                if (Entity != null)
                {
                    OnPortIdChanging(ref value);
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                        OnPortIdChanged();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        
        /// <summary>
        /// Reads false while Entity is null.
        /// </summary>
        public bool HasPortAlert
        {
            get { return Entity?.HasPortAlert ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnHasPortAlertChanging(ref value);
                    if (!Equals(Entity.HasPortAlert, value))
                    {
                        Entity.HasPortAlert = value;
                        AddConditionalIsDirty();
                        OnHasPortAlertChanged();
                    }
                    RaisePropertyChanged(() => HasPortAlert);
                }
            }
        }
        
        /// <summary>
        /// No case or format normalisation is applied, so "ab" and "AB" compare as different values
        /// and both would be stored as typed.
        /// </summary>
        public string CountryCode
        {
            get { return Entity?.CountryCode; }
            set
            {
                if (Entity != null)
                {
                    OnCountryCodeChanging(ref value);
                    if (!Equals(Entity.CountryCode, value))
                    {
                        Entity.CountryCode = value;
                        AddConditionalIsDirty();
                        OnCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => CountryCode);
                }
            }
        }
        
        /// <summary>
        /// No ordering check between PosStartDate and PosEndDate and no derived value, unlike
        /// DateFrom, which drives DateTo.
        /// </summary>
        public DateTime? PosStartDate
        {
            get { return Entity?.PosStartDate; }
            set
            {
                if (Entity != null)
                {
                    OnPosStartDateChanging(ref value);
                    if (!Equals(Entity.PosStartDate, value))
                    {
                        Entity.PosStartDate = value;
                        AddConditionalIsDirty();
                        OnPosStartDateChanged();
                    }
                    RaisePropertyChanged(() => PosStartDate);
                }
            }
        }
        
        /// <summary>
        /// An end date before PosStartDate is accepted here. Only the hooks could reject or adjust
        /// it.
        /// </summary>
        public DateTime? PosEndDate
        {
            get { return Entity?.PosEndDate; }
            set
            {
                if (Entity != null)
                {
                    OnPosEndDateChanging(ref value);
                    if (!Equals(Entity.PosEndDate, value))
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
        /// A string field on the entity, separate from the RangeType enum above. The two are stored
        /// independently and neither setter updates the other.
        /// </summary>
        public string CertificateRangeType
        {
            get { return Entity?.CertificateRangeType; }
            set
            {
                if (Entity != null)
                {
                    OnCertificateRangeTypeChanging(ref value);
                    if (!Equals(Entity.CertificateRangeType, value))
                    {
                        Entity.CertificateRangeType = value;
                        AddConditionalIsDirty();
                        OnCertificateRangeTypeChanged();
                    }
                    RaisePropertyChanged(() => CertificateRangeType);
                }
            }
        }
        #endregion Custom Properties

        /// <summary>
        /// Always wraps a fresh CertificatePreview, so Entity is non-null right after construction
        /// and the setters take effect. OnCreated runs before OnInitialised, so initialisation code
        /// can rely on whatever creation set up.
        /// </summary>
        public CertificatePreviewViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CertificatePreview(), context, true, isStartMarkingDirty, true) { OnCreated(); OnInitialised(); }
        /// <summary>
        /// Runs only after DateFrom has actually changed and the new value is stored on the entity.
        /// Clearing the start date clears SelectableStartDate but leaves DateTo untouched.
        /// </summary>
        private void OnDateFromChanged()
        {
            // Example: DateFrom at 09:30 on the 10th with Validity 6 gives DateTo at 09:30 on the
            // 9th, six months on, and SelectableStartDate at 09:30 on the 11th. Time of day is
            // never stripped from either derived value.
            if (DateFrom != null)
            {
                // With no Validity the expiry is left as it is rather than cleared.
                if (Validity != null)
                {
                    // The expiry is the day before the same calendar date Validity months later. A
                    // start on the 15th with Validity 12 gives the 14th of the same month one year
                    // on. AddMonths clamps to the end of a shorter month. A start on the 31st with
                    // Validity 1, followed by a 30-day month, lands on the 30th and then becomes
                    // the 29th. This goes through the DateTo setter, so the Changing and Changed
                    // hooks for DateTo run and the view model is marked dirty. A negative Validity
                    // moves the expiry before the start.
                    DateTo = ((DateTime)DateFrom).AddMonths((int)Validity).AddDays(-1);
                }
                // Sets the earliest allowed date to one day after the start, which keeps a
                // dependent date strictly after DateFrom. The time of day is carried over
                // unchanged.
                SelectableStartDate = ((DateTime)DateFrom).AddDays(1);
            }
            else
            {
                // Assigned through the property rather than the field, so a bound control is
                // notified that the lower bound has been removed.
                SelectableStartDate = null;
            }
        }
        /// <summary>
        /// Opens the vessel certificate list scoped to this certificate's vessel. The portFromDate
        /// argument, not DateFrom, becomes the start date, so the list is positioned on the port
        /// call rather than on the certificate's validity.
        /// </summary>
        public void NavigateCertificates(DateTime? portFromDate)
        {
            // The nested Filter initializer assigns UserMenuItem on the Filter instance that the
            // parameter object already holds. It does not create a new one, so Filter must be
            // non-null right after construction or this throws.
            var certificatesParameters = new CertificatesStartParameter
            {
                Filter =
                {
                    UserMenuItem = new UserMenuItem { Identifier = VesselId, UserMenuItemType = UserMenuItemType.Vessel }
                },
                IsFromPortPlanning = true,
                PortParameters = new PortPlanningParamters
                {
                    SelectedCertificateId = VesselCertificateId,
                    StartDate = portFromDate
                }
            };
            // When Entity is null, VesselId and VesselCertificateId are null, so navigation
            // proceeds with no vessel identifier and no selected certificate.
            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(certificatesParameters);
        }
        /// <summary>
        /// Paired hooks for the entity-backed properties. Each Changing hook takes the value by ref
        /// so an implementation can replace it before the comparison, and as partial methods they
        /// must return void.
        /// </summary>
        partial void OnCertificateIdChanging(ref string value);
        partial void OnCertificateIdChanged();
        partial void OnVesselCertificateIdChanging(ref string value);
        partial void OnVesselCertificateIdChanged();
        partial void OnNameChanging(ref string value);
        partial void OnNameChanged();
        partial void OnAnnotationChanging(ref string value);
        partial void OnAnnotationChanged();
        partial void OnVesselChanging(ref string value);
        partial void OnVesselChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnIssuedByChanging(ref string value);
        partial void OnIssuedByChanged();
        partial void OnValidityChanging(ref int? value);
        partial void OnValidityChanged();
        /// <summary>
        /// DateFrom has only a Changing hook here. Its after-change step is the private
        /// OnDateFromChanged above, and a partial method with that same name and signature would
        /// clash with it.
        /// </summary>
        partial void OnDateFromChanging(ref DateTime? value);
        partial void OnDateToChanging(ref DateTime? value);
        partial void OnDateToChanged();
        /// <summary>
        /// Here CertificateRangeType? names the enum type, not the string property of the same
        /// name, because a position that expects a type only looks up types.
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
        /// The hooks for MappedOrderCount, IsMandatoryCertificate, IsDefault, RequisitionCount and
        /// HasPortAlert take non-nullable int or bool, matching those setters, whose getters fall
        /// back to 0 or false.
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
        partial void OnHasPortAlertChanging(ref bool value);
        partial void OnHasPortAlertChanged();
        partial void OnCountryCodeChanging(ref string value);
        partial void OnCountryCodeChanged();
        partial void OnPosStartDateChanging(ref DateTime? value);
        partial void OnPosStartDateChanged();
        partial void OnPosEndDateChanging(ref DateTime? value);
        partial void OnPosEndDateChanged();
        /// <summary>
        /// This hook takes a string because it belongs to the string CertificateRangeType property,
        /// unlike the enum-typed hook for RangeType above.
        /// </summary>
        partial void OnCertificateRangeTypeChanging(ref string value);
        partial void OnCertificateRangeTypeChanged();
    }
}
