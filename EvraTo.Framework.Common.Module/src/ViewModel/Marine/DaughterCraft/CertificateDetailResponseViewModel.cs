/*
 * Wraps a single certificate-detail response entity so a view can bind to its fields, edit them,
 * open the vessel certificates module and show derived values. Every editable property reads from
 * and writes to the wrapped Entity, and reads return the type's default when Entity is null. Each
 * setter passes the value through a partial Changing hook, writes it and marks the wrapper dirty
 * only when the value really differs, calls a Changed hook, and then raises PropertyChanged.
 * CertificateFullName and KPI are computed on every read. WindowFormattedString is built once in
 * OnInitialised and then kept in a field.
 */
using GalaSoft.MvvmLight.Command;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
    using System;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Extensions;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ModuleNavigation.Certificates;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class CertificateDetailResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.DaughterCraft.CertificateDetailResponse>
    {
        #region Constructors
        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty set to true, by chaining to the
        /// three-argument constructor.
        /// </summary>
        public CertificateDetailResponseViewModel(EvraTo.Framework.Common.Model.Marine.DaughterCraft.CertificateDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes false and true as the third and fifth base
        /// arguments. The new-entity constructor below passes isNew and validateOnPropertyChanged
        /// as true by name in those two places.
        /// </summary>
        public CertificateDetailResponseViewModel(EvraTo.Framework.Common.Model.Marine.DaughterCraft.CertificateDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised reads Entity directly, so it must run after the base constructor has
            // stored the entity.
            OnInitialised();
        }

        /// <summary>
        /// Builds a wrapper around a freshly constructed CertificateDetailResponse and tells the
        /// base it is new and should validate on property change.
        /// </summary>
        public CertificateDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.DaughterCraft.CertificateDetailResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnCreated runs before OnInitialised, so any window values it puts on the entity are
            // part of the formatted window string.
            OnCreated();
            OnInitialised();
        }
        #endregion
        #region Properties

        /// <summary>
        /// Set only through WindowFormattedString, which OnInitialised fills from the entity's
        /// expiry window values.
        /// </summary>
        private string _windowFormattedString;
        /// <summary>
        /// Joins CertificateName and Annotation with " - " only when Annotation has non-whitespace
        /// text. For example, "Load Line" with annotation "Ann" gives "Load Line - Ann", and "Load
        /// Line" with annotation "  " gives "Load Line". Neither source setter raises a change for
        /// this property, so bound views do not refresh it when either part is edited.
        /// </summary>
        public string CertificateFullName
        {
            get => CertificateName + (!string.IsNullOrWhiteSpace(Annotation) ? " - " + Annotation : "");
        }
        /// <summary>
        /// Holds the text that OnInitialised builds, such as "-3 / +5". The MVVM Light Set helper
        /// receives the backing field by ref, so it both stores the value and notifies listeners.
        /// </summary>
        public string WindowFormattedString
        {
            get
            {
                return _windowFormattedString;
            }

            set
            {
                Set(() => WindowFormattedString, ref _windowFormattedString, value);
            }
        }

        /// <summary>
        /// Recomputed from RangeType on every read and never cached. The RangeType setter raises a
        /// change only for RangeType itself, so bindings to KPI refresh only when something else
        /// asks them to re-read.
        /// </summary>
        public KPI KPI
        {
            get
            {
                return GetKPIForCertificate();
            }
        }


        /// <summary>
        /// Shows the pattern every entity-backed property below follows. When Entity is null, the
        /// getter returns null and the setter does nothing, not even raise a notification. The
        /// Changing hook takes the value by ref and may replace it before the comparison and the
        /// write.
        /// </summary>
        public string CertificateId
        {
            get => Entity?.CertificateId;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnCertificateIdChanging(ref convertedValue);
                    // object.Equals compares the stored value with the value after the hook. For
                    // strings this is a value comparison, so assigning equal text leaves the
                    // entity untouched and does not mark it dirty.
                    if (!object.Equals(Entity.CertificateId, convertedValue))
                    {
                        Entity.CertificateId = convertedValue;
                        // Reached only on a real change, so re-assigning the same value never
                        // calls AddConditionalIsDirty.
                        AddConditionalIsDirty();
                        OnCertificateIdChanged();
                    }
                    // Raised even when the value did not change. A Changing hook that coerces
                    // input back to the stored value therefore still makes bound controls re-read
                    // and show the coerced value.
                    RaisePropertyChanged(() => CertificateId);
                }
            }
        }



        /// <summary>
        /// ViewCertificateDetails sends this value, not CertificateId, as the certificate to select
        /// in the vessel certificates module.
        /// </summary>
        public string VesselCertificateId
        {
            get => Entity?.VesselCertificateId;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnVesselCertificateIdChanging(ref convertedValue);
                    if (!object.Equals(Entity.VesselCertificateId, convertedValue))
                    {
                        Entity.VesselCertificateId = convertedValue;
                        AddConditionalIsDirty();
                        OnVesselCertificateIdChanged();
                    }
                    RaisePropertyChanged(() => VesselCertificateId);
                }
            }
        }



        /// <summary>
        /// Part of CertificateFullName, but editing it does not notify that computed property.
        /// </summary>
        public string CertificateName
        {
            get => Entity?.CertificateName;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnCertificateNameChanging(ref convertedValue);
                    if (!object.Equals(Entity.CertificateName, convertedValue))
                    {
                        Entity.CertificateName = convertedValue;
                        AddConditionalIsDirty();
                        OnCertificateNameChanged();
                    }
                    RaisePropertyChanged(() => CertificateName);
                }
            }
        }



        /// <summary>
        /// Its emptiness decides whether CertificateFullName gets the " - " suffix. A null, empty
        /// or whitespace annotation adds nothing.
        /// </summary>
        public string Annotation
        {
            get => Entity?.Annotation;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnAnnotationChanging(ref convertedValue);
                    if (!object.Equals(Entity.Annotation, convertedValue))
                    {
                        Entity.Annotation = convertedValue;
                        AddConditionalIsDirty();
                        OnAnnotationChanged();
                    }
                    RaisePropertyChanged(() => Annotation);
                }
            }
        }



        /// <summary>
        /// Plain pass-through field. Nothing else in this class reads it.
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnVesselNameChanging(ref convertedValue);
                    if (!object.Equals(Entity.VesselName, convertedValue))
                    {
                        Entity.VesselName = convertedValue;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }



        /// <summary>
        /// Used by ViewCertificateDetails as the Identifier of the InstalledVessel menu item that
        /// filters the certificates module.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnVesselIdChanging(ref convertedValue);
                    if (!object.Equals(Entity.VesselId, convertedValue))
                    {
                        Entity.VesselId = convertedValue;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }



        public string IssuedBy
        {
            get => Entity?.IssuedBy;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnIssuedByChanging(ref convertedValue);
                    if (!object.Equals(Entity.IssuedBy, convertedValue))
                    {
                        Entity.IssuedBy = convertedValue;
                        AddConditionalIsDirty();
                        OnIssuedByChanged();
                    }
                    RaisePropertyChanged(() => IssuedBy);
                }
            }
        }



        /// <summary>
        /// A non-nullable int, so a null Entity reads as 0 through "?? default".
        /// </summary>
        public int Validity
        {
            get => Entity?.Validity ?? default;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnValidityChanging(ref convertedValue);
                    // Both ints are boxed for object.Equals, which still compares them by value.
                    // For example, 12 against 12 counts as unchanged.
                    if (!object.Equals(Entity.Validity, convertedValue))
                    {
                        Entity.Validity = convertedValue;
                        AddConditionalIsDirty();
                        OnValidityChanged();
                    }
                    RaisePropertyChanged(() => Validity);
                }
            }
        }



        /// <summary>
        /// Nullable date. object.Equals treats two nulls as equal and compares two DateTime values
        /// by their ticks only, so the same instant with a different Kind counts as unchanged.
        /// </summary>
        public DateTime? DateFrom
        {
            get => Entity?.DateFrom;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnDateFromChanging(ref convertedValue);
                    if (!object.Equals(Entity.DateFrom, convertedValue))
                    {
                        Entity.DateFrom = convertedValue;
                        AddConditionalIsDirty();
                        OnDateFromChanged();
                    }
                    RaisePropertyChanged(() => DateFrom);
                }
            }
        }



        /// <summary>
        /// Stored as given. This class does not check DateTo against DateFrom or derive
        /// EndOfWindowDate from it.
        /// </summary>
        public DateTime? DateTo
        {
            get => Entity?.DateTo;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnDateToChanging(ref convertedValue);
                    if (!object.Equals(Entity.DateTo, convertedValue))
                    {
                        Entity.DateTo = convertedValue;
                        AddConditionalIsDirty();
                        OnDateToChanged();
                    }
                    RaisePropertyChanged(() => DateTo);
                }
            }
        }



        /// <summary>
        /// Drives KPI through GetKPIForCertificate. A null value maps to KPI.NONE.
        /// </summary>
        public CertificateRangeType? RangeType
        {
            get => Entity?.RangeType;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnRangeTypeChanging(ref convertedValue);
                    if (!object.Equals(Entity.RangeType, convertedValue))
                    {
                        Entity.RangeType = convertedValue;
                        AddConditionalIsDirty();
                        OnRangeTypeChanged();
                    }
                    RaisePropertyChanged(() => RangeType);
                }
            }
        }



        /// <summary>
        /// Stored separately from RangeType. Neither property updates the other here.
        /// </summary>
        public string RangeTypeDescription
        {
            get => Entity?.RangeTypeDescription;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnRangeTypeDescriptionChanging(ref convertedValue);
                    if (!object.Equals(Entity.RangeTypeDescription, convertedValue))
                    {
                        Entity.RangeTypeDescription = convertedValue;
                        AddConditionalIsDirty();
                        OnRangeTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RangeTypeDescription);
                }
            }
        }



        public string CertificateNumber
        {
            get => Entity?.CertificateNumber;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnCertificateNumberChanging(ref convertedValue);
                    if (!object.Equals(Entity.CertificateNumber, convertedValue))
                    {
                        Entity.CertificateNumber = convertedValue;
                        AddConditionalIsDirty();
                        OnCertificateNumberChanged();
                    }
                    RaisePropertyChanged(() => CertificateNumber);
                }
            }
        }



        public string IssuedIn
        {
            get => Entity?.IssuedIn;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnIssuedInChanging(ref convertedValue);
                    if (!object.Equals(Entity.IssuedIn, convertedValue))
                    {
                        Entity.IssuedIn = convertedValue;
                        AddConditionalIsDirty();
                        OnIssuedInChanged();
                    }
                    RaisePropertyChanged(() => IssuedIn);
                }
            }
        }



        /// <summary>
        /// A value above zero appears in WindowFormattedString as "-N". The formatted string is
        /// built only in OnInitialised, so a later edit here leaves that text unchanged unless
        /// OnInitialised runs again.
        /// </summary>
        public int WindowBeforeExpiry
        {
            get => Entity?.WindowBeforeExpiry ?? default;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnWindowBeforeExpiryChanging(ref convertedValue);
                    if (!object.Equals(Entity.WindowBeforeExpiry, convertedValue))
                    {
                        Entity.WindowBeforeExpiry = convertedValue;
                        AddConditionalIsDirty();
                        OnWindowBeforeExpiryChanged();
                    }
                    RaisePropertyChanged(() => WindowBeforeExpiry);
                }
            }
        }



        /// <summary>
        /// A value above zero appears in WindowFormattedString as " / +N". Like WindowBeforeExpiry,
        /// editing it does not rebuild the string.
        /// </summary>
        public int WindowAfterExpiry
        {
            get => Entity?.WindowAfterExpiry ?? default;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnWindowAfterExpiryChanging(ref convertedValue);
                    if (!object.Equals(Entity.WindowAfterExpiry, convertedValue))
                    {
                        Entity.WindowAfterExpiry = convertedValue;
                        AddConditionalIsDirty();
                        OnWindowAfterExpiryChanged();
                    }
                    RaisePropertyChanged(() => WindowAfterExpiry);
                }
            }
        }



        public string CertificateType
        {
            get => Entity?.CertificateType;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnCertificateTypeChanging(ref convertedValue);
                    if (!object.Equals(Entity.CertificateType, convertedValue))
                    {
                        Entity.CertificateType = convertedValue;
                        AddConditionalIsDirty();
                        OnCertificateTypeChanged();
                    }
                    RaisePropertyChanged(() => CertificateType);
                }
            }
        }



        public string CertificateImpact
        {
            get => Entity?.CertificateImpact;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnCertificateImpactChanging(ref convertedValue);
                    if (!object.Equals(Entity.CertificateImpact, convertedValue))
                    {
                        Entity.CertificateImpact = convertedValue;
                        AddConditionalIsDirty();
                        OnCertificateImpactChanged();
                    }
                    RaisePropertyChanged(() => CertificateImpact);
                }
            }
        }



        /// <summary>
        /// Stored as received. This class never computes it from DateTo and the window values.
        /// </summary>
        public DateTime? EndOfWindowDate
        {
            get => Entity?.EndOfWindowDate;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnEndOfWindowDateChanging(ref convertedValue);
                    if (!object.Equals(Entity.EndOfWindowDate, convertedValue))
                    {
                        Entity.EndOfWindowDate = convertedValue;
                        AddConditionalIsDirty();
                        OnEndOfWindowDateChanged();
                    }
                    RaisePropertyChanged(() => EndOfWindowDate);
                }
            }
        }



        /// <summary>
        /// Reads false when Entity is null.
        /// </summary>
        public bool IsActive
        {
            get => Entity?.IsActive ?? default;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnIsActiveChanging(ref convertedValue);
                    if (!object.Equals(Entity.IsActive, convertedValue))
                    {
                        Entity.IsActive = convertedValue;
                        AddConditionalIsDirty();
                        OnIsActiveChanged();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }



        public bool IsMandatoryCertificate
        {
            get => Entity?.IsMandatoryCertificate ?? default;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnIsMandatoryCertificateChanging(ref convertedValue);
                    if (!object.Equals(Entity.IsMandatoryCertificate, convertedValue))
                    {
                        Entity.IsMandatoryCertificate = convertedValue;
                        AddConditionalIsDirty();
                        OnIsMandatoryCertificateChanged();
                    }
                    RaisePropertyChanged(() => IsMandatoryCertificate);
                }
            }
        }



        /// <summary>
        /// Kept independently of RangeType. KPI does not read this flag, so the two can disagree if
        /// they are set separately.
        /// </summary>
        public bool IsOverdueCertificate
        {
            get => Entity?.IsOverdueCertificate ?? default;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnIsOverdueCertificateChanging(ref convertedValue);
                    if (!object.Equals(Entity.IsOverdueCertificate, convertedValue))
                    {
                        Entity.IsOverdueCertificate = convertedValue;
                        AddConditionalIsDirty();
                        OnIsOverdueCertificateChanged();
                    }
                    RaisePropertyChanged(() => IsOverdueCertificate);
                }
            }
        }



        /// <summary>
        /// Like IsOverdueCertificate, this flag is separate from RangeType and plays no part in
        /// KPI.
        /// </summary>
        public bool IsInRangeCertificate
        {
            get => Entity?.IsInRangeCertificate ?? default;
            set
            {
                if (Entity != null)
                {
                    var convertedValue = value;
                    OnIsInRangeCertificateChanging(ref convertedValue);
                    if (!object.Equals(Entity.IsInRangeCertificate, convertedValue))
                    {
                        Entity.IsInRangeCertificate = convertedValue;
                        AddConditionalIsDirty();
                        OnIsInRangeCertificateChanged();
                    }
                    RaisePropertyChanged(() => IsInRangeCertificate);
                }
            }
        }

        private RelayCommand _viewCertificateDetailsCommand;
        /// <summary>
        /// Created on first read and cached in the field, so every binding shares one RelayCommand
        /// instance. No CanExecute delegate is supplied.
        /// </summary>
        public RelayCommand ViewCertificateDetailsCommand
        {
            get
            {
                return _viewCertificateDetailsCommand ?? (_viewCertificateDetailsCommand
                    = new RelayCommand(ViewCertificateDetails));
            }
        }



        #endregion

        #region Methods
        /// <summary>
        /// Maps each of the three handled RangeType values to the KPI value of matching name.
        /// </summary>
        private KPI GetKPIForCertificate()
        {
            switch (this.RangeType)
            {
                case CertificateRangeType.Missing:
                    return KPI.MISSING;
                case CertificateRangeType.Overdue:
                    return KPI.OVERDUE;
                case CertificateRangeType.InRange:
                    return KPI.INRANGE;
                // Also taken when RangeType is null, which includes the case where Entity is null,
                // so a wrapper with nothing to classify reads as KPI.NONE.
                default:
                    return KPI.NONE;
            }
        }
        /// <summary>
        /// Builds the start parameter for the vessel certificates module and asks the navigation
        /// service reached through VMService to open it.
        /// </summary>
        private void ViewCertificateDetails()
        {
            var startParameter = new CertificatesStartParameter();
            // Scopes the target module to this certificate's vessel. It does so by pretending the
            // user picked that vessel as an InstalledVessel menu item whose Identifier is
            // VesselId.
            startParameter.Filter.UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { Identifier = this.VesselId, UserMenuItemType = UserMenuItemType.InstalledVessel };

            // Uses VesselCertificateId so the module can select this certificate within the
            // vessel's list.
            startParameter.CertificateId = this.VesselCertificateId;
            this.VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(startParameter);
        }
        /// <summary>
        /// Builds WindowFormattedString from the entity's expiry window values. The constructors
        /// call it after the entity is in place, and it is public so callers can run it again after
        /// changing the window values. It reads Entity without a null check.
        /// </summary>
        public void OnInitialised()
        {
            // When neither value is above zero the result is "". Otherwise each side shows its
            // number or a dash. For example, before 3 and after 5 give "-3 / +5", before 0 and
            // after 5 give " - / +5", and before 3 and after 0 give "-3 / -".
            this.WindowFormattedString = (this.Entity.WindowBeforeExpiry > 0 || this.Entity.WindowAfterExpiry > 0) ?
                        ((this.Entity.WindowBeforeExpiry > 0 ? "-" + this.Entity.WindowBeforeExpiry.ToString() : " -") +
                        (this.Entity.WindowAfterExpiry > 0 ? " / " + "+" + this.Entity.WindowAfterExpiry.ToString() : " / -"))
                        : "";
        }
        #endregion
        /// <summary>
        /// Optional hooks for the property setters. A Changing hook may rewrite the incoming value
        /// through its ref parameter, and a Changed hook runs only after a real change. If no part
        /// of this partial class implements a hook, C# drops its calls entirely.
        /// </summary>
        partial void OnCertificateIdChanging(ref string value);
        partial void OnCertificateIdChanged();
        partial void OnVesselCertificateIdChanging(ref string value);
        partial void OnVesselCertificateIdChanged();
        partial void OnCertificateNameChanging(ref string value);
        partial void OnCertificateNameChanged();
        partial void OnAnnotationChanging(ref string value);
        partial void OnAnnotationChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnIssuedByChanging(ref string value);
        partial void OnIssuedByChanged();
        partial void OnValidityChanging(ref int value);
        partial void OnValidityChanged();
        partial void OnDateFromChanging(ref DateTime? value);
        partial void OnDateFromChanged();
        partial void OnDateToChanging(ref DateTime? value);
        partial void OnDateToChanged();
        partial void OnRangeTypeChanging(ref CertificateRangeType? value);
        partial void OnRangeTypeChanged();
        partial void OnRangeTypeDescriptionChanging(ref string value);
        partial void OnRangeTypeDescriptionChanged();
        partial void OnCertificateNumberChanging(ref string value);
        partial void OnCertificateNumberChanged();
        partial void OnIssuedInChanging(ref string value);
        partial void OnIssuedInChanged();
        partial void OnWindowBeforeExpiryChanging(ref int value);
        partial void OnWindowBeforeExpiryChanged();
        partial void OnWindowAfterExpiryChanging(ref int value);
        partial void OnWindowAfterExpiryChanged();
        partial void OnCertificateTypeChanging(ref string value);
        partial void OnCertificateTypeChanged();
        partial void OnCertificateImpactChanging(ref string value);
        partial void OnCertificateImpactChanged();
        partial void OnEndOfWindowDateChanging(ref DateTime? value);
        partial void OnEndOfWindowDateChanged();
        partial void OnIsActiveChanging(ref bool value);
        partial void OnIsActiveChanged();
        partial void OnIsMandatoryCertificateChanging(ref bool value);
        partial void OnIsMandatoryCertificateChanged();
        partial void OnIsOverdueCertificateChanging(ref bool value);
        partial void OnIsOverdueCertificateChanged();
        partial void OnIsInRangeCertificateChanging(ref bool value);
        partial void OnIsInRangeCertificateChanged();
    }
}
