/*
 * WPF UserControl code-behind holding no logic; its constructor calls InitializeComponent so the
 * markup-defined layout and bindings exist.
 */
namespace EvraTo.Framework.GeneralMaintenance.View.InvoiceMaintainer
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for InvoicePaygroupMaintainerView.xaml
    /// </summary>
    public partial class InvoicePaygroupMaintainerView : UserControl
    {
        public InvoicePaygroupMaintainerView()
        {
            this.InitializeComponent();
        }
    }
}
