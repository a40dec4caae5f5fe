/*
 * Code-behind for a WPF user control that only builds its XAML-defined content and adds no
 * behaviour of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for OrderedPartDetailsView.xaml
    /// </summary>
    public partial class OrderedPartDetailsView : UserControl
    {
        public OrderedPartDetailsView()
        {
            InitializeComponent();
        }
    }
}
