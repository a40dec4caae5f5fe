/*
 * Code-behind for a WPF user control that does nothing beyond building its XAML-defined content.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource;


namespace EvraTo.Framework.InventoryLandingForm.View.Start.ReceiveForm
{
    /// <summary>
    /// Interaction logic for ExpectedItemsBackDialogView.xaml
    /// </summary>
    public partial class ExpectedItemsBackDialogView : UserControl
    {
        public ExpectedItemsBackDialogView()
        {
            // Without this call the control would show nothing.
            InitializeComponent();
        }

    }

}
