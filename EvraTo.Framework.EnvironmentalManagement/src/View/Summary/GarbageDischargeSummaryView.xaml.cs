/*
 * Code-behind for a WPF summary view with no logic of its own; the paired XAML supplies its
 * content.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;


namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// Interaction logic for GarbageDischargeSummaryView.xaml
    /// </summary>
    public partial class GarbageDischargeSummaryView : UserControl
    {
        public GarbageDischargeSummaryView()
        {
            // Loads the layout declared in the XAML.
            InitializeComponent();
        }
    }
}
