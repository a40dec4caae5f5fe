using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an order's authorisation limit detail for the authorise-order screen.
    /// </summary>
    public class OrderAuthorisationLimitDetailViewModel : BaseEntityWrapper<OrderAuthorisationLimitDetail>
    {
        public OrderAuthorisationLimitDetailViewModel(OrderAuthorisationLimitDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// True when the order currently crosses any authorisation limit; false without an entity.
        /// </summary>
        public bool IsCrossAnyLimitCurrently
        {
            get { return Entity != null && Entity.IsCrossAnyLimitCurrently; }
        }
    }
}
