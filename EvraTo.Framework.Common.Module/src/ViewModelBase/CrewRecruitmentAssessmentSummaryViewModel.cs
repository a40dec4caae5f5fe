/*
 * Wraps a CrewRecruitmentAssessmentSummary in bindable properties that read and write straight
 * through to the entity. Every setter ignores assignments while there is no Entity. With an
 * Entity, a setter writes the value and calls AddConditionalIsDirty only when object.Equals
 * reports a difference, then raises notification even if nothing changed. The type adds no
 * validation rules, events or save logic of its own.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.CrewRankTypes;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructors, so the entity and its dirty tracking are set up entirely by
    /// BaseEntityWrapper.
    /// </summary>
    public class CrewRecruitmentAssessmentSummaryViewModel : BaseEntityWrapper<CrewRecruitmentAssessmentSummary>
    {
        /// <summary>
        /// All properties follow this pattern: read through Entity with a null-conditional, and
        /// write only when Entity exists.
        /// </summary>
        public string TestId
        {
            get
            {
                return Entity?.TestId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TestId, value))
                    {
                        Entity.TestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TestId);
                }
            }
        }

        public string TestType
        {
            get
            {
                return Entity?.TestType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TestType, value))
                    {
                        Entity.TestType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TestType);
                }
            }
        }

        public DateTime TestDate
        {
            get
            {
                // With no Entity the getter returns DateTime.MinValue, because new DateTime() has
                // zero ticks, rather than null.
                return Entity?.TestDate ?? new DateTime();
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so assigning the same instant with a
                    // different Kind is treated as unchanged and is not written.
                    if (!Equals(Entity.TestDate, value))
                    {
                        Entity.TestDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TestDate);
                }
            }
        }

        public decimal? TestScore
        {
            get
            {
                // Nullable, so a missing Entity and a missing score both read as null.
                return Entity?.TestScore;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, so changing a stored 1.0 to 1.00
                    // counts as no change, and the entity keeps 1.0.
                    if (!Equals(Entity.TestScore, value))
                    {
                        Entity.TestScore = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TestScore);
                }
            }
        }

        public string Categorisation
        {
            get
            {
                return Entity?.Categorisation;
            }
            set
            {
                if (Entity != null)
                {
                    // String comparison is ordinal and case-sensitive, so a change of case alone,
                    // such as "a" to "A", is written and marks the entity.
                    if (!Equals(Entity.Categorisation, value))
                    {
                        Entity.Categorisation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Categorisation);
                }
            }
        }

        public string ChartWork
        {
            get
            {
                return Entity?.ChartWork;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartWork, value))
                    {
                        Entity.ChartWork = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartWork);
                }
            }
        }

        public string MandatoryQuestion
        {
            get
            {
                return Entity?.MandatoryQuestion;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MandatoryQuestion, value))
                    {
                        Entity.MandatoryQuestion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MandatoryQuestion);
                }
            }
        }


        public string RankTested
        {
            get
            {
                return Entity?.RankTested;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankTested, value))
                    {
                        Entity.RankTested = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankTested);
                }
            }
        }

        public string TestPurpose
        {
            get
            {
                return Entity?.TestPurpose;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TestPurpose, value))
                    {
                        Entity.TestPurpose = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TestPurpose);
                }
            }
        }

        public string JobType
        {
            get
            {
                return Entity?.JobType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        public string VesselType
        {
            get
            {
                return Entity?.VesselType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        public string TestComments
        {
            get
            {
                return Entity?.TestComments;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TestComments, value))
                    {
                        // Whitespace is kept as given; nothing here trims or checks comment text
                        // before it is stored.
                        Entity.TestComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TestComments);
                }
            }
        }
    }
}
