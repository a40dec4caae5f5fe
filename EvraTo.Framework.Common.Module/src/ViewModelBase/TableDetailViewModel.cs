/*
 * Wraps a TableDetail so that its id and name can be bound. Each setter writes through to the
 * entity, calls AddConditionalIsDirty only when the value changes, and raises PropertyChanged on
 * every assignment while an entity exists. The constructors either wrap a given TableDetail or
 * create a new one, and they forward whether dirty tracking starts immediately.
 */
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TableDetailViewModel : BaseEntityWrapper<TableDetail>
    {
        public int TableId
        {
            get { return Entity != null ? Entity.TableId : 0; }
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
        public string TableName
        {
            get { return Entity != null ? Entity.TableName : null; }
            set
            {
                if (Entity != null)
                {
                    // Names compare by value, so renaming to the same text skips the dirty call,
                    // but null and an empty string count as different.
                    if (!object.Equals(Entity.TableName, value))
                    {
                        Entity.TableName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TableName);
                }
            }
        }

        #region Constructors

        public TableDetailViewModel(TableDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public TableDetailViewModel(TableDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public TableDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds an empty TableDetail and passes true as the third base flag, where wrapping an
        /// existing entity passes false.
        /// </summary>
        public TableDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TableDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        public TableDetailViewModel()
        {
        }

        #endregion
    }
}
