/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;


namespace EvraTo.Framework.InventoryLandingForm.View.Start

{
    /// <summary>
    /// Interaction logic for PrintPackagingDetailsDialogView.xaml
    /// </summary>
    public partial class PrintPackagingDetailsDialogView : UserControl
    {

        public PrintPackagingDetailsDialogView()
        {
            // Named XAML elements exist only after this call.
            InitializeComponent();
        }

    }

}
