/*
 * Exposes a NewRecordHistoryDetail entity to data binding by forwarding each of its nine
 * properties through the wrapper's Entity. While Entity is null, every getter returns the property
 * type's default and every setter does nothing. Once an entity is wrapped, a setter writes the
 * value and calls AddConditionalIsDirty only when object.Equals reports a difference. It raises
 * PropertyChanged on every assignment, so bound views refresh even when the dirty state is left
 * alone. The constructors choose between wrapping a caller's entity and creating a new one, and
 * pass the dirty-marking choice on to BaseEntityWrapper.
 */
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Defines the <see cref="NewRecordHistoryDetailViewModel" />.
    /// </summary>
    public class NewRecordHistoryDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<NewRecordHistoryDetail>
    {
        /// <summary>
        /// Gets or sets the VesselId.
        /// </summary>
        public string VesselId
        {
            // Strings read as null when no entity is wrapped, so a binding cannot tell a missing
            // entity from an entity whose VesselId is null.
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                // With no entity there is nowhere to store the value, so the assignment is dropped
                // and no change notification is sent.
                if (Entity != null)
                {
                    // object.Equals on two strings compares them ordinally and case-sensitively.
                    // Changing "abc" to "ABC" counts as a change and marks the wrapper dirty,
                    // while null over null counts as equal.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // This sits outside the equality check: assigning the value already held still
                    // notifies listeners but does not touch the dirty state. The lambda yields the
                    // property name in a form the compiler checks when the property is renamed.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselName.
        /// </summary>
        public string VesselName
        {
            get { return Entity == null ? default(string) : Entity.VesselName; }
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

        /// <summary>
        /// Gets or sets the ShortName.
        /// </summary>
        public string ShortName
        {
            get { return Entity == null ? default(string) : Entity.ShortName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShortName, value))
                    {
                        Entity.ShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the LastUpdateId.
        /// </summary>
        public long LastUpdateId
        {
            // A long falls back to 0 when no entity is wrapped, which cannot be told apart from a
            // real LastUpdateId of 0.
            get { return Entity == null ? default(long) : Entity.LastUpdateId; }
            set
            {
                if (Entity != null)
                {
                    // Both longs are boxed before comparison and compared by numeric value, so
                    // setting 5 over 5 skips the dirty mark.
                    if (!object.Equals(Entity.LastUpdateId, value))
                    {
                        Entity.LastUpdateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastUpdateId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the InsertDate.
        /// </summary>
        public System.Nullable<System.DateTime> InsertDate
        {
            get { return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.InsertDate; }
            set
            {
                if (Entity != null)
                {
                    // For a nullable DateTime, null against null is equal, and two values compare
                    // by Ticks alone. Two values with the same Ticks but a different Kind
                    // therefore count as unchanged and do not mark the wrapper dirty.
                    if (!object.Equals(Entity.InsertDate, value))
                    {
                        Entity.InsertDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InsertDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TableName.
        /// </summary>
        public string TableName
        {
            get { return Entity == null ? default(string) : Entity.TableName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TableName, value))
                    {
                        Entity.TableName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TableName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the UniqueIdentifierField.
        /// </summary>
        public string UniqueIdentifierField
        {
            get { return Entity == null ? default(string) : Entity.UniqueIdentifierField; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UniqueIdentifierField, value))
                    {
                        Entity.UniqueIdentifierField = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UniqueIdentifierField);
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

        /// <summary>
        /// Wraps an existing entity with dirty marking started by delegating with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public NewRecordHistoryDetailViewModel(NewRecordHistoryDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here and true in the overload that builds a new entity;
        /// that flag is the only difference between the two paths into BaseEntityWrapper.
        /// </summary>
        public NewRecordHistoryDetailViewModel(NewRecordHistoryDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public NewRecordHistoryDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Each call builds its own NewRecordHistoryDetail instance, so wrappers created this way
        /// never share an entity.
        /// </summary>
        public NewRecordHistoryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new NewRecordHistoryDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no entity or context to BaseEntityWrapper. If Entity stays null, every getter
        /// returns defaults and every setter is ignored.
        /// </summary>
        public NewRecordHistoryDetailViewModel()
        {
        }

        #endregion
    }
}
