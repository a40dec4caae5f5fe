/*
 * Code-behind for a WPF user control whose content is defined in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner.OptimiserResult
{
    /// <summary>
    /// Interaction logic for OptimiserLogTabView.xaml
    /// </summary>
    public partial class OptimiserLogTabView : UserControl
    {
        public OptimiserLogTabView()
        {
            // Named XAML elements exist only after this call returns.
            InitializeComponent();
        }
    }
}
