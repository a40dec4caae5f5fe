/*
 * Wraps a VescertmasterDetails entity so one vessel certificate master record can be edited,
 * validated and saved. Most properties pass straight through to the entity: each setter calls a
 * partial Changing hook that may rewrite the value, writes and marks dirty only on a real change,
 * calls a Changed hook, then raises a property notification. Type, CertificateCode and the
 * duplicate and child-mandatory flags are held in local fields. OnInitialised seeds those fields
 * from the entity, registers the validation rules and replaces null child lists with empty ones.
 * ExecuteSave wraps the entity in a VescertmasterRequest and sends it to SaveMasterCertificate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselCertificates
{
    public partial class VescertmasterDetailsViewModel : BaseEntityWrapper<VescertmasterDetails>
    {
        /// <summary>
        /// Chooses which certificate-number rules apply. A parent is checked through
        /// CertificateCode and IsValidCertificateCode, a non-parent through CrtSection3. It is set
        /// only in OnInitialised, so later changes to CrtParent do not move it.
        /// </summary>
        private bool _isParent = false;
        /// <summary>
        /// Public delegate that RaiseOnIsRequireShipVisitChanged invokes when it is not null;
        /// Cleanup sets it to null.
        /// </summary>
        public Action OnIsRequireShipVisitChanged;
        /// <summary>
        /// Enum form of the entity's CrtType string. OnInitialised assigns this field directly,
        /// bypassing the setter, so loading a record neither clears the renewal fields nor marks
        /// the wrapper dirty.
        /// </summary>
        private CertificateType? _type;
        /// <summary>
        /// Editable code text, seeded from CrtCode at initialisation. The setter does not write it
        /// back to the entity; only a successful IsValidCertificateCode stores a normalised copy in
        /// CrtCode.
        /// </summary>
        private string _certificateCode;
        private bool _isRenewalSelected;
        private bool _isDuplicateCertificateName;
        private bool _isChildMandatory;
        private bool _isDuplicate;

        /// <summary>
        /// When the value really changes, the setter refreshes IsRenewalSelected and, for any value
        /// other than Renewal (null included), clears validity and both expiry windows. It then
        /// writes the enum key into Entity.CrtType and marks the wrapper dirty.
        /// </summary>
        public CertificateType? Type
        {
            get => _type;
            set
            {
                if (Set(() => Type, ref _type, value))
                {
                    _isRenewalSelected = Type == CertificateType.Renewal;
                    RaisePropertyChanged(() => IsRenewalSelected);

                    if (Type != CertificateType.Renewal)
                    {
                        // These go through the property setters, so each cleared field runs its
                        // own hooks, conditional dirty marking and notification.
                        CrtValidity = null;
                        CrtWindowAfterExpiry = null;
                        CrtWindowBeforeExpiry = null;
                    }

                    // Assigned straight to the entity, so the CrtType property's hooks and
                    // notification do not fire; null Type stores null.
                    Entity.CrtType = Type.HasValue ? EnumsHelper.GetKeyValue(Type.Value) : null;
                    AddIsDirty();
                }
            }
        }

        /// <summary>
        /// Only marks the wrapper dirty; the value reaches the entity through
        /// IsValidCertificateCode during validation.
        /// </summary>
        public string CertificateCode
        {
            get => _certificateCode;
            set
            {
                if (Set(() => CertificateCode, ref _certificateCode, value))
                {
                    AddIsDirty();
                }
            }
        }

        /// <summary>
        /// Read-only. Its backing field is updated and its notification raised by hand in the Type
        /// setter and in OnInitialised.
        /// </summary>
        public bool IsRenewalSelected
        {
            get => _isRenewalSelected;
        }

        /// <summary>
        /// Set from outside this class and read by the CrtName validation rule to report a name
        /// that already exists.
        /// </summary>
        public bool IsDuplicateCertificateName
        {
            get => _isDuplicateCertificateName;
            set => Set(() => IsDuplicateCertificateName, ref _isDuplicateCertificateName, value);
        }

        /// <summary>
        /// Mirrors each change into the entity's nullable CrtchildIsMandatory, so false is stored
        /// as false rather than null.
        /// </summary>
        public bool IsChildMandatory
        {
            get => _isChildMandatory;
            set
            {
                if (Set(() => IsChildMandatory, ref _isChildMandatory, value)) { CrtchildIsMandatory = IsChildMandatory; }
            }
        }

        /// <summary>
        /// Read by IsValidCertificateNumber for parents and non-parents alike.
        /// </summary>
        public bool IsDuplicate
        {
            get => _isDuplicate;
            set => Set(() => IsDuplicate, ref _isDuplicate, value);
        }

        /// <summary>
        /// All pass-through setters below follow this pattern. They do nothing when Entity is null.
        /// object.Equals treats two nulls as equal, so writes, dirty marking and the Changed hook
        /// happen only on a real change. The notification is raised even when the value was
        /// unchanged.
        /// </summary>
        public string CrtId
        {
            get => Entity?.CrtId;
            set
            {
                if (Entity != null)
                {
                    OnCrtIdChanging(ref value);
                    if (!object.Equals(Entity.CrtId, value))
                    {
                        Entity.CrtId = value;
                        AddConditionalIsDirty();
                        OnCrtIdChanged();
                    }
                    RaisePropertyChanged(() => CrtId);
                }
            }
        }

        public string CrtimpId
        {
            get => Entity?.CrtimpId;
            set
            {
                if (Entity != null)
                {
                    OnCrtimpIdChanging(ref value);
                    if (!object.Equals(Entity.CrtimpId, value))
                    {
                        Entity.CrtimpId = value;
                        AddConditionalIsDirty();
                        OnCrtimpIdChanged();
                    }
                    RaisePropertyChanged(() => CrtimpId);
                }
            }
        }

        public bool? CrtAllowDuplicate
        {
            get => Entity?.CrtAllowDuplicate;
            set
            {
                if (Entity != null)
                {
                    OnCrtAllowDuplicateChanging(ref value);
                    if (!object.Equals(Entity.CrtAllowDuplicate, value))
                    {
                        Entity.CrtAllowDuplicate = value;
                        AddConditionalIsDirty();
                        OnCrtAllowDuplicateChanged();
                    }
                    RaisePropertyChanged(() => CrtAllowDuplicate);
                }
            }
        }

        public bool? CrtAppendCertName
        {
            get => Entity?.CrtAppendCertName;
            set
            {
                if (Entity != null)
                {
                    OnCrtAppendCertNameChanging(ref value);
                    if (!object.Equals(Entity.CrtAppendCertName, value))
                    {
                        Entity.CrtAppendCertName = value;
                        AddConditionalIsDirty();
                        OnCrtAppendCertNameChanged();
                    }
                    RaisePropertyChanged(() => CrtAppendCertName);
                }
            }
        }

        /// <summary>
        /// Written by the IsChildMandatory setter; OnInitialised reads it back with null treated as
        /// false.
        /// </summary>
        public bool? CrtchildIsMandatory
        {
            get => Entity?.CrtchildIsMandatory;
            set
            {
                if (Entity != null)
                {
                    OnCrtchildIsMandatoryChanging(ref value);
                    if (!object.Equals(Entity.CrtchildIsMandatory, value))
                    {
                        Entity.CrtchildIsMandatory = value;
                        AddConditionalIsDirty();
                        OnCrtchildIsMandatoryChanged();
                    }
                    RaisePropertyChanged(() => CrtchildIsMandatory);
                }
            }
        }

        public bool? CrtDeleted
        {
            get => Entity?.CrtDeleted;
            set
            {
                if (Entity != null)
                {
                    OnCrtDeletedChanging(ref value);
                    if (!object.Equals(Entity.CrtDeleted, value))
                    {
                        Entity.CrtDeleted = value;
                        AddConditionalIsDirty();
                        OnCrtDeletedChanged();
                    }
                    RaisePropertyChanged(() => CrtDeleted);
                }
            }
        }

        /// <summary>
        /// Overwritten with the normalised code, such as "12.0", whenever IsValidCertificateCode
        /// succeeds.
        /// </summary>
        public string CrtCode
        {
            get => Entity?.CrtCode;
            set
            {
                if (Entity != null)
                {
                    OnCrtCodeChanging(ref value);
                    if (!object.Equals(Entity.CrtCode, value))
                    {
                        Entity.CrtCode = value;
                        AddConditionalIsDirty();
                        OnCrtCodeChanged();
                    }
                    RaisePropertyChanged(() => CrtCode);
                }
            }
        }

        public string CrtGroup
        {
            get => Entity?.CrtGroup;
            set
            {
                if (Entity != null)
                {
                    OnCrtGroupChanging(ref value);
                    if (!object.Equals(Entity.CrtGroup, value))
                    {
                        Entity.CrtGroup = value;
                        AddConditionalIsDirty();
                        OnCrtGroupChanged();
                    }
                    RaisePropertyChanged(() => CrtGroup);
                }
            }
        }

        public bool? CrtIsSire
        {
            get => Entity?.CrtIsSire;
            set
            {
                if (Entity != null)
                {
                    OnCrtIsSireChanging(ref value);
                    if (!object.Equals(Entity.CrtIsSire, value))
                    {
                        Entity.CrtIsSire = value;
                        AddConditionalIsDirty();
                        OnCrtIsSireChanged();
                    }
                    RaisePropertyChanged(() => CrtIsSire);
                }
            }
        }

        /// <summary>
        /// Read once, in OnInitialised, to set _isParent, and only when CrtId is not blank.
        /// </summary>
        public bool? CrtParent
        {
            get => Entity?.CrtParent;
            set
            {
                if (Entity != null)
                {
                    OnCrtParentChanging(ref value);
                    if (!object.Equals(Entity.CrtParent, value))
                    {
                        Entity.CrtParent = value;
                        AddConditionalIsDirty();
                        OnCrtParentChanged();
                    }
                    RaisePropertyChanged(() => CrtParent);
                }
            }
        }

        public bool? CrtRequireShipVisit
        {
            get => Entity?.CrtRequireShipVisit;
            set
            {
                if (Entity != null)
                {
                    OnCrtRequireShipVisitChanging(ref value);
                    if (!object.Equals(Entity.CrtRequireShipVisit, value))
                    {
                        Entity.CrtRequireShipVisit = value;
                        AddConditionalIsDirty();
                        OnCrtRequireShipVisitChanged();
                    }
                    RaisePropertyChanged(() => CrtRequireShipVisit);
                }
            }
        }

        public string CrtName
        {
            get => Entity?.CrtName;
            set
            {
                if (Entity != null)
                {
                    OnCrtNameChanging(ref value);
                    if (!object.Equals(Entity.CrtName, value))
                    {
                        Entity.CrtName = value;
                        AddConditionalIsDirty();
                        OnCrtNameChanged();
                    }
                    RaisePropertyChanged(() => CrtName);
                }
            }
        }

        public string CrtReference
        {
            get => Entity?.CrtReference;
            set
            {
                if (Entity != null)
                {
                    OnCrtReferenceChanging(ref value);
                    if (!object.Equals(Entity.CrtReference, value))
                    {
                        Entity.CrtReference = value;
                        AddConditionalIsDirty();
                        OnCrtReferenceChanged();
                    }
                    RaisePropertyChanged(() => CrtReference);
                }
            }
        }

        public string CrtSectionSire
        {
            get => Entity?.CrtSectionSire;
            set
            {
                if (Entity != null)
                {
                    OnCrtSectionSireChanging(ref value);
                    if (!object.Equals(Entity.CrtSectionSire, value))
                    {
                        Entity.CrtSectionSire = value;
                        AddConditionalIsDirty();
                        OnCrtSectionSireChanged();
                    }
                    RaisePropertyChanged(() => CrtSectionSire);
                }
            }
        }

        /// <summary>
        /// Setting this string directly does not update _type; only OnInitialised maps the string
        /// to the enum.
        /// </summary>
        public string CrtType
        {
            get => Entity?.CrtType;
            set
            {
                if (Entity != null)
                {
                    OnCrtTypeChanging(ref value);
                    if (!object.Equals(Entity.CrtType, value))
                    {
                        Entity.CrtType = value;
                        AddConditionalIsDirty();
                        OnCrtTypeChanged();
                    }
                    RaisePropertyChanged(() => CrtType);
                }
            }
        }

        /// <summary>
        /// Together with CrtSection2, filled from the two halves of the certificate code by
        /// IsValidCertificateCode.
        /// </summary>
        public int? CrtSection1
        {
            get => Entity?.CrtSection1;
            set
            {
                if (Entity != null)
                {
                    OnCrtSection1Changing(ref value);
                    if (!object.Equals(Entity.CrtSection1, value))
                    {
                        Entity.CrtSection1 = value;
                        AddConditionalIsDirty();
                        OnCrtSection1Changed();
                    }
                    RaisePropertyChanged(() => CrtSection1);
                }
            }
        }

        public int? CrtSection2
        {
            get => Entity?.CrtSection2;
            set
            {
                if (Entity != null)
                {
                    OnCrtSection2Changing(ref value);
                    if (!object.Equals(Entity.CrtSection2, value))
                    {
                        Entity.CrtSection2 = value;
                        AddConditionalIsDirty();
                        OnCrtSection2Changed();
                    }
                    RaisePropertyChanged(() => CrtSection2);
                }
            }
        }

        /// <summary>
        /// Certificate number for non-parent records, checked by IsValidCertificateNumber.
        /// </summary>
        public int? CrtSection3
        {
            get => Entity?.CrtSection3;
            set
            {
                if (Entity != null)
                {
                    OnCrtSection3Changing(ref value);
                    if (!object.Equals(Entity.CrtSection3, value))
                    {
                        Entity.CrtSection3 = value;
                        AddConditionalIsDirty();
                        OnCrtSection3Changed();
                    }
                    RaisePropertyChanged(() => CrtSection3);
                }
            }
        }

        /// <summary>
        /// Cleared whenever Type moves away from Renewal, and required to be above 0 while Type is
        /// Renewal.
        /// </summary>
        public int? CrtValidity
        {
            get => Entity?.CrtValidity;
            set
            {
                if (Entity != null)
                {
                    OnCrtValidityChanging(ref value);
                    if (!object.Equals(Entity.CrtValidity, value))
                    {
                        Entity.CrtValidity = value;
                        AddConditionalIsDirty();
                        OnCrtValidityChanged();
                    }
                    RaisePropertyChanged(() => CrtValidity);
                }
            }
        }

        /// <summary>
        /// With a renewal type and a validity set, this may be at most half of CrtValidity;
        /// CrtWindowAfterExpiry has the same rule.
        /// </summary>
        public int? CrtWindowBeforeExpiry
        {
            get => Entity?.CrtWindowBeforeExpiry;
            set
            {
                if (Entity != null)
                {
                    OnCrtWindowBeforeExpiryChanging(ref value);
                    if (!object.Equals(Entity.CrtWindowBeforeExpiry, value))
                    {
                        Entity.CrtWindowBeforeExpiry = value;
                        AddConditionalIsDirty();
                        OnCrtWindowBeforeExpiryChanged();
                    }
                    RaisePropertyChanged(() => CrtWindowBeforeExpiry);
                }
            }
        }

        public int? CrtWindowAfterExpiry
        {
            get => Entity?.CrtWindowAfterExpiry;
            set
            {
                if (Entity != null)
                {
                    OnCrtWindowAfterExpiryChanging(ref value);
                    if (!object.Equals(Entity.CrtWindowAfterExpiry, value))
                    {
                        Entity.CrtWindowAfterExpiry = value;
                        AddConditionalIsDirty();
                        OnCrtWindowAfterExpiryChanged();
                    }
                    RaisePropertyChanged(() => CrtWindowAfterExpiry);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity and runs only OnInitialised; OnCreated is not called on this
        /// path.
        /// </summary>
        public VescertmasterDetailsViewModel(VescertmasterDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a fresh empty entity. OnCreated runs before OnInitialised, so any values it sets
        /// are seen when the local fields are seeded.
        /// </summary>
        public VescertmasterDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VescertmasterDetails(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Seeds the local state from the entity without going through setters, then registers
        /// validations and ensures the child lists exist. It must run after the entity is in place.
        /// </summary>
        private void OnInitialised()
        {
            // A blank CrtType leaves _type null. Any other string that is not exactly Main's key
            // maps to Renewal, including an unrecognised one.
            if (!string.IsNullOrWhiteSpace(CrtType))
            {
                if (CrtType == EnumsHelper.GetKeyValue(CertificateType.Main))
                {
                    _type = CertificateType.Main;
                }
                else
                {
                    _type = CertificateType.Renewal;
                }
                _isRenewalSelected = Type == CertificateType.Renewal;
                RaisePropertyChanged(() => IsRenewalSelected);
            }

            // A null flag on the entity becomes false.
            _isChildMandatory = CrtchildIsMandatory.GetValueOrDefault();

            _certificateCode = CrtCode;

            // Records with a blank CrtId, such as new ones, keep _isParent false and get the
            // non-parent number rules.
            if (!string.IsNullOrWhiteSpace(CrtId))
            {
                _isParent = CrtParent.GetValueOrDefault();
            }

            // Rules are registered once per instance. Each one reads current property values when
            // it is evaluated.
            CreateValidations();
            // Each null collection is replaced by an empty list; existing lists are kept as they
            // are.
            if (Entity.CertificateAssociations == null) Entity.CertificateAssociations = new List<CertificateAssociationDetails>();
            if (Entity.ChildCertificates == null) Entity.ChildCertificates = new List<VescertrelationDetails>();
            if (Entity.VesselCertificateRestriction == null) Entity.VesselCertificateRestriction = new List<VesselCertificateRestrictionDetails>();
            if (Entity.VesselCertificateMasterTypeRelations == null) Entity.VesselCertificateMasterTypeRelations = new List<VesselCertificateMasterTypeRelationDetails>();
        }

        /// <summary>
        /// Sends the entity as the VescertDetail of a request and returns the service's response
        /// unchanged; the token is passed through.
        /// </summary>
        protected override async Task<UpdateResponse<VescertmasterDetails>> ExecuteSave(VescertmasterDetails entity, CancellationToken token)
        {
            var request = new VescertmasterRequest()
            {
                VescertDetail = entity
            };

            return await VMService.DataService.SSCertificateManagerAPI.SaveMasterCertificate(request, token);
        }

        /// <summary>
        /// Each rule returns an empty string when the property is valid, otherwise the message to
        /// show.
        /// </summary>
        private void CreateValidations()
        {

            // Parents need a non-blank code that passes IsValidCertificateCode; non-parents always
            // pass. For example, a parent with "12" passes, and as a side effect stores "12.0" in
            // the entity.
            AddPropertyValidation(() => CertificateCode, () => _isParent && string.IsNullOrWhiteSpace(CertificateCode) ? $"Certificate number cannot be blank." : _isParent ? IsValidCertificateCode() ? string.Empty : "Invalid certificate number." : string.Empty);
            // A blank name fails first; otherwise the externally set duplicate flag decides.
            AddPropertyValidation(() => CrtName, () => string.IsNullOrWhiteSpace(CrtName) ? $"Certificate name cannot be blank." : IsDuplicateCertificateName ? $"Certificate name already exist." : string.Empty);
            AddPropertyValidation(() => Type, () => !Type.HasValue ? $"Type cannot be blank." : string.Empty);
            // Applies only to Renewal. For example, a validity of 0 or less gives the "greater
            // than 0" message, and null gives the blank message.
            AddPropertyValidation(() => CrtValidity, () => (Type == CertificateType.Renewal && !CrtValidity.HasValue) ? $"Validity cannot be blank." : (Type == CertificateType.Renewal && CrtValidity <= 0) ? "Validity should be greater than 0." : string.Empty);
            // The division is on integers. With validity 5 the limit is 2, so a window of 3 fails
            // and 2 passes. A null window compares as false and passes.
            AddPropertyValidation(() => CrtWindowBeforeExpiry, () => Type == CertificateType.Renewal && CrtValidity.HasValue && CrtWindowBeforeExpiry > (CrtValidity / 2) ? $"Certificate before expiry should be less than or equal to half of validity period." : string.Empty);
            AddPropertyValidation(() => CrtWindowAfterExpiry, () => Type == CertificateType.Renewal && CrtValidity.HasValue && CrtWindowAfterExpiry > (CrtValidity / 2) ? $"Certificate after expiry should be less than or equal to half of validity period." : string.Empty);
            // The rule's message comes from IsValidCertificateNumber.
            AddPropertyValidation(() => CrtSection3, () => IsValidCertificateNumber());
        }

        /// <summary>
        /// Non-parents fail when CrtSection3 is null or at most 0. After that, IsDuplicate is
        /// checked for any record, parents included.
        /// </summary>
        private string IsValidCertificateNumber()
        {
            if (!_isParent && !CrtSection3.HasValue)
            {
                return $"Certificate number cannot be blank.";
            }
            else if (!_isParent && CrtSection3 <= 0)
            {
                return $"Certificate number should be greater than 0.";
            }
            else if (IsDuplicate)
            {
                return $"Certificate number already exist.";
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Checks a code of the form "first.second" with two non-negative integers and, on success,
        /// writes it back. For example, "12" has no dot and becomes "12.0", giving sections 12 and
        /// 0. "3.4.5" has three parts and "12." has a blank part, so both fail, as does any
        /// non-numeric part.
        /// </summary>
        private bool IsValidCertificateCode()
        {
            if (!string.IsNullOrWhiteSpace(CertificateCode))
            {
                var certCode = CertificateCode.Trim();
                if (certCode.IndexOf('.') == -1)
                {
                    certCode = certCode + "." + "0";
                }

                var codeSplitted = certCode.Split('.');

                // Exactly two parts are accepted; a code with more than one dot fails here.
                if (codeSplitted.Count() == 2)
                {
                    if (!string.IsNullOrWhiteSpace(codeSplitted[0])
                        && !string.IsNullOrWhiteSpace(codeSplitted[1]))
                    {
                        var firstSection = 0;
                        var secondSection = 0;

                        // Both halves must parse as int; a value outside int's range also fails.
                        if (!int.TryParse(codeSplitted[0], out firstSection) || !int.TryParse(codeSplitted[1], out secondSection))
                        {
                            return false;
                        }

                        // Negative halves are rejected, so "-1.2" fails; zero is allowed.
                        if (int.TryParse(codeSplitted[0], out firstSection) && int.Parse(codeSplitted[0]) < 0 || int.TryParse(codeSplitted[1], out secondSection) && int.Parse(codeSplitted[1]) < 0)
                        {
                            return false;
                        }

                        // Validation has side effects: each success writes the code and both
                        // sections to the entity, which can mark it dirty and raise notifications.
                        CrtCode = certCode;
                        CrtSection1 = int.Parse(codeSplitted[0]);
                        CrtSection2 = int.Parse(codeSplitted[1]);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Invokes the delegate only when one is attached.
        /// </summary>
        private void RaiseOnIsRequireShipVisitChanged()
        {
            OnIsRequireShipVisitChanged?.Invoke();
        }

        /// <summary>
        /// Setting Type to null goes through the setter, so it also clears validity and both
        /// windows, nulls Entity.CrtType and marks the wrapper dirty before the delegate is dropped
        /// and the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (Type.HasValue) { Type = null; }
            if (OnIsRequireShipVisitChanged != null)
            {
                OnIsRequireShipVisitChanged = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// Optional hooks for another part of this partial class. Calls to any hook left
        /// unimplemented are removed by the compiler. Changing hooks get the incoming value by ref
        /// and can replace it before the equality check.
        /// </summary>
        partial void OnCrtIdChanging(ref string value);
        partial void OnCrtIdChanged();
        partial void OnCrtimpIdChanging(ref string value);
        partial void OnCrtimpIdChanged();
        partial void OnCrtAllowDuplicateChanging(ref bool? value);
        partial void OnCrtAllowDuplicateChanged();
        partial void OnCrtAppendCertNameChanging(ref bool? value);
        partial void OnCrtAppendCertNameChanged();
        partial void OnCrtchildIsMandatoryChanging(ref bool? value);
        partial void OnCrtchildIsMandatoryChanged();
        partial void OnCrtDeletedChanging(ref bool? value);
        partial void OnCrtDeletedChanged();
        partial void OnCrtCodeChanging(ref string value);
        partial void OnCrtCodeChanged();
        partial void OnCrtGroupChanging(ref string value);
        partial void OnCrtGroupChanged();
        partial void OnCrtIsSireChanging(ref bool? value);
        partial void OnCrtIsSireChanged();
        partial void OnCrtParentChanging(ref bool? value);
        partial void OnCrtParentChanged();
        partial void OnCrtRequireShipVisitChanging(ref bool? value);
        partial void OnCrtRequireShipVisitChanged();
        partial void OnCrtNameChanging(ref string value);
        partial void OnCrtNameChanged();
        partial void OnCrtReferenceChanging(ref string value);
        partial void OnCrtReferenceChanged();
        partial void OnCrtSectionSireChanging(ref string value);
        partial void OnCrtSectionSireChanged();
        partial void OnCrtTypeChanging(ref string value);
        partial void OnCrtTypeChanged();
        partial void OnCrtSection1Changing(ref int? value);
        partial void OnCrtSection1Changed();
        partial void OnCrtSection2Changing(ref int? value);
        partial void OnCrtSection2Changed();
        partial void OnCrtSection3Changing(ref int? value);
        partial void OnCrtSection3Changed();
        partial void OnCrtValidityChanging(ref int? value);
        partial void OnCrtValidityChanged();
        partial void OnCrtWindowBeforeExpiryChanging(ref int? value);
        partial void OnCrtWindowBeforeExpiryChanged();
        partial void OnCrtWindowAfterExpiryChanging(ref int? value);
        partial void OnCrtWindowAfterExpiryChanged();
    }
}
