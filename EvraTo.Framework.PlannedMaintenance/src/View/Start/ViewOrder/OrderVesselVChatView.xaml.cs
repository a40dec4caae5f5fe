/*
 * User control whose content lives entirely in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for OrderVesselVChatView.xaml
    /// </summary>
    public partial class OrderVesselVChatView : UserControl
    {

        public OrderVesselVChatView()
        {
            // Builds the visual tree from the markup and assigns the named element fields.
            InitializeComponent();
        }
    }
}
