/*
 * Serves as the "Administrative Tools" start navigation entry, built on the list/detail pattern.
 * The base class calls CreateSideList for the left-hand list and CreateDetail for the main panel.
 * Both child view models get this entry's NavigationContext, so they share its state.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AdministrativeTools
{
    #region Using Directives
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.SalesInvoicing.Model;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

    #endregion Using Directives

    public class AdministrativeToolsNavigationViewModel : ListDetailViewModel<SalesInvoicingAccountingCompanyPreviewViewModel>
    {
        #region Constructor

        public AdministrativeToolsNavigationViewModel()
            : base("Administrative Tools","Administrative Tools",new ResourceIcon("WorkAndRestAdminGeometry"))
        {
        }

        #endregion Constructor

        #region Protected Methods

        protected override INavigationChild CreateDetail()
        {
            // Creates a new detail view model on each call.
            return new AdministrativeToolsStartItemViewModel(NavigationContext);

        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new StartItemsViewModel(NavigationContext);
        }

        #endregion Protected Methods
    }
}
