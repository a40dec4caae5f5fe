/*
 * Code-behind for the module's start screen, registered in ModuleInit under the key
 * "InventoryLandingFormStartView", with no view model.
 */
using System.Windows.Controls;
using EvraTo.Framework.InventoryLandingForm.View.Start;

namespace EvraTo.Framework.InventoryLandingForm.View
{
    /// <summary>
    /// Interaction logic for InventoryLandingFormStartView.xaml
    /// </summary>
    public partial class InventoryLandingFormStartView : UserControl
    {
        public InventoryLandingFormStartView()
        {
            // Loads the markup-defined content; nothing else happens at construction.
            InitializeComponent();
        }
    }
}
