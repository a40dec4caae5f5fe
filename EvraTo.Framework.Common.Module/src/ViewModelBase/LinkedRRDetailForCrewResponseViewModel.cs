/*
 * Exposes the fields of a linked crew requirement response record as bindable properties that read
 * from and write to the wrapped Entity inherited from BaseEntityWrapper. Every property follows
 * one pattern: the getter passes the entity's value through, or yields null when no entity is set,
 * and the setter writes only when an entity exists. A setter stores a value and calls
 * AddConditionalIsDirty only when Object.Equals reports a difference. It then raises a change
 * notification whether or not the value changed. The entity must be assigned before setters have
 * any effect, since assignments made while it is null are dropped.
 */
using System;
using System.Dynamic;
using EvraTo.Framework.Common.Module;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.ShipSure.DAL;
using SD.LLBLGen.Pro.ORMSupportClasses;
using CommonServiceLocator;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own; every value lives on the wrapped LinkedRRDetailForCrewResponse,
    /// so replacing the entity in the base class changes what all these properties return.
    /// </summary>
    public class LinkedRRDetailForCrewResponseViewModel  : BaseEntityWrapper<LinkedRRDetailForCrewResponse>
    {
        #region Properties

        public string RccId
        {
            // The null-conditional read returns null rather than throwing while no entity is
            // attached, so bindings can evaluate before a record is present.
            get { return Entity?.RccId; }
            set
            {
                // With no entity, the incoming value is discarded and no notification is raised,
                // so a view bound to this property keeps showing null.
                if (Entity != null)
                {
                    // Object.Equals handles nulls on either side, so null to null is treated as
                    // unchanged. String comparison is ordinal and case sensitive, so changing
                    // "abc" to "ABC" counts as a change and is written.
                    if (!Object.Equals(Entity.RccId, value))
                    {
                        Entity.RccId = value;

                        // Called only after the entity has been updated and only for a real
                        // change, so reassigning the current value does not go through the dirty
                        // handling.
                        AddConditionalIsDirty();
                    }
                    // Placed outside the equality check, so the notification fires on every
                    // assignment to an attached entity, including one that sets the same value.
                    // The expression form names the property without a string literal, so a rename
                    // keeps the two in step.
                    RaisePropertyChanged(() => RccId);
                }
            }
        }

        public string RequestId
        {
            get { return Entity?.RequestId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequestId, value))
                    {
                        Entity.RequestId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestId);
                }
            }
        }

        public string CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string BerthId
        {
            get { return Entity?.BerthId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string RankId
        {
            get { return Entity?.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankDescription
        {
            get { return Entity?.RankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankShortCode
        {
            get { return Entity?.RankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RequirementStatusId
        {
            get { return Entity?.RequirementStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequirementStatusId, value))
                    {
                        Entity.RequirementStatusId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequirementStatusId);
                }
            }
        }

        public string RequirementStatusDesc
        {
            get { return Entity?.RequirementStatusDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequirementStatusDesc, value))
                    {
                        Entity.RequirementStatusDesc = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequirementStatusDesc);
                }
            }
        }

        /// <summary>
        /// The nullable int is boxed for comparison, so setting 12 when the entity already holds 12
        /// skips the write, while going from 12 to null counts as a change.
        /// </summary>
        public int? ContractLength
        {
            get { return Entity?.ContractLength; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        /// <summary>
        /// Carries the unit for ContractLength separately; the two are set independently, so a
        /// caller changing both raises two notifications and makes up to two writes.
        /// </summary>
        public string ContractLengthUnit
        {
            get { return Entity?.ContractLengthUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractLengthUnit, value))
                    {
                        Entity.ContractLengthUnit = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }

        public DateTime? RequirementRaisedDate
        {
            get { return Entity?.RequirementRaisedDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs from the
                    // stored one solely in its Kind is treated as unchanged and is not written.
                    if (!Object.Equals(Entity.RequirementRaisedDate, value))
                    {
                        Entity.RequirementRaisedDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequirementRaisedDate);
                }
            }
        }

        /// <summary>
        /// Reads and writes the entity member of the same name, so the property and that member
        /// must be renamed together.
        /// </summary>
        public string RequirementManger
        {
            get { return Entity?.RequirementManger; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequirementManger, value))
                    {
                        Entity.RequirementManger = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequirementManger);
                }
            }
        }

        public DateTime? RequirementStartDate
        {
            get { return Entity?.RequirementStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequirementStartDate, value))
                    {
                        Entity.RequirementStartDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequirementStartDate);
                }
            }
        }

        /// <summary>
        /// The nullable bool gives three states, so moving from true or false to null is a change
        /// and is written, which lets the property be cleared back to null.
        /// </summary>
        public bool? IsRequirementCritical
        {
            get { return Entity?.IsRequirementCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsRequirementCritical, value))
                    {
                        Entity.IsRequirementCritical = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRequirementCritical);
                }
            }
        }

        /// <summary>
        /// Held as a single string, so any difference in the whole text, including order or
        /// spacing, counts as a change.
        /// </summary>
        public string Nationalities
        {
            get { return Entity?.Nationalities; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Nationalities, value))
                    {
                        Entity.Nationalities = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationalities);
                }
            }
        }

        /// <summary>
        /// Last of the wrapped fields. A new field added to the response type needs its own
        /// property written in this same shape to be read, written and notified through this
        /// wrapper.
        /// </summary>
        public string PlanningCell
        {
            get { return Entity?.PlanningCell; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PlanningCell, value))
                    {
                        Entity.PlanningCell = value;

                        AddConditionalIsDirty();
                    }
                    // As in every setter here, the notification follows the write, so a handler
                    // reading PlanningCell sees the new value.
                    RaisePropertyChanged(() => PlanningCell);
                }
            }
        }

        #endregion
    }
}
