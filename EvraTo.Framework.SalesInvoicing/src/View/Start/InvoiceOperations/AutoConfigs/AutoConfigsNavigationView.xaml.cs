/*
 * WPF user control whose content is declared wholly in XAML; nothing else is added in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.AutoConfigs
{
    /// <summary>
    /// Interaction logic for AutoConfigsNavigationView.xaml
    /// </summary>
    public partial class AutoConfigsNavigationView : UserControl
    {
        public AutoConfigsNavigationView()
        {
            // Loads the markup, so named elements become available after this call.
            InitializeComponent();
        }
    }
}
