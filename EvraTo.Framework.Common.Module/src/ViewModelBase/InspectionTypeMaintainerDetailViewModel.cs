/*
 * Wraps an InspectionTypeMaintainerDetail entity for editing, exposing its fields as bindable
 * properties and adding UI flags that are stored on the entity in encoded form. Each entity setter
 * writes through to the entity, marks the view model dirty when the value changes and raises
 * change notification. Construction runs OnInitialised, which reads the flags out of the entity
 * fields, defaults the nullable all-roles and all-ranks values, registers validations and fills
 * the closure document collection from the entity's joined string. SetSave does the reverse and
 * writes the flags and the collection back onto the entity. Validate checks both this object and
 * every collection entry, and ExecuteSave hands the entity to the maintainer service.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using System;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionTypeMaintainerDetailViewModel : BaseEntityWrapper<InspectionTypeMaintainerDetail>
    {
        #region Public's
        /// <summary>
        /// Handed to the closure document collection when InitialiseTypeList creates it, and
        /// cleared in Cleanup.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Raised by OnVrpApplicableForChanged, so it fires when VrpApplicableFor takes a new
        /// value, not when ApplicableForId changes.
        /// </summary>
        public Action ApplicableForIdChanged;
        /// <summary>
        /// Raised at the end of OnIsIntervalApplicableChanged, after the interval fields and
        /// next-due-date flags have been adjusted.
        /// </summary>
        public Action IntervalApplicableChanged;
        /// <summary>
        /// Receives the resolved value of IsApplicableForAllRoles after each change, with a null
        /// value already replaced by false.
        /// </summary>
        public Action<bool> IsApplicableForAllOfficeRolesChecked;
        /// <summary>
        /// Receives the resolved value of IsApplicableForAllRanks after each change, with a null
        /// value already replaced by false.
        /// </summary>
        public Action<bool> IsApplicableForAllVesselRolesChecked;
        #endregion

        #region private
        /// <summary>
        /// These flags live only in the view model. SetFlags derives several of them from entity
        /// fields, and SetSave writes them back, so the entity does not hold their current state
        /// between those two calls.
        /// </summary>
        private bool _isApplicableForVessel;
        private bool _isApplicableForOffice;
        private bool _isInViewMode;
        private bool _isInspectionMandatory;
        private bool _isIntervalApplicable;
        private bool _isRatingApplicable;
        /// <summary>
        /// Backing field for IsAddInspectionThroughApplication, which is derived from and saved to
        /// VrpOther2.
        /// </summary>
        private bool _isAddInspecitonThroughApplication;
        private bool _isUsedInMobileApplication;
        /// <summary>
        /// Holds the closure document types that SetSave joins into ClosureDocuments; Cleanup sets
        /// it to null.
        /// </summary>
        private ClosureDocumentTypeEditableCollection _typeList;
        private string _type;
        private string _category;
        private string _intervalDescription;
        private bool _showOfficeRolesMapping;
        /// <summary>
        /// Starts true, so role mapping stays enabled until IsApplicableForAllRoles becomes true.
        /// </summary>
        private bool _isEnableMapUnmapRoles = true;
        /// <summary>
        /// Starts true, so vessel role mapping stays enabled until IsApplicableForAllRanks becomes
        /// true.
        /// </summary>
        private bool _isEnableMapUnmapVesselRoles = true;
        private bool _showVesselRolesMapping;
        #endregion

        #region Entity property's
        /// <summary>
        /// Every entity property below follows this pattern. The getter yields null, 0 or false
        /// when there is no entity, and the setter does nothing at all (not even notification) in
        /// that case. Dirty marking happens only when the value actually differs, but
        /// PropertyChanged is raised on every assignment, including a repeat of the same value.
        /// </summary>
        public string VrpId
        {
            get { return this.Entity?.VrpId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VrpId, value))
                    {
                        this.Entity.VrpId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrpId);
                }
            }
        }

        public string InspectionName
        {
            get { return this.Entity?.InspectionName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionName, value))
                    {
                        this.Entity.InspectionName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspectionName);
                }
            }
        }

        /// <summary>
        /// Reads as 0 when there is no entity, so 0 cannot be told apart from a missing entity
        /// through this property.
        /// </summary>
        public int TypeId
        {
            get { return this.Entity?.TypeId ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TypeId, value))
                    {
                        this.Entity.TypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TypeId);
                }
            }
        }

        public int CategoryId
        {
            get { return this.Entity?.CategoryId ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CategoryId, value))
                    {
                        this.Entity.CategoryId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }
        /// <summary>
        /// Cleared to null together with DefaultInterval when OnIsIntervalApplicableChanged sees
        /// the interval turned off.
        /// </summary>
        public int? IntervalMonths
        {
            get { return this.Entity?.IntervalMonths; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IntervalMonths, value))
                    {
                        this.Entity.IntervalMonths = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalMonths);
                }
            }
        }

        /// <summary>
        /// SetFlags treats any value of 0 or more as interval applicable. A null value compares
        /// false under lifted comparison, so 0 gives applicable while null gives not applicable.
        /// </summary>
        public int? DefaultInterval
        {
            get { return this.Entity?.DefaultInterval; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefaultInterval, value))
                    {
                        this.Entity.DefaultInterval = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DefaultInterval);
                }
            }
        }

        /// <summary>
        /// SetSave overwrites this value from IsApplicableForVessel, so anything set here directly
        /// is replaced when SetSave runs.
        /// </summary>
        public string ApplicableForId
        {
            get { return this.Entity?.ApplicableForId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApplicableForId, value))
                    {
                        this.Entity.ApplicableForId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApplicableForId);
                }
            }
        }

        public bool IsActive
        {
            get { return this.Entity?.IsActive ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsActive);
                }
            }
        }

        /// <summary>
        /// Holds the mandatory flag as text. SetFlags treats only the exact string "Yes" as
        /// mandatory, and SetSave writes "Yes" or "No".
        /// </summary>
        public string VrpAbbr
        {
            get { return this.Entity?.VrpAbbr; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VrpAbbr, value))
                    {
                        this.Entity.VrpAbbr = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrpAbbr);
                }
            }
        }

        public bool IsRootDirectCause
        {
            get { return this.Entity?.IsRootDirectCause ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRootDirectCause, value))
                    {
                        this.Entity.IsRootDirectCause = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsRootDirectCause);
                }
            }
        }

        public bool IsActivateChapterReferenceNumber
        {
            get { return this.Entity?.IsActivateChapterReferenceNumber ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsActivateChapterReferenceNumber, value))
                    {
                        this.Entity.IsActivateChapterReferenceNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsActivateChapterReferenceNumber);
                }
            }
        }

        /// <summary>
        /// On a change to true, the handler also sets IsApplicableForAllRoles and shows office role
        /// mapping. A change to false leaves both untouched.
        /// </summary>
        public bool ConductByOfficeOrThirdParty
        {
            get { return this.Entity?.ConductByOfficeOrThirdParty ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ConductByOfficeOrThirdParty, value))
                    {
                        this.Entity.ConductByOfficeOrThirdParty = value;
                        this.AddConditionalIsDirty();
                        // Runs after the entity already holds the new value, because the handler
                        // reads the property back.
                        OnConductByOfficeOrThirdPartyChanged();
                    }
                    RaisePropertyChanged(() => this.ConductByOfficeOrThirdParty);
                }
            }
        }

        public bool ApplicableForThirdParty
        {
            get { return this.Entity?.ApplicableForThirdParty ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApplicableForThirdParty, value))
                    {
                        this.Entity.ApplicableForThirdParty = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApplicableForThirdParty);
                }
            }
        }

        /// <summary>
        /// On a change to true, the handler also sets IsApplicableForAllRanks and shows vessel role
        /// mapping. A change to false leaves both untouched.
        /// </summary>
        public bool ApplicableForShipStaff
        {
            get { return this.Entity?.ApplicableForShipStaff ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApplicableForShipStaff, value))
                    {
                        this.Entity.ApplicableForShipStaff = value;
                        this.AddConditionalIsDirty();
                        OnApplicableForShipStaffChanged();
                    }
                    RaisePropertyChanged(() => this.ApplicableForShipStaff);
                }
            }
        }

        /// <summary>
        /// Encodes IsRatingApplicable, where 1 means applicable and any other number means not.
        /// SetSave writes 1 or 0.
        /// </summary>
        public int VrpOther1
        {
            get { return this.Entity?.VrpOther1 ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VrpOther1, value))
                    {
                        this.Entity.VrpOther1 = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrpOther1);
                }
            }
        }

        /// <summary>
        /// Encodes IsAddInspectionThroughApplication, where 1 means applicable. SetSave writes 1 or
        /// 0.
        /// </summary>
        public int VrpOther2
        {
            get { return this.Entity?.VrpOther2 ?? 0; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VrpOther2, value))
                    {
                        this.Entity.VrpOther2 = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrpOther2);
                }
            }
        }

        /// <summary>
        /// Encodes IsUsedInMobileApplication, where the exact text "MOBAPP" means true. SetSave
        /// writes "MOBAPP" or null.
        /// </summary>
        public string VrpOther3
        {
            get { return this.Entity?.VrpOther3; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VrpOther3, value))
                    {
                        this.Entity.VrpOther3 = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrpOther3);
                }
            }
        }

        public bool IsActivateCompanyReply
        {
            get { return this.Entity?.IsActivateCompanyReply ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsActivateCompanyReply, value))
                    {
                        this.Entity.IsActivateCompanyReply = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsActivateCompanyReply);
                }
            }
        }

        public bool RemoveNextDueDateAfterClosed
        {
            get { return this.Entity?.RemoveNextDueDateAfterClosed ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RemoveNextDueDateAfterClosed, value))
                    {
                        this.Entity.RemoveNextDueDateAfterClosed = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RemoveNextDueDateAfterClosed);
                }
            }
        }

        public bool IsAttachmentMandatory
        {
            get { return this.Entity?.IsAttachmentMandatory ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAttachmentMandatory, value))
                    {
                        this.Entity.IsAttachmentMandatory = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsAttachmentMandatory);
                }
            }
        }

        /// <summary>
        /// Holds the closure document type names joined by the '§' character. The names are read
        /// into TypeList at initialisation and the string is rebuilt by SetSave.
        /// </summary>
        public string ClosureDocuments
        {
            get { return this.Entity?.ClosureDocuments; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClosureDocuments, value))
                    {
                        this.Entity.ClosureDocuments = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClosureDocuments);
                }
            }
        }

        /// <summary>
        /// Validated by ValidateNewVrpId only while the entity is new.
        /// </summary>
        public string NewVrpId
        {
            get { return this.Entity?.NewVrpId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NewVrpId, value))
                    {
                        this.Entity.NewVrpId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NewVrpId);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads "V" and "O" from this field once to set the vessel and office flags.
        /// Later changes only fire ApplicableForIdChanged and do not update those flags.
        /// </summary>
        public string VrpApplicableFor
        {
            get { return this.Entity?.VrpApplicableFor; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VrpApplicableFor, value))
                    {
                        this.Entity.VrpApplicableFor = value;
                        this.AddConditionalIsDirty();
                        OnVrpApplicableForChanged();
                    }
                    RaisePropertyChanged(() => this.VrpApplicableFor);
                }
            }
        }

        public bool IsNextDueDateEditable
        {
            get { return this.Entity?.IsNextDueDateEditable ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsNextDueDateEditable, value))
                    {
                        this.Entity.IsNextDueDateEditable = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsNextDueDateEditable);
                }
            }
        }

        /// <summary>
        /// A change also invokes the partial hook OnIsRequiredNextDueDateChanged, which does
        /// nothing unless another part of this partial class implements it.
        /// </summary>
        public bool IsRequiredNextDueDate
        {
            get { return this.Entity?.IsRequiredNextDueDate ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsRequiredNextDueDate, value))
                    {
                        this.Entity.IsRequiredNextDueDate = value;
                        this.AddConditionalIsDirty();
                        OnIsRequiredNextDueDateChanged();
                    }
                    RaisePropertyChanged(() => this.IsRequiredNextDueDate);
                }
            }
        }

        public bool HasOverallSummary
        {
            get { return this.Entity?.HasOverallSummary ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasOverallSummary, value))
                    {
                        this.Entity.HasOverallSummary = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HasOverallSummary);
                }
            }
        }

        public string DefIntervalUnit
        {
            get { return this.Entity?.DefIntervalUnit; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefIntervalUnit, value))
                    {
                        this.Entity.DefIntervalUnit = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DefIntervalUnit);
                }
            }
        }

        public string InitialIntervalUnit
        {
            get { return this.Entity?.InitialIntervalUnit; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InitialIntervalUnit, value))
                    {
                        this.Entity.InitialIntervalUnit = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InitialIntervalUnit);
                }
            }
        }

        /// <summary>
        /// A change runs OnIsApplicableForAllRolesChanged. If null is assigned, that handler turns
        /// it into false through this same setter, so the handler runs a second time inside the
        /// first.
        /// </summary>
        public bool? IsApplicableForAllRoles
        {
            get { return this.Entity?.IsApplicableForAllRoles; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsApplicableForAllRoles, value))
                    {
                        this.Entity.IsApplicableForAllRoles = value;
                        this.AddConditionalIsDirty();
                        OnIsApplicableForAllRolesChanged();
                    }
                    RaisePropertyChanged(() => this.IsApplicableForAllRoles);
                }
            }
        }

        /// <summary>
        /// A change runs OnIsApplicableForAllRanksChanged, which replaces null with false through
        /// this same setter.
        /// </summary>
        public bool? IsApplicableForAllRanks
        {
            get { return this.Entity?.IsApplicableForAllRanks; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsApplicableForAllRanks, value))
                    {
                        this.Entity.IsApplicableForAllRanks = value;
                        this.AddConditionalIsDirty();
                        OnIsApplicableForAllRanksChanged();
                    }
                    RaisePropertyChanged(() => this.IsApplicableForAllRanks);
                }
            }
        }

        public string IalIdInspectionRequiredDateType
        {
            get { return this.Entity?.IalIdInspectionRequiredDateType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IalIdInspectionRequiredDateType, value))
                    {
                        this.Entity.IalIdInspectionRequiredDateType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IalIdInspectionRequiredDateType);
                }
            }
        }

        public bool VrpRequiredVettingCategory
        {
            get { return this.Entity?.VrpRequiredVettingCategory ?? false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VrpRequiredVettingCategory, value))
                    {
                        this.Entity.VrpRequiredVettingCategory = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VrpRequiredVettingCategory);
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one lets the partial hook adjust the incoming value by
        /// ref before it is compared, so the comparison and the stored value use the adjusted
        /// value.
        /// </summary>
        public bool? IsLocationRequired
        {
            get { return this.Entity?.IsLocationRequired; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsLocationRequiredChanging(ref value);

                    if (!object.Equals(this.Entity.IsLocationRequired, value))
                    {
                        this.Entity.IsLocationRequired = value;
                        this.AddConditionalIsDirty();
                        OnIsLocationRequiredChanged();
                    }
                    RaisePropertyChanged(() => this.IsLocationRequired);
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Wraps an existing entity. Both constructors finish with OnInitialised, so the flags,
        /// validations and closure document list are ready once construction ends.
        /// </summary>
        public InspectionTypeMaintainerDetailViewModel(InspectionTypeMaintainerDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a fresh empty entity. Apart from that, it differs from the other constructor only
        /// in the third base argument.
        /// </summary>
        public InspectionTypeMaintainerDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionTypeMaintainerDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Any public Action field is still null while this runs, because fields can be assigned
        /// only after the constructor returns, so the defaulting below raises no external
        /// callbacks.
        /// </summary>
        private void OnInitialised()
        {
            // Only the exact values "V" and "O" set a flag. Any other value, including null,
            // leaves both vessel and office false.
            if (this.VrpApplicableFor == "V")
            {
                this.IsApplicableForVessel = true;
            }

            if (this.VrpApplicableFor == "O")
            {
                this.IsApplicableForOffice = true;
            }

            // Defaulting goes through the setter, so a null stored on the entity is replaced with
            // false, can mark the object dirty, and runs the change handler that enables role
            // mapping.
            if (!this.IsApplicableForAllRoles.HasValue)
            {
                this.IsApplicableForAllRoles = false;
            }

            if (!this.IsApplicableForAllRanks.HasValue)
            {
                this.IsApplicableForAllRanks = false;
            }

            // Reads the entity fields into the flag fields before validations are registered. The
            // DefaultInterval rule reads _isIntervalApplicable when it runs, so it needs the flag
            // in place.
            SetFlags();

            CreateValidations();

            // Must run before AddTypeList, which skips loading when the collection is null.
            InitialiseTypeList();

            AddTypeList();
        }

        /// <summary>
        /// Only reacts to true, switching every role on and showing office role mapping.
        /// </summary>
        private void OnConductByOfficeOrThirdPartyChanged()
        {
            if (this.ConductByOfficeOrThirdParty)
            {
                this.IsApplicableForAllRoles = true;
                ShowOfficeRolesMapping = true;
            }
        }

        /// <summary>
        /// Only reacts to true, switching every rank on and showing vessel role mapping.
        /// </summary>
        private void OnApplicableForShipStaffChanged()
        {
            if (this.ApplicableForShipStaff)
            {
                this.IsApplicableForAllRanks = true;
                ShowVesselRolesMapping = true;
            }
        }

        private void OnVrpApplicableForChanged()
        {
            if (ApplicableForIdChanged != null)
            {
                ApplicableForIdChanged();
            }
        }

        /// <summary>
        /// Keeps IsEnableMapUnmapRoles as the inverse of the all-roles flag and reports the flag to
        /// any subscriber. For example, assigning null stores null, re-enters here via the setter
        /// with false, enables mapping and reports false, then the outer call sees false, enables
        /// mapping again and reports false a second time.
        /// </summary>
        private void OnIsApplicableForAllRolesChanged()
        {
            if (!this.IsApplicableForAllRoles.HasValue)
            {
                this.IsApplicableForAllRoles = false;
            }

            if (this.IsApplicableForAllRoles.HasValue && this.IsApplicableForAllRoles.Value)
            {
                this.IsEnableMapUnmapRoles = false;
            }
            else
            {
                this.IsEnableMapUnmapRoles = true;
            }

            // Reading .Value is safe here because the first step has already replaced null with
            // false.
            if (IsApplicableForAllOfficeRolesChecked != null)
            {
                IsApplicableForAllOfficeRolesChecked(this.IsApplicableForAllRoles.Value);
            }
        }

        /// <summary>
        /// Mirrors OnIsApplicableForAllRolesChanged for ranks. It keeps IsEnableMapUnmapVesselRoles
        /// as the inverse of IsApplicableForAllRanks and reports the resolved value.
        /// </summary>
        private void OnIsApplicableForAllRanksChanged()
        {
            if (!this.IsApplicableForAllRanks.HasValue)
            {
                this.IsApplicableForAllRanks = false;
            }

            if (this.IsApplicableForAllRanks.HasValue && this.IsApplicableForAllRanks.Value)
            {
                this.IsEnableMapUnmapVesselRoles = false;
            }
            else
            {
                this.IsEnableMapUnmapVesselRoles = true;
            }

            if (IsApplicableForAllVesselRolesChecked != null)
            {
                IsApplicableForAllVesselRolesChecked(this.IsApplicableForAllRanks.Value);
            }
        }

        /// <summary>
        /// Passes the entity and the cancellation token on to the maintainer service and returns
        /// its update response unchanged.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<InspectionTypeMaintainerDetail>> ExecuteSave(InspectionTypeMaintainerDetail entity, CancellationToken token)
        {
            return await this.VMService.DataService.MaintainerService.SaveInspectionTypeMaintainer(entity, true, token);
        }

        /// <summary>
        /// The object is valid only if the base validation passes and every closure document entry
        /// validates.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;

            if (this._typeList != null && this._typeList.Any())
            {
                // t.Validate() is placed before && so that every entry is validated even after an
                // earlier one has failed, rather than being skipped by short-circuit evaluation.
                this.TypeList.ToList().ForEach(t => isValid = t.Validate() && isValid);
            }

            return base.Validate() && isValid;
        }

        /// <summary>
        /// Loads the closure document types from the joined ClosureDocuments string into the
        /// collection created by InitialiseTypeList.
        /// </summary>
        private void AddTypeList()
        {
            if (this._typeList != null)
            {
                this._typeList.AddTypeList(this.ClosureDocuments);
            }
        }

        /// <summary>
        /// Creates the collection only once; a later call keeps the existing instance and its
        /// entries.
        /// </summary>
        private void InitialiseTypeList()
        {
            if (this._typeList == null)
            {
                this.TypeList = new ClosureDocumentTypeEditableCollection(NavigationContext) { ExternalChanges = ExternalChanges };
            }
        }

        /// <summary>
        /// Writes the backing fields directly rather than through the setters, so no change
        /// handlers run here, then raises notification for each flag. The string checks are exact
        /// and case-sensitive, so a VrpAbbr of "yes" gives false and "Yes" gives true.
        /// </summary>
        private void SetFlags()
        {
            this._isIntervalApplicable = this.DefaultInterval >= 0;
            RaisePropertyChanged(() => this.IsIntervalApplicable);
            this._isRatingApplicable = this.VrpOther1 == 1;
            RaisePropertyChanged(() => this.IsRatingApplicable);
            this._isAddInspecitonThroughApplication = this.VrpOther2 == 1;
            RaisePropertyChanged(() => this.IsAddInspectionThroughApplication);
            this._isUsedInMobileApplication = this.VrpOther3 == "MOBAPP";
            RaisePropertyChanged(() => this.IsUsedInMobileApplication);
            this._isInspectionMandatory = this.VrpAbbr == "Yes";
            RaisePropertyChanged(() => this.IsInspectionMandatory);
        }

        /// <summary>
        /// Each rule returns an error message, or an empty string when the property is valid.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => this.InspectionName, () => string.IsNullOrWhiteSpace(this.InspectionName) ? "Name cannot be blank." : string.Empty);
            // DefaultInterval is required only while the interval is applicable. When it is not,
            // an empty interval passes.
            AddPropertyValidation(() => this.DefaultInterval, () => this._isIntervalApplicable && (!this.DefaultInterval.HasValue) ? "Default interval cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.VrpApplicableFor, () => string.IsNullOrWhiteSpace(this.VrpApplicableFor) ? "Applicable For cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.NewVrpId, ValidateNewVrpId);
        }

        /// <summary>
        /// For a new entity, null or blank gives the blank message and a one-character value such
        /// as "A" gives the length message, while "AB" passes. An existing entity always passes.
        /// </summary>
        private string ValidateNewVrpId()
        {
            if (this.IsNew)
            {
                if (string.IsNullOrWhiteSpace(this.NewVrpId))
                {
                    return "Inspection no. cannot be blank.";
                }
                else if (this.NewVrpId.Length < 2)
                {
                    return "Inspection no. should be of two characters.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Unlike IsDirty alone, this also counts edits made only inside the closure document
        /// collection.
        /// </summary>
        public bool IsDetailsDirty()
        {
            return this.IsDirty || (this._typeList != null && this._typeList.Any(t => t.IsDirty));
        }

        /// <summary>
        /// Writes the view-model-only flags back into their encoded entity fields. ExecuteSave
        /// sends the entity as it stands, so flags changed since the last SetSave are not included
        /// until this has run.
        /// </summary>
        public void SetSave()
        {
            if (this.Entity != null)
            {
                this.Entity.VrpOther1 = _isRatingApplicable ? 1 : 0;
                this.Entity.VrpOther2 = _isAddInspecitonThroughApplication ? 1 : 0;
                this.Entity.VrpOther3 = _isUsedInMobileApplication ? "MOBAPP" : null;
                this.Entity.VrpAbbr = _isInspectionMandatory ? "Yes" : "No";
                // Any value other than vessel, including the office case, is saved as "OFF".
                this.Entity.ApplicableForId = this.IsApplicableForVessel ? "ALL" : "OFF";

                if (this._typeList != null && this.TypeList.Any())
                {
                    // Joins the type names with '§'. For example, entries A and B give "A§B",
                    // while an empty or missing collection stores null.
                    this.Entity.ClosureDocuments = string.Join('§'.ToString(), this._typeList.Select(t => t.TypeName));
                }
                else
                {
                    this.Entity.ClosureDocuments = null;
                }
            }
        }

        /// <summary>
        /// When the interval is turned off, the interval values are cleared through their setters,
        /// and an already required next due date becomes editable. When it is turned on, the next
        /// due date becomes required.
        /// </summary>
        private void OnIsIntervalApplicableChanged()
        {
            this.AddConditionalIsDirty();

            if (!this._isIntervalApplicable)
            {
                this.DefaultInterval = default(int?);
                this.IntervalMonths = default(int?);

                if (this.IsRequiredNextDueDate)
                {
                    this.IsNextDueDateEditable = true;
                }
            }
            else
            {
                this.IsRequiredNextDueDate = true;
            }

            if (this.IntervalApplicableChanged != null)
            {
                IntervalApplicableChanged();
            }
        }

        /// <summary>
        /// Forces IsRequiredNextDueDate to true when the inspection is mandatory. A false flag
        /// leaves it unchanged.
        /// </summary>
        private void OnInspectionMandatoryFlagChanged()
        {
            if (this.IsInspectionMandatory)
            {
                this.IsRequiredNextDueDate = true;
            }
        }
        #endregion

        /// <summary>
        /// Releases the collection and drops the ExternalChanges callback before the base cleanup,
        /// so TypeList is null afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (this._typeList != null)
            {
                this._typeList.Cleanup();
                this._typeList = null;
            }
            ExternalChanges = null;

            base.Cleanup();
        }
        /// <summary>
        /// The class body contains no implementation for these hooks, so they do nothing unless
        /// another part of the partial class supplies one.
        /// </summary>
        partial void OnIsRequiredNextDueDateChanged();
        partial void OnIsLocationRequiredChanging(ref bool? value);
        partial void OnIsLocationRequiredChanged();

        /// <summary>
        /// These flag setters raise notification on every assignment, even when the value is
        /// unchanged, and do not mark the object dirty.
        /// </summary>
        public bool IsApplicableForVessel
        {
            get { return _isApplicableForVessel; }
            set
            {
                _isApplicableForVessel = value;
                RaisePropertyChanged(() => IsApplicableForVessel);
            }
        }

        public bool IsApplicableForOffice
        {
            get { return _isApplicableForOffice; }
            set
            {
                _isApplicableForOffice = value;
                RaisePropertyChanged(() => IsApplicableForOffice);
            }
        }

        /// <summary>
        /// Stored on the entity as VrpAbbr "Yes" or "No" when SetSave runs.
        /// </summary>
        public bool IsInspectionMandatory
        {
            get { return _isInspectionMandatory; }
            set
            {
                _isInspectionMandatory = value;
                RaisePropertyChanged(() => IsInspectionMandatory);
            }
        }

        /// <summary>
        /// Besides controlling what SetSave encodes, this value decides whether the DefaultInterval
        /// validation rule applies.
        /// </summary>
        public bool IsIntervalApplicable
        {
            get { return _isIntervalApplicable; }
            set
            {
                _isIntervalApplicable = value;
                RaisePropertyChanged(() => IsIntervalApplicable);
            }
        }

        public bool IsRatingApplicable
        {
            get { return _isRatingApplicable; }
            set
            {
                _isRatingApplicable = value;
                RaisePropertyChanged(() => IsRatingApplicable);
            }
        }

        /// <summary>
        /// Whether inspections of this type can be added through the application; saved as
        /// VrpOther2.
        /// </summary>
        public bool IsAddInspectionThroughApplication
        {
            get { return _isAddInspecitonThroughApplication; }
            set
            {
                _isAddInspecitonThroughApplication = value;
                RaisePropertyChanged(() => IsAddInspectionThroughApplication);
            }
        }

        public bool IsUsedInMobileApplication
        {
            get { return _isUsedInMobileApplication; }
            set
            {
                _isUsedInMobileApplication = value;
                RaisePropertyChanged(() => IsUsedInMobileApplication);
            }
        }

        /// <summary>
        /// Replacing the collection here does not clean up the previous one; only Cleanup does
        /// that.
        /// </summary>
        public ClosureDocumentTypeEditableCollection TypeList
        {
            get { return _typeList; }
            set
            {
                _typeList = value;
                RaisePropertyChanged(() => TypeList);
            }
        }

        /// <summary>
        /// Set to true when ConductByOfficeOrThirdParty changes to true.
        /// </summary>
        public bool ShowOfficeRolesMapping
        {
            get { return _showOfficeRolesMapping; }
            set
            {
                _showOfficeRolesMapping = value;
                RaisePropertyChanged(() => ShowOfficeRolesMapping);
            }
        }

        /// <summary>
        /// Turned off while IsApplicableForAllRoles is true and back on otherwise.
        /// </summary>
        public bool IsEnableMapUnmapRoles
        {
            get { return _isEnableMapUnmapRoles; }
            set
            {
                _isEnableMapUnmapRoles = value;
                RaisePropertyChanged(() => IsEnableMapUnmapRoles);
            }
        }

        /// <summary>
        /// Turned off while IsApplicableForAllRanks is true and back on otherwise.
        /// </summary>
        public bool IsEnableMapUnmapVesselRoles
        {
            get { return _isEnableMapUnmapVesselRoles; }
            set
            {
                _isEnableMapUnmapVesselRoles = value;
                RaisePropertyChanged(() => IsEnableMapUnmapVesselRoles);
            }
        }

        /// <summary>
        /// Set to true when ApplicableForShipStaff changes to true.
        /// </summary>
        public bool ShowVesselRolesMapping
        {
            get { return _showVesselRolesMapping; }
            set
            {
                _showVesselRolesMapping = value;
                RaisePropertyChanged(() => ShowVesselRolesMapping);
            }
        }
    }
}
