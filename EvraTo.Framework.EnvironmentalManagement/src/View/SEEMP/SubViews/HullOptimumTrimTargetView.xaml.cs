/*
 * Code-behind for a WPF user control whose visuals are defined in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// Interaction logic for HullOptimumTrimTargetView.xaml
    /// </summary>
    public partial class HullOptimumTrimTargetView : UserControl
    {
        public HullOptimumTrimTargetView()
        {
            // Must run first, since it builds the element tree from markup.
            this.InitializeComponent();
        }
    }
}
