/*
 * WPF code-behind for a search start view; its only logic is loading the XAML-defined layout.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySearchSalesQuotesAndOrder
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EntitySearchSalesQuotesAndOrderStartView.xaml.
    /// </summary>
    public partial class EntitySearchSalesQuotesAndOrderStartView : UserControl
    {
        public EntitySearchSalesQuotesAndOrderStartView()
        {
            // Builds the controls declared in the XAML; without this call the view shows nothing.
            this.InitializeComponent();
        }
    }
}
