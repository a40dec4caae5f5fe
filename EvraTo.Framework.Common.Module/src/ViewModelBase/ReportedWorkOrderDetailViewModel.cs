/*
 * Exposes the wrapped work order's due date and work-done date as bindable properties that write
 * straight into the entity. A real change calls AddConditionalIsDirty.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ReportedWorkOrderDetailViewModel: BaseEntityWrapper<ReportedWorkOrderDetail>
    {
        public DateTime? DueDate
        {
            get => Entity?.DueDate;
            set {
                // With no entity, the getter yields null and the setter drops the value without
                // raising PropertyChanged.
                if (Entity != null)
                {
                    // Setting the current value again skips AddConditionalIsDirty but still raises
                    // PropertyChanged below.
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public DateTime? WorkDoneDate
        {
            get => Entity?.WorkDoneDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }
        
        private bool _isCmtWorkOrder;
    }
}
