/*
 * WPF user control whose visual content comes wholly from the paired XAML, with no logic here.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.AddHazOcc
{
    /// <summary>
    /// Interaction logic for LinkChildReportTabView.xaml
    /// </summary>
    public partial class LinkChildReportTabView : UserControl
    {
        public LinkChildReportTabView()
        {
            // Loads the XAML tree; referencing named controls before this call finds them null.
            InitializeComponent();
        }
    }
}
