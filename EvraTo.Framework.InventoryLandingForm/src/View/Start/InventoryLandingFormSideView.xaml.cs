/*
 * Code-behind for the landing form side panel control, which only loads its markup when
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start
{
    /// <summary>
    /// Interaction logic for InventoryLandingFormSideView.xaml
    /// </summary>
    public partial class InventoryLandingFormSideView : UserControl
    {
        public InventoryLandingFormSideView()
        {
            InitializeComponent();
        }
    }
}
