using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Rows are never loaded here, because the refresh does nothing.
    /// </summary>
    public class CreateInvoiceCollectionViewModel : BaseEditableCollection<CrewPostAllotmentWrapperViewModel>
    {
        // The chart header Id.
        string _chartHeaderId;

        #region [Constructors]

        /// <summary>
        /// Constructor to initialise the Collection view model.
        /// </summary>
        /// <param name="context">The context for this view model.</param>
        /// <param name="chartHeaderId">The chart header Id corresponding to which records has to be loaded.</param>
        public CreateInvoiceCollectionViewModel(INavigationContext context, string chartHeaderId)
            : base(context)
        {
            // The chart header id is stored but not used by the refresh shown.
            _chartHeaderId = chartHeaderId;
        }


        /// <summary>
        /// Constructor to initialise the Collection view model.
        /// </summary>
        public CreateInvoiceCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion

        #region [Method overrides]
        /// <summary>
        /// Method to refresh the items.
        /// </summary>
        /// <param name="token">The CancellationToken for this Task.</param>
        public override async Task RefreshItems(CancellationToken token)
        {
        }
        #endregion
    }
}
