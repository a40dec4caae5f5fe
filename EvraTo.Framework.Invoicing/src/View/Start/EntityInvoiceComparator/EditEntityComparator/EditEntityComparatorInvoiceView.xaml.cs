/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.EditEntityComparator
{
    /// <summary>
    /// Interaction logic for EditEntityComparatorInvoiceView.xaml
    /// </summary>
    public partial class EditEntityComparatorInvoiceView : UserControl
    {
        public EditEntityComparatorInvoiceView()
        {
            // Loads the compiled XAML; without it the control shows no content.
            this.InitializeComponent();
        }
    }
}
