/*
 * Code-behind for a WPF user control whose constructor only loads the element tree declared in its
 * paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MonthlyPerformance.SubTabs
{
    /// <summary>
    /// Interaction logic for EngineDetailsView.xaml
    /// </summary>
    public partial class EngineDetailsView : UserControl
    {
        public EngineDetailsView()
        {
            InitializeComponent();
        }
    }
}
