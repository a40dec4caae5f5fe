/*
 * Forwards the six properties of a NewRecordHistoryRequest through the wrapper's Entity for data
 * binding. All six are nullable or string, so while no entity is wrapped every getter returns null
 * and every setter is ignored. With an entity, a setter stores the value and calls
 * AddConditionalIsDirty only on an actual change, then raises PropertyChanged whether or not the
 * value changed. The constructors either wrap a caller's request or create a new one, and hand the
 * dirty-marking flag to BaseEntityWrapper.
 */
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Defines the <see cref="NewRecordHistoryRequestViewModel" />.
    /// </summary>
    public class NewRecordHistoryRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<NewRecordHistoryRequest>
    {
        /// <summary>
        /// Gets or sets the SiteId.
        /// </summary>
        public System.Nullable<int> SiteId
        {
            // A missing entity and an entity with no SiteId both read as null here.
            get { return Entity == null ? default(System.Nullable<int>) : Entity.SiteId; }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable ints compare by value, so 3 over 3 or null over null leaves
                    // the dirty state alone, while null over 0 marks it.
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FromDate.
        /// </summary>
        public System.Nullable<System.DateTime> FromDate
        {
            get { return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // Each date is compared and stored on its own, and this setter does not look
                    // at ToDate.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ToDate.
        /// </summary>
        public System.Nullable<System.DateTime> ToDate
        {
            get { return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    // Compared by Ticks only, so a value differing from the stored one just in
                    // DateTimeKind is treated as unchanged.
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, as long as an entity is wrapped.
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TableId.
        /// </summary>
        public System.Nullable<int> TableId
        {
            get { return Entity == null ? default(System.Nullable<int>) : Entity.TableId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TableId, value))
                    {
                        Entity.TableId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TableId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the UniqueIdentifierValue.
        /// </summary>
        public string UniqueIdentifierValue
        {
            get { return Entity == null ? default(string) : Entity.UniqueIdentifierValue; }
            set
            {
                if (Entity != null)
                {
                    // Ordinal, case-sensitive string comparison decides whether the entity is
                    // flagged dirty.
                    if (!object.Equals(Entity.UniqueIdentifierValue, value))
                    {
                        Entity.UniqueIdentifierValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UniqueIdentifierValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PrimaryKeyValues.
        /// </summary>
        public string PrimaryKeyValues
        {
            get { return Entity == null ? default(string) : Entity.PrimaryKeyValues; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PrimaryKeyValues, value))
                    {
                        Entity.PrimaryKeyValues = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryKeyValues);
                }
            }
        }


        #region Constructors

        public NewRecordHistoryRequestViewModel(NewRecordHistoryRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's request; the third base argument is false, unlike the overload that
        /// creates a new request.
        /// </summary>
        public NewRecordHistoryRequestViewModel(NewRecordHistoryRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public NewRecordHistoryRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A new, empty NewRecordHistoryRequest is created for every wrapper built through this
        /// path.
        /// </summary>
        public NewRecordHistoryRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new NewRecordHistoryRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies nothing to the base, so behaviour follows whatever Entity the base leaves in
        /// place; a null Entity makes the properties read as null and ignore writes.
        /// </summary>
        public NewRecordHistoryRequestViewModel()
        {
        }

        #endregion
    }
}
