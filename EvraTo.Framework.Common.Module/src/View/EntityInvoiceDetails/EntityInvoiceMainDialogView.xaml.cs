/*
 * Code-behind for a WPF user control; all of its content and bindings live in its XAML.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityInvoiceDetails
{
    /// <summary>
    /// Interaction logic for EntityInvoiceMainDialogView.xaml
    /// </summary>
    public partial class EntityInvoiceMainDialogView : UserControl
    {
        public EntityInvoiceMainDialogView()
        {
            // Elements named in the XAML stay null until this call has run.
            this.InitializeComponent();
        }
    }
}
