/*
 * Wraps one vessel certificate entity for editing. It exposes the entity's fields as
 * change-notifying properties, derives display names and flags from them, drives two in-line
 * lookups for the issuing company and issuing port, registers validation rules and saves through
 * either an update call or an issue call. Construction runs OnInitialised, which reads the
 * attribute-update permission, restores the certificate type enum from its stored key, builds the
 * parent and child names, starts binding the lookups without awaiting it, and then registers the
 * rules. A user choice in a lookup flows through a callback into SelectedCompany or SelectedPort
 * and from there into ScrIssuedById or ScrIssuedWhereId on the entity. _isInitialLoad decides
 * whether a type change may clear the validity fields, and _isEditMode picks the save call, the
 * success message and which rules apply.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion Using

namespace EvraTo.Framework.Common.Module.ViewModel.VesselCertificates
{
    public partial class VescertificateDetailsViewModel : BaseEntityWrapper<VescertificateDetails>
    {
        #region Fields

        /// <summary>
        /// Stays true until OnInitialised has parsed the stored type, so the VesselCertificateType
        /// setter leaves the loaded validity, window and expiry values alone; the parameterless
        /// constructor never runs OnInitialised, so there it stays true.
        /// </summary>
        private bool _isInitialLoad = true;
        /// <summary>
        /// Starts false here; it picks SaveVesselCertificate over IssueVesselCertificate, picks the
        /// success message, and switches on the notes, annotation, type, validity and window rules.
        /// </summary>
        private bool _isEditMode = false;

        /// <summary>
        /// When true, the notes rule demands non-blank ScrNotes even outside edit mode.
        /// </summary>
        private bool _validateNotes;

        /// <summary>
        /// Set once in OnInitialised from the module security key; it gates IsValidityMandatiry and
        /// the type, validity and window rules.
        /// </summary>
        private bool _hasAttributeUpdateRights;

        /// <summary>
        /// Recomputed on each type change and once in OnInitialised.
        /// </summary>
        private bool _isValidityMandatiry;

        /// <summary>
        /// Built in OnInitialised from the parent certificate, as code, extended number and
        /// certificate, with " - annotation" added when the parent has one.
        /// </summary>
        private string _parentCertificateFullName;

        /// <summary>
        /// Built in OnInitialised from this certificate's own code, extended number and name.
        /// </summary>
        private string _childCertificateFullname;

        /// <summary>
        /// Free-text issuer; each real change is copied into ScrIssuedBy.
        /// </summary>
        private string _issuedBy;

        /// <summary>
        /// Chooses which issuer field is required: IssuedBy when true, ScrIssuedBy when false.
        /// </summary>
        private bool _isIssueCertificate;

        /// <summary>
        /// When true, the issue date, expiry, issuer, location, notes, annotation and validity
        /// rules all stop reporting errors.
        /// </summary>
        private bool _isEditExpired;

        private DateTime? _lastExpiryDate;

        /// <summary>
        /// Enum form of the entity's ScrType key string.
        /// </summary>
        private CertificateType? _vesselCertificateType;
        private CompanyLookupControlViewModel _companyLookupIssuedBy;

        /// <summary>
        /// Space-trimmed copy of ScrCertificateAnnotation that the view edits.
        /// </summary>
        private string _annotation;

        private PortLookupControlViewModel _portLookupLocation;

        /// <summary>
        /// Company chosen in the issuer lookup; its CompanyId becomes ScrIssuedById.
        /// </summary>
        private BaseScrollItem<CompanySearchResponse> _selectedCompany;

        /// <summary>
        /// Port chosen in the location lookup; its PortIdentifier becomes ScrIssuedWhereId.
        /// </summary>
        private PortLookupWrapper _selectedPort;

        #endregion Fields

        #region Properties
        /// <summary>
        /// Lets callers force the notes rule on, independent of _isEditMode.
        /// </summary>
        public bool ValidateNotes
        { get { return _validateNotes; } set { Set(() => ValidateNotes, ref _validateNotes, value); } }

        /// <summary>
        /// Getter-only, so OnInitialised raises its change notification by hand after filling the
        /// field.
        /// </summary>
        public bool HasAttributeUpdateRights => _hasAttributeUpdateRights;

        /// <summary>
        /// True only when the user has attribute update rights and the type is TimeLimited.
        /// </summary>
        public bool IsValidityMandatiry
        { get { return _isValidityMandatiry; } set { Set(() => IsValidityMandatiry, ref _isValidityMandatiry, value); } }
        /// <summary>
        /// Display text for the parent certificate; empty when Vescertificate is null.
        /// </summary>
        public string ParentCertificateFullName
        { get { return _parentCertificateFullName; } set { Set(() => ParentCertificateFullName, ref _parentCertificateFullName, value); } }

        /// <summary>
        /// Display text for this certificate, with the annotation added only under the condition
        /// checked in OnInitialised.
        /// </summary>
        public string ChildCertificateFullName
        { get { return _childCertificateFullname; } set { Set(() => ChildCertificateFullName, ref _childCertificateFullname, value); } }

        /// <summary>
        /// Company name (searchable company lookup)
        /// </summary>
        public string IssuedBy
        {
            get { return _issuedBy; }
            set
            {
                // Only a real change reaches ScrIssuedBy, so setting the same text again does not
                // call AddConditionalIsDirty through the entity setter.
                if (Set(() => IssuedBy, ref _issuedBy, value))
                {
                    ScrIssuedBy = value;
                }
            }
        }

        /// <summary>
        /// Switches the issuer rule between IssuedBy and ScrIssuedBy.
        /// </summary>
        public bool IsIssueCertificate { get { return _isIssueCertificate; } set { Set(() => IsIssueCertificate, ref _isIssueCertificate, value); } }

        public bool IsEditExpired
        {
            get { return _isEditExpired; }
            set
            {
                // Re-raises IsCertificateAnnotationMandatory so views bound to it re-read it
                // whenever expired-edit mode is switched.
                if (Set(() => IsEditExpired, ref _isEditExpired, value))
                {
                    RaisePropertyChanged(() => IsCertificateAnnotationMandatory);
                }
            }
        }

        /// <summary>
        /// Plain notifying value held on the view model, not on the entity.
        /// </summary>
        public DateTime? LastExpiryDate { get { return _lastExpiryDate; } set { Set(() => LastExpiryDate, ref _lastExpiryDate, value); } }

        /// <summary>
        /// False when the type is null or TimeLimited.
        /// </summary>
        public bool IsCertificatePerpetual => VesselCertificateType == CertificateType.Perpetual;

        /// <summary>
        /// True only when the master exists and CrtAppendCertName is exactly true; a null or false
        /// flag both give false.
        /// </summary>
        public bool IsCertificateAnnotationMandatory => Vescertmaster != null && Vescertmaster.CrtAppendCertName == true;

        public CertificateType? VesselCertificateType
        {
            get { return _vesselCertificateType; }
            set
            {
                if (Set(() => VesselCertificateType, ref _vesselCertificateType, value))
                {
                    // The entity keeps the type as the key string from EnumsHelper; setting the
                    // enum to null stores null there.
                    ScrType = VesselCertificateType != null ? EnumsHelper.GetKeyValue(VesselCertificateType.Value) : null;

                    // After load, any change away from TimeLimited, including to null, wipes the
                    // window, validity and expiry values; for example switching to Perpetual sets
                    // all four to null, and each of those setters can mark the entity dirty.
                    if (!_isInitialLoad && VesselCertificateType != CertificateType.TimeLimited)
                    {
                        ScrWindowAfterExpiry = null;
                        ScrWindowBeforeExpiry = null;
                        ScrValidity = null;
                        ScrExpiryDate = null;
                    }

                    // Kept in step here because the mandatory flag depends on the type;
                    // OnInitialised repeats this for the case where the setter never fires.
                    IsValidityMandatiry = _hasAttributeUpdateRights && VesselCertificateType == CertificateType.TimeLimited;

                    // Computed property, so its notification has to be raised by hand whenever the
                    // type changes.
                    RaisePropertyChanged(() => IsCertificatePerpetual);
                }
            }
        }

        /// <summary>
        /// The in-line lookup for the Issued by
        /// </summary>
        public CompanyLookupControlViewModel CompanyLookupIssuedBy { get { return _companyLookupIssuedBy; } set { Set(() => CompanyLookupIssuedBy, ref _companyLookupIssuedBy, value); } }

        public string Annotation
        {
            get { return _annotation; }
            set
            {
                // Set stores the raw value and notifies first; the trim below then replaces the
                // stored value, so Annotation is raised again to publish the trimmed text. For
                // example "  A1 " becomes "A1". Only space characters are trimmed.
                if (Set(() => Annotation, ref _annotation, value))
                {
                    _annotation = _annotation.Trim(' ');
                    // Keeps the entity annotation equal to the trimmed edit text, which is what
                    // the annotation rule checks.
                    ScrCertificateAnnotation = Annotation;
                    RaisePropertyChanged(() => Annotation);
                }
            }
        }

        /// <summary>
        /// The in-line lookup for the location
        /// </summary>
        public PortLookupControlViewModel PortLookupLocation { get { return _portLookupLocation; } set { Set(() => PortLookupLocation, ref _portLookupLocation, value); } }

        /// <summary>
        /// Issued company
        /// </summary>
        public BaseScrollItem<CompanySearchResponse> SelectedCompany
        {
            get { return _selectedCompany; }
            set
            {
                if (Set(() => SelectedCompany, ref _selectedCompany, value))
                {
                    // Pushes the new company's id into ScrIssuedById.
                    OnSelectedCompanyChanged();
                }
            }
        }

        /// <summary>
        /// Selected location
        /// </summary>
        public PortLookupWrapper SelectedPort
        {
            get { return _selectedPort; }
            set
            {
                if (Set(() => SelectedPort, ref _selectedPort, value))
                {
                    // Pushes the new port's identifier into ScrIssuedWhereId.
                    OnSelectedPortChanged();
                }
            }
        }

        #region model properties

        /// <summary>
        /// Every model property below follows one pattern: read from Entity or return the type's
        /// default when Entity is null, and on write do nothing at all when Entity is null.
        /// </summary>
        public string ScrCertificate
        {
            get
            {
                return Entity != null
                    ? Entity.ScrCertificate
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    // The changing hook receives the value by reference and may replace it before
                    // the comparison.
                    OnScrCertificateChanging(ref value);
                    // object.Equals compares nulls and boxed nullables, so null to null counts as
                    // no change and skips the dirty mark and the changed hook.
                    if (object.Equals(Entity.ScrCertificate, value) == false)
                    {
                        Entity.ScrCertificate = value;
                        AddConditionalIsDirty();
                        OnScrCertificateChanged();
                    }

                    // Raised even when the value did not change, as long as Entity exists.
                    RaisePropertyChanged(() => ScrCertificate);

                }
            }
        }

        /// <summary>
        /// Same read-through pattern as ScrCertificate.
        /// </summary>
        public string ScrCertNo
        {
            get
            {
                return Entity != null
                    ? Entity.ScrCertNo
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrCertNoChanging(ref value);
                    if (object.Equals(Entity.ScrCertNo, value) == false)
                    {
                        Entity.ScrCertNo = value;
                        AddConditionalIsDirty();
                        OnScrCertNoChanged();
                    }

                    RaisePropertyChanged(() => ScrCertNo);

                }
            }
        }

        /// <summary>
        /// Code used as the first part of both display names.
        /// </summary>
        public string ScrCode
        {
            get
            {
                return Entity != null
                    ? Entity.ScrCode
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrCodeChanging(ref value);
                    if (object.Equals(Entity.ScrCode, value) == false)
                    {
                        Entity.ScrCode = value;
                        AddConditionalIsDirty();
                        OnScrCodeChanged();
                    }

                    RaisePropertyChanged(() => ScrCode);

                }
            }
        }

        /// <summary>
        /// Same pass-through pattern for a nullable number.
        /// </summary>
        public global::System.Nullable<int> ScrSection1
        {
            get
            {
                return Entity != null
                    ? Entity.ScrSection1
                    : default(global::System.Nullable<int>);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrSection1Changing(ref value);
                    if (object.Equals(Entity.ScrSection1, value) == false)
                    {
                        Entity.ScrSection1 = value;
                        AddConditionalIsDirty();
                        OnScrSection1Changed();
                    }

                    RaisePropertyChanged(() => ScrSection1);

                }
            }
        }

        public global::System.Nullable<int> ScrSection2
        {
            get
            {
                return Entity != null
                    ? Entity.ScrSection2
                    : default(global::System.Nullable<int>);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrSection2Changing(ref value);
                    if (object.Equals(Entity.ScrSection2, value) == false)
                    {
                        Entity.ScrSection2 = value;
                        AddConditionalIsDirty();
                        OnScrSection2Changed();
                    }

                    RaisePropertyChanged(() => ScrSection2);

                }
            }
        }

        public global::System.Nullable<int> ScrSection3
        {
            get
            {
                return Entity != null
                    ? Entity.ScrSection3
                    : default(global::System.Nullable<int>);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrSection3Changing(ref value);
                    if (object.Equals(Entity.ScrSection3, value) == false)
                    {
                        Entity.ScrSection3 = value;
                        AddConditionalIsDirty();
                        OnScrSection3Changed();
                    }

                    RaisePropertyChanged(() => ScrSection3);

                }
            }
        }

        /// <summary>
        /// Same pass-through pattern for a string id.
        /// </summary>
        public string CrtId
        {
            get
            {
                return Entity != null
                    ? Entity.CrtId
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnCrtIdChanging(ref value);
                    if (object.Equals(Entity.CrtId, value) == false)
                    {
                        Entity.CrtId = value;
                        AddConditionalIsDirty();
                        OnCrtIdChanged();
                    }

                    RaisePropertyChanged(() => CrtId);

                }
            }
        }

        /// <summary>
        /// Written from the Annotation setter after trimming; OnInitialised copies it back into
        /// Annotation on load.
        /// </summary>
        public string ScrCertificateAnnotation
        {
            get
            {
                return Entity != null
                    ? Entity.ScrCertificateAnnotation
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrCertificateAnnotationChanging(ref value);
                    if (object.Equals(Entity.ScrCertificateAnnotation, value) == false)
                    {
                        Entity.ScrCertificateAnnotation = value;
                        AddConditionalIsDirty();
                        OnScrCertificateAnnotationChanged();
                    }

                    RaisePropertyChanged(() => ScrCertificateAnnotation);

                }
            }
        }

        /// <summary>
        /// Stores the key string for the type; OnInitialised parses it into VesselCertificateType
        /// and the VesselCertificateType setter writes it.
        /// </summary>
        public string ScrType
        {
            get
            {
                return Entity != null
                    ? Entity.ScrType
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrTypeChanging(ref value);
                    if (object.Equals(Entity.ScrType, value) == false)
                    {
                        Entity.ScrType = value;
                        AddConditionalIsDirty();
                        OnScrTypeChanged();
                    }

                    RaisePropertyChanged(() => ScrType);

                }
            }
        }

        /// <summary>
        /// Extended number; a null value prints as an empty string in the display names.
        /// </summary>
        public global::System.Nullable<int> ScrCertExtendedNo
        {
            get
            {
                return Entity != null
                    ? Entity.ScrCertExtendedNo
                    : default(global::System.Nullable<int>);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrCertExtendedNoChanging(ref value);
                    if (object.Equals(Entity.ScrCertExtendedNo, value) == false)
                    {
                        Entity.ScrCertExtendedNo = value;
                        AddConditionalIsDirty();
                        OnScrCertExtendedNoChanged();
                    }

                    RaisePropertyChanged(() => ScrCertExtendedNo);

                }
            }
        }

        /// <summary>
        /// Validity in months, as OnScrValidityChanged passes it to AddMonths.
        /// </summary>
        public global::System.Nullable<int> ScrValidity
        {
            get
            {
                return Entity != null
                    ? Entity.ScrValidity
                    : default(global::System.Nullable<int>);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrValidityChanging(ref value);
                    if (object.Equals(Entity.ScrValidity, value) == false)
                    {
                        Entity.ScrValidity = value;
                        AddConditionalIsDirty();
                        // No partial hook of this name is declared, so this call runs the private
                        // OnScrValidityChanged in this class, which may offer to reset the expiry
                        // date.
                        OnScrValidityChanged();
                    }

                    RaisePropertyChanged(() => ScrValidity);

                }
            }
        }

        /// <summary>
        /// Checked against half of ScrValidity by the window rule.
        /// </summary>
        public global::System.Nullable<int> ScrWindowBeforeExpiry
        {
            get
            {
                return Entity != null
                    ? Entity.ScrWindowBeforeExpiry
                    : default(global::System.Nullable<int>);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrWindowBeforeExpiryChanging(ref value);
                    if (object.Equals(Entity.ScrWindowBeforeExpiry, value) == false)
                    {
                        Entity.ScrWindowBeforeExpiry = value;
                        AddConditionalIsDirty();
                        OnScrWindowBeforeExpiryChanged();
                    }

                    RaisePropertyChanged(() => ScrWindowBeforeExpiry);

                }
            }
        }

        /// <summary>
        /// Checked against half of ScrValidity by the window rule.
        /// </summary>
        public global::System.Nullable<int> ScrWindowAfterExpiry
        {
            get
            {
                return Entity != null
                    ? Entity.ScrWindowAfterExpiry
                    : default(global::System.Nullable<int>);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrWindowAfterExpiryChanging(ref value);
                    if (object.Equals(Entity.ScrWindowAfterExpiry, value) == false)
                    {
                        Entity.ScrWindowAfterExpiry = value;
                        AddConditionalIsDirty();
                        OnScrWindowAfterExpiryChanged();
                    }

                    RaisePropertyChanged(() => ScrWindowAfterExpiry);

                }
            }
        }

        /// <summary>
        /// Trimmed of surrounding whitespace in ExecuteSave before the request is built.
        /// </summary>
        public string ScrNotes
        {
            get
            {
                return Entity != null
                    ? Entity.ScrNotes
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrNotesChanging(ref value);
                    if (object.Equals(Entity.ScrNotes, value) == false)
                    {
                        Entity.ScrNotes = value;
                        AddConditionalIsDirty();
                        OnScrNotesChanged();
                    }

                    RaisePropertyChanged(() => ScrNotes);

                }
            }
        }

        /// <summary>
        /// Free-text issuer, required by its rule only when IsIssueCertificate and IsEditExpired
        /// are both false.
        /// </summary>
        public string ScrIssuedBy
        {
            get
            {
                return Entity != null
                    ? Entity.ScrIssuedBy
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrIssuedByChanging(ref value);
                    if (object.Equals(Entity.ScrIssuedBy, value) == false)
                    {
                        Entity.ScrIssuedBy = value;
                        AddConditionalIsDirty();
                        OnScrIssuedByChanged();
                    }

                    RaisePropertyChanged(() => ScrIssuedBy);

                }
            }
        }

        /// <summary>
        /// Required only for TimeLimited certificates, and cleared when the type moves away from
        /// TimeLimited after load.
        /// </summary>
        public global::System.Nullable<global::System.DateTime> ScrExpiryDate
        {
            get
            {
                return Entity != null
                    ? Entity.ScrExpiryDate
                    : default(global::System.Nullable<global::System.DateTime>);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrExpiryDateChanging(ref value);
                    if (object.Equals(Entity.ScrExpiryDate, value) == false)
                    {
                        Entity.ScrExpiryDate = value;
                        AddConditionalIsDirty();
                        OnScrExpiryDateChanged();
                    }

                    RaisePropertyChanged(() => ScrExpiryDate);

                }
            }
        }

        /// <summary>
        /// Start date for the expiry recalculation in OnScrValidityChanged.
        /// </summary>
        public global::System.Nullable<global::System.DateTime> ScrIssueDate
        {
            get
            {
                return Entity != null
                    ? Entity.ScrIssueDate
                    : default(global::System.Nullable<global::System.DateTime>);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrIssueDateChanging(ref value);
                    if (object.Equals(Entity.ScrIssueDate, value) == false)
                    {
                        Entity.ScrIssueDate = value;
                        AddConditionalIsDirty();
                        OnScrIssueDateChanged();
                    }

                    RaisePropertyChanged(() => ScrIssueDate);

                }
            }
        }

        public string ScrIssuedWhere
        {
            get
            {
                return Entity != null
                    ? Entity.ScrIssuedWhere
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrIssuedWhereChanging(ref value);
                    if (object.Equals(Entity.ScrIssuedWhere, value) == false)
                    {
                        Entity.ScrIssuedWhere = value;
                        AddConditionalIsDirty();
                        OnScrIssuedWhereChanged();
                    }

                    RaisePropertyChanged(() => ScrIssuedWhere);

                }
            }
        }

        /// <summary>
        /// Written from SelectedPort and read by BindLookControls to look up the port on load.
        /// </summary>
        public string ScrIssuedWhereId
        {
            get
            {
                return Entity != null
                    ? Entity.ScrIssuedWhereId
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrIssuedWhereIdChanging(ref value);
                    if (object.Equals(Entity.ScrIssuedWhereId, value) == false)
                    {
                        Entity.ScrIssuedWhereId = value;
                        AddConditionalIsDirty();
                        OnScrIssuedWhereIdChanged();
                    }

                    RaisePropertyChanged(() => ScrIssuedWhereId);

                }
            }
        }

        public string VesId
        {
            get
            {
                return Entity != null
                    ? Entity.VesId
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnVesIdChanging(ref value);
                    if (object.Equals(Entity.VesId, value) == false)
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }

                    RaisePropertyChanged(() => VesId);

                }
            }
        }

        /// <summary>
        /// Written from SelectedCompany and read by BindLookControls to fetch the company on load.
        /// </summary>
        public string ScrIssuedById
        {
            get
            {
                return Entity != null
                    ? Entity.ScrIssuedById
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrIssuedByIdChanging(ref value);
                    if (object.Equals(Entity.ScrIssuedById, value) == false)
                    {
                        Entity.ScrIssuedById = value;
                        AddConditionalIsDirty();
                        OnScrIssuedByIdChanged();
                    }

                    RaisePropertyChanged(() => ScrIssuedById);

                }
            }
        }

        public string ScrParentId
        {
            get
            {
                return Entity != null
                    ? Entity.ScrParentId
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrParentIdChanging(ref value);
                    if (object.Equals(Entity.ScrParentId, value) == false)
                    {
                        Entity.ScrParentId = value;
                        AddConditionalIsDirty();
                        OnScrParentIdChanged();
                    }

                    RaisePropertyChanged(() => ScrParentId);

                }
            }
        }

        public string ScrId
        {
            get
            {
                return Entity != null
                    ? Entity.ScrId
                    : default(string);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrIdChanging(ref value);
                    if (object.Equals(Entity.ScrId, value) == false)
                    {
                        Entity.ScrId = value;
                        AddConditionalIsDirty();
                        OnScrIdChanged();
                    }

                    RaisePropertyChanged(() => ScrId);

                }
            }
        }

        public global::System.Nullable<bool> ScrDeleted
        {
            get
            {
                return Entity != null
                    ? Entity.ScrDeleted
                    : default(global::System.Nullable<bool>);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrDeletedChanging(ref value);
                    if (object.Equals(Entity.ScrDeleted, value) == false)
                    {
                        Entity.ScrDeleted = value;
                        AddConditionalIsDirty();
                        OnScrDeletedChanged();
                    }

                    RaisePropertyChanged(() => ScrDeleted);

                }
            }
        }

        public global::System.Nullable<bool> ScrIsActive
        {
            get
            {
                return Entity != null
                    ? Entity.ScrIsActive
                    : default(global::System.Nullable<bool>);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnScrIsActiveChanging(ref value);
                    if (object.Equals(Entity.ScrIsActive, value) == false)
                    {
                        Entity.ScrIsActive = value;
                        AddConditionalIsDirty();
                        OnScrIsActiveChanged();
                    }

                    RaisePropertyChanged(() => ScrIsActive);

                }
            }
        }

        /// <summary>
        /// Parent certificate; when present, OnInitialised builds ParentCertificateFullName from it
        /// and the child name may carry the annotation.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marine.CertificateManager.VescertificateDetails Vescertificate
        {
            get
            {
                return Entity != null
                    ? Entity.Vescertificate
                    : default(EvraTo.Framework.Common.Model.Marine.CertificateManager.VescertificateDetails);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnVescertificateChanging(ref value);
                    if (object.Equals(Entity.Vescertificate, value) == false)
                    {
                        Entity.Vescertificate = value;
                        AddConditionalIsDirty();
                        OnVescertificateChanged();
                    }

                    RaisePropertyChanged(() => Vescertificate);

                }
            }
        }

        /// <summary>
        /// Master record whose CrtAppendCertName decides IsCertificateAnnotationMandatory and
        /// whether the child name carries the annotation.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marine.CertificateManager.VescertmasterDetails Vescertmaster
        {
            get
            {
                return Entity != null
                    ? Entity.Vescertmaster
                    : default(EvraTo.Framework.Common.Model.Marine.CertificateManager.VescertmasterDetails);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnVescertmasterChanging(ref value);
                    if (object.Equals(Entity.Vescertmaster, value) == false)
                    {
                        Entity.Vescertmaster = value;
                        AddConditionalIsDirty();
                        OnVescertmasterChanged();
                    }

                    RaisePropertyChanged(() => Vescertmaster);

                }
            }
        }

        public EvraTo.Framework.Common.Model.Marine.CertificateManager.CertVesselDetail Vessel
        {
            get
            {
                return Entity != null
                    ? Entity.Vessel
                    : default(EvraTo.Framework.Common.Model.Marine.CertificateManager.CertVesselDetail);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnVesselChanging(ref value);
                    if (object.Equals(Entity.Vessel, value) == false)
                    {
                        Entity.Vessel = value;
                        AddConditionalIsDirty();
                        OnVesselChanged();
                    }

                    RaisePropertyChanged(() => Vessel);

                }
            }
        }

        public EvraTo.Framework.Common.Model.Marine.CertificateManager.PortDetails Port
        {
            get
            {
                return Entity != null
                    ? Entity.Port
                    : default(EvraTo.Framework.Common.Model.Marine.CertificateManager.PortDetails);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnPortChanging(ref value);
                    if (object.Equals(Entity.Port, value) == false)
                    {
                        Entity.Port = value;
                        AddConditionalIsDirty();
                        OnPortChanged();
                    }

                    RaisePropertyChanged(() => Port);

                }
            }
        }

        /// <summary>
        /// Same read-through pattern for the issuer company details object.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails CompanyIssuor
        {
            get
            {
                return Entity != null
                    ? Entity.CompanyIssuor
                    : default(EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails);
            }
            set
            {
                if (Entity != null == true)
                {
                    OnCompanyIssuorChanging(ref value);
                    if (object.Equals(Entity.CompanyIssuor, value) == false)
                    {
                        Entity.CompanyIssuor = value;
                        AddConditionalIsDirty();
                        OnCompanyIssuorChanged();
                    }

                    RaisePropertyChanged(() => CompanyIssuor);

                }
            }
        }

        #endregion model properties

        #endregion Properties
        #region Constructors

        /// <summary>
        /// Called by the EntityCollectionWrapper when loading items. Don't call directly.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public VescertificateDetailsViewModel(VescertificateDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Wraps an existing entity; unlike the other constructor it passes false as the base's
            // third argument and skips OnCreated.
            OnInitialised();
        }

        /// <summary>
        /// Called when a new entity is created.
        /// </summary>
        /// <param name="context"></param>
        public VescertificateDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VescertificateDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so whatever it puts on the new entity is seen
            // by the type parse and the name building.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Runs no initialisation: no permission read, no lookups and no validation rules.
        /// </summary>
        public VescertificateDetailsViewModel() : base() { }

        #endregion Constructors
        #region Methods

        private void OnInitialised()
        {
            // Reads the Permission flag of the named security key; the result stays fixed for this
            // instance.
            _hasAttributeUpdateRights = VMService.ModuleService.GetSecurityKey("Certificates", "325D1417-3E4A-4E8A-A33D-3EF8FD99055D").Permission;
            RaisePropertyChanged(() => HasAttributeUpdateRights);

            // The stored key is turned back into an enum name and parsed; because _isInitialLoad
            // is still true, the setter rewrites ScrType but does not clear the validity fields.
            if (!string.IsNullOrWhiteSpace(ScrType))
                VesselCertificateType = (CertificateType)Enum.Parse(typeof(CertificateType), EnumsHelper.GetEnumItemFromKeyValue(typeof(CertificateType), ScrType));

            _isInitialLoad = false;
            // Recomputed explicitly because the type setter never runs when ScrType is blank, and
            // Set reports no change when the value stays null.
            IsValidityMandatiry = _hasAttributeUpdateRights && VesselCertificateType == CertificateType.TimeLimited;

            if (Vescertificate != null)
            {
                // For example code "SC", extended number 2 and certificate "Cert" give "SC 2
                // Cert"; a null extended number gives "SC  Cert" with two spaces.
                ParentCertificateFullName = Vescertificate.ScrCode + " " + Vescertificate.ScrCertExtendedNo.ToString() + " " + Vescertificate.ScrCertificate;

                if (!string.IsNullOrWhiteSpace(Vescertificate.ScrCertificateAnnotation))
                {
                    ParentCertificateFullName = ParentCertificateFullName + " - " + Vescertificate.ScrCertificateAnnotation;
                }
            }

            ChildCertificateFullName = ScrCode + " " + ScrCertExtendedNo.ToString() + " " + ScrCertificate;

            // The annotation is added when it is non-blank and either a parent certificate exists
            // or the master's CrtAppendCertName is null; a master flag of true or false adds
            // nothing when there is no parent.
            if (!string.IsNullOrWhiteSpace(ScrCertificateAnnotation) && (Vescertificate != null || (Vescertmaster != null && Vescertmaster.CrtAppendCertName == null)))
            {
                ChildCertificateFullName = ChildCertificateFullName + " - " + ScrCertificateAnnotation;
            }

            // Goes through the Annotation setter, so a loaded annotation is trimmed and written
            // back to the entity.
            Annotation = ScrCertificateAnnotation;

            // Started without awaiting; the code up to its first awaited service call runs now,
            // and the rest completes later.
            var bindLookupTask = BindLookControls();

            // Rules are registered after the lookup task starts, so selections set by
            // BindLookControls before its first await happen before any rule exists.
            CreateValidationRules();
        }
        #region property change handlers

        private void OnScrValidityChanged()
        {
            // Only a positive validity with an issue date present triggers the prompt; zero,
            // negative or null values change nothing else.
            if (ScrIssueDate != null && ScrValidity != null && ScrValidity > 0)
            {
                VMService.DialogService.Confirm("Validity has been changed.\r\nWould you like to reset the Expiry Date as well?", confirmed =>
                {
                    if (confirmed == true)
                    {
                        // For example, an issue on the 15th with validity 12 gives the 14th of the
                        // same month one year later: add 12 months, then step back one day.
                        ScrExpiryDate = ScrIssueDate.Value.AddMonths(ScrValidity.Value).AddDays(-1);
                    }
                });
            }
        }

        /// <summary>
        /// The issuing place chosen in the port lookup becomes the selected port.
        /// </summary>
        private void OnLocationChanged(PortLookupWrapper port)
        {
            // Setting SelectedPort runs OnSelectedPortChanged, so a user pick reaches
            // ScrIssuedWhereId in one step.
            SelectedPort = port;
        }

        /// <summary>
        /// The issuer chosen in the company lookup becomes the selected company.
        /// </summary>
        private void OnCompanyChanged(BaseScrollItem<CompanySearchResponse> company)
        {
            // Setting SelectedCompany runs OnSelectedCompanyChanged, so a user pick reaches
            // ScrIssuedById in one step.
            SelectedCompany = company;
        }

        private void OnSelectedCompanyChanged()
        {
            // A null selection or a selection without an entity clears the entity's issuer id.
            ScrIssuedById = SelectedCompany != null && SelectedCompany.Entity != null ? SelectedCompany.Entity.CompanyId : null;
        }

        private void OnSelectedPortChanged()
        {
            // A null selection or a selection without an entity clears the entity's location id.
            ScrIssuedWhereId = SelectedPort != null && SelectedPort.Entity != null ? SelectedPort.Entity.PortIdentifier : null;
        }
        #endregion

        /// <summary>
        /// Validations
        /// </summary>
        private void CreateValidationRules()
        {
            // Each rule returns an error text or an empty string; the empty string means valid.
            AddPropertyValidation(() => ScrIssueDate, () => IsValidIssueDate());
            AddPropertyValidation(() => ScrExpiryDate, () => IsValidExpiryDate());
            // Applies when IsIssueCertificate is false; the next rule covers the true case on
            // IssuedBy, so only one issuer field is ever required.
            AddPropertyValidation(() => ScrIssuedBy, () => !IsIssueCertificate && !IsEditExpired && string.IsNullOrWhiteSpace(ScrIssuedBy) ? "Issued by cannot be blank." : string.Empty);
            AddPropertyValidation(() => IssuedBy, () => IsIssueCertificate && !IsEditExpired && string.IsNullOrWhiteSpace(IssuedBy) ? "Issued by cannot be blank." : string.Empty);
            // The location counts as blank when there is no selection, no entity or a blank
            // identifier.
            AddPropertyValidation(() => SelectedPort, () => !IsEditExpired && (SelectedPort == null || SelectedPort.Entity == null || string.IsNullOrWhiteSpace(SelectedPort.Entity.PortIdentifier)) ? "Location cannot be blank." : string.Empty);
            // Notes are required in edit mode unless editing an expired certificate, or whenever
            // ValidateNotes is true.
            AddPropertyValidation(() => ScrNotes, () => ((_isEditMode && !IsEditExpired) || ValidateNotes) && string.IsNullOrWhiteSpace(ScrNotes) ? "Notes cannot be blank." : string.Empty);
            // Attached to Annotation but tests ScrCertificateAnnotation, which the Annotation
            // setter keeps equal to the trimmed text.
            AddPropertyValidation(() => Annotation, () => _isEditMode && !IsEditExpired && IsCertificateAnnotationMandatory && string.IsNullOrWhiteSpace(ScrCertificateAnnotation) ? "Certificate annotation cannot be blank." : string.Empty);
            AddPropertyValidation(() => VesselCertificateType, () => _isEditMode && HasAttributeUpdateRights && VesselCertificateType == null ? "Type cannot be blank." : string.Empty);
            AddPropertyValidation(() => ScrValidity, () => CheckValidValidity());
            // Integer division: with validity 12 the limit is 6, so 7 fails; with validity 5 the
            // limit is 2, so 3 fails. A null validity or window skips the check.
            AddPropertyValidation(() => ScrWindowBeforeExpiry, () => _isEditMode && HasAttributeUpdateRights && VesselCertificateType != null && VesselCertificateType == CertificateType.TimeLimited && ScrValidity != null && ScrWindowBeforeExpiry != null && ScrWindowBeforeExpiry > (ScrValidity / 2) ? "Certificate before expiry should be less than or equal to half of validity period." : string.Empty);
            // Same half-validity limit as the before-expiry window, applied to the after-expiry
            // window.
            AddPropertyValidation(() => ScrWindowAfterExpiry, () => _isEditMode && HasAttributeUpdateRights && VesselCertificateType != null && VesselCertificateType == CertificateType.TimeLimited && ScrValidity != null && ScrWindowAfterExpiry != null && ScrWindowAfterExpiry > (ScrValidity / 2) ? "Certificate after expiry should be less than or equal to half of validity period." : string.Empty);
        }

        private string CheckValidValidity()
        {
            // Validity is checked only in edit mode, outside expired-edit mode, with update rights
            // and a TimeLimited type.
            if (_isEditMode && !IsEditExpired && HasAttributeUpdateRights && VesselCertificateType != null && VesselCertificateType == CertificateType.TimeLimited)
            {
                if (ScrValidity == null)
                    return "Validity cannot be blank.";

                // Zero is rejected here, matching the positive-value guard in
                // OnScrValidityChanged.
                if (ScrValidity <= 0)
                    return "Validity should be greater than 0.";
            }

            return string.Empty;
        }

        private string IsValidIssueDate()
        {
            // In expired-edit mode the issue date is not checked at all.
            if (!IsEditExpired)
            {
                if (ScrIssueDate == null)
                {
                    return "Issued on date cannot be blank.";
                }
                else if (ScrExpiryDate != null)
                {
                    // Equal dates fail too; the issue date must be strictly earlier than the
                    // expiry date.
                    if (ScrIssueDate >= ScrExpiryDate)
                    {
                        return "Issued on date cannot be greater than or equal to expires on date.";
                    }
                }
            }

            return string.Empty;
        }

        private string IsValidExpiryDate()
        {
            // Perpetual and untyped certificates need no expiry date, so the checks run only for
            // TimeLimited.
            if (!IsEditExpired && VesselCertificateType != null && VesselCertificateType == CertificateType.TimeLimited)
            {
                // not mandatory for perpetual
                if (ScrExpiryDate == null)
                {
                    return "Expires on date cannot be blank.";
                }
                else if (ScrIssueDate.HasValue && ScrExpiryDate.HasValue && ScrExpiryDate <= ScrIssueDate)
                {
                    return "Expires on date should be greater than issued on date.";
                }
            }

            return string.Empty;
        }

        private async Task BindLookControls()
        {
            // Releases the current cancellation token before taking a new one, so each run of this
            // method works with its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            PortLookupWrapper selectedPort = null;

            if (!string.IsNullOrWhiteSpace(ScrIssuedWhereId))
            {
                PortDetail port = null;
                try
                {
                    // A cancelled lookup is swallowed, leaving port null, so the lookup control is
                    // still built but with no selection.
                    port = await VMService.DataService.VesselServiceCoreAPI.GetPortDetailById(ScrIssuedWhereId, token);
                }
                catch (OperationCanceledException) { }

                if (port != null)
                {
                    // Only identifier, name and country fields are copied into a fresh PortDetail
                    // for the wrapper.
                    selectedPort = new PortLookupWrapper(new PortDetail()
                    {
                        PortIdentifier = port.PortIdentifier,
                        PortName = port.PortName,
                        CountryCode = port.CountryCode,
                        CountryName = port.CountryName
                    });

                    // Goes through OnSelectedPortChanged, which writes the same identifier back
                    // into ScrIssuedWhereId.
                    SelectedPort = selectedPort;
                }
            }

            // Built even when no port was found, with a null selection; OnLocationChanged carries
            // later user picks back.
            PortLookupLocation = new PortLookupControlViewModel(NavigationContext, selectedPort, null, OnLocationChanged);

            List<CompanyTypeEnum> companyTypeList = new List<CompanyTypeEnum>();
            // Every CompanyTypeEnum value is allowed in the issuer search.
            foreach (CompanyTypeEnum companyType in EnumsHelper.GetValues<CompanyTypeEnum>())
            {
                companyTypeList.Add(companyType);
            }

            CompanySearchResponse selectedCompany = null;

            if (!string.IsNullOrWhiteSpace(ScrIssuedById))
            {
                CompanyEntityDetails company = null;
                try
                {
                    // A cancelled fetch is swallowed, leaving company null and the lookup without
                    // a selected item.
                    company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(ScrIssuedById, token);
                }
                catch (OperationCanceledException) { }

                if (company != null)
                {
                    selectedCompany = new CompanySearchResponse()
                    {
                        CompanyId = company.CmpId,
                        CompanyName = company.CmpName,
                        Address = company.CmpAddr,
                        Country = company.Country != null ? company.Country.CntDesc : string.Empty,
                        CountryId = company.CntId,
                        Email = company.CmpEmail,
                        Fax = company.CmpFax,
                        Telephone = company.CmpTelephone,
                        Town = company.CmpTown,
                        WebAddress = company.CmpWww
                    };

                    // Goes through OnSelectedCompanyChanged, which writes CompanyId back into
                    // ScrIssuedById.
                    SelectedCompany = new BaseScrollItem<CompanySearchResponse>(selectedCompany);
                }
            }

            // The lookup receives the bare response as its selected item, while SelectedCompany
            // holds it wrapped.
            CompanyLookupParameters parameters = new CompanyLookupParameters()
            {
                SelectedItem = selectedCompany,
                CompanyTypes = companyTypeList
            };

            // OnCompanyChanged carries later user picks back into SelectedCompany.
            CompanyLookupIssuedBy = new CompanyLookupControlViewModel(NavigationContext, parameters, OnCompanyChanged, false);
        }

        protected override string GetSuccessSaveMessage(VescertificateDetails entity)
        {
            // Uses the same flag as ExecuteSave, so the message matches the service call that ran.
            return _isEditMode ? "Certificate updated successfully." : "Certificate renewed/replaced successfully.";
        }

        protected override async Task<UpdateResponse<VescertificateDetails>> ExecuteSave(VescertificateDetails entity, CancellationToken token)
        {
            // Works on Entity, trimming surrounding whitespace from the notes before they are
            // sent.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.ScrNotes))
            {
                Entity.ScrNotes = Entity.ScrNotes.Trim();
            }

            var saveCertificateRequest = new VescertRequest()
            {
                RefetchAfterSave = true,
                VescertificateDetail = Entity
            };

            if (_isEditMode)
            {
                // Edit mode updates the existing certificate.
                return await VMService.DataService.SSCertificateManagerAPI.SaveVesselCertificate(saveCertificateRequest, token);
            }
            else
            {
                // Outside edit mode the entity is sent as a renewal or replacement through the
                // issue call.
                return await VMService.DataService.SSCertificateManagerAPI.IssueVesselCertificate(saveCertificateRequest, token);
            }
        }

        #endregion Methods
        #region IDisposable Support
        public override void Cleanup()
        {
            // Because _isInitialLoad is false after OnInitialised, clearing the type here also
            // sets the window, validity and expiry values on the entity to null.
            if (VesselCertificateType != null)
            {
                VesselCertificateType = null;
            }

            if(CompanyLookupIssuedBy != null)
            {
                // Each lookup has its items cleaned up, then is cleared and cleaned up before the
                // reference is dropped.
                CompanyLookupIssuedBy.CleanupItems();
                CompanyLookupIssuedBy.Clear();
                CompanyLookupIssuedBy.Cleanup();
                CompanyLookupIssuedBy = null;
            }

            if (PortLookupLocation != null)
            {
                PortLookupLocation.CleanupItems();
                PortLookupLocation.Clear();
                PortLookupLocation.Cleanup();
                PortLookupLocation = null;
            }

            if (SelectedCompany != null)
            {
                SelectedCompany.Cleanup();
                // Setting SelectedCompany to null clears ScrIssuedById on the entity through
                // OnSelectedCompanyChanged.
                SelectedCompany = null;
            }

            if (SelectedPort != null)
            {
                SelectedPort.Cleanup();
                // Setting SelectedPort to null clears ScrIssuedWhereId on the entity through
                // OnSelectedPortChanged.
                SelectedPort = null;
            }

            // The base cleanup runs last, after the lookups and selections are released.
            base.Cleanup();
        }
        #endregion IDisposable Support
        /// <summary>
        /// Partial hooks called from the model property setters: each Changing hook may rewrite the
        /// value by reference before the comparison, and each Changed hook runs only after a real
        /// change; a partial method with no body is removed together with its calls.
        /// </summary>
        partial void OnScrCertificateChanging(ref string value);
        partial void OnScrCertificateChanged();
        partial void OnScrCertNoChanging(ref string value);
        partial void OnScrCertNoChanged();
        partial void OnScrCodeChanging(ref string value);
        partial void OnScrCodeChanged();
        partial void OnScrSection1Changing(ref global::System.Nullable<int> value);
        partial void OnScrSection1Changed();
        partial void OnScrSection2Changing(ref global::System.Nullable<int> value);
        partial void OnScrSection2Changed();
        partial void OnScrSection3Changing(ref global::System.Nullable<int> value);
        partial void OnScrSection3Changed();
        partial void OnCrtIdChanging(ref string value);
        partial void OnCrtIdChanged();
        partial void OnScrCertificateAnnotationChanging(ref string value);
        partial void OnScrCertificateAnnotationChanged();
        partial void OnScrTypeChanging(ref string value);
        partial void OnScrTypeChanged();
        partial void OnScrCertExtendedNoChanging(ref global::System.Nullable<int> value);
        partial void OnScrCertExtendedNoChanged();
        /// <summary>
        /// No matching Changed partial is declared for ScrValidity, because its setter calls the
        /// private OnScrValidityChanged instead.
        /// </summary>
        partial void OnScrValidityChanging(ref global::System.Nullable<int> value);
        partial void OnScrWindowBeforeExpiryChanging(ref global::System.Nullable<int> value);
        partial void OnScrWindowBeforeExpiryChanged();
        partial void OnScrWindowAfterExpiryChanging(ref global::System.Nullable<int> value);
        partial void OnScrWindowAfterExpiryChanged();
        partial void OnScrNotesChanging(ref string value);
        partial void OnScrNotesChanged();
        partial void OnScrIssuedByChanging(ref string value);
        partial void OnScrIssuedByChanged();
        partial void OnScrExpiryDateChanging(ref global::System.Nullable<global::System.DateTime> value);
        partial void OnScrExpiryDateChanged();
        partial void OnScrIssueDateChanging(ref global::System.Nullable<global::System.DateTime> value);
        partial void OnScrIssueDateChanged();
        partial void OnScrIssuedWhereChanging(ref string value);
        partial void OnScrIssuedWhereChanged();
        partial void OnScrIssuedWhereIdChanging(ref string value);
        partial void OnScrIssuedWhereIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnScrIssuedByIdChanging(ref string value);
        partial void OnScrIssuedByIdChanged();
        partial void OnScrParentIdChanging(ref string value);
        partial void OnScrParentIdChanged();
        partial void OnScrIdChanging(ref string value);
        partial void OnScrIdChanged();
        partial void OnScrDeletedChanging(ref global::System.Nullable<bool> value);
        partial void OnScrDeletedChanged();
        partial void OnScrIsActiveChanging(ref global::System.Nullable<bool> value);
        partial void OnScrIsActiveChanged();
        /// <summary>
        /// Hooks for the reference-typed properties, where the change test uses object.Equals on
        /// the objects themselves.
        /// </summary>
        partial void OnVescertificateChanging(ref EvraTo.Framework.Common.Model.Marine.CertificateManager.VescertificateDetails value);
        partial void OnVescertificateChanged();
        partial void OnVescertmasterChanging(ref EvraTo.Framework.Common.Model.Marine.CertificateManager.VescertmasterDetails value);
        partial void OnVescertmasterChanged();
        partial void OnVesselChanging(ref EvraTo.Framework.Common.Model.Marine.CertificateManager.CertVesselDetail value);
        partial void OnVesselChanged();
        partial void OnPortChanging(ref EvraTo.Framework.Common.Model.Marine.CertificateManager.PortDetails value);
        partial void OnPortChanged();
        partial void OnCompanyIssuorChanging(ref EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails value);
        partial void OnCompanyIssuorChanged();
    }
}
