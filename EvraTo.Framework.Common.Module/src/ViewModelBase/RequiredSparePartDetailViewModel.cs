/*
 * Exposes the wrapped RequiredSparePartDetail's nullable PendingOrderCount as a bindable property.
 * A read returns null when there is no entity. A write goes to the entity and marks the wrapper
 * dirty only when the value actually changes.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Required Spare Part Detail ViewModel
    /// </summary>
    public partial class RequiredSparePartDetailViewModel : BaseEntityWrapper<RequiredSparePartDetail>
    {
        /// <summary>
        /// Gets or sets PendingOrderCount.
        /// </summary>
        public int? PendingOrderCount {
            get => Entity?.PendingOrderCount;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PendingOrderCount, value))
                    {
                        Entity.PendingOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised whenever an entity exists, even when the value was equal and
                    // the dirty mark was skipped.
                    this.RaisePropertyChanged(() => PendingOrderCount);
                }
            }
        }  
    }
}
