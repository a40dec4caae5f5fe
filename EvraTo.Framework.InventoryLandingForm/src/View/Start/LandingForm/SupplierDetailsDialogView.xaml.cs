/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML markup in the
 * constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandingForm
{
    /// <summary>
    /// Interaction logic for SupplierDetailsDialogView.xaml
    /// </summary>
    public partial class SupplierDetailsDialogView : UserControl
    {
        public SupplierDetailsDialogView()
        {
            this.InitializeComponent();
        }
    }
}
