/*
 * Code-behind for a WPF user control whose whole content is defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs
{
    /// <summary>
    /// Interaction logic for JobsSideFilterView.xaml
    /// </summary>
    public partial class JobsSideFilterView : UserControl
    {
        public JobsSideFilterView()
        {
            // Builds the XAML element tree; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
