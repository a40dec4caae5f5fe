using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.EntityO2C.ViewModel
{
    /// <summary>
    /// The invoice overview detail shown beside the O2C dashboard; the dashboard holds it and
    /// cleans it up when it is replaced or closed.
    /// </summary>
    public class EntityInvoiceOverviewDetailViewModel : BaseNavigationViewModel
    {
        public EntityInvoiceOverviewDetailViewModel() : base(null, null, null)
        {
        }
    }
}
