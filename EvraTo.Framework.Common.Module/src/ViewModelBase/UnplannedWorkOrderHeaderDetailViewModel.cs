/*
 * Exposes the warranty date of a wrapped UnplannedWorkOrderHeaderDetail as a bindable nullable
 * date. A set is ignored when no entity is wrapped and marks the wrapper dirty only on an actual
 * change.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UnplannedWorkOrderHeaderDetailViewModel : BaseEntityWrapper<UnplannedWorkOrderHeaderDetail>
    {
        public DateTime? WarrantyDate
        {
            get => Entity?.WarrantyDate;
            set
            {
                if (Entity != null)
                {
                    // A null warranty date is a valid state; setting null over null is no change.
                    if (!Equals(Entity.WarrantyDate, value))
                    {
                        Entity.WarrantyDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarrantyDate);
                }
            }
        }
    }
}
