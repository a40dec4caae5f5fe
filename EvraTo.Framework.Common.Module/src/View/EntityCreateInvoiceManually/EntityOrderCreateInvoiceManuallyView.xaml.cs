/*
 * Code-behind for a WPF user control whose only behaviour is loading its XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityCreateInvoiceManually
{
    /// <summary>
    /// Interaction logic for EntityOrderCreateInvoiceManuallyView.xaml
    /// </summary>
    public partial class EntityOrderCreateInvoiceManuallyView : UserControl
    {
        public EntityOrderCreateInvoiceManuallyView()
        {
            // Creates the elements declared in the markup, so it must run before any of them is
            // used.
            InitializeComponent();
        }
    }
}
