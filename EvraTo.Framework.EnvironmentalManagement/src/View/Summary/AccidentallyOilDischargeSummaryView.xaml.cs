/*
 * WPF user control for one summary view, with no logic of its own; its content is declared in
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// AccidentallyOilDischargeSummaryView
    /// </summary>
    public partial class AccidentallyOilDischargeSummaryView : UserControl
    {
        public AccidentallyOilDischargeSummaryView()
        {
            // Loads the markup into this instance.
            InitializeComponent();
        }
    }
}
