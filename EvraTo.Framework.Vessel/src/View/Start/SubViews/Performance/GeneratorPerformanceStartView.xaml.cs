/*
 * Code-behind for a WPF user control; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance
{
    /// <summary>
    /// Interaction logic for GeneratorPerformanceStartView.xaml
    /// </summary>
    public partial class GeneratorPerformanceStartView : UserControl
    {
        public GeneratorPerformanceStartView()
        {
            // Builds the XAML content; named elements remain null until this call runs.
            InitializeComponent();
        }
    }
}
