/*
 * Sets up the "HOB Invoice Group" list-detail screen with its geometry icon. The side list shows
 * accounting companies, and selecting one drives an AccountGroupMaintainerItemViewModel detail.
 * Both are built with this screen's navigation context.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EntityAccountingUserBased;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    public class AccountGroupMaintainerStartViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        public AccountGroupMaintainerStartViewModel() : base("HOB Invoice Group", "HOB Invoice Group", new ResourceIcon("ConfigureRateScheduleGeometry")) { }
        protected override Common.Module.Patterns.INavigationChild CreateDetail()
        {
            return new AccountGroupMaintainerItemViewModel(NavigationContext);
        }

        protected override Common.Module.Patterns.INavigationChildCollection CreateSideList()
        {
            // Passes the same title and icon key as the screen itself.
            return new EntityAccountingCompanyStartItemsViewModel(NavigationContext, "HOB Invoice Group", "ConfigureRateScheduleGeometry");
        }
    }
}
