/*
 * Code-behind for a WPF dialog control whose content is defined entirely in XAML.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.InventoryLandingForm.View.Start.ReceiveForm
{
    /// <summary>
    /// Interaction logic for AddReceiveItemDialogView.xaml
    /// </summary>
    public partial class AddReceiveItemDialogView : UserControl
    {

        public AddReceiveItemDialogView()
        {
            // Builds the element tree from the XAML.
            InitializeComponent();
        }

    }

}
