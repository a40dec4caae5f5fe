/*
 * Holds no logic of its own; constructing it only builds the layout declared in the matching XAML.
 */
using CommonServiceLocator;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.SubView
{
    /// <summary>
    /// Interaction logic for EditComparatorView.xaml
    /// </summary>
    public partial class EditComparatorView
    {
        public EditComparatorView()
        {
            // Loads the XAML markup; named elements are not available until this has run.
            InitializeComponent();
        }
    }
}
