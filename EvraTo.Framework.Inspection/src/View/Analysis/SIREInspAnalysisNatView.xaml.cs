/*
 * Code-behind for four inspection analysis UserControls. Each constructor only calls
 * InitializeComponent to build the control from its XAML markup, so any data or behaviour comes
 * from that markup and what it binds to, not from this code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Analysis
{
    /// <summary>
    /// Interaction logic for SIREInspAnalysisNatView.xaml
    /// </summary>
    public partial class SIREInspAnalysisNatView : UserControl
    {
        public SIREInspAnalysisNatView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for SIREInspAnalysisPerfView.xaml
    /// </summary>
    public partial class SIREInspAnalysisPerfView : UserControl
    {
        public SIREInspAnalysisPerfView()
        {
            InitializeComponent();
        }
    }

    public partial class PSCInspAnalysisView : UserControl
    {
        public PSCInspAnalysisView()
        {
            InitializeComponent();
        }
    }

    public partial class PSCParisInspAnalysisView : UserControl
    {
        public PSCParisInspAnalysisView()
        {
            InitializeComponent();
        }
    }
}
