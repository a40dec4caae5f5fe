/*
 * Presents a CrewContractSummary as bindable properties: identifiers, template and type text,
 * status, start and end dates, activity and cancellation flags, and pay-basis type fields. Each
 * property reads through Entity and falls back to its type's default when there is none. On write
 * it stores a differing value and calls AddConditionalIsDirty, and it raises a notification
 * whenever an entity is present. No constructor is declared, so instances are built through the
 * base class's parameterless constructor.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewContractSummaryViewModel : BaseEntityWrapper<CrewContractSummary>
    {
        /// <summary>
        /// Identifier strings compare ordinally and case-sensitively, so changing "v1" to "V1"
        /// counts as a change and calls AddConditionalIsDirty.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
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

        /// <summary>
        /// With no entity a write is dropped silently, and the next read still gives null.
        /// </summary>
        public string ContractId
        {
            get { return Entity != null ? Entity.ContractId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractId, value))
                    {
                        Entity.ContractId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractId);
                }
            }
        }

        /// <summary>
        /// Kept as plain text on the summary; the setter stores it without looking it up against
        /// any template.
        /// </summary>
        public string TemplateDescription
        {
            get { return Entity != null ? Entity.TemplateDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateDescription, value))
                    {
                        Entity.TemplateDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateDescription);
                }
            }
        }

        public string ContractType
        {
            get { return Entity != null ? Entity.ContractType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractType, value))
                    {
                        Entity.ContractType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractType);
                }
            }
        }

        /// <summary>
        /// The status is held as a string and stored as given; no conversion to an enumeration
        /// happens here.
        /// </summary>
        public string ContractStatus
        {
            get { return Entity != null ? Entity.ContractStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractStatus, value))
                    {
                        Entity.ContractStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractStatus);
                }
            }
        }

        /// <summary>
        /// new DateTime?() is null, so a missing entity gives a null start date. Boxed DateTime
        /// values compare by ticks, so writing an equal instant is not a change.
        /// </summary>
        public DateTime? ContractStartDate
        {
            get { return Entity != null ? Entity.ContractStartDate : new DateTime?(); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractStartDate, value))
                    {
                        Entity.ContractStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractStartDate);
                }
            }
        }

        /// <summary>
        /// Stored independently of ContractStartDate; a write here never reads or adjusts the start
        /// date.
        /// </summary>
        public DateTime? ContractEndDate
        {
            get { return Entity != null ? Entity.ContractEndDate : new DateTime?(); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractEndDate, value))
                    {
                        Entity.ContractEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractEndDate);
                }
            }
        }

        public string ServiceId
        {
            get { return Entity != null ? Entity.ServiceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        /// <summary>
        /// Three states, true, false or null, and null is also what a missing entity gives; going
        /// from false to null is a change and marks the wrapper dirty.
        /// </summary>
        public Boolean? IsContractActive
        {
            get { return Entity != null ? Entity.IsContractActive : new Boolean?(); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsContractActive, value))
                    {
                        Entity.IsContractActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsContractActive);
                }
            }
        }

        /// <summary>
        /// Unlike IsContractActive this is a plain bool, so a missing entity reads as false,
        /// indistinguishable from a stored false.
        /// </summary>
        public bool IsContractExistsInPolicyPeriodTransHeader
        {
            get { return Entity != null ? Entity.IsContractExistsInPolicyPeriodTransHeader : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsContractExistsInPolicyPeriodTransHeader, value))
                    {
                        Entity.IsContractExistsInPolicyPeriodTransHeader = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsContractExistsInPolicyPeriodTransHeader);
                }
            }
        }

        /// <summary>
        /// Held as an int rather than a bool; a missing entity reads as 0, and any int is stored,
        /// so 0 to 2 marks the wrapper dirty just as 0 to 1 does.
        /// </summary>
        public int IsContractCancelled
        {
            get { return Entity != null ? Entity.IsContractCancelled : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsContractCancelled, value))
                    {
                        Entity.IsContractCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsContractCancelled);
                }
            }
        }

        /// <summary>
        /// The pay basis description and its id are separate fields; setting one does not update
        /// the other.
        /// </summary>
        public string PayBasisContractTypeDescription
        {
            get { return Entity != null ? Entity.PayBasisContractTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayBasisContractTypeDescription, value))
                    {
                        Entity.PayBasisContractTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayBasisContractTypeDescription);
                }
            }
        }

        public string PayBasisContractTypeId
        {
            get { return Entity != null ? Entity.PayBasisContractTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PayBasisContractTypeId, value))
                    {
                        Entity.PayBasisContractTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PayBasisContractTypeId);
                }
            }
        }

        private bool _isActiveContract;
    }
}
