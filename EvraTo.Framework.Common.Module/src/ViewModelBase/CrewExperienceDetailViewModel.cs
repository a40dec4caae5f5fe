/*
 * Exposes a crew experience record for binding, forwarding each entity property with change
 * notification and dirty marking only on a real change. The constructor always wraps a new empty
 * record and then derives ExperienceInMonths from the day count once; that month figure lives only
 * on the view model. A later change to ExperienceInDays does not recompute the months, so the
 * month figure keeps its construction-time value unless something assigns ExperienceInMonths.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewExperienceDetailViewModel : BaseEntityWrapper<CrewExperienceDetail>
    {
        #region Properties

        /// <summary>
        /// Setting a new day count leaves ExperienceInMonths unchanged; the month figure is derived
        /// only in OnInitialised.
        /// </summary>
        public int ExperienceInDays
        {
            get
            {
                // Returns 0 with no wrapped entity, which also makes the derived month count 0.
                return Entity != null ? Entity.ExperienceInDays : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExperienceInDays, value))
                    {
                        Entity.ExperienceInDays = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExperienceInDays);
                }
            }
        }
        
        /// <summary>
        /// A free string compared ordinally, so a change of case alone marks the record dirty.
        /// </summary>
        public string ExperienceType
        {
            get
            {
                return Entity?.ExperienceType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExperienceType, value))
                    {
                        Entity.ExperienceType = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExperienceType);
                }
            }
        }

        /// <summary>
        /// No ordering check is made against EndDate, and changing either date leaves
        /// ExperienceInDays as it was.
        /// </summary>
        public System.DateTime? StartDate
        {
            get
            {
                return Entity?.StartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        public System.DateTime? EndDate
        {
            get
            {
                return Entity?.EndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return Entity?.CrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        /// <summary>
        /// ExperienceCode and its two description properties are stored independently; a new code
        /// does not refresh either description.
        /// </summary>
        public string ExperienceCode
        {
            get
            {
                return Entity?.ExperienceCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExperienceCode, value))
                    {
                        Entity.ExperienceCode = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExperienceCode);
                }
            }
        }

        public bool IsCurrentRank
        {
            get
            {
                // Returns false with no wrapped entity, the same as a stored false.
                return Entity != null ? Entity.IsCurrentRank : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCurrentRank, value))
                    {
                        Entity.IsCurrentRank = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCurrentRank);
                }
            }
        }

        public string ExperienceCodeShortDescription
        {
            get
            {
                return Entity?.ExperienceCodeShortDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExperienceCodeShortDescription, value))
                    {
                        Entity.ExperienceCodeShortDescription = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExperienceCodeShortDescription);
                }
            }
        }

        public string ExperienceCodeDescription
        {
            get
            {
                return Entity?.ExperienceCodeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExperienceCodeDescription, value))
                    {
                        Entity.ExperienceCodeDescription = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExperienceCodeDescription);
                }
            }
        }
        #endregion

        /// <summary>
        /// Backing store for the derived month figure. It is null only until OnInitialised runs in
        /// the constructor, and it is never written to the entity.
        /// </summary>
        private int? _experienceInMonths;

        /// <summary>
        /// Always wraps a fresh empty record; the third and final base arguments are always true,
        /// while isStartMarkingDirty comes from the caller.
        /// </summary>
        public CrewExperienceDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewExperienceDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has supplied the new record, so the month figure is
            // computed from that record's day count.
            OnInitialised();
        }

        /// <summary>
        /// Derives the month figure from the day count whenever the wrapper is set up.
        /// </summary>
        void OnInitialised()
        {
            _ = ExperienceInDays;
            // Integer division uses a flat 30-day month and drops the remainder, so 59 days gives
            // 1 month and anything under 30 days gives 0.
            ExperienceInMonths = Convert.ToInt32(ExperienceInDays) / 30;
        }

        /// <summary>
        /// Not backed by the entity: the setter neither checks for a real change nor marks the
        /// record dirty, and any int or null can be assigned.
        /// </summary>
        public int? ExperienceInMonths
        {
            get { return _experienceInMonths; }
            set
            {
                _experienceInMonths = value;
                RaisePropertyChanged(() => ExperienceInMonths);
            }
        }
    }
}
