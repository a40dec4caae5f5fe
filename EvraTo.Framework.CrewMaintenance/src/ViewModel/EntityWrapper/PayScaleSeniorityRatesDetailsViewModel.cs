/*
 * Exposes a pay scale seniority rate row as a bindable wrapper whose properties all read and write
 * straight through to the wrapped Entity. Each setter is ignored when no entity is present.
 * Otherwise it stores the value, calls AddConditionalIsDirty only if object.Equals finds a
 * difference, and raises PropertyChanged in both cases. The constructors either wrap a caller's
 * entity or create a new one, with isStartMarkingDirty defaulting to true.
 */
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    public class PayScaleSeniorityRatesDetailsViewModel : BaseEntityWrapper<PayScaleSeniorityRatesDetails>
    {
        /// <summary>
        /// Returns null when Entity is missing, and the setter then does nothing, not even raising
        /// PropertyChanged.
        /// </summary>
        public string PssId
        {
            get { return Entity != null ? Entity.PssId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PssId, value))
                    {
                        Entity.PssId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PssId);
                }
            }
        }
        public string PhaId
        {
            get { return Entity != null ? Entity.PhaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PhaId, value))
                    {
                        Entity.PhaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhaId);
                }
            }
        }

        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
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
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public int? RankSeniorityYear
        {
            get { return Entity != null ? Entity.RankSeniorityYear : null; }
            set
            {
                if (Entity != null)
                {
                    // Boxed int? values compare by value and null equals null, so setting 5 over 5
                    // or null over null skips the dirty mark.
                    if (!Equals(Entity.RankSeniorityYear, value))
                    {
                        Entity.RankSeniorityYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSeniorityYear);
                }
            }
        }

        public decimal? RankSeniorityRate
        {
            get { return Entity != null ? Entity.RankSeniorityRate : null; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores trailing zeros, so writing 1.50 over 1.5 counts as
                    // unchanged. The entity keeps 1.5 and the wrapper is not marked dirty, though
                    // PropertyChanged still fires.
                    if (!Equals(Entity.RankSeniorityRate, value))
                    {
                        Entity.RankSeniorityRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSeniorityRate);
                }
            }
        }

        public int? CompanySeniorityYear
        {
            get { return Entity != null ? Entity.CompanySeniorityYear : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanySeniorityYear, value))
                    {
                        Entity.CompanySeniorityYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanySeniorityYear);
                }
            }
        }

        public decimal? CompanySeniorityRate
        {
            get { return Entity != null ? Entity.CompanySeniorityRate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanySeniorityRate, value))
                    {
                        Entity.CompanySeniorityRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanySeniorityRate);
                }
            }
        }

        /// <summary>
        /// Like the other rates, any decimal value or null is accepted and passed to the entity as
        /// given.
        /// </summary>
        public decimal? CompanySeniorityMax
        {
            get { return Entity != null ? Entity.CompanySeniorityMax : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanySeniorityMax, value))
                    {
                        Entity.CompanySeniorityMax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanySeniorityMax);
                }
            }
        }

        public bool IsCancelled
        {
            // With no entity this reports false, the same as a row that is not cancelled.
            get { return Entity != null && Entity.IsCancelled; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        /// <summary>
        /// Wraps a supplied entity, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public PayScaleSeniorityRatesDetailsViewModel(PayScaleSeniorityRatesDetails entity,
                        INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false for a caller-supplied entity and true in the
        /// constructor that creates one; both pass true as the last argument.
        /// </summary>
        public PayScaleSeniorityRatesDetailsViewModel(PayScaleSeniorityRatesDetails entity,
            INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public PayScaleSeniorityRatesDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new, empty PayScaleSeniorityRatesDetails instead of taking one from the
        /// caller.
        /// </summary>
        public PayScaleSeniorityRatesDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayScaleSeniorityRatesDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity; while Entity is null, reads return null or false and writes are
        /// dropped.
        /// </summary>
        public PayScaleSeniorityRatesDetailsViewModel()
        {
        }
    }
}
