/*
 * Wraps an OfficeEscalationAwaitingApprovalResponse entity for data binding. Each property reads
 * through to Entity and returns the type's default when no entity is attached; writes reach the
 * entity only when one is attached. A write that changes a value marks the wrapper dirty through
 * AddConditionalIsDirty, and every write that reaches an entity raises PropertyChanged. RiskColor
 * is the only state kept on the wrapper itself. OnInitialised derives it from RiskFactor, and the
 * RiskFactor setter does not recompute it, so it reflects RiskFactor as of that call.
 */
using System;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeEscalationAwaitingApprovalResponseViewModel : BaseEntityWrapper<OfficeEscalationAwaitingApprovalResponse>
    {
        #region field
        /// <summary>
        /// Backing store for RiskColor. It is never written to Entity and holds the KPI type's
        /// default value until something assigns it.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _riskColor;
        #endregion

        public string VesselId
        {
            // Returns null rather than throwing when no entity is attached, so bound views show an
            // empty value.
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                // With no entity attached, the assignment is silently dropped and no change
                // notification is raised.
                if (Entity != null)
                {
                    // object.Equals handles nulls on either side, so writing null over null, or
                    // the same text again, does not mark the wrapper dirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so bindings refresh on every write
                    // while an entity exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string ModId
        {
            get { return Entity != null ? Entity.ModId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string UpdatedSite
        {
            get { return Entity != null ? Entity.UpdatedSite : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }

        public int? ReferenceNumber
        {
            // Passes the entity's nullable value through unchanged, so a missing entity and an
            // unset reference number both read as null.
            get { return Entity != null ? Entity.ReferenceNumber : default(int?); }
            set
            {
                if (Entity != null)
                {
                    // Both nullable ints are boxed for the comparison, so 5 over 5, or null over
                    // null, counts as no change.
                    if (!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReferenceNumber);
                }
            }
        }
        public string Objective
        {
            get { return Entity != null ? Entity.Objective : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Objective, value))
                    {
                        Entity.Objective = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Objective);
                }
            }
        }
        public DateTime? StartDate
        {
            get { return Entity != null ? Entity.StartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so the same clock value with a
                    // different DateTimeKind counts as unchanged and is not marked dirty.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public DateTime? EndDate
        {
            get { return Entity != null ? Entity.EndDate : default(DateTime?); }
            set
            {
                if (Entity != null)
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

        public int? RiskFactor
        {
            get { return Entity != null ? Entity.RiskFactor : default(int?); }
            set
            {
                if (Entity != null)
                {
                    // A change here only marks the wrapper dirty; RiskColor keeps whatever
                    // OnInitialised last set.
                    if (!object.Equals(Entity.RiskFactor, value))
                    {
                        Entity.RiskFactor = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RiskFactor);
                }
            }
        }
        public string RiskFactorDescription
        {
            get { return Entity != null ? Entity.RiskFactorDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskFactorDescription, value))
                    {
                        Entity.RiskFactorDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RiskFactorDescription);
                }
            }
        }

        public string MedId
        {
            get { return Entity != null ? Entity.MedId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MedId, value))
                    {
                        Entity.MedId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MedId);
                }
            }
        }

        public string EscalateToUserId
        {
            get { return Entity != null ? Entity.EscalateToUserId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EscalateToUserId, value))
                    {
                        Entity.EscalateToUserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EscalateToUserId);
                }
            }
        }

        /// <summary>
        /// Maps RiskFactor to a traffic-light colour: 1 or 2 gives Green, 3 or 4 gives Amber, and 5
        /// or 6 gives Red; for example, a RiskFactor of 4 sets Amber.
        /// </summary>
        private void OnInitialised()
        {
            // A null, zero or negative factor skips the mapping entirely, so RiskColor keeps its
            // previous value rather than being reset.
            if(RiskFactor != null && RiskFactor > 0)
            {
                switch (RiskFactor)
                {
                    case 1:
                    case 2:
                        RiskColor = EvraTo.Framework.Common.Model.KPI.Green;
                        break;
                    case 3:
                    case 4:
                        RiskColor = EvraTo.Framework.Common.Model.KPI.Amber;
                        break;
                    case 5:
                    case 6:
                        RiskColor = EvraTo.Framework.Common.Model.KPI.Red;
                        break;
                    // Factors above 6 fall back to Green; for example, 9 gives Green, not Red.
                    default:
                        RiskColor = EvraTo.Framework.Common.Model.KPI.Green;
                        break;

                }
            }
        }

        /// <summary>
        /// Colour derived from RiskFactor for display. The setter always raises PropertyChanged but
        /// never calls AddConditionalIsDirty, so changing the colour does not make the wrapper
        /// dirty.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI RiskColor
        {
            get { return _riskColor; }
            set
            {
                _riskColor = value;
                RaisePropertyChanged(() => RiskColor);
            }
        }
    }
}
