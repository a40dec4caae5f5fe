/*
 * Exposes the fields of one GenericActivityDetail record as bindable properties that read from the
 * wrapped Entity and write back to it. Setters do nothing while there is no Entity, call
 * AddConditionalIsDirty only when the value really differs, and raise PropertyChanged on every set
 * that reaches an entity. Five flags (cargo, leisure, all-vessel, offshore and office template)
 * first hand the incoming value by ref to a Changing hook. A real RalIdType change calls
 * OnRalIdTypeChanged, which writes RagApplicableForPMSReschedule through that property's own
 * setter. The constructors that take a navigation context call OnInitialised once the base wrapper
 * holds the entity, and the lookup lists and the selected area live only on the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Editing model for one generic risk-assessment activity. The vessel-type flags decide which
    /// system areas are offered, and the office-template flag fills in a fixed default area.
    /// </summary>
    public partial class GenericActivityDetailViewModel : BaseEntityWrapper<GenericActivityDetail>
    {
        #region Properties

        /// <summary>
        /// Every property follows one pattern. When Entity is null the setter does nothing. Only a
        /// changed value marks the model dirty, but change notification is raised on every set.
        /// </summary>
        public string RagId
        {
            // Reads null when no entity is wrapped, so a bound field shows empty instead of
            // failing; the setter below likewise ignores input in that state.
            get => Entity?.RagId;
            set
            {
                if (Entity is not null)
                {
                    // Object.Equals compares string content ordinally, so null and an empty string
                    // differ: clearing a field whose stored value is null to "" still adds a dirty
                    // mark.
                    if (!Object.Equals(Entity.RagId, value))
                    {
                        Entity.RagId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagId);
                }
            }
        }

        public int RagRef
        {
            // With no entity the getter yields 0, which cannot be told apart here from a stored 0.
            get => Entity?.RagRef ?? 0;
            set
            {
                if (Entity is not null)
                {
                    // Object.Equals boxes both ints and compares them by value, so setting 12 over
                    // a stored 12 skips the dirty mark but still notifies.
                    if (!Object.Equals(Entity.RagRef, value))
                    {
                        Entity.RagRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagRef);
                }
            }
        }

        public string RagActivity
        {
            get => Entity?.RagActivity;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagActivity, value))
                    {
                        Entity.RagActivity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagActivity);
                }
            }
        }

        public int RagInterval
        {
            get => Entity?.RagInterval ?? 0;
            set
            {
                if (Entity is not null)
                {
                    // No range is enforced in this setter: 0 or a negative interval is stored as
                    // given.
                    if (!Object.Equals(Entity.RagInterval, value))
                    {
                        Entity.RagInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagInterval);
                }
            }
        }

        public bool RagIsCargoVessel
        {
            get => Entity?.RagIsCargoVessel ?? false;
            set
            {
                if (Entity is not null)
                {
                    // The hook runs before the compare, so SystemAreaId and RalIdType are cleared
                    // even when the flag is set to the value it already holds.
                    OnRagIsCargoVesselChanging(ref value);

                    // The compare and the store use value as the hook left it; because it is
                    // passed by ref the hook can replace it, and then the replaced value is what
                    // reaches Entity.
                    if (!Object.Equals(Entity.RagIsCargoVessel, value))
                    {
                        Entity.RagIsCargoVessel = value;
                        AddConditionalIsDirty();
                    }
                    // Raised after the compare so that bindings read back the stored value, which
                    // differs from what the control sent if the hook replaced it.
                    RaisePropertyChanged(() => RagIsCargoVessel);
                }
            }
        }

        public bool RagIsLeisureVessel
        {
            get => Entity?.RagIsLeisureVessel ?? false;
            set
            {
                if (Entity is not null)
                {
                    // Same order as RagIsCargoVessel: hook first, then compare and store whatever
                    // value the hook returns.
                    OnRagIsLeisureVesselChanging(ref value);

                    if (!Object.Equals(Entity.RagIsLeisureVessel, value))
                    {
                        Entity.RagIsLeisureVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsLeisureVessel);
                }
            }
        }

        public bool RagIsAllVessel
        {
            get => Entity?.RagIsAllVessel ?? false;
            set
            {
                if (Entity is not null)
                {
                    // The all-vessel hook runs on every set that reaches an entity, including one
                    // that repeats the current flag.
                    OnRagIsAllVesselChanging(ref value);

                    if (!Object.Equals(Entity.RagIsAllVessel, value))
                    {
                        Entity.RagIsAllVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsAllVessel);
                }
            }
        }

        public bool RagIsOffshore
        {
            get => Entity?.RagIsOffshore ?? false;
            set
            {
                if (Entity is not null)
                {
                    OnRagIsOffshoreChanging(ref value);

                    if (!Object.Equals(Entity.RagIsOffshore, value))
                    {
                        Entity.RagIsOffshore = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsOffshore);
                }
            }
        }

        public bool RagIsOfficeTemplate
        {
            get => Entity?.RagIsOfficeTemplate ?? false;
            set
            {
                if (Entity is not null)
                {
                    // The office-template hook also sees the value before the compare, so it runs
                    // even when the flag is set to the value it already holds.
                    OnRagIsOfficeTemplateChanging(ref value);

                    if (!Object.Equals(Entity.RagIsOfficeTemplate, value))
                    {
                        Entity.RagIsOfficeTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsOfficeTemplate);
                }
            }
        }

        public bool RagActive
        {
            get => Entity?.RagActive ?? false;
            set
            {
                // RagActive has no Changing hook, so setting it touches no other field.
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagActive, value))
                    {
                        Entity.RagActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagActive);
                }
            }
        }

        public string RagUpdatedSite
        {
            get => Entity?.RagUpdatedSite;
            set
            {
                if (Entity is not null)
                {
                    // Nothing in this setter fills the update fields automatically; they hold
                    // whatever string the caller assigns, null included.
                    if (!Object.Equals(Entity.RagUpdatedSite, value))
                    {
                        Entity.RagUpdatedSite = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagUpdatedSite);
                }
            }
        }

        public string RagUpdatedBy
        {
            get => Entity?.RagUpdatedBy;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RagUpdatedBy, value))
                    {
                        Entity.RagUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagUpdatedBy);
                }
            }
        }

        public string SystemAreaId
        {
            get => Entity?.SystemAreaId;
            set
            {
                if (Entity is not null)
                {
                    // Changing the area id leaves SystemAreaDescription untouched; the two are
                    // stored separately, and a caller must set both to keep them matched.
                    if (!Object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaDescription
        {
            get => Entity?.SystemAreaDescription;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.SystemAreaDescription, value))
                    {
                        Entity.SystemAreaDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }

        public bool RagApplicableForPMSReschedule
        {
            get => Entity?.RagApplicableForPMSReschedule ?? false;
            set
            {
                if (Entity is not null)
                {
                    // This flag can be set directly as well as through OnRalIdTypeChanged; the
                    // next real RalIdType change overwrites whatever was set here.
                    if (!Object.Equals(Entity.RagApplicableForPMSReschedule, value))
                    {
                        Entity.RagApplicableForPMSReschedule = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagApplicableForPMSReschedule);
                }
            }
        }

        public string RalIdType
        {
            get => Entity?.RalIdType;
            set
            {
                if (Entity is not null)
                {
                    if (!Object.Equals(Entity.RalIdType, value))
                    {
                        Entity.RalIdType = value;
                        AddConditionalIsDirty();

                        // This runs only on a real change, so re-setting the same type leaves
                        // RagApplicableForPMSReschedule as it is.
                        OnRalIdTypeChanged();
                    }
                    // OnRalIdTypeChanged runs first, so the RagApplicableForPMSReschedule
                    // notification, and any dirty mark it adds, come before this one.
                    RaisePropertyChanged(() => RalIdType);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the three-argument overload with isStartMarkingDirty true, so OnInitialised
        /// still runs exactly once.
        /// </summary>
        public GenericActivityDetailViewModel(GenericActivityDetail entity, Framework.Common.Services.INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// Every system area from the last completed load. It stays null until that load returns,
        /// and the vessel-type hooks refilter this list.
        /// </summary>
        private List<RiskAssessmentSystemAreaDetail> _result = null;
        /// <summary>
        /// Wraps an existing entity (isVirgin false). The model owns the entity and starts the
        /// lookup loads.
        /// </summary>
        public GenericActivityDetailViewModel(GenericActivityDetail entity, Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isNew: false, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnInitialised runs after the base constructor has stored the entity, so it and
            // anything it starts can read Entity.
            OnInitialised();
        }

        /// <summary>
        /// Applies the same default of true, chained to the new-entity overload.
        /// </summary>
        public GenericActivityDetailViewModel(Framework.Common.Services.INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Wraps a new blank entity (isVirgin true).
        /// </summary>
        public GenericActivityDetailViewModel(Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new GenericActivityDetail(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnInitialised here works on the freshly created entity rather than on a loaded
            // record.
            OnInitialised();
        }

        /// <summary>
        /// Entity stays null here and OnInitialised never runs, so nothing is loaded or validated.
        /// </summary>
        public GenericActivityDetailViewModel()
        {
            ///This constructor is just for the sake of design-time              
        }

        #endregion
        #region OnPropertyChanged Methods

        /// <summary>
        /// Reads RalIdType back through its getter after the setter has already written
        /// Entity.RalIdType, so it sees the new value; a type of "  " counts as blank and gives
        /// false.
        /// </summary>
        private void OnRalIdTypeChanged()
        {
            // Any non-blank type turns PMS reschedule on. Clearing the type, as every vessel hook
            // does, turns it off.
            RagApplicableForPMSReschedule = !string.IsNullOrWhiteSpace(RalIdType);
        }

        #endregion
        #region Additional Properties
        public List<Lookup> TypeList 
        {
            get => _typeList;
            // Set only stores the list and notifies; none of these lookup properties is written to
            // Entity or calls AddConditionalIsDirty.
            set => Set(() => TypeList, ref _typeList, value);
        }
        public SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail> SystemAreaList
        {
            get => _systemAreaList;
            // Replacing the collection notifies bindings, but adding or removing items inside it
            // does not pass through this setter.
            set => Set(() => SystemAreaList, ref _systemAreaList, value);
        }
        public SpecialisedObservableCollection<RiskAssessmentSystemAreaDetail> RiskAssessmentTypes
        {
            get => _riskAssessmentTypes;
            set => Set(() => RiskAssessmentTypes, ref _riskAssessmentTypes, value);
        }
        public RiskAssessmentSystemAreaDetail SelectedSystemArea
        {
            get => _selectedSystemArea;
            // Picking an area here does not copy its id into SystemAreaId; nothing in this setter
            // links the two.
            set => Set(() => SelectedSystemArea, ref _selectedSystemArea, value);
        }
        public string GenericSerialNo
        {
            get => _genericSerialNo;
            // Kept in a view-model field, so the serial number is not one of the entity's stored
            // fields.
            set => Set(() => GenericSerialNo, ref _genericSerialNo, value);
        }

        #endregion
        #region Methods
        #endregion
        #region Validations
        #endregion
    }
}
