using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Interaction logic for JSAStatusTrackerView.xaml
    /// </summary>
    public partial class JSAStatusTrackerView : UserControl
    {
        #region -- Constructor --

        /// <summary>
        /// Default Constructor
        /// </summary>
        public JSAStatusTrackerView()
        {
            // Loads the XAML, which builds the header button and ItemsControlChangeStatus; nothing
            // named can be used before this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
