/*
 * Code-behind for a WPF user control; the constructor only runs InitializeComponent to build the
 * element tree from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    /// <summary>
    /// Interaction logic for SafetyPrecautionsTabView.xaml
    /// </summary>
    public partial class SafetyPrecautionsTabView : UserControl
    {
        public SafetyPrecautionsTabView()
        {
            InitializeComponent();
        }
    }
}
