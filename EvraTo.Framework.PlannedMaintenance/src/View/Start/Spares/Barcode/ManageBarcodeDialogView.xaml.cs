/*
 * Bare WPF user control code-behind, declared partial so it joins the class generated from XAML.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.Barcode
{
    using System.Windows.Controls;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.Barcode;

    public partial class ManageBarcodeDialogView : UserControl
    {
        public ManageBarcodeDialogView()
        {
            InitializeComponent();
        }
    }
}
