/*
 * Bare code-behind for a WPF user control.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.EngineCategoryMaintainer
{
    /// <summary>
    /// Interaction logic for EngineCategoryMaintainerStartItemsView.xaml
    /// </summary>
    public partial class EngineCategoryMaintainerStartItemsView : UserControl
    {
        public EngineCategoryMaintainerStartItemsView()
        {
            // InitializeComponent loads the matching XAML and builds the element tree; without it
            // the control renders empty.
            InitializeComponent();
        }
    }
}
