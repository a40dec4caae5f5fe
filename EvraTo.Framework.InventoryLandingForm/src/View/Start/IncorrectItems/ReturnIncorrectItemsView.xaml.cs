/*
 * WPF user control code-behind with no logic of its own beyond building its visual tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.IncorrectItems
{
    /// <summary>
    /// Interaction logic for ReturnIncorrectItemsView.xaml
    /// </summary>
    public partial class ReturnIncorrectItemsView : UserControl
    {
        public ReturnIncorrectItemsView()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
