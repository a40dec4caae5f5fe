namespace EvraTo.Framework.DefectManager.View.Start.DefectHistory
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SummaryHistoryTabView.xaml
    /// </summary>
    public partial class SummaryHistoryTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryHistoryTabView"/> class.
        /// </summary>
        public SummaryHistoryTabView()
        {
            // InitializeComponent loads the XAML; any element it names is null until this call
            // returns.
            this.InitializeComponent();
        }
    }
}
