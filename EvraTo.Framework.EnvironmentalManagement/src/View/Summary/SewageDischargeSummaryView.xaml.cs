using System.Windows.Controls;
namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>Sewage Discharge Summary</summary>
    public partial class SewageDischargeSummaryView : UserControl
    {
        /// <summary>Initializes a new instance </summary>
        public SewageDischargeSummaryView()
        {
            // Loads the XAML markup and creates its named elements; it must run before any of them
            // is touched, or they are still null. The summary content comes from that markup.
            InitializeComponent();
        }
    }
}
