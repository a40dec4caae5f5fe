/*
 * Code-behind for the overview control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PortPlanning.View
{
    public partial class PortPlanningOverviewView : UserControl
    {
        public PortPlanningOverviewView()
        {
            InitializeComponent();
        }
    }
}
