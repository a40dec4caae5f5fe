/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    public partial class AcknowledgeCrewDetailsView : UserControl
    {
        public AcknowledgeCrewDetailsView()
        {
            // InitializeComponent builds the visual tree from the XAML; skipping it leaves the
            // control empty.
            InitializeComponent();
        }
    }
}
