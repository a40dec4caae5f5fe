/*
 * Wraps a task breakdown header entity for binding and exposes its sequence number, description,
 * estimated start, assigned crew name and rank as change-notifying properties. Each setter writes
 * through to the entity, marks the wrapper dirty only when the value differs, and raises a change
 * notification on every assignment while an entity is wrapped. Reads return the type's default
 * when no entity is wrapped.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMocTaskBreakDownHeaderDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMocTaskBreakDownHeaderDetail>
    {
        #region Properties
        public string SequenceNumber
        {
            // Returns null when no entity is wrapped; every property here falls back in the same
            // way.
            get => Entity == null ? null : Entity.SequenceNumber;
            set
            {
                // Without an entity the assigned value is discarded and no notification is raised,
                // so values set before an entity exists are not kept.
                if (Entity != null)
                {
                    // object.Equals handles null on either side, so clearing a value to null still
                    // counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    // Fires even for an unchanged value, so bindings refresh on every assignment.
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        public string TaskDescription
        {
            get => Entity == null ? null : Entity.TaskDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TaskDescription, value))
                    {
                        Entity.TaskDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TaskDescription);
                }
            }
        }

        public DateTime? EstimateStartDate
        {
            // The null-conditional read gives null both without an entity and when no estimated
            // start is recorded.
            get => Entity?.EstimateStartDate;
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable dates compare by value, so assigning the same date again
                    // leaves the dirty state untouched.
                    if (!object.Equals(Entity.EstimateStartDate, value))
                    {
                        Entity.EstimateStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimateStartDate);
                }
            }
        }

        public string CrewFirstName
        {
            // The crew name is held as separate first-name and surname values, and each one is
            // tracked and notified on its own.
            get => Entity == null ? null : Entity.CrewFirstName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewSurname
        {
            get => Entity == null ? null : Entity.CrewSurname;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }

        public string RankShortCode
        {
            // The rank short code and rank description are independent properties, so changing one
            // does not refresh the other.
            get => Entity == null ? null : Entity.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get => Entity == null ? null : Entity.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        #endregion Properties
    }
}
