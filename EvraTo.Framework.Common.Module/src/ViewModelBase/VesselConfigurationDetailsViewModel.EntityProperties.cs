/*
 * Wraps a vessel configuration entity for binding. The constructors chain into the base wrapper
 * with either a supplied entity or a freshly created one, and every property reads and writes
 * through to Entity. With no entity wrapped, each getter falls back to null, false or zero, and
 * each setter does nothing. With an entity present, a setter stores the value and calls
 * AddConditionalIsDirty only when object.Equals reports a difference, but it raises the change
 * notification on every assignment. The two overrides at the end supply fixed message text for a
 * successful save and a successful create.
 */
using System;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// A wrapper around an <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails"/> object
    /// </summary>    
    public partial class VesselConfigurationDetailsViewModel : BaseEntityWrapper<VesselConfigurationDetails>
    {
        #region Constructors        

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselConfigurationDetailsViewModel"/> class with specified <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails"/>.
        /// </summary>
        /// <param name="entity">The <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails"/> object to use</param>
        /// <param name="context">The <see cref="INavigationContext"/></param>
        public VesselConfigurationDetailsViewModel(EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselConfigurationDetailsViewModel"/> class with specified <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails"/>, and whether or not to instantly mark the instance as dirty. 
        /// </summary>
        /// <param name="entity">The <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails"/> object to use</param>
        /// <param name="context">The <see cref="INavigationContext"/></param>
        /// <param name="isStartMarkingDirty">Whether or not to mark new entities as dirty</param>
        public VesselConfigurationDetailsViewModel(EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselConfigurationDetailsViewModel"/> class with an empty <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails"/>
        /// </summary>
        /// <param name="context">The <see cref="INavigationContext"/></param>
        public VesselConfigurationDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselConfigurationDetailsViewModel"/> class with an empty <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails"/>, and whether or not to instantly mark the instance as dirty. 
        /// </summary>
        /// <param name="context">The <see cref="INavigationContext"/></param>
        /// <param name="isStartMarkingDirty">Whether or not to mark new entities as dirty</param>
        public VesselConfigurationDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselConfigurationDetailsViewModel"/> class.
        /// </summary>
        public VesselConfigurationDetailsViewModel()
            : base()
        {
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.VesselId"/> property value.
        /// </summary>
        public System.String VesselId
        {
            get
            {
                // Because this is a string, the fallback with no entity is null rather than an
                // empty string, so a caller cannot tell a missing entity from a null id on a
                // present one.
                return (Entity == null) ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal.
                    // Assigning "A" over "A", or null over null, therefore skips both the store
                    // and the dirty call.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the branch above was skipped, so bindings are
                    // notified on every assignment, changed or not.
                    RaisePropertyChanged(nameof(VesselId));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.HasHotelDefectManager"/> property value.
        /// </summary>
        public System.Boolean HasHotelDefectManager
        {
            get
            {
                // With no entity, this reads as false, which is the same result as an entity whose
                // flag is off.
                return (Entity == null) ? false : Entity.HasHotelDefectManager;
            }
            set
            {
                // When Entity is null the assignment is discarded without a notification, so a
                // later read still returns false whatever was assigned.
                if (Entity != null)
                {
                    // The bools are boxed for object.Equals, which compares their values: setting
                    // true over true skips the store and the dirty call.
                    if (!object.Equals(Entity.HasHotelDefectManager, value))
                    {
                        Entity.HasHotelDefectManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(HasHotelDefectManager));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.HasEngineLogBook"/> property value.
        /// </summary>
        public System.Boolean HasEngineLogBook
        {
            get
            {
                return (Entity == null) ? false : Entity.HasEngineLogBook;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasEngineLogBook, value))
                    {
                        // The store comes before the dirty call, so Entity already holds the new
                        // value when AddConditionalIsDirty runs.
                        Entity.HasEngineLogBook = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(HasEngineLogBook));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.VseId"/> property value.
        /// </summary>
        public System.String VseId
        {
            get
            {
                // This has the same null fallback as VesselId. The two ids are stored
                // independently, and setting one leaves the other untouched.
                return (Entity == null) ? null : Entity.VseId;
            }
            set
            {
                if (Entity != null)
                {
                    // A change from null to an empty string counts as a difference, because
                    // object.Equals(null, "") is false, so it is stored and the dirty hook is
                    // called.
                    if (!object.Equals(Entity.VseId, value))
                    {
                        Entity.VseId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(VseId));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.IsEnableJobSurveyCode"/> property value.
        /// </summary>
        public System.Boolean IsEnableJobSurveyCode
        {
            get
            {
                return (Entity == null) ? false : Entity.IsEnableJobSurveyCode;
            }
            set
            {
                if (Entity != null)
                {
                    // Only a real flip, false to true or true to false, reaches the store and the
                    // dirty call. Repeated assignments of the same value only re-raise the
                    // notification.
                    if (!object.Equals(Entity.IsEnableJobSurveyCode, value))
                    {
                        Entity.IsEnableJobSurveyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(IsEnableJobSurveyCode));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.IsEnableBelvitoCatalogue"/> property value.
        /// </summary>
        public System.Boolean IsEnableBelvitoCatalogue
        {
            get
            {
                // The false fallback means a wrapper with no entity reports this option as
                // disabled.
                return (Entity == null) ? false : Entity.IsEnableBelvitoCatalogue;
            }
            set
            {
                // Both the entity check and the equality check must pass before the store happens,
                // and the notification still needs the entity check to pass.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsEnableBelvitoCatalogue, value))
                    {
                        Entity.IsEnableBelvitoCatalogue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(IsEnableBelvitoCatalogue));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.HasAccessToVLink"/> property value.
        /// </summary>
        public System.Boolean HasAccessToVLink
        {
            get
            {
                return (Entity == null) ? false : Entity.HasAccessToVLink;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasAccessToVLink, value))
                    {
                        Entity.HasAccessToVLink = value;
                        AddConditionalIsDirty();
                    }
                    // The string comes from nameof, so renaming the property keeps the
                    // notification name in step with it.
                    RaisePropertyChanged(nameof(HasAccessToVLink));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.HasAccessToWorkPlanningMenu"/> property value.
        /// </summary>
        public System.Boolean HasAccessToWorkPlanningMenu
        {
            get
            {
                return (Entity == null) ? false : Entity.HasAccessToWorkPlanningMenu;
            }
            set
            {
                // This setter has the same guards as the others, but it adds one more step on a
                // real change.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasAccessToWorkPlanningMenu, value))
                    {
                        Entity.HasAccessToWorkPlanningMenu = value;
                        AddConditionalIsDirty();
                        // Unlike the other setters here, this one calls an extra hook, and only on
                        // a real change. The hook runs after the store and the dirty call and
                        // before the notification, so it reads the new value from Entity, and
                        // bindings are notified only after it returns.
                        OnHasAccessToWorkPlanningMenuChanged();
                    }
                    // This is raised even on an assignment that changes nothing, and in that case
                    // the hook above did not run.
                    RaisePropertyChanged(nameof(HasAccessToWorkPlanningMenu));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.DonotShowServiceSparesInInventoryValueReport"/> property value.
        /// </summary>
        public System.Boolean DonotShowServiceSparesInInventoryValueReport
        {
            get
            {
                return (Entity == null) ? false : Entity.DonotShowServiceSparesInInventoryValueReport;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting false when the entity already holds false leaves both the entity and
                    // the dirty state as they were.
                    if (!object.Equals(Entity.DonotShowServiceSparesInInventoryValueReport, value))
                    {
                        Entity.DonotShowServiceSparesInInventoryValueReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(DonotShowServiceSparesInInventoryValueReport));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.EnableCargoBoilOffForConsumption"/> property value.
        /// </summary>
        public System.Boolean EnableCargoBoilOffForConsumption
        {
            get
            {
                // With no entity this reads as false, even directly after a set, because that set
                // was discarded.
                return (Entity == null) ? false : Entity.EnableCargoBoilOffForConsumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnableCargoBoilOffForConsumption, value))
                    {
                        Entity.EnableCargoBoilOffForConsumption = value;
                        // The hook is called once per actual change, so toggling true, false, true
                        // from false calls it three times.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(EnableCargoBoilOffForConsumption));
                }
            }
        }


        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.HasAccessToEPermitMenu"/> property value.
        /// </summary>
        public System.Boolean HasAccessToEPermitMenu
        {
            get
            {
                return (Entity == null) ? false : Entity.HasAccessToEPermitMenu;
            }
            set
            {
                if (Entity != null)
                {
                    // Unlike the work planning menu flag, a change here triggers no extra hook,
                    // only the dirty call and the notification.
                    if (!object.Equals(Entity.HasAccessToEPermitMenu, value))
                    {
                        Entity.HasAccessToEPermitMenu = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(HasAccessToEPermitMenu));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.PMSWorkOrdersCanUseRiskAssessment"/> property value.
        /// </summary>
        public System.Boolean PMSWorkOrdersCanUseRiskAssessment
        {
            get
            {
                return (Entity == null) ? false : Entity.PMSWorkOrdersCanUseRiskAssessment;
            }
            set
            {
                // With Entity null the whole block is skipped, including the notification, so
                // nothing is told about the discarded value.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PMSWorkOrdersCanUseRiskAssessment, value))
                    {
                        Entity.PMSWorkOrdersCanUseRiskAssessment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(PMSWorkOrdersCanUseRiskAssessment));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.DefectCausationManadatory"/> property value.
        /// </summary>
        public System.Boolean DefectCausationManadatory
        {
            get
            {
                return (Entity == null) ? false : Entity.DefectCausationManadatory;
            }
            set
            {
                if (Entity != null)
                {
                    // Each defect flag is stored on its own: setting this one does not touch
                    // DefectCorrectiveActionManadatory or DefectRiskAndSafetyMandatory.
                    if (!object.Equals(Entity.DefectCausationManadatory, value))
                    {
                        Entity.DefectCausationManadatory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(DefectCausationManadatory));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.DefectCorrectiveActionManadatory"/> property value.
        /// </summary>
        public System.Boolean DefectCorrectiveActionManadatory
        {
            get
            {
                return (Entity == null) ? false : Entity.DefectCorrectiveActionManadatory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DefectCorrectiveActionManadatory, value))
                    {
                        Entity.DefectCorrectiveActionManadatory = value;
                        // The dirty call sits inside the change branch and before the
                        // notification, so by the time listeners are notified of a change the
                        // dirty call has already run.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(DefectCorrectiveActionManadatory));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.EnableHseAndSafetyPrecautionsInSWO"/> property value.
        /// </summary>
        public System.Boolean EnableHseAndSafetyPrecautionsInSWO
        {
            get
            {
                return (Entity == null) ? false : Entity.EnableHseAndSafetyPrecautionsInSWO;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is made against the value currently on Entity, not against a
                    // value cached in the wrapper. If Entity was set to true directly, assigning
                    // true here is a no-op.
                    if (!object.Equals(Entity.EnableHseAndSafetyPrecautionsInSWO, value))
                    {
                        Entity.EnableHseAndSafetyPrecautionsInSWO = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(EnableHseAndSafetyPrecautionsInSWO));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.RequiredEformForReportWorkDone"/> property value.
        /// </summary>
        public System.Boolean RequiredEformForReportWorkDone
        {
            get
            {
                return (Entity == null) ? false : Entity.RequiredEformForReportWorkDone;
            }
            set
            {
                if (Entity != null)
                {
                    // For example, if Entity holds false, setting true stores it, calls the dirty
                    // hook once, and then notifies. Setting true again only notifies.
                    if (!object.Equals(Entity.RequiredEformForReportWorkDone, value))
                    {
                        Entity.RequiredEformForReportWorkDone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(RequiredEformForReportWorkDone));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.DefectRiskAndSafetyMandatory"/> property value.
        /// </summary>
        public System.Boolean DefectRiskAndSafetyMandatory
        {
            get
            {
                return (Entity == null) ? false : Entity.DefectRiskAndSafetyMandatory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DefectRiskAndSafetyMandatory, value))
                    {
                        Entity.DefectRiskAndSafetyMandatory = value;
                        AddConditionalIsDirty();
                    }
                    // The notification uses this wrapper's property name, which matches the entity
                    // member that the setter writes.
                    RaisePropertyChanged(nameof(DefectRiskAndSafetyMandatory));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.CrewAcknowledgementMandatoryForToolboxTalk"/> property value.
        /// </summary>
        public System.Boolean CrewAcknowledgementMandatoryForToolboxTalk
        {
            get
            {
                return (Entity == null) ? false : Entity.CrewAcknowledgementMandatoryForToolboxTalk;
            }
            set
            {
                if (Entity != null)
                {
                    // Because the entity is compared directly, a value written to Entity behind
                    // the wrapper's back is still respected, and assigning that same value here
                    // does not mark anything dirty.
                    if (!object.Equals(Entity.CrewAcknowledgementMandatoryForToolboxTalk, value))
                    {
                        Entity.CrewAcknowledgementMandatoryForToolboxTalk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(CrewAcknowledgementMandatoryForToolboxTalk));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.ToolboxTalkCrewAcknowledgementWithPINPassword"/> property value.
        /// </summary>
        public System.Boolean ToolboxTalkCrewAcknowledgementWithPINPassword
        {
            get
            {
                return (Entity == null) ? false : Entity.ToolboxTalkCrewAcknowledgementWithPINPassword;
            }
            set
            {
                if (Entity != null)
                {
                    // This flag is stored independently of
                    // CrewAcknowledgementMandatoryForToolboxTalk; neither setter reads or changes
                    // the other.
                    if (!object.Equals(Entity.ToolboxTalkCrewAcknowledgementWithPINPassword, value))
                    {
                        Entity.ToolboxTalkCrewAcknowledgementWithPINPassword = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(ToolboxTalkCrewAcknowledgementWithPINPassword));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.ConsiderRiskFactorInJsaWorkflow"/> property value.
        /// </summary>
        public System.Boolean ConsiderRiskFactorInJsaWorkflow
        {
            get
            {
                return (Entity == null) ? false : Entity.ConsiderRiskFactorInJsaWorkflow;
            }
            set
            {
                // A null Entity short-circuits before object.Equals runs, so the comparison is
                // never made against a missing entity.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConsiderRiskFactorInJsaWorkflow, value))
                    {
                        Entity.ConsiderRiskFactorInJsaWorkflow = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(ConsiderRiskFactorInJsaWorkflow));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.NewTreeWithComponentHierarchy"/> property value.
        /// </summary>
        public System.Boolean NewTreeWithComponentHierarchy
        {
            get
            {
                // The wrapper keeps no copy of its own, so while an entity is present this getter
                // reflects the latest store at once and nothing needs resyncing.
                return (Entity == null) ? false : Entity.NewTreeWithComponentHierarchy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewTreeWithComponentHierarchy, value))
                    {
                        Entity.NewTreeWithComponentHierarchy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(NewTreeWithComponentHierarchy));
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails.InspectionVersionNoInt"/> property value.
        /// </summary>
        public System.Int32 InspectionVersionNoInt
        {
            get
            {
                // As an Int32, the fallback with no entity is 0, which cannot be told apart from
                // an entity that holds 0.
                return (Entity == null) ? 0 : Entity.InspectionVersionNoInt;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value: 3 over 3 is skipped, while 4 over
                    // 3 is stored and calls the dirty hook. No range check is made, so a negative
                    // number is stored as given.
                    if (!object.Equals(Entity.InspectionVersionNoInt, value))
                    {
                        Entity.InspectionVersionNoInt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(nameof(InspectionVersionNoInt));
                }
            }
        }

        #endregion Properties
        #region Methods

        #endregion Methods

        #region Base Overrides


        /// <summary>
        /// This returns a fixed message and does not read the entity argument. The interpolated
        /// string has no placeholders, so the text never varies.
        /// </summary>
        protected override String GetSuccessSaveMessage(VesselConfigurationDetails entity)
        {
            return $"Vessel configuration saved successfully.";
        }

        /// <summary>
        /// This returns the same text as the save override, so a create and an update report the
        /// same message.
        /// </summary>
        protected override String GetSuccessCreateMessage(VesselConfigurationDetails entity)
        {
            return $"Vessel configuration saved successfully.";
        }

        #endregion Base Overrides

    }
}
