/*
 * WPF user control code-behind; its layout comes from XAML alone.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.InventoryLandingForm.View.Start.ReceiveForm
{
    /// <summary>
    /// Interaction logic for ItemLocationView.xaml
    /// </summary>
    public partial class ItemLocationView : UserControl
    {

        public ItemLocationView()
        {
            // Loads the XAML and connects its named elements.
            InitializeComponent();
        }

    }

}
