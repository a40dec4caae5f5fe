/*
 * WPF user control code-behind whose only work is loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.InventoryLandingForm.View.Start.ItemHistory
{
    /// <summary>
    /// Interaction logic for ItemsHistoryView.xaml
    /// </summary>
    public partial class ItemsHistoryView : UserControl
    {
        public ItemsHistoryView()
        {
            // Loads and wires the markup; no other setup happens here.
            InitializeComponent();
        }
    }
}
