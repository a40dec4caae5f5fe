/*
 * WPF user control whose constructor only loads its XAML-defined content and nothing else.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AdministrativeTools.BasicLineItems
{
    /// <summary>
    /// BasicLineItemsTabView
    /// </summary>
    public partial class BasicLineItemsTabView : UserControl
    {
        public BasicLineItemsTabView()
        {
            // Builds the visual tree from the markup; later setup must follow this call.
            InitializeComponent();
        }
    }
}
