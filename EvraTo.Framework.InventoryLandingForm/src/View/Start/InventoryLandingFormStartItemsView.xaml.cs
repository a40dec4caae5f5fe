/*
 * Code-behind for the start-screen items list control, which only loads its markup when
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start
{
    /// <summary>
    /// Interaction logic for InventoryLandingFormStartItemsView.xaml
    /// </summary>
    public partial class InventoryLandingFormStartItemsView : UserControl
    {
        public InventoryLandingFormStartItemsView()
        {
            InitializeComponent();
        }
    }
}
