/*
 * Code-behind for a WPF user control whose content is declared in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for OverallSummaryTabView.xaml
    /// </summary>
    public partial class OverallSummaryTabView : UserControl
    {
        public OverallSummaryTabView()
        {
            // If this call were removed, none of the XAML-declared content would appear.
            this.InitializeComponent();
        }
    }
}
