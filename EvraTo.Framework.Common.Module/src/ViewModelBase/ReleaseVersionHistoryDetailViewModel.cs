/*
 * Wraps a release version history record for editing, exposing each field as a bindable property
 * over the wrapped Entity and attaching required-field rules. Building with a record or with a
 * context runs OnInitialised, which registers rules on ReleaseVersion, DatabaseLastUpdateDate,
 * ReleaseDate and IsActive; the audit fields get none. The rules are lambdas that read the
 * properties when they are evaluated, so they see current values rather than those at
 * construction. The parameterless constructor skips OnInitialised, so an instance made that way
 * has no rules registered by this class.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model over a release version history record, with required-field rules for the
    /// version text, both dates and the active flag.
    /// </summary>
    public class ReleaseVersionHistoryDetailViewModel : BaseEntityWrapper<ReleaseVersionHistoryDetail>
    {
        #region Properties
        /// <summary>
        /// Reads 0 with no Entity, so 0 also stands for no record loaded.
        /// </summary>
        public int ReleaseHistoryId
        {
            get { return (Entity != null) ? Entity.ReleaseHistoryId : 0; }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value, so 7 over 7 is no change. The id has no special
                    // handling: changing it calls AddConditionalIsDirty like any other field.
                    if (!Equals(Entity.ReleaseHistoryId, value))
                    {
                        Entity.ReleaseHistoryId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReleaseHistoryId);
                }
            }
        }
        public string ReleaseVersion
        {
            get
            {
                return (Entity != null) ? Entity.ReleaseVersion : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings compare by exact content, so "1.0 " over "1.0" is a change because
                    // of the trailing space.
                    if (!Equals(Entity.ReleaseVersion, value))
                    {
                        Entity.ReleaseVersion = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReleaseVersion);
                }
            }
        }

        public DateTime? DatabaseLastUpdateDate
        {
            get
            {
                return (Entity != null) ? Entity.DatabaseLastUpdateDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality looks only at ticks, so a same-instant value with a
                    // different Kind is no change and is not written to the Entity.
                    if (!Equals(Entity.DatabaseLastUpdateDate, value))
                    {
                        Entity.DatabaseLastUpdateDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DatabaseLastUpdateDate);
                }
            }
        }

        public DateTime? ReleaseDate
        {
            get
            {
                return (Entity != null) ? Entity.ReleaseDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReleaseDate, value))
                    {
                        Entity.ReleaseDate = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReleaseDate);
                }
            }
        }

        /// <summary>
        /// Nullable so that an unset state can be told apart from false; the mandatory rule below
        /// relies on null meaning not chosen.
        /// </summary>
        public bool? IsActive
        {
            get
            {
                return (Entity != null) ? Entity.IsActive : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals on nullable booleans treats null and false as different, so moving
                    // from null to false marks the record dirty.
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Audit fields have no validation rules, so they may stay null.
        /// </summary>
        public string CreatedBy
        {
            get
            {
                return (Entity != null) ? Entity.CreatedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;

                        // The audit setters follow the same write-through pattern, so assigning
                        // CreatedBy from code calls AddConditionalIsDirty just as a user edit of a
                        // visible field would.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        public DateTime? CreatedOn
        {
            get
            {
                return (Entity != null) ? Entity.CreatedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return (Entity != null) ? Entity.UpdatedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public DateTime? UpdatedOn
        {
            get
            {
                return (Entity != null) ? Entity.UpdatedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        

        #endregion Properties
        /// <summary>
        /// Called from both constructors that take a context, after the base constructor has
        /// finished.
        /// </summary>
        private void OnInitialised()
        {
            AddPropertyValidations();
        }

        /// <summary>
        /// Create validation rules
        /// </summary>
        private void AddPropertyValidations()
        {
            // A rule returning null passes. An empty string fails here, but whitespace-only text
            // passes, because IsNullOrEmpty does not trim.
            AddPropertyValidation(() => ReleaseVersion, () =>
            {
                // Reads through the property, so when no Entity is set the null fallback makes
                // this rule fail.
                return string.IsNullOrEmpty(ReleaseVersion) ? "Field is mandatory." : null;
            });

            // Only null fails; any date value, including DateTime.MinValue, passes.
            AddPropertyValidation(() => DatabaseLastUpdateDate, () =>
            {
                // Also reads through the property, so a missing Entity reads as null and fails
                // here as well.
                return DatabaseLastUpdateDate == null ? "Field is mandatory." : null;
            });

            AddPropertyValidation(() => ReleaseDate, () =>
            {
                // Checked independently of DatabaseLastUpdateDate; no rule compares the two dates,
                // so any order between them passes.
                return ReleaseDate == null ? "Field is mandatory." : null;
            });
            // Explicit false is accepted; only the unset null state fails.
            AddPropertyValidation(() => IsActive, () =>
            {
                // Three states: true and false both pass, and only null returns the message.
                return IsActive == null ? "Field is mandatory." : null;
            });
        }

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true and reaches OnInitialised through the chained
        /// constructor, so this path registers the rules once.
        /// </summary>
        public ReleaseVersionHistoryDetailViewModel(ReleaseVersionHistoryDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public ReleaseVersionHistoryDetailViewModel(ReleaseVersionHistoryDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has been given the caller's record.
            OnInitialised();
        }

        public ReleaseVersionHistoryDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds on a new ReleaseVersionHistoryDetail and passes true as the third base argument
        /// where the entity constructor passes false. It then registers the same four rules.
        /// </summary>
        public ReleaseVersionHistoryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ReleaseVersionHistoryDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains implicitly to the base parameterless constructor and passes no record or context.
        /// </summary>
        public ReleaseVersionHistoryDetailViewModel()
        {
        }

        #endregion
    }
}
