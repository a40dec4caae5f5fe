/*
 * Code-behind for a WPF user control, with no logic beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PortPlanning.View
{
    /// <summary>
    /// Interaction logic for PortPlanningStartView.xaml
    /// </summary>
    public partial class PortPlanningStartView : UserControl
    {
        public PortPlanningStartView()
        {
            // Loads the paired XAML markup.
            InitializeComponent();
        }
    }
}
