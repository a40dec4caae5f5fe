/*
 * Presents a SpareStockAgingReport's Stock and ConditionType as bindable properties stored only on
 * the wrapped entity. Setters skip all work when there is no entity, call AddConditionalIsDirty
 * only when the value differs, and raise a notification on every assignment otherwise.
 * Constructors wrap a given report or build an empty one, with isStartMarkingDirty defaulting to
 * true.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SpareStockAgingReportViewModel : BaseEntityWrapper<SpareStockAgingReport>
    {
        public int Stock
        {
            // A missing entity reads as 0 stock, which is indistinguishable from an entity that
            // genuinely holds zero.
            get { return Entity != null ? Entity.Stock : 0; }
            set
            {
                if (Entity != null)
                {
                    // Boxed integers are compared by value, so assigning 10 when Stock is already
                    // 10 leaves the dirty state untouched.
                    if (!object.Equals(Entity.Stock, value))
                    {
                        Entity.Stock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Stock);
                }
            }
        }
        
        public string ConditionType
        {
            get { return Entity != null ? Entity.ConditionType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConditionType, value))
                    {
                        Entity.ConditionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConditionType);
                }
            }
        }
        
        public SpareStockAgingReportViewModel(SpareStockAgingReport entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public SpareStockAgingReportViewModel(SpareStockAgingReport entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SpareStockAgingReportViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// The empty report starts with Stock 0 and a null ConditionType, and true is passed as the
        /// third base argument.
        /// </summary>
        public SpareStockAgingReportViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SpareStockAgingReport(), context, true, isStartMarkingDirty, true)
        {

        }
        
        public SpareStockAgingReportViewModel() { }
    }
}
