/*
 * Code-behind for a sub-view user control whose constructor only loads its XAML markup via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.OperationalRiskAnalyzer.View.Start.SubView
{
    /// <summary>
    /// Interaction logic for LeftTreeFilterView.xaml
    /// </summary>
    public partial class LeftTreeFilterView : UserControl
    {
        public LeftTreeFilterView()
        {
            this.InitializeComponent();
        }
    }
}
