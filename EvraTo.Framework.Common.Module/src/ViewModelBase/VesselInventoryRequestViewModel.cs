/*
 * Wraps an inventory request model so that its nullable requested quantity can be bound, marking
 * the wrapper dirty only on a real change.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using VesselInventoryRequest = EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryRequest;

    public partial class VesselInventoryRequestViewModel: BaseEntityWrapper<VesselInventoryRequest>
    {
        /// <summary>
        /// Raises the change notification on every assignment while an entity is wrapped; with no
        /// entity, the assignment is dropped and nothing is raised.
        /// </summary>
        public int? RequestedQty
        {
            get => this.Entity?.RequestedQty;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequestedQty, value))
                    {
                        this.Entity.RequestedQty = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedQty);
                }
            }
        }
    }
}
