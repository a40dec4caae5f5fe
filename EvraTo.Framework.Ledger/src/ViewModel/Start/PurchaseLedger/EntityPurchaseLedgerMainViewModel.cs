/*
 * Builds the entity purchase ledger enquiry as a list-detail screen. A side list of entity
 * accounting companies is paired with an EntityPurchaseLedgerItemViewModel detail. Both are
 * created on the inherited NavigationContext.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EntityAccountingUserBased;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger
{
    public class EntityPurchaseLedgerMainViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region Constructors

        /// <summary>
        /// The title and the description are the same text here.
        /// </summary>
        public EntityPurchaseLedgerMainViewModel() : base("Entity Purchase Ledger Enquiry",
            "Entity Purchase Ledger Enquiry",
            new ResourceIcon("LedgerGeometry"))
        {
        }

        protected override INavigationChild CreateDetail()
        {
            // The detail gets only the NavigationContext, with no company type argument.
            return new EntityPurchaseLedgerItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list is headed "Entity Purchase Ledger" and uses the same "LedgerGeometry"
            // icon key as the screen itself.
            return new EntityAccountingCompanyStartItemsViewModel(NavigationContext,
                "Entity Purchase Ledger", "LedgerGeometry");
        }

        #endregion Constructors
    }
}
