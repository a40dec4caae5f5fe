/*
 * A WPF user control whose code-behind only loads its XAML markup and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.DefectHistory
{
    /// <summary>
    /// Interaction logic for AdditionalJobHistoryTabView.xaml
    /// </summary>
    public partial class AdditionalJobHistoryTabView : UserControl
    {
        public AdditionalJobHistoryTabView()
        {
            // Loads the paired XAML; without this call the control would render empty.
            InitializeComponent();
        }
    }
}
