/*
 * Holds the editable rows of the description sort-order grid. RefreshItems loads nothing, so rows
 * arrive only when ManageDescriptionOrderDialogViewModel fills the collection with AddRange after
 * the user picks a calculation type.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ManageDescriptionOrder
{
    #region Using Directives

    using System.Threading.Tasks;
    using System.Threading;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model.Icons;

    #endregion Using Directives

    /// <summary>
    /// Determines the property list collection for ManageDescriptionOrder
    /// </summary>
    public class HOBDescDetailCollectionViewModel : BaseEditableCollection<HOBDescDetailViewModel>
    {
        #region Public Constructor
        public HOBDescDetailCollectionViewModel(INavigationContext context)
       : base(context)
        {
        }
        #endregion Public Constructor

        #region Initial Constructor

        public HOBDescDetailCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion Initial Constructor

        #region Public Methods

        public override Task RefreshItems(CancellationToken token)
        {
            // Returns a task that is already complete, so awaiting a refresh leaves the current
            // rows unchanged.
            return Task.FromResult<object>(null);
        }
        #endregion Public Methods
    }
}
