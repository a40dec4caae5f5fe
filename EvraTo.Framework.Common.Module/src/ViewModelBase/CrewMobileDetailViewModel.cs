/*
 * Exposes a CrewMobileDetail entity to the UI as bindable properties, plus a day count since the
 * last login. Each getter returns null when no entity is wrapped. Each setter writes through to
 * the entity, flags a change through AddConditionalIsDirty, and raises PropertyChanged.
 * Constructors either wrap a supplied entity or create a new one, and pass dirty-tracking settings
 * to the base wrapper.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;

    public class CrewMobileDetailViewModel : BaseEntityWrapper<CrewMobileDetail>
    {
        #region Calculated Property

        /// <summary>
        /// Recomputed on every read from the date parts only, so a login yesterday at 23:50 read
        /// today at 08:00 gives 1, not 0. A future LastLogin gives a negative count, and a missing
        /// LastLogin or entity gives null.
        /// </summary>
        public int? CrewDaysSinceLastLogin
        {
            get
            {
                return !LastLogin.HasValue ? null : (DateTime.Today.Date - LastLogin.Value.Date).Days;
            }
        }

        #endregion Calculated Property

        #region === Entity Properties ===

       public string AccountMobileId
        {
            get
            {
                return Entity != null ? Entity.AccountMobileId : null;
            }

            // With no entity the assignment is silently dropped. The entity is written and
            // AddConditionalIsDirty called only when Equals reports a different value.
            // PropertyChanged is still raised for an equal value. The other setters follow the
            // same pattern.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountMobileId, value))
                    {
                        Entity.AccountMobileId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>AccountMobileId);
                }
            }
        }

       public string UserEmail
        {
            get
            {
                return Entity != null ? Entity.UserEmail : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserEmail, value))
                    {
                        Entity.UserEmail = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>UserEmail);
                }
            }
        }

       public DateTime? CreatedOn
        {
            get
            {
                return Entity == null ? null : Entity.CreatedOn;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>CreatedOn);
                }
            }
        }

       public DateTime? UpdatedOn
        {
            get
            {
                return Entity == null ? null : Entity.UpdatedOn;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>UpdatedOn);
                }
            }
        }

       public DateTime? LastLogin
        {
            get
            {
                return Entity == null ? null : Entity.LastLogin;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastLogin, value))
                    {
                        Entity.LastLogin = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>LastLogin);
                }
            }
        }
        #endregion

        /// <summary>
        /// Shorter overloads default isStartMarkingDirty to true.
        /// </summary>
        public CrewMobileDetailViewModel(CrewMobileDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public CrewMobileDetailViewModel(CrewMobileDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public CrewMobileDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh CrewMobileDetail and passes true as the third base argument, where the
        /// overload taking a supplied entity passes false.
        /// </summary>
        public CrewMobileDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewMobileDetail(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
