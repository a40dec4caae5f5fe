/*
 * Hosts the vessel administrative tools screen as a list-detail view of
 * AccountingCompanyPreviewWrapperViewModel items, passing the same text for both title arguments
 * along with an icon resource.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.Vessel_Adminstrative_Tools
{
    public class VesselAdminstrativeToolsNavigationViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        public VesselAdminstrativeToolsNavigationViewModel()
         : base(
            "Vessel Administrative Tools",
            "Vessel Administrative Tools",
            new ResourceIcon("WorkAndRestAdminGeometry"))
        {
        }

        /// <summary>
        /// Both the detail pane and the side list are built with this view's NavigationContext, so
        /// they share one navigation state.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new VesselAdminstrativeToolsStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new VesselAdminstrativeToolsStartItemsViewModel(NavigationContext);
        }
    }
}
