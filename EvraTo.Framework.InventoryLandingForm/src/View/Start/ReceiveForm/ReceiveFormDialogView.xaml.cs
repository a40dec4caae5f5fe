/*
 * Code-behind for a WPF dialog control whose appearance is declared wholly in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.ReceiveForm
{
    /// <summary>
    /// Interaction logic for ReceiveFormDialogView.xaml
    /// </summary>
    public partial class ReceiveFormDialogView : UserControl
    {

        public ReceiveFormDialogView()
        {
            // Turns the XAML into this control's content.
            InitializeComponent();
        }

    }

}
