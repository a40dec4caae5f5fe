/*
 * Code-behind for a WPF user control whose content comes from its XAML markup rather than from
 * code.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.TreeView;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails
{
    /// <summary>
    /// Interaction logic for HMMWorkOrderView.xaml
    /// </summary>

    public partial class HMMWorkOrderView : UserControl
    {
        public HMMWorkOrderView()
        {
            // Loads that markup into this instance.
            InitializeComponent();
        }
    }
}
