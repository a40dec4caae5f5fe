/*
 * Code-behind for a WPF user control whose constructor only builds the control from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PortPlanning.View
{
    /// <summary>
    /// Interaction logic for PortPlanningTaskBoardStartView.xaml
    /// </summary>
    public partial class PortPlanningTaskBoardStartView : UserControl
    {
        public PortPlanningTaskBoardStartView()
        {
            // Named XAML elements exist only after this call.
            InitializeComponent();
        }
    }
}
