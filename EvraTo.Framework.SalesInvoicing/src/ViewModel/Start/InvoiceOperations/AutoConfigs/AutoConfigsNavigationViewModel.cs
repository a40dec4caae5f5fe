/*
 * List-detail screen for auto configuration, with accounting companies in the side list and
 * AutoConfigsStartItemViewModel as the detail.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EntityAccountingUserBased;
using EvraTo.Framework.Common.Module.Patterns;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.AutoConfigs
{
    public class AutoConfigsNavigationViewModel  : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        public AutoConfigsNavigationViewModel() : base("Auto Config (HOB/R&R)", "Auto Config (HOB/R&R)", new ResourceIcon("AutoConfigGeometry"))
        {
        }

        protected override INavigationChild CreateDetail()
        {
            return new AutoConfigsStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list reuses the same title and icon key as this screen.
            return new EntityAccountingCompanyStartItemsViewModel(NavigationContext,"Auto Config (HOB/R&R)","AutoConfigGeometry");
        }
    }
}
