/*
 * Wraps an inspection type search response entity so a view can bind to it and show it as a row.
 * Each entity-backed property reads from and writes to the entity, marks the wrapper dirty only on
 * a real change, and raises change notification whenever an entity is present. Both constructors
 * end in OnInitialised, which works out display-only text (applicability name, interval
 * descriptions, "All ... Roles" text), turns null role and rank counts into zero, and builds the
 * list of labelled flag rows. These derived values are computed at that point only, so later
 * setter calls do not refresh them. Commands are created on first access and open dialogs or views
 * through the module navigation service, each time passing the VrpId. Cleanup releases the flag
 * list and drops command references before calling the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionTypeSearchResponseViewModel : BaseEntityWrapper<Contracts.Custom.Inspections.InspectionTypeSearchResponse>
    {
        /// <summary>
        /// Wraps an existing entity; the third base argument is false here and true in the
        /// constructor that creates a fresh entity, while the other flags are passed through
        /// unchanged.
        /// </summary>
        public InspectionTypeSearchResponseViewModel(Contracts.Custom.Inspections.InspectionTypeSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the entity, because every derived value
            // reads entity-backed properties.
            OnInitialised();
        }

        /// <summary>
        /// Backing store for DefIntervalDesc, built once in OnInitialised from IntervalMonths and
        /// DefIntervalUnit.
        /// </summary>
        private string _defIntervalDesc;
        /// <summary>
        /// Backing store for InitialIntervalDesc, built the same way from InitialInterval and
        /// InitialIntervalUnit.
        /// </summary>
        private string _initialIntervalDesc;
        private int _templateNumber;
        /// <summary>
        /// Holds the flag rows; created by UpdateCheckBoxList and cleaned up and set to null in
        /// Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<InspectionTypeFlagDetailsViewModel> _checkBoxList;
        private string _vrpApplicableForName;
        private string _officeRoleCountDescription;
        private string _vesselRoleCountDescription;
        /// <summary>
        /// Starts false and decides which view NavigateVesselTypeView opens; NavigateVessel passes
        /// it on to the add/edit view.
        /// </summary>
        private bool _vesselMappingEnabled = false;
        /// <summary>
        /// Command backing fields stay null until their property is first read, and Cleanup sets
        /// most of them back to null.
        /// </summary>
        private RelayCommand _navigateVesselTypesCommand;
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _viewMappedQuestionsCommand;
        private RelayCommand _navigateToMappedOfficeRolesCommand;
        private RelayCommand _navigateTomappedVesselRolesCommand;
              
        /// <summary>
        /// All entity-backed properties follow one pattern: with no entity the getter returns the
        /// type default (null, 0 or false) and the setter does nothing; otherwise the value is
        /// written and AddConditionalIsDirty runs only when it differs, while RaisePropertyChanged
        /// runs on every set, even an unchanged one.
        /// </summary>
        public string VrpId
        {
            get
            {
                return Entity != null ? Entity.VrpId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpId, value))
                    {
                        Entity.VrpId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so a binding that pushed an
                    // identical value still gets a notification.
                    RaisePropertyChanged(() => VrpId);
                }
            }
        }
        /// <summary>
        /// A string comparison through object.Equals is by value, so assigning an equal but
        /// separate string instance does not mark the wrapper dirty.
        /// </summary>
        public string InspectionName
        {
            get
            {
                return Entity != null ? Entity.InspectionName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionName, value))
                    {
                        Entity.InspectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionName);
                }
            }
        }
        /// <summary>
        /// object.Equals boxes both ints and compares their values, so setting the same id again
        /// leaves the dirty state alone.
        /// </summary>
        public Int32 TypeId
        {
            get
            {
                return Entity != null ? Entity.TypeId : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeId);
                }
            }
        }
        public string TypeName
        {
            get
            {
                return Entity != null ? Entity.TypeName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TypeName, value))
                    {
                        Entity.TypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TypeName);
                }
            }
        }
        public Int32 CategoryId
        {
            get
            {
                return Entity != null ? Entity.CategoryId : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }
        public string CategoryName
        {
            get
            {
                return Entity != null ? Entity.CategoryName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }
        /// <summary>
        /// Feeds DefIntervalDesc, but only at construction; a value of 0 or less gives no
        /// description at all.
        /// </summary>
        public Int32 IntervalMonths
        {
            get
            {
                return Entity != null ? Entity.IntervalMonths : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalMonths, value))
                    {
                        Entity.IntervalMonths = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalMonths);
                }
            }
        }
        /// <summary>
        /// Stored and compared like the other strings; nothing else in this class reads it.
        /// </summary>
        public string ApplicableForId
        {
            get
            {
                return Entity != null ? Entity.ApplicableForId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForId, value))
                    {
                        Entity.ApplicableForId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForId);
                }
            }
        }

        public string ApplicableForName
        {
            get
            {
                return Entity != null ? Entity.ApplicableForName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForName, value))
                    {
                        Entity.ApplicableForName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForName);
                }
            }
        }
        public string VrpAbbr
        {
            get
            {
                return Entity != null ? Entity.VrpAbbr : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpAbbr, value))
                    {
                        Entity.VrpAbbr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpAbbr);
                }
            }
        }
        /// <summary>
        /// A bool compared through object.Equals: setting true over true raises a notification but
        /// does not call AddConditionalIsDirty.
        /// </summary>
        public Boolean IsActive
        {
            get
            {
                return Entity != null ? Entity.IsActive : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Feeds InitialIntervalDesc at construction, with the same rule as IntervalMonths: only
        /// positive values get a description.
        /// </summary>
        public Int32 InitialInterval
        {
            get
            {
                return Entity != null ? Entity.InitialInterval : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialInterval, value))
                    {
                        Entity.InitialInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitialInterval);
                }
            }
        }
        public Boolean IsApplicableForOffice
        {
            get
            {
                return Entity != null ? Entity.IsApplicableForOffice : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsApplicableForOffice, value))
                    {
                        Entity.IsApplicableForOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApplicableForOffice);
                }
            }
        }
        public Boolean IsApplicableForVessel
        {
            get
            {
                return Entity != null ? Entity.IsApplicableForVessel : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsApplicableForVessel, value))
                    {
                        Entity.IsApplicableForVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApplicableForVessel);
                }
            }
        }
        /// <summary>
        /// Shown in the flag list as the root and direct cause requirement; the row takes this
        /// value as it stands at construction.
        /// </summary>
        public Boolean IsRootDirectCause
        {
            get
            {
                return Entity != null ? Entity.IsRootDirectCause : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRootDirectCause, value))
                    {
                        Entity.IsRootDirectCause = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRootDirectCause);
                }
            }
        }
        /// <summary>
        /// Copied into the "Activate Chapter Reference Number" flag row when the list is built.
        /// </summary>
        public Boolean IsActivateChapterReferenceNumber
        {
            get
            {
                return Entity != null ? Entity.IsActivateChapterReferenceNumber : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActivateChapterReferenceNumber, value))
                    {
                        Entity.IsActivateChapterReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActivateChapterReferenceNumber);
                }
            }
        }
        /// <summary>
        /// Despite the name, its flag row is labelled "Conducted by Office"; third party has a row
        /// of its own, backed by ApplicableForThirdParty.
        /// </summary>
        public Boolean ConductByOfficeOrThirdParty
        {
            get
            {
                return Entity != null ? Entity.ConductByOfficeOrThirdParty : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConductByOfficeOrThirdParty, value))
                    {
                        Entity.ConductByOfficeOrThirdParty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConductByOfficeOrThirdParty);
                }
            }
        }        

        /// <summary>
        /// Backs the "Conducted by Third Party" flag row.
        /// </summary>
        public Boolean ApplicableForThirdParty
        {
            get
            {
                return Entity != null ? Entity.ApplicableForThirdParty : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForThirdParty, value))
                    {
                        Entity.ApplicableForThirdParty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForThirdParty);
                }
            }
        }
        /// <summary>
        /// Backs the "Conducted by Ship Staff" flag row.
        /// </summary>
        public Boolean ApplicableForShipStaff
        {
            get
            {
                return Entity != null ? Entity.ApplicableForShipStaff : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForShipStaff, value))
                    {
                        Entity.ApplicableForShipStaff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForShipStaff);
                }
            }
        }

        /// <summary>
        /// An integer used as a flag: the "Rating Applicable" row is checked only when it is
        /// exactly 1, so 0, 2 or -1 all show unchecked.
        /// </summary>
        public Int32 VrpOther1
        {
            get
            {
                return Entity != null ? Entity.VrpOther1 : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpOther1, value))
                    {
                        Entity.VrpOther1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpOther1);
                }
            }
        }
        /// <summary>
        /// Also read as a flag: the "Add Inspection through Application" row is checked only for
        /// the value 1.
        /// </summary>
        public Int32 VrpOther2
        {
            get
            {
                return Entity != null ? Entity.VrpOther2 : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpOther2, value))
                    {
                        Entity.VrpOther2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpOther2);
                }
            }
        }
        /// <summary>
        /// The "Used in Mobile Application" row is checked only when this equals "MOBAPP" exactly;
        /// the == comparison is case-sensitive, so "mobapp" or null leave it unchecked.
        /// </summary>
        public string VrpOther3
        {
            get
            {
                return Entity != null ? Entity.VrpOther3 : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpOther3, value))
                    {
                        Entity.VrpOther3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpOther3);
                }
            }
        }
        /// <summary>
        /// Copied into the "Activate Company Reply" flag row.
        /// </summary>
        public Boolean IsActivateCompanyReply
        {
            get
            {
                return Entity != null ? Entity.IsActivateCompanyReply : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActivateCompanyReply, value))
                    {
                        Entity.IsActivateCompanyReply = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActivateCompanyReply);
                }
            }
        }
        /// <summary>
        /// Copied into the "Remove Next Due Date on Inspection Closure" flag row.
        /// </summary>
        public Boolean RemoveNextDueDateAfterClosed
        {
            get
            {
                return Entity != null ? Entity.RemoveNextDueDateAfterClosed : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RemoveNextDueDateAfterClosed, value))
                    {
                        Entity.RemoveNextDueDateAfterClosed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemoveNextDueDateAfterClosed);
                }
            }
        }
        /// <summary>
        /// Copied into the "Attachments are mandatory on Inspection Closure" flag row.
        /// </summary>
        public Boolean IsAttachmentMandatory
        {
            get
            {
                return Entity != null ? Entity.IsAttachmentMandatory : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAttachmentMandatory, value))
                    {
                        Entity.IsAttachmentMandatory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAttachmentMandatory);
                }
            }
        }
        public string ClosureDocuments
        {
            get
            {
                return Entity != null ? Entity.ClosureDocuments : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClosureDocuments, value))
                    {
                        Entity.ClosureDocuments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosureDocuments);
                }
            }
        }
        /// <summary>
        /// Read once by OnInitialised: "V" maps to "Vessel" and "O" to "Office"; any other value,
        /// including null, leaves VrpApplicableForName null.
        /// </summary>
        public string VrpApplicableFor
        {
            get
            {
                return Entity != null ? Entity.VrpApplicableFor : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpApplicableFor, value))
                    {
                        Entity.VrpApplicableFor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpApplicableFor);
                }
            }
        }
        /// <summary>
        /// A plain count carried with the entity; this class has no rule that ties it to the vessel
        /// type navigation.
        /// </summary>
        public Int32 MappedVesselTypeCount
        {
            get
            {
                return Entity != null ? Entity.MappedVesselTypeCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedVesselTypeCount, value))
                    {
                        Entity.MappedVesselTypeCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedVesselTypeCount);
                }
            }
        }
        /// <summary>
        /// Backs the "User Can Modify Next Due Date" flag row, which is second in the list.
        /// </summary>
        public Boolean IsNextDueDateEditable
        {
            get
            {
                return Entity != null ? Entity.IsNextDueDateEditable : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsNextDueDateEditable, value))
                    {
                        Entity.IsNextDueDateEditable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNextDueDateEditable);
                }
            }
        }
        /// <summary>
        /// Backs the first flag row, "Required Next Due Date".
        /// </summary>
        public Boolean IsRequiredNextDueDate
        {
            get
            {
                return Entity != null ? Entity.IsRequiredNextDueDate : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRequiredNextDueDate, value))
                    {
                        Entity.IsRequiredNextDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRequiredNextDueDate);
                }
            }
        }
        /// <summary>
        /// Nullable count; object.Equals(null, null) is true, so setting null over null does not
        /// mark the wrapper dirty.
        /// </summary>
        public Int32? MappedQuestionsCount
        {
            get
            {
                return Entity != null ? Entity.MappedQuestionsCount : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedQuestionsCount, value))
                    {
                        Entity.MappedQuestionsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedQuestionsCount);
                }
            }
        }
        /// <summary>
        /// Key that GetDesc resolves to an interval unit description; a blank or unknown key falls
        /// back to the Days description.
        /// </summary>
        public string DefIntervalUnit
        {
            get
            {
                return Entity != null ? Entity.DefIntervalUnit : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DefIntervalUnit, value))
                    {
                        Entity.DefIntervalUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefIntervalUnit);
                }
            }
        }
        /// <summary>
        /// Resolved by GetDesc in the same way for InitialIntervalDesc.
        /// </summary>
        public string InitialIntervalUnit
        {
            get
            {
                return Entity != null ? Entity.InitialIntervalUnit : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialIntervalUnit, value))
                    {
                        Entity.InitialIntervalUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitialIntervalUnit);
                }
            }
        }
        /// <summary>
        /// Null is replaced by 0 during OnInitialised, so after construction a wrapper with an
        /// entity never reads null here unless it is set to null again.
        /// </summary>
        public Int32? MappedRolesCount
        {
            get
            {
                return Entity != null ? Entity.MappedRolesCount : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedRolesCount, value))
                    {
                        Entity.MappedRolesCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedRolesCount);
                }
            }
        }
        /// <summary>
        /// Normalised from null to 0 in OnInitialised, as MappedRolesCount is.
        /// </summary>
        public Int32? MappedRanksCount
        {
            get
            {
                return Entity != null ? Entity.MappedRanksCount : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedRanksCount, value))
                    {
                        Entity.MappedRanksCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedRanksCount);
                }
            }
        }
        /// <summary>
        /// Three-state value: only true produces the "All Office Roles" text and disables office
        /// role navigation; null behaves like false.
        /// </summary>
        public Boolean? IsApplicableForAllOfficeRoles
        {
            get
            {
                return Entity != null ? Entity.IsApplicableForAllOfficeRoles : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsApplicableForAllOfficeRoles, value))
                    {
                        Entity.IsApplicableForAllOfficeRoles = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApplicableForAllOfficeRoles);
                }
            }
        }
        /// <summary>
        /// The same three-state rule for vessel roles: only true counts as "all".
        /// </summary>
        public Boolean? IsApplicableForAllVesselRoles
        {
            get
            {
                return Entity != null ? Entity.IsApplicableForAllVesselRoles : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsApplicableForAllVesselRoles, value))
                    {
                        Entity.IsApplicableForAllVesselRoles = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApplicableForAllVesselRoles);
                }
            }
        }
        /// <summary>
        /// Another count carried with the entity, updated through the same dirty-marking setter
        /// pattern.
        /// </summary>
        public Int32 MappedVesselCount
        {
            get
            {
                return Entity != null ? Entity.MappedVesselCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedVesselCount, value))
                    {
                        Entity.MappedVesselCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedVesselCount);
                }
            }
        }
        
        /// <summary>
        /// Creates a new empty entity to wrap and passes true where the other constructor passes
        /// false; OnInitialised then runs on default values, so the descriptions stay null and both
        /// counts become 0.
        /// </summary>
        public InspectionTypeSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new Contracts.Custom.Inspections.InspectionTypeSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        
        /// <summary>
        /// Builds the display-only state from the entity's current values. The writes to
        /// MappedRolesCount and MappedRanksCount go through their setters, so they take the same
        /// AddConditionalIsDirty path as an edit would.
        /// </summary>
        void OnInitialised()
        {         
            // Plain string equality, so only the exact single letters "V" and "O" are recognised.
            if (this.VrpApplicableFor == "V")
            {
                VrpApplicableForName = "Vessel";
            }
            else if (this.VrpApplicableFor == "O")
            {
                VrpApplicableForName = "Office";
            }

            // For example, IntervalMonths 6 with a unit key that resolves gives "6 " followed by
            // that unit's description; IntervalMonths 0 gives null and the unit is never looked
            // up.
            DefIntervalDesc = IntervalMonths > 0 ? IntervalMonths.ToString() + " " + GetDesc(DefIntervalUnit) : null;
            // Same rule for the initial interval; a positive interval with a blank unit still gets
            // a text, using the Days description.
            InitialIntervalDesc = InitialInterval > 0 ? InitialInterval.ToString() + " " + GetDesc(InitialIntervalUnit) : null;
            // Converts a missing count into 0 so a bound view shows a number rather than an empty
            // value.
            if (!MappedRolesCount.HasValue)
            {
                MappedRolesCount = 0;
            }
            if (!MappedRanksCount.HasValue)
            {
                MappedRanksCount = 0;
            }
            // The text is set only for an explicit true; false and null both leave it null, which
            // is also when CanNavigateToMappedOfficeRoles allows navigation.
            OfficeRoleCountDescription = (this.IsApplicableForAllOfficeRoles.HasValue && this.IsApplicableForAllOfficeRoles.Value) ? "All Office Roles" : null;

            VesselRoleCountDescription = (this.IsApplicableForAllVesselRoles.HasValue && this.IsApplicableForAllVesselRoles.Value) ? "All Vessel Roles" : null;

            // Runs last, after the flag properties hold their entity values, because each row
            // copies its value when it is created.
            UpdateCheckBoxList();
        }

        /// <summary>
        /// Each command is built on first read and cached, so bindings share one instance for the
        /// wrapper's lifetime until Cleanup clears the field.
        /// </summary>
        public RelayCommand NavigateVesselTypesCommand
        {
            get { return _navigateVesselTypesCommand ?? (_navigateVesselTypesCommand = new RelayCommand(this.NavigateVesselTypeView)); }
        }
        
        public RelayCommand NavigateVesselCommand
        {
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(this.NavigateVessel)); }
        }

        public RelayCommand ViewMappedQuestionsCommand
        {
            get { return _viewMappedQuestionsCommand ?? (_viewMappedQuestionsCommand = new RelayCommand(this.ViewMappedQuestions)); }
        }

        public RelayCommand NavigateToMappedOfficeRolesCommand
        {
            // Built with a can-execute check, so the command is disabled while the type applies to
            // all office roles.
            get { return _navigateToMappedOfficeRolesCommand ?? (_navigateToMappedOfficeRolesCommand = new RelayCommand(this.NavigateToMappedOfficeRoles, this.CanNavigateToMappedOfficeRoles)); }
        }

        public RelayCommand NavigateToMappedVesselRolesCommand
        {
            // Pairs NavigateToMappedVesselRoles with its can-execute check, which disables the
            // command while the type applies to all vessel roles.
            get { return _navigateTomappedVesselRolesCommand ?? (_navigateTomappedVesselRolesCommand = new RelayCommand(this.NavigateToMappedVesselRoles, this.CanNavigateToMappedVesselRoles)); }
        }

        /// <summary>
        /// Turns an interval unit key into display text. TryGetEnumById gives null when the key
        /// matches no InspIntervalUnit, and then, as for a null or whitespace key, the Days
        /// description is returned, so the method always yields the description of some unit.
        /// </summary>
        string GetDesc(string keyValue)
        {
            if (!string.IsNullOrWhiteSpace(keyValue))
            {
                var intervalMonths = EnumsHelper.TryGetEnumById<InspIntervalUnit>(keyValue);

                if (intervalMonths != null)
                {
                    // The cast unwraps the lookup result only after the null check has ruled out
                    // an unmatched key.
                    return EnumsHelper.GetDescription<InspIntervalUnit>((InspIntervalUnit)intervalMonths);
                }
            }

            return EnumsHelper.GetDescription<InspIntervalUnit>(InspIntervalUnit.Days);
        }

        /// <summary>
        /// Creates the collection only when none exists and then appends all thirteen rows in a
        /// fixed order. A second call would add another thirteen rows rather than replace them, so
        /// it relies on running once per wrapper.
        /// </summary>
        void UpdateCheckBoxList()
        {
            if (_checkBoxList == null)
            {
                // Goes through the CheckBoxList setter, so a bound view is told about the new
                // collection before rows are added.
                CheckBoxList = new SpecialisedObservableCollection<InspectionTypeFlagDetailsViewModel>(base.NavigationContext);
            }

            // Each row is given a label and the flag's current value; later changes to the entity
            // property are not pushed into existing rows by this class.
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Required Next Due Date", IsRequiredNextDueDate));
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "User Can Modify Next Due Date", IsNextDueDateEditable));
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Root & Direct Cause is required before clearing the finding", IsRootDirectCause));
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Activate Chapter Reference Number", IsActivateChapterReferenceNumber));
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Conducted by Office", ConductByOfficeOrThirdParty));
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Conducted by Ship Staff", ApplicableForShipStaff));
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Conducted by Third Party", ApplicableForThirdParty));
            // The integer fields VrpOther1 and VrpOther2 are turned into booleans here by
            // comparing them with 1.
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Rating Applicable", VrpOther1 == 1));
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Add Inspection through Application", VrpOther2 == 1));
            // VrpOther3 is treated as a marker string, not a number, unlike the two fields before
            // it.
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Used in Mobile Application", VrpOther3 == "MOBAPP"));
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Activate Company Reply", IsActivateCompanyReply));
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Remove Next Due Date on Inspection Closure", RemoveNextDueDateAfterClosed));
            CheckBoxList.Add(new InspectionTypeFlagDetailsViewModel(base.NavigationContext, "Attachments are mandatory on Inspection Closure", IsAttachmentMandatory));
        }

        /// <summary>
        /// Opens the mapped questions dialog and passes only the VrpId, so the dialog has to
        /// identify the inspection type from that value alone.
        /// </summary>
        private void ViewMappedQuestions()
        {
            base.VMService.ModuleNavigationService.MarineMaintenance.NavigateViewMappedQuestionsDialogView(base.NavigationContext, new MarineMaintenanceParameter { VrpId = this.VrpId });
        }

        /// <summary>
        /// The mapped roles are listed only when the type is not applicable to all roles of that
        /// kind; otherwise the "All ... Roles" text stands in for the list.
        /// </summary>
        private bool CanNavigateToMappedVesselRoles()
        {
            return IsApplicableForAllVesselRoles != true;
        }

        /// <summary>
        /// bool? compared with true: the result is true for false and for null, so only an explicit
        /// "all office roles" disables the command.
        /// </summary>
        private bool CanNavigateToMappedOfficeRoles()
        {
            return IsApplicableForAllOfficeRoles != true;
        }

        /// <summary>
        /// Opens the shared mapped roles dialog with IsShowRolesGrid false, which is what tells it
        /// apart from the office role entry point.
        /// </summary>
        private void NavigateToMappedVesselRoles()
        {
            MarineMaintenanceParameter parameter = new MarineMaintenanceParameter();
            // A new wrapper around the same entity object is passed as the shared object, with
            // isStartMarkingDirty false; its constructor runs OnInitialised again, so it gets its
            // own derived text and flag rows.
            parameter.SharedObject = new InspectionTypeSearchResponseViewModel(this.Entity, base.NavigationContext, false);
            parameter.VrpId = VrpId;
            // false here and true in NavigateToMappedOfficeRoles; both methods otherwise build the
            // same parameter and call the same dialog.
            parameter.IsShowRolesGrid = false;

            base.VMService.ModuleNavigationService.MarineMaintenance.NavigateToInspectionTypeMappedRolesDialog(base.NavigationContext, parameter);
        }

        /// <summary>
        /// Office role entry point to the same dialog, passing IsShowRolesGrid true.
        /// </summary>
        private void NavigateToMappedOfficeRoles()
        {
            MarineMaintenanceParameter parameter = new MarineMaintenanceParameter();
            parameter.SharedObject = new InspectionTypeSearchResponseViewModel(this.Entity, base.NavigationContext, false);
            parameter.VrpId = VrpId;
            parameter.IsShowRolesGrid = true;

            base.VMService.ModuleNavigationService.MarineMaintenance.NavigateToInspectionTypeMappedRolesDialog(base.NavigationContext, parameter);
        }

        /// <summary>
        /// Picks a target from _vesselMappingEnabled: when set, it opens the add/edit inspection
        /// type view in view mode on its vessel mapping tab; otherwise it opens the read-only
        /// mapped vessel type view with only the VrpId.
        /// </summary>
        private void NavigateVesselTypeView()
        {
            if(_vesselMappingEnabled)
            {
                MarineMaintenanceParameter parameter = new MarineMaintenanceParameter();
                // ID comes from the base wrapper and identifies the parent record to the add/edit
                // view, alongside the VrpId.
                parameter.ParentId = ID;
                parameter.VrpId = this.VrpId;
                parameter.IsInViewMode = true;
                parameter.VesselMappingEnabled = this._vesselMappingEnabled;
                parameter.ShowVesselMappingTabSelected = true;
                base.VMService.ModuleNavigationService.MarineMaintenance.NavigateAddEditInspectionType(base.NavigationContext, parameter);

            }
            else
            {
                // This branch sends only the VrpId, without ParentId or the view-mode flags used
                // in the other branch.
                base.VMService.ModuleNavigationService.MarineMaintenance.NavigateInspectionMappedVesselTypeView(base.NavigationContext, new MarineMaintenanceParameter { VrpId = this.VrpId });
            }
        }

        /// <summary>
        /// Always opens the add/edit view on the vessel mapping tab in view mode, with the same
        /// parameters as the enabled branch of NavigateVesselTypeView but whatever the flag's
        /// value; the flag is only forwarded.
        /// </summary>
        private void NavigateVessel()
        {
            MarineMaintenanceParameter parameter = new MarineMaintenanceParameter();
            parameter.ParentId = ID;
            parameter.VrpId = this.VrpId;
            parameter.IsInViewMode = true;
            parameter.VesselMappingEnabled = this._vesselMappingEnabled;
            parameter.ShowVesselMappingTabSelected = true;
            base.VMService.ModuleNavigationService.MarineMaintenance.NavigateAddEditInspectionType(base.NavigationContext, parameter);
        }

        /// <summary>
        /// Releases the flag rows and drops cached commands, then calls base.Cleanup last so the
        /// base wrapper is torn down after this class's own state.
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up the row collection through its own Cleanup before releasing the reference;
            // the field is checked directly so the property setter does not raise a notification
            // during teardown.
            if (_checkBoxList != null)
            {
                _checkBoxList.Cleanup();
                _checkBoxList = null;
            }
            // A command property read after this point builds a new command, because the getters
            // recreate any null backing field.
            _viewMappedQuestionsCommand = null;
            _navigateToMappedOfficeRolesCommand = null;
            _navigateTomappedVesselRolesCommand = null;
            _navigateVesselCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Display-only text with no entity behind it: the setter never marks the wrapper dirty and
        /// notifies on every assignment.
        /// </summary>
        public string DefIntervalDesc
        {
            get { return _defIntervalDesc; }
            set
            {
                _defIntervalDesc = value;
                RaisePropertyChanged(() => DefIntervalDesc);
            }
        }

        /// <summary>
        /// Display-only like DefIntervalDesc; null when InitialInterval is 0 or less.
        /// </summary>
        public string InitialIntervalDesc
        {
            get { return _initialIntervalDesc; }
            set
            {
                _initialIntervalDesc = value;
                RaisePropertyChanged(() => InitialIntervalDesc);
            }
        }

        /// <summary>
        /// Replacing the collection raises a notification but does not clean up the previous
        /// instance; UpdateCheckBoxList and Cleanup are what manage its lifetime.
        /// </summary>
        public SpecialisedObservableCollection<InspectionTypeFlagDetailsViewModel> CheckBoxList
        {
            get { return _checkBoxList; }
            set
            {
                _checkBoxList = value;
                RaisePropertyChanged(() => CheckBoxList);
            }
        }

        /// <summary>
        /// Holds "Vessel", "Office" or null, as set by OnInitialised from VrpApplicableFor.
        /// </summary>
        public string VrpApplicableForName
        {
            get { return _vrpApplicableForName; }
            set
            {
                _vrpApplicableForName = value;
                RaisePropertyChanged(() => VrpApplicableForName);
            }
        }

        /// <summary>
        /// Either "All Office Roles" or null; a view can show this text in place of a role count
        /// when the type applies to all office roles.
        /// </summary>
        public string OfficeRoleCountDescription
        {
            get { return _officeRoleCountDescription; }
            set
            {
                _officeRoleCountDescription = value;
                RaisePropertyChanged(() => OfficeRoleCountDescription);
            }
        }

        /// <summary>
        /// Either "All Vessel Roles" or null, set from IsApplicableForAllVesselRoles in the same
        /// way.
        /// </summary>
        public string VesselRoleCountDescription
        {
            get { return _vesselRoleCountDescription; }
            set
            {
                _vesselRoleCountDescription = value;
                RaisePropertyChanged(() => VesselRoleCountDescription);
            }
        }
    }
}
