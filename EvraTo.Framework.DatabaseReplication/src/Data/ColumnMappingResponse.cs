/*
 * Wraps a plain two-field column mapping record in a view model so bindings can read and edit it,
 * and also offers it as drag data. Each property reads through to the wrapped Entity and writes
 * back to it. A write calls AddConditionalIsDirty only when the value differs, but raises a change
 * notification on every write made while an entity is present.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class ColumnMappingResponse
    {
        public string ColumnIdentifier;
        public string ColumnName;
    }

    public class ColumnMappingResponseViewModel : BaseEntityWrapper<ColumnMappingResponse>, IDragData
    {
        public string ColumnIdentifier
        {
            get { return Entity?.ColumnIdentifier; }
            set
            {
                // With no entity the write is dropped without any notification, so a binding keeps
                // reading null.
                if (Entity != null)
                {
                    // Static Equals on strings is ordinal and case-sensitive, and treats null
                    // against null as equal.
                    if (!Equals(Entity.ColumnIdentifier, value))
                    {
                        Entity.ColumnIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ColumnIdentifier);
                }
            }
        }

        public string ColumnName
        {
            get { return Entity?.ColumnName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ColumnName, value))
                    {
                        Entity.ColumnName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ColumnName);
                }
            }
        }


        public ColumnMappingResponseViewModel()
        {

        }
        public ColumnMappingResponseViewModel(ColumnMappingResponse entity, INavigationContext context,
            bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, false)
        {
        }

   
        public string DragTitle { get { return ""; } }
    }
}
