using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Performance
{
    /// <summary>
    /// Interaction logic for HSEQPerformanceSummaryDetailsView.xaml
    /// </summary>
    public partial class HSEQPerformanceSummaryDetailsView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the HSEQPerformanceSummaryDetailsView class with the default settings.
        /// </summary>
        public HSEQPerformanceSummaryDetailsView()
        {
            // Performance summary details view. All of its behaviour is defined in the XAML.
            InitializeComponent();
        }
        #endregion Constructor
    }
}
