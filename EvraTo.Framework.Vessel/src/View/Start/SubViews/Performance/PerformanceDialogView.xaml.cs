/*
 * WPF user control whose content and layout are defined entirely in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance
{
    /// <summary>
    /// Interaction logic for PerformanceDialogView.xaml
    /// </summary>
    public partial class PerformanceDialogView : UserControl
    {
        public PerformanceDialogView()
        {
            // Loads the XAML markup; named elements stay unset until this runs.
            this.InitializeComponent();
        }
    }
}
