using System.Windows.Controls;
namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>Sewage Black And Grey Water Summary</summary>
    public partial class SewageBlackAndGreyWaterSummaryView : UserControl
    {
        /// <summary>Initializes a new instance </summary>
        public SewageBlackAndGreyWaterSummaryView()
        {
            // Builds the visual tree from the XAML markup. Until this runs, named elements are
            // null and bindings are not set up, so any setup code has to follow this call.
            InitializeComponent();
        }
    }
}
