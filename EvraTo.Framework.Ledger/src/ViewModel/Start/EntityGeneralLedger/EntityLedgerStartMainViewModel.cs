namespace EvraTo.Framework.Ledger.ViewModel.Start.EntityGeneralLedger
{
    using GalaSoft.MvvmLight.Command;
    using CommonServiceLocator;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.Input;
    using EvraTo.Framework.Common.Module.Patterns;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModel.EntityAccountingUserBased;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Entity general ledger start main view model class implementation.
    /// </summary>
    public class EntityLedgerStartMainViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region Initialization

        /// <summary>
        /// Initializes <see cref="EntityLedgerStartMainViewModel"/> class.
        /// </summary>
        public EntityLedgerStartMainViewModel()
            : base("Entity General Ledger", "Entity General Ledger", new ResourceIcon("LedgerGeometry"))
        {

        }

        #endregion        

        #region Methods

        /// <summary>
        /// Creates view model class for item details.
        /// </summary>
        /// <returns>View model class for item details.</returns>
        protected override INavigationChild CreateDetail()
        {
            // Each detail view shares this view's navigation context, so dirty and busy state is
            // held in one place.
            return new EntityLedgerStartItemViewModel(NavigationContext);
        }

        /// <summary>
        /// Creates view model class for items list.
        /// </summary>
        /// <returns>View model class for items list.</returns>
        protected override INavigationChildCollection CreateSideList()
        {
            // The title and icon key repeat the constructor's values; a change to one must be made
            // to both.
            return new EntityAccountingCompanyStartItemsViewModel(NavigationContext, "Entity General Ledger", "LedgerGeometry");
        }

        #endregion
    }
}
