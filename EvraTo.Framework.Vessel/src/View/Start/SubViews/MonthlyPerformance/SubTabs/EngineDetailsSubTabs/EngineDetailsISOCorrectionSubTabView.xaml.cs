/*
 * WPF user control code-behind; its layout and content come from the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.MonthlyPerformance.SubTabs.EngineDetailsSubTabs
{
    public partial class EngineDetailsISOCorrectionSubTabView : UserControl
    {
        public EngineDetailsISOCorrectionSubTabView()
        {
            // Builds the element tree declared in the XAML; skipping it leaves the control blank.
            InitializeComponent();
        }
    }
}
