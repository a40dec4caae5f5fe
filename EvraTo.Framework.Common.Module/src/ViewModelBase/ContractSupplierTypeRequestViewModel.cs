/*
 * Wraps a ContractSupplierTypeRequest so that its VesselId can be bound and edited. The getter
 * yields null without an entity. The setter updates the entity and calls AddConditionalIsDirty
 * only on a real change, then raises PropertyChanged on every write while an entity exists.
 */
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ContractSupplierTypeRequestViewModel : BaseEntityWrapper<ContractSupplierTypeRequest>
    {
        #region Properties

        public string VesselId
        {
            get
            {
                if (Entity != null)
                    return Entity.VesselId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Writing the same id again is not recorded as a change, though listeners are
                    // still notified.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        #endregion Properties

        public ContractSupplierTypeRequestViewModel(ContractSupplierTypeRequest entity, INavigationContext context)
               : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here and true in the constructor that creates its own
        /// request.
        /// </summary>
        public ContractSupplierTypeRequestViewModel(ContractSupplierTypeRequest entity, INavigationContext context, bool isStartMarkingDirty)
               : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ContractSupplierTypeRequestViewModel(INavigationContext context)
               : this(context, true)
        {
        }

        public ContractSupplierTypeRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
               : base(new ContractSupplierTypeRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base; while Entity is null, VesselId reads null and writes are
        /// ignored.
        /// </summary>
        public ContractSupplierTypeRequestViewModel()
        {
        }
    }
}
