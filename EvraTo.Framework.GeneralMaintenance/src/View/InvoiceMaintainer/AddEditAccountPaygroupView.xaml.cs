/*
 * Code-behind for a WPF UserControl whose constructor only calls InitializeComponent, which loads
 * the paired XAML markup before use.
 */
namespace EvraTo.Framework.GeneralMaintenance.View.InvoiceMaintainer
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddEditAccountPaygroupView.xaml
    /// </summary>
    public partial class AddEditAccountPaygroupView : UserControl
    {
        public AddEditAccountPaygroupView()
        {
            this.InitializeComponent();
        }
    }
}
