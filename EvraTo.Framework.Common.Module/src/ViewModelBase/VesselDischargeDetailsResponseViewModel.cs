/*
 * Wraps a VesselDischargeDetailsResponse entity so that a view can show and edit one vessel
 * discharge record. Each data property reads from and writes to Entity. The getter falls back to a
 * default when Entity is null. The setter marks the record dirty only when the value really
 * changes. OnInitialised turns the raw entity values into display state: a discharge description,
 * a bunker flag, a workflow type, a status code with its text and colour, and a method
 * description. SetWorkFlowFunctionalityType supplies the workflow type during that pass. Because
 * OnInitialised reads DischargeType.Value, it needs Entity to be set and to carry a discharge
 * type.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDischargeDetailsResponseViewModel : BaseEntityWrapper<VesselDischargeDetailsResponse>
    {
        /// <summary>
        /// Backing fields for the view state. Most of them are filled from the entity when
        /// OnInitialised runs, not read directly from Entity.
        /// </summary>
        private EnvironmentLogbookDischargeEventViewModel _tankTypeList;
        private string _logbookTypeId;
        private string _vesselName;
        private DateTime? _vesselBuildDate;
        /// <summary>
        /// Stays false until OnInitialised sets it from DischargeType, so reading it before that
        /// call always gives false.
        /// </summary>
        private Boolean _isBunkerEvent = false;
        private UserMenuItem _selectedVessel;
        private string _parentNavId;
        private string _dischargeDescription;
        private string _dischargeMethodDescription;
        private KPI _dischargeStatusColor;
        private string _dischargeStatus;
        private string _dischargeStatusDescription;
        /// <summary>
        /// Editing and submitting start disabled, so nothing is editable or submittable until these
        /// are set to true.
        /// </summary>
        private bool _isEditable = false;
        private bool _hasSubmitRight = false;
        private bool _isLogbookActivated = false;
        private string _navigationParentId;
        private string _navigationActivityId;
        /// <summary>
        /// Undefined is kept when DischargeType is null or matches no branch in
        /// SetWorkFlowFunctionalityType.
        /// </summary>
        private WorkFlowFunctionalityEnum _workFlowFunctionalityType = WorkFlowFunctionalityEnum.Undefined;
        private string _templateId;

        /// <summary>
        /// True only when both conditions hold: the type is Failure and a linked service date is
        /// set. With no Entity, DischargeType and LinkedServiceDate both return null, so this is
        /// false.
        /// </summary>
        public bool IsFailureServiced
        {
            get => DischargeType == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Failure && LinkedServiceDate != null;
        }
        /// <summary>
        /// Maps the discharge type to a workflow type through the WorkFlowFunctionalityType
        /// property. It uses a long list of types that share RENTEVIA, then a separate Arrived
        /// check, then an else-if chain. A later match overwrites an earlier one. For example,
        /// Departed is first set to RENTEVIA and then to RENTEVIADeparted. A type that matches
        /// nothing leaves the earlier value in place.
        /// </summary>
        private void SetWorkFlowFunctionalityType()
        {
            // The DischargeType getter returns null when Entity is null. In that case, or when no
            // type is recorded, this method assigns nothing.
            if (DischargeType.HasValue)
            {
                // Every type in this list shares the RENTEVIA workflow. Departed is listed here too,
                // but the chain below then overrides it with RENTEVIADeparted.
                if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.ChangeOver) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BWP) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.PreArrivalDischarge)
                    || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Regeneration) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Departed) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.PreArrivalDischargeSlop) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BWT)
                     || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.PreArrivalDischargeRegeneration) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Disposal) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.MGPS)
                      || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OMSA) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BWM) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.MineDrainback) 
                      || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.DischargeTo3rdParty) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SewageTreatmentPlant) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.DischargeToTank)
                      || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.IGG) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.UWD) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.CleaningTanks) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.CleanglassPolishing))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.RENTEVIA;
                }

                // This check stands on its own rather than heading the else-if chain below.
                // Arrived matches none of the later branches, so RENTEVIAArrived survives.
                if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Arrived))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.RENTEVIAArrived;
                }

                // This chain runs after the RENTEVIA list, so each match here overrides an earlier
                // assignment. The types in this chain do not overlap with the RENTEVIA list except
                // Departed.
                if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Departed))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.RENTEVIADeparted;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Garbage))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.GarbageDischarge;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Oil))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.OilDischarge;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Incinerator))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.IncineratorDischarge;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BlackWater))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.BlackWaterDischarge;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BlackWaterTreated))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.BlackWaterTreatedDischarge;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.GreyWater))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.GreyWaterDischarge;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.ScrubberDrain))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.ScrubberDischarge;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.ClosedLoop))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.ScrubberDischargeClosedLoop;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Spentchemical))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.ScrubberDischargeSpentchemical;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.AdditionalOil))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.ScrubberDischargeAdditionalOil;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.BWMV))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.BWMV;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Food) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.OverboardDischargeOfGarbage))
                {
                    // Two discharge types lead to the same workflow here: Food and
                    // OverboardDischargeOfGarbage both become GarbageOverboardDischarge.
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.GarbageOverboardDischarge;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Failure))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.Failure;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.TankCleaning))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.TankCleaning;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.EguipmentStorage))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.EquipmentStorage;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.MachinerySpaceBilge))
                {
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.MachinarySpaceDischarge;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Bunkering) || DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Debunkering))
                {
                    // Bunkering and Debunkering share one workflow. They are the same pair that
                    // OnInitialised uses to set IsBunkerEvent.
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.Bunkering;
                }
                else if (DischargeType.Value.Equals(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.SludgeOilBilgeOil))
                {
                    // This is the last branch. Any type not named in the RENTEVIA list, the
                    // Arrived check or this chain keeps the current WorkFlowFunctionalityType.
                    WorkFlowFunctionalityType = WorkFlowFunctionalityEnum.SludgeOilBilgeWaterDiscetion;
                }
            }
        }

        /// <summary>
        /// Drops the reference to the selected vessel before the base class runs its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The vessel is cleared through its property, not the field. The guard skips that
            // assignment when nothing is selected.
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Every data property follows the same pattern. With no Entity, the getter returns a
        /// default and the setter does nothing. With an Entity, object.Equals compares the old and
        /// new values, so AddConditionalIsDirty runs only on a real change. PropertyChanged is
        /// still raised even when the value is unchanged.
        /// </summary>
        public DateTime StartDate
        {
            get => Entity == null ? default(DateTime) : Entity.StartDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bound controls refresh after any
                    // assignment.
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        /// <summary>
        /// Returns null when there is no Entity, so a view cannot tell a missing entity from an
        /// open-ended discharge.
        /// </summary>
        public DateTime? EndDate
        {
            get => Entity == null ? default(DateTime?) : Entity.EndDate;
            set
            {
                if( Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        /// <summary>
        /// The workflow type, bunker flag and description that depend on this value are derived in
        /// OnInitialised. This setter does not update them.
        /// </summary>
        public DischargeType? DischargeType
        {
            get => Entity == null ? default(DischargeType?) : Entity.DischargeType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeType);
                }
            }
        }
        /// <summary>
        /// Returns zero when there is no Entity. Because decimal equality compares values and not
        /// scale, changing 1.0 to 1.00 does not mark the record dirty.
        /// </summary>
        public decimal DichargeQty
        {
            get => Entity == null ? decimal.Zero : Entity.DichargeQty;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DichargeQty, value))
                    {
                        Entity.DichargeQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DichargeQty);
                }
            }
        }
        /// <summary>
        /// Returns DateTime.MinValue, which is the default, when there is no Entity. The setter
        /// still lets the value be changed and marked dirty.
        /// </summary>
        public DateTime CreatedDate
        {
            get => Entity == null ? default(DateTime) : Entity.CreatedDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }
        /// <summary>
        /// Nullable, so a discharge can carry no fuel grade at all. Like the other properties, it
        /// returns null when Entity is null.
        /// </summary>
        public OillGradeTypeSpecificationForVoyage? FuelType
        {
            get => Entity == null ? default(OillGradeTypeSpecificationForVoyage?) : Entity.FuelType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuelType, value))
                    {
                        Entity.FuelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelType);
                }
            }
        }
        /// <summary>
        /// IsFailureServiced reads this value. Setting it on a Failure discharge turns that flag
        /// true on the next read.
        /// </summary>
        public DateTime? LinkedServiceDate
        {
            get => Entity == null ? default(DateTime?) : Entity.LinkedServiceDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedServiceDate, value))
                    {
                        Entity.LinkedServiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedServiceDate);
                }
            }
        }

        /// <summary>
        /// Kept as a nullable UTC timestamp. Like the other properties, a change to it marks the
        /// record dirty.
        /// </summary>
        public DateTime? MaxUpdatedUTCDate
        {
            get => Entity == null ? default(DateTime?) : Entity.MaxUpdatedUTCDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxUpdatedUTCDate, value))
                    {
                        Entity.MaxUpdatedUTCDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxUpdatedUTCDate);
                }
            }
        }


        /// <summary>
        /// Builds all derived display state from the entity values. DischargeType must have a
        /// value, because calling .Value on a null nullable throws InvalidOperationException before
        /// any field is set.
        /// </summary>
        private void OnInitialised()
        {
            // The enum description is the base text. A garbage subtype, if present, is appended to
            // it next.
            DischargeDescription = EnumsHelper.GetDescription<DischargeType>(DischargeType.Value);

            if (!string.IsNullOrWhiteSpace(GarbageDischargeType))
            {
                // With a description D and a garbage type T, the result is "D - T". A blank or
                // whitespace-only garbage type leaves D unchanged.
                DischargeDescription = DischargeDescription + " - " + GarbageDischargeType;
            }

            // Comparing a nullable to an enum constant is false when the value is null, so only
            // these two types set the flag.
            IsBunkerEvent = (DischargeType == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Bunkering)
                || (DischargeType == EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType.Debunkering);

            // Runs after the description and the bunker flag are set, but before the status block.
            // The workflow type does not depend on the status.
            SetWorkFlowFunctionalityType();

            // The short code and the description are copied straight from the status fields. The
            // colour starts as NEUTRAL, so a blank or unknown StatusId keeps that colour.
            DischargeStatus = StatusShortCode;
            DischargeStatusDescription = StatusDescription;
            DischargeStatusColor = KPI.NEUTRAL;

            // Each StatusId is compared with the key value string of an EnvironmentalStatus
            // member. Draft, Reopened and Submitted stay NEUTRAL, while Approved and
            // OutForApproval become Good.
            if (!string.IsNullOrWhiteSpace(StatusId))
            {
                if (StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Draft))
                {
                    DischargeStatusColor = KPI.NEUTRAL;
                }
                else if (StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Reopened))
                {
                    DischargeStatusColor = KPI.NEUTRAL;
                }
                else if (StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Submitted))
                {
                    DischargeStatusColor = KPI.NEUTRAL;
                }
                else if (StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.Approved))
                {
                    DischargeStatusColor = KPI.Good;
                }
                else if (StatusId == EnumsHelper.GetKeyValue<EnvironmentalStatus>(EnvironmentalStatus.OutForApproval))
                {
                    DischargeStatusColor = KPI.Good;
                }
            }

            // Runs after the status block, so a deleted record shows code "D", the Deleted
            // description and a POOR colour, whatever its StatusId is.
            if (IsDeleted)
            {
                DischargeStatus = "D";
                DischargeStatusDescription = EnumsHelper.GetDescription<EnvironmentalStatus>(EnvironmentalStatus.Deleted);
                DischargeStatusColor = KPI.POOR;
            }

            // A non-blank port name takes priority as the method text. Otherwise the description
            // of the DischargeMethod enum is shown.
            DischargeMethodDescription = (!string.IsNullOrWhiteSpace(PortName)) ? PortName : EnumsHelper.GetDescription(DischargeMethod);
        }
    }
}
