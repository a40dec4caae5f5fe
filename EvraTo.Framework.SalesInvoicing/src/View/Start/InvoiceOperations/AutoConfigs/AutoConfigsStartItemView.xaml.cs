/*
 * Code-behind for a WPF user control that only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.AutoConfigs
{
    /// <summary>
    /// Interaction logic for AutoConfigsStartItemView
    /// </summary>
    public partial class AutoConfigsStartItemView : UserControl
    {
        public AutoConfigsStartItemView()
        {
            // Builds the element tree; constructor code using named elements goes after.
            InitializeComponent();
        }
    }
}
