using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one VesselDischargeDetailsResponse for display. Properties that read and write Entity
    /// take part in dirty tracking. Properties backed by private fields are view state only: they
    /// are never written to the entity and never mark it dirty.
    /// </summary>
    public class VesselDischargeDetailsResponseViewModel : BaseEntityWrapper<VesselDischargeDetailsResponse>
    {
        /// <summary>
        /// View-state fields below are not part of the wrapped response and are not included in
        /// dirty tracking.
        /// </summary>
        private EnvironmentLogbookDischargeEventViewModel _tankTypeList;
        private string _logbookTypeId;
        private string _vesselName;
        private DateTime? _vesselBuildDate;
        private bool _isBunkerEvent;
        private UserMenuItem _selectedVessel;
        private string _parentNavId;
        private string _dischargeDescription;
        private string _dischargeMethodDescription;
        /// <summary>
        /// Set only by OnInitialised, from StatusId and IsDeleted.
        /// </summary>
        private KPI _dischargeStatusColor;
        private string _dischargeStatus;
        private string _dischargeStatusDescription;
        private bool _isEditable;
        private bool _hasSubmitRight;
        private bool _isLogbookActivated;
        private string _navigationParentId;
        private string _navigationActivityId;
        private WorkFlowFunctionalityEnum _workFlowFunctionalityType;
        private string _templateId;
        /// <summary>
        /// A plain auto-property. It raises no PropertyChanged and is not stored on the entity, so
        /// bindings do not see later changes.
        /// </summary>
        public string VesselId { get; set; }

        public EnvironmentLogbookDischargeEventViewModel TankTypeList
        {
            get { return _tankTypeList; }
            set { Set(() => TankTypeList, ref _tankTypeList, value); }
        }

        public string LogbookTypeId
        {
            get { return _logbookTypeId; }
            set { Set(() => LogbookTypeId, ref _logbookTypeId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public DateTime? VesselBuildDate
        {
            get { return _vesselBuildDate; }
            set { Set(() => VesselBuildDate, ref _vesselBuildDate, value); }
        }

        public bool IsBunkerEvent
        {
            get { return _isBunkerEvent; }
            set { Set(() => IsBunkerEvent, ref _isBunkerEvent, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public string ParentNavId
        {
            get { return _parentNavId; }
            set
            {
                Set(() => ParentNavId, ref _parentNavId, value);
            }
        }
        public string DischargeDescription
        {
            get { return _dischargeDescription; }
            set { Set(() => DischargeDescription, ref _dischargeDescription, value); }
        }

        public string DischargeMethodDescription
        {
            get { return _dischargeMethodDescription; }
            set { Set(() => DischargeMethodDescription, ref _dischargeMethodDescription, value); }
        }

        public KPI DischargeStatusColor
        {
            get { return _dischargeStatusColor; }
            set { Set(() => DischargeStatusColor, ref _dischargeStatusColor, value); }
        }

        public string DischargeStatus
        {
            get { return _dischargeStatus; }
            set { Set(() => DischargeStatus, ref _dischargeStatus, value); }
        }

        public string DischargeStatusDescription
        {
            get { return _dischargeStatusDescription; }
            set { Set(() => DischargeStatusDescription, ref _dischargeStatusDescription, value); }
        }

        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

        public bool HasSubmitRight
        {
            get { return _hasSubmitRight; }
            set { Set(() => HasSubmitRight, ref _hasSubmitRight, value); }
        }

        public bool IsLogbookActivated
        {
            get { return _isLogbookActivated; }
            set { Set(() => IsLogbookActivated, ref _isLogbookActivated, value); }
        }

        public string NavigationParentId
        {
            get { return _navigationParentId; }
            set
            {
                Set(() => NavigationParentId, ref _navigationParentId, value);
            }
        }
        public string NavigationActivityId
        {
            get { return _navigationActivityId; }
            set
            {
                Set(() => NavigationActivityId, ref _navigationActivityId, value);
            }
        }
        public WorkFlowFunctionalityEnum WorkFlowFunctionalityType
        {
            get { return _workFlowFunctionalityType; }
            set { Set(() => WorkFlowFunctionalityType, ref _workFlowFunctionalityType, value); }
        }

        /// <summary>
        /// True only for the failure-serviced type when a linked service date is present. It is
        /// recomputed on each read, and no PropertyChanged is raised for it when DischargeType or
        /// LinkedServiceDate changes.
        /// </summary>
        public bool IsFailureServiced
        {
            get
            {
                // The enum is written with its full namespace because inside this class the name
                // DischargeType resolves to the nullable property of the same name.
                return DischargeType == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehFailureServiced && LinkedServiceDate != null;
            }
        }

        public string TemplateId
        {
            get { return _templateId; }
            set { Set(() => TemplateId, ref _templateId, value); }
        }

        /// <summary>
        /// Pattern for all entity-backed properties. With no entity, the getter returns the type
        /// default and the setter does nothing, raising no notification. With an entity, only a
        /// changed value is written and marks the model dirty, but PropertyChanged is raised on
        /// every set, even when the value is equal.
        /// </summary>
        public string VoyId
        {
            get { return Entity == null ? default(string) : Entity.VoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoyId);
                }
            }
        }
        public string Param1
        {
            get { return Entity == null ? default(string) : Entity.Param1; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Param1, value))
                    {
                        Entity.Param1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Param1);
                }
            }
        }


        /// <summary>
        /// Picks the approval workflow from the discharge type. When DischargeType is null, nothing
        /// is assigned. When the type matches neither the list nor the chain,
        /// WorkFlowFunctionalityType keeps its current value, which is the enum default on a new
        /// instance. Only OnInitialised calls this, so later changes to DischargeType do not change
        /// the workflow.
        /// </summary>
        private void SetWorkFlowFunctionalityType()
        {
            if (DischargeType.HasValue)
            {
                if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.PortWasteOrFisingGear) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehDirtyBallastDischarge) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehLowSulphurHSFOBunkering) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehWasteOilOnShoreFacility) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SeaWaterDischargeShortCode) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehEquipmentRepair) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehDiscoverDirtyFreshWater) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehDirtyFreshWaterDischarge) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehDamageClaimSurveyCommentOnShore) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehMissingDirtyFreshWater) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehOnboardIncineration) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehVesselInspectionCommentOnShore) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehProcedureCommiteeCommentDischargeAction) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehVesselInternalInspectionComment) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehOnlyLowSulphurMDOBunkering) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehWasteOilOutsideEmirates) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehMDOBunkering) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehPhotoTaken) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehAdditionalFieldPhotoTaken) ||
                   DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehComment))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_EnvironmentalKPI;
                }
                // This chain starts a new if rather than continuing the one above. It runs after
                // the list above and overwrites that choice for any type it matches.
                // SeaWaterDischargeShortCode appears in both, so it ends as
                // EnvironmentalLogbook_Submit_SeaWater, not the KPI workflow.
                if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.FuelConsumed))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_SFOCConsumptionReport;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SeaWaterDischargeShortCode))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_SeaWater;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BilgeWaterDischargeShortCode))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_BilgeWater;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BallastDischargeShortCode))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_Ballast;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Garbage))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_Garbage;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SluggedGarbage))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_SludgeOilGarbage;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BallastWaterLogbookAdminEntry))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_BallastAE;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.GarbageLogbookAdminEntry))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_GarbageAE;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BilgeWaterWaterLogbookAdminEntry))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_BilgeWaterAE;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SeaWaterLogbookAdminEntry))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_SeaWaterAE;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SludgeOilGarbageLogbookAdminEntry))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_SludgeOilGarbageAE;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SOx))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_SOx;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SOxLogbookAdminEntry))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_SOxAE;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.InWardBallast) ||
                    DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BallastDischargeOutWard))
                {
                    // Inward and outward ballast share one workflow.
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_Ballast_AHBV;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SoWAehFailureServiced))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_FailureServiced;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.ChangeOverHSFOToMDO))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_ChangeOverHSFOToMDO_AHBV;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.NavigationLog))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_NavigationLog_AHBV;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SWaCC))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_SWaCC;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.AHBVMEBunkering) ||
                         DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.AHBVGeBunkering))
                {
                    // Both bunkering kinds share one workflow. They are the same two types that
                    // set IsBunkerEvent.
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_Bunkering_AHBV;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BunkerSoundingPortDept))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EnvironmentalLogbook_Submit_BunkerSoundingPortDept_AHBV;
                }

            }
        }
        /// <summary>
        /// Drops the reference to the selected vessel before the base cleanup runs. The check
        /// avoids a redundant set when nothing is selected.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            base.Cleanup();
        }
        public string DischargeId
        {
            get { return Entity == null ? default(string) : Entity.DischargeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeId, value))
                    {
                        Entity.DischargeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeId);
                }
            }
        }
        /// <summary>
        /// Its description is shown only when PortName is blank.
        /// </summary>
        public DischargeMethod DischargeMethod
        {
            get { return Entity == null ? default(DischargeMethod) : Entity.DischargeMethod; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeMethod, value))
                    {
                        Entity.DischargeMethod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeMethod);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only. Setting the same instant with a different Kind,
        /// such as Utc over Unspecified, counts as unchanged and does not mark the model dirty.
        /// </summary>
        public DateTime StartDate
        {
            get { return Entity == null ? default(DateTime) : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        /// <summary>
        /// Clearing an already empty end date is no change: both sides box to null and
        /// Object.Equals returns true.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.EndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        /// <summary>
        /// Changing the type here does not recompute DischargeDescription, IsBunkerEvent or
        /// WorkFlowFunctionalityType. Those are derived only in OnInitialised.
        /// </summary>
        public DischargeType? DischargeType
        {
            get { return Entity == null ? default(DischargeType?) : Entity.DischargeType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeType);
                }
            }
        }
        public string Categories
        {
            get { return Entity == null ? default(string) : Entity.Categories; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Categories, value))
                    {
                        Entity.Categories = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Categories);
                }
            }
        }
        public string CategoryDesc
        {
            get { return Entity == null ? default(string) : Entity.CategoryDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CategoryDesc, value))
                    {
                        Entity.CategoryDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryDesc);
                }
            }
        }
        /// <summary>
        /// Equality on decimal compares numeric value, so setting 2.50 over a stored 2.5 counts as
        /// unchanged and does not mark the model dirty.
        /// </summary>
        public decimal DichargeQty
        {
            get { return Entity == null ? default(decimal) : Entity.DichargeQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DichargeQty, value))
                    {
                        Entity.DichargeQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DichargeQty);
                }
            }
        }
        public string ApproverFirstName
        {
            get { return Entity == null ? default(string) : Entity.ApproverFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApproverFirstName, value))
                    {
                        Entity.ApproverFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverFirstName);
                }
            }
        }
        public string ApproverLastName
        {
            get { return Entity == null ? default(string) : Entity.ApproverLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApproverLastName, value))
                    {
                        Entity.ApproverLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverLastName);
                }
            }
        }
        public string InitiatorRole
        {
            get { return Entity == null ? default(string) : Entity.InitiatorRole; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InitiatorRole, value))
                    {
                        Entity.InitiatorRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitiatorRole);
                }
            }
        }
        /// <summary>
        /// The status colour is driven by StatusId, not by this enum value, so setting Status alone
        /// leaves the displayed colour unchanged.
        /// </summary>
        public EnvironmentalStatus Status
        {
            get { return Entity == null ? default(EnvironmentalStatus) : Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public DateTime CreatedDate
        {
            get { return Entity == null ? default(DateTime) : Entity.CreatedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }
        public string PosId
        {
            get { return Entity == null ? default(string) : Entity.PosId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }
        public string GradeSpecification
        {
            get { return Entity == null ? default(string) : Entity.GradeSpecification; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GradeSpecification, value))
                    {
                        Entity.GradeSpecification = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GradeSpecification);
                }
            }
        }
        /// <summary>
        /// Nullable, so a missing fuel type reads as null rather than the first enum member.
        /// </summary>
        public OillGradeTypeSpecificationForVoyage? FuelType
        {
            get { return Entity == null ? default(OillGradeTypeSpecificationForVoyage?) : Entity.FuelType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FuelType, value))
                    {
                        Entity.FuelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelType);
                }
            }
        }
        public bool OilGradeTypeIsHighSulphur
        {
            get { return Entity == null ? default(bool) : Entity.OilGradeTypeIsHighSulphur; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OilGradeTypeIsHighSulphur, value))
                    {
                        Entity.OilGradeTypeIsHighSulphur = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilGradeTypeIsHighSulphur);
                }
            }
        }
        /// <summary>
        /// Together with a failure-serviced type, a non-null value here makes IsFailureServiced
        /// true.
        /// </summary>
        public DateTime? LinkedServiceDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.LinkedServiceDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LinkedServiceDate, value))
                    {
                        Entity.LinkedServiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedServiceDate);
                }
            }
        }
        /// <summary>
        /// Compared against the key text of EnvironmentalStatus values to choose the status colour.
        /// </summary>
        public string StatusId
        {
            get { return Entity == null ? default(string) : Entity.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        /// <summary>
        /// Copied into DischargeStatus at construction unless the entry is deleted.
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity == null ? default(string) : Entity.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string StatusDescription
        {
            get { return Entity == null ? default(string) : Entity.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        public bool IsApplicableForCopy
        {
            get { return Entity == null ? default(bool) : Entity.IsApplicableForCopy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsApplicableForCopy, value))
                    {
                        Entity.IsApplicableForCopy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApplicableForCopy);
                }
            }
        }
        public DateTime? MaxUpdatedUTCDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.MaxUpdatedUTCDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MaxUpdatedUTCDate, value))
                    {
                        Entity.MaxUpdatedUTCDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxUpdatedUTCDate);
                }
            }
        }
        /// <summary>
        /// When not blank, it replaces the method description in DischargeMethodDescription.
        /// </summary>
        public string PortName
        {
            get { return Entity == null ? default(string) : Entity.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        public string EventName
        {
            get { return Entity == null ? default(string) : Entity.EventName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EventName, value))
                    {
                        Entity.EventName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventName);
                }
            }
        }
        /// <summary>
        /// When not blank, it is appended to DischargeDescription at construction.
        /// </summary>
        public string GarbageDischargeType
        {
            get { return Entity == null ? default(string) : Entity.GarbageDischargeType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GarbageDischargeType, value))
                    {
                        Entity.GarbageDischargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GarbageDischargeType);
                }
            }
        }
        /// <summary>
        /// Setting this after construction does not switch the displayed status to "D" or recolour
        /// the entry. That mapping happens only in OnInitialised.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity == null ? default(bool) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public bool IsAttachmentRequired
        {
            get { return Entity == null ? default(bool) : Entity.IsAttachmentRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAttachmentRequired, value))
                    {
                        Entity.IsAttachmentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAttachmentRequired);
                }
            }
        }
        public string LogbookId
        {
            get { return Entity == null ? default(string) : Entity.LogbookId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogbookId, value))
                    {
                        Entity.LogbookId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookId);
                }
            }
        }
        public string LogbookName
        {
            get { return Entity == null ? default(string) : Entity.LogbookName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogbookName, value))
                    {
                        Entity.LogbookName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookName);
                }
            }
        }
        public string EntId
        {
            get { return Entity == null ? default(string) : Entity.EntId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EntId, value))
                    {
                        Entity.EntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntId);
                }
            }
        }
        /// <summary>
        /// With no entity this reads 0, which cannot be told apart from a stored code of 0.
        /// </summary>
        public int EntCode
        {
            get { return Entity == null ? default(int) : Entity.EntCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EntCode, value))
                    {
                        Entity.EntCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntCode);
                }
            }
        }
        public string ReportedBy
        {
            get { return Entity == null ? default(string) : Entity.ReportedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportedBy, value))
                    {
                        Entity.ReportedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedBy);
                }
            }
        }
        public string DischargeTypeId
        {
            get { return Entity == null ? default(string) : Entity.DischargeTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeTypeId, value))
                    {
                        Entity.DischargeTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeTypeId);
                }
            }
        }
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public VesselDischargeDetailsResponseViewModel(VesselDischargeDetailsResponse entity, INavigationContext context)
             : this(entity, context, true)
        {

        }
        /// <summary>
        /// The entity is supplied by the caller. isStartMarkingDirty is passed through to the base
        /// unchanged, and the derived display fields are filled from the entity straight away.
        /// </summary>
        public VesselDischargeDetailsResponseViewModel(VesselDischargeDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public VesselDischargeDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Builds a new, empty response as the entity. OnInitialised still reads its DischargeType,
        /// so that value has to be present on a new response.
        /// </summary>
        public VesselDischargeDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselDischargeDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so descriptions, status colour, IsBunkerEvent and the workflow type
        /// all stay at their defaults.
        /// </summary>
        public VesselDischargeDetailsResponseViewModel()
        {

        }

        private void OnInitialised()
        {
            // DischargeType must already hold a value. Reading Value of an empty nullable throws
            // InvalidOperationException, so every constructor that reaches this point needs an
            // entity with DischargeType set.
            DischargeDescription = EnumsHelper.GetDescription(DischargeType.Value);
            if (!string.IsNullOrWhiteSpace(GarbageDischargeType))
            {
                // Appends the garbage sub-type after a dash. A description "X" with
                // GarbageDischargeType "Y" becomes "X - Y". A blank sub-type adds nothing.
                DischargeDescription += " - " + GarbageDischargeType;
            }
            // Comparing the nullable type with == yields false when it is null, so an entry with
            // no type is never treated as a bunker event.
            IsBunkerEvent = DischargeType == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.AHBVMEBunkering ||
                            DischargeType == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.AHBVGeBunkering;

            // Must run after the base constructor has assigned the entity, since it reads
            // DischargeType through Entity.
            SetWorkFlowFunctionalityType();

            // These are one-off copies made at construction. Later changes to StatusShortCode,
            // StatusDescription, StatusId or IsDeleted do not refresh DischargeStatus,
            // DischargeStatusDescription or DischargeStatusColor.
            DischargeStatus = StatusShortCode;
            DischargeStatusDescription = StatusDescription;
            // This default covers a blank StatusId and any StatusId outside the branches below.
            // Only SubmittedByVessel and Approved move the colour away from Pending.
            DischargeStatusColor = KPI.Pending;
            if (!string.IsNullOrWhiteSpace(StatusId))
            {
                // These are plain ordinal string comparisons against the key text of each status.
                // Completed, Saved and Initiated land on the same colour as the default, so
                // removing those branches would not change the result.
                if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Completed))
                {
                    DischargeStatusColor = KPI.Pending;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Saved))
                {
                    DischargeStatusColor = KPI.Pending;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Initiated))
                {
                    DischargeStatusColor = KPI.Pending;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SubmittedByVessel))
                {
                    DischargeStatusColor = KPI.Warn;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved))
                {
                    DischargeStatusColor = KPI.Warn;
                }
            }
            // Must stay after the status checks so that deletion wins. A deleted entry always
            // shows status "D", the Deleted description and KPI.Good, whatever its StatusId says.
            if (IsDeleted)
            {
                DischargeStatus = "D";
                DischargeStatusDescription = EnumsHelper.GetDescription(EnvironmentalStatus.Deleted);
                DischargeStatusColor = KPI.Good;
            }
            // A non-blank port name takes precedence over the discharge method. For example, a
            // PortName of "Rotterdam" is shown as is, and only a blank or whitespace PortName
            // falls back to the method's description.
            DischargeMethodDescription = !string.IsNullOrWhiteSpace(PortName) ? PortName : EnumsHelper.GetDescription(DischargeMethod);
        }
    }
}
