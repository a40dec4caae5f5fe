/*
 * Code-behind for a single start-screen item control, which only loads its markup when
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start
{
    /// <summary>
    /// Interaction logic for InventoryLandingFormStartItemView.xaml
    /// </summary>
    public partial class InventoryLandingFormStartItemView : UserControl
    {
        public InventoryLandingFormStartItemView()
        {
            InitializeComponent();
        }
    }
}
