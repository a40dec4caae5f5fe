using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.SalesInvoiceTemplate;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.SalesInvoiceTemplate
{
    // An implementation of the default List-Detail viewmodel
    /// <summary>
    /// Represents the start site of the module.
    /// </summary>
    public class SalesInvoiceTemplateStartViewModel : ListDetailViewModel<SalesInvoicingAccountingCompanyPreviewViewModel>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SalesInvoiceTemplateStartViewModel"/> class.
        /// </summary>
        public SalesInvoiceTemplateStartViewModel()
            : base("Sales Invoice Template", "Sales Invoice Template", new ResourceIcon("InvoiceManagementGeometry"))
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// The detail pane shows the invoice-template view for the accounting company picked in the
        /// side list, and shares this view's navigation context.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new SalesInvoiceTemplateStartItemViewModel(NavigationContext);
        }

        /// <summary>
        /// The side list holds the accounting company previews that drive the detail pane.
        /// </summary>
        protected override INavigationChildCollection CreateSideList()
        {
            return new StartItemsViewModel(NavigationContext);
        }

        #endregion
    }
}
