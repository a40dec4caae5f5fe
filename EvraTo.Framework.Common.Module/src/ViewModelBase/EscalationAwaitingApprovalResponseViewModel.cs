/*
 * Wraps one EscalationAwaitingApprovalResponse entity so a view can bind to its fields, with each
 * property reading from Entity and writing straight back to it. Every setter follows the same
 * path: it stops if Entity is missing, stores the value and calls AddConditionalIsDirty only when
 * the value really differs, then raises PropertyChanged. OnInitialised is the one place that
 * derives data, turning RiskFactor into a KPI colour held in RiskColor. That colour is kept in its
 * own field rather than on Entity, so it travels apart from the entity's data and never marks the
 * wrapper dirty.
 */
using System;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EscalationAwaitingApprovalResponseViewModel : BaseEntityWrapper<EscalationAwaitingApprovalResponse>
    {
        /// <summary>
        /// Each property below follows one pattern: with no Entity the getter yields null and the
        /// setter does nothing, not even raising PropertyChanged, so bindings set before Entity is
        /// assigned are silently dropped.
        /// </summary>
        public string VesselId
        {
            // The null guard on read means a binding shows an empty value until Entity is
            // assigned, instead of throwing a NullReferenceException.
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Only a real change marks the wrapper dirty, so rebinding the same value does not
                // flag unsaved edits; PropertyChanged is still raised either way.
                if (!Object.Equals(Entity.VesselId, value))
                {
                    // Writing through means the wrapper keeps no copy of its own, and the entity
                    // stays the only source every getter reads from.
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }

                // This is raised outside the change check, so assigning the current value again
                // still notifies listeners without making the wrapper dirty.
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Object.Equals on strings is ordinal and case-sensitive. Changing "Alpha" to
                // "alpha" marks the wrapper dirty, and so does replacing null with an empty
                // string.
                if (!Object.Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselName);
            }
        }

        public string ModId
        {
            get { return Entity == null ? null : Entity.ModId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.ModId, value))
                {
                    Entity.ModId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ModId);
            }
        }

        public string UpdatedSite
        {
            get { return Entity == null ? null : Entity.UpdatedSite; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.UpdatedSite, value))
                {
                    Entity.UpdatedSite = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UpdatedSite);
            }
        }

        /// <summary>
        /// Object.Equals on the boxed nullable compares values, so null to null counts as unchanged
        /// and null to 0 counts as a change.
        /// </summary>
        public int? ReferenceNumber
        {
            // The conditional's type is int?, so a missing Entity and a missing reference number
            // both read as null, and a view cannot tell them apart.
            get { return Entity == null ? null : Entity.ReferenceNumber; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.ReferenceNumber, value))
                {
                    Entity.ReferenceNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReferenceNumber);
            }
        }


        public string Objective
        {
            get { return Entity == null ? null : Entity.Objective; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.Objective, value))
                {
                    Entity.Objective = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Objective);
            }
        }

        public DateTime? StartDate
        {
            get { return Entity == null ? null : Entity.StartDate; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Boxed DateTime values compare by ticks only. The same clock time with a
                // different DateTimeKind counts as unchanged, so the entity keeps its old Kind.
                if (!Object.Equals(Entity.StartDate, value))
                {
                    Entity.StartDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StartDate);
            }
        }

        public DateTime? EndDate
        {
            get { return Entity == null ? null : Entity.EndDate; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // No ordering against StartDate is checked here, so an EndDate earlier than
                // StartDate is stored and marked dirty like any other value.
                if (!Object.Equals(Entity.EndDate, value))
                {
                    Entity.EndDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EndDate);
            }
        }

        /// <summary>
        /// Read by OnInitialised to pick RiskColor; changing it later through this setter does not
        /// recolour the row.
        /// </summary>
        public int? RiskFactor
        {
            get { return Entity == null ? null : Entity.RiskFactor; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Only the numeric factor is written. RiskFactorDescription is a separate field
                // and is not updated alongside it.
                if (!Object.Equals(Entity.RiskFactor, value))
                {
                    Entity.RiskFactor = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RiskFactor);
            }
        }

        public string RiskFactorDescription
        {
            get { return Entity == null ? null : Entity.RiskFactorDescription; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.RiskFactorDescription, value))
                {
                    Entity.RiskFactorDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RiskFactorDescription);
            }
        }

        public string MedId
        {
            get { return Entity == null ? null : Entity.MedId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.MedId, value))
                {
                    Entity.MedId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MedId);
            }
        }

        public string EscalateToUserId
        {
            get { return Entity == null ? null : Entity.EscalateToUserId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                // Ids compare as plain text, so an id that differs only in case or in surrounding
                // spaces is stored as a new value and marks the wrapper dirty.
                if (!Object.Equals(Entity.EscalateToUserId, value))
                {
                    Entity.EscalateToUserId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EscalateToUserId);
            }
        }

        public string MoaStakeholderType
        {
            get { return Entity == null ? null : Entity.MoaStakeholderType; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.MoaStakeholderType, value))
                {
                    Entity.MoaStakeholderType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MoaStakeholderType);
            }
        }


        public string ReviewDescription
        {
            get { return Entity == null ? null : Entity.ReviewDescription; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.ReviewDescription, value))
                {
                    Entity.ReviewDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReviewDescription);
            }
        }


        public string StakeholderUserId
        {
            get { return Entity == null ? null : Entity.StakeholderUserId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }

                if (!Object.Equals(Entity.StakeholderUserId, value))
                {
                    Entity.StakeholderUserId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => StakeholderUserId);
            }
        }


        /// <summary>
        /// Backing field for RiskColor, declared here but exposed from another part of this partial
        /// class.
        /// </summary>
        private KPI _riskColor;
        /// <summary>
        /// Maps RiskFactor to a KPI colour, lower numbers meaning higher risk: 1 or 2 give Red, 3
        /// or 4 give Amber, 5 or 6 give Green.
        /// </summary>
        private void OnInitialised()
        {
            // Null, zero and negative factors leave RiskColor at its default instead of forcing a
            // colour.
            if (RiskFactor != null && RiskFactor > 0)
            {
                // RiskFactor is read through the property, so it passes the same Entity null
                // guard. With no Entity the outer check already fails and nothing is assigned.
                switch (RiskFactor)
                {
                    case 1:
                    case 2:
                        // For example, a factor of 2 lands here and sets Red, which raises
                        // PropertyChanged for RiskColor through its setter.
                        RiskColor = KPI.Red;
                        break;
                    case 3:
                    case 4:
                        RiskColor = KPI.Amber;
                        break;
                    case 5:
                    case 6:
                        // Six is the highest factor with its own colour. A factor of 6 gives
                        // Green, while 7 drops to the default branch.
                        RiskColor = KPI.Green;
                        break;
                    // Any factor above 6, for example 7, falls back to Red.
                    default:
                        RiskColor = KPI.Red;
                        break;
                }
            }
        }

        public KPI RiskColor
        {
            // Until OnInitialised assigns a colour, such as when RiskFactor is null or 0, this
            // returns the default value of KPI.
            get { return _riskColor; }
            set
            {
                // The field is overwritten and PropertyChanged is raised on every assignment, even
                // an equal one. AddConditionalIsDirty is not called, so recolouring never counts
                // as an unsaved edit.
                _riskColor = value;
                RaisePropertyChanged(() => RiskColor);
            }
        }
    }
}
