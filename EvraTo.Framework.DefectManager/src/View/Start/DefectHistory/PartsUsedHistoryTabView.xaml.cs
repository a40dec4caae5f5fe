/*
 * A WPF user control; its code-behind only loads the matching XAML and holds no state.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.DefectHistory
{
    /// <summary>
    /// Interaction logic for PartsUsedHistoryTabView.xaml
    /// </summary>
    public partial class PartsUsedHistoryTabView : UserControl
    {
        public PartsUsedHistoryTabView()
        {
            // Builds the control from its XAML, which must happen before its named elements exist.
            InitializeComponent();
        }
    }
}
