using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
    /// <summary>
    /// Represents the recharge recovery screen view model.
    /// </summary>
    public class InvoiceRechargeRecoveryViewModel : BaseDetailsViewModel<InvoiceDetailWrapper>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvoiceRechargeRecoveryViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public InvoiceRechargeRecoveryViewModel(INavigationContext context)
            : base(context)
        {
            // Hidden by default; the base class is expected to show it when there is something to
            // display.
            IsVisible = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvoiceRechargeRecoveryViewModel" /> class.
        /// </summary>
        public InvoiceRechargeRecoveryViewModel() :
            base(NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        protected override void Reset()
        {
        }

        /// <summary>
        /// Refreshes the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>
        /// The Task.
        /// </returns>
        protected override Task Refresh(InvoiceDetailWrapper entity, CancellationToken token)
        {
            // Returns a null task rather than a completed one, so a caller that awaits this gets a
            // NullReferenceException.
            return null;
        }
    }
}
