/*
 * Top-level list-and-detail screen titled "Map Legal Entity" over accounting company previews. Its
 * two factory overrides give the base class a side list and a MapLegalEntityStartItemViewModel
 * detail, both built on this screen's navigation context; Cleanup only defers to the base class.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.MapLegalEntity
{
    public class MapLegalEntityStartViewModel : ListDetailViewModel<SalesInvoicingAccountingCompanyPreviewViewModel>
    {
        public MapLegalEntityStartViewModel() : base("Map Legal Entity", "Map Legal Entity", new ResourceIcon("InvoiceManagementGeometry")) { }

        protected override INavigationChild CreateDetail()
        {
            return new MapLegalEntityStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new MapLegalEntityStartItemsViewModel(NavigationContext);
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
