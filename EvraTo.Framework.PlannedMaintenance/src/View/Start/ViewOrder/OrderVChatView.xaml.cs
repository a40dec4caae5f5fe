/*
 * WPF user control defined wholly by its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for OrderVChatView.xaml
    /// </summary>
    public partial class OrderVChatView : UserControl
    {

        public OrderVChatView()
        {
            // Loads the markup; the named element fields stay unset until this call.
            InitializeComponent();
        }
    }
}
