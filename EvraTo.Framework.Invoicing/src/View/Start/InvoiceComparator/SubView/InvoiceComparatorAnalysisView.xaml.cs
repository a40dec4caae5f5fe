/*
 * Holds no logic of its own; the constructor only builds the XAML-declared layout for the analysis
 * view.
 */
using CommonServiceLocator;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.SubView
{
    /// <summary>
    /// Interaction logic for InvoiceComparatorAnalysisView.xaml
    /// </summary>
    public partial class InvoiceComparatorAnalysisView
    {
        public InvoiceComparatorAnalysisView()
        {
            // Loads the XAML markup; bindings and named elements exist only after this call.
            InitializeComponent();
        }
    }
}
